/*
 * Turns this object by the given Euler angles per second, about its local axes.
 */
using UnityEngine;

public class RotatingObject : MonoBehaviour
{
    [SerializeField] private Vector3 _rotationAmount = Vector3.zero;
    void Update()
    {
        transform.Rotate(_rotationAmount * Time.deltaTime);
    }
}
