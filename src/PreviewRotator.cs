/*
 * Spins up to six assigned transforms about their own up axis at speed degrees per second. Any
 * target left unassigned is skipped.
 */
using UnityEngine;

public class PreviewRotator : MonoBehaviour
{
    public float speed;
    public Transform target0;
    public Transform target1;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    public Transform target5;

    // Update is called once per frame
    void Update()
    {
        // Scaling by Time.deltaTime keeps the turn rate independent of frame rate, so speed 90
        // gives a quarter turn each second.
        if (target0 != null)
        {
            target0.Rotate(Vector3.up, speed * Time.deltaTime);
        }
        if (target1 != null)
        {
            target1.Rotate(Vector3.up, speed * Time.deltaTime);
        }
        if (target2 != null)
        {
            target2.Rotate(Vector3.up, speed * Time.deltaTime);
        }
        if (target3 != null)
        {
            target3.Rotate(Vector3.up, speed * Time.deltaTime);
        }

        if (target4 != null)
        {
            target4.Rotate(Vector3.up, speed * Time.deltaTime);
        }

        if (target5 != null)
        {
            target5.Rotate(Vector3.up, speed * Time.deltaTime);
        }
    }
}
