using UnityEngine;

/// <summary>
/// A MonoBehaviour with one instance in the loaded scene, reached through Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so after a scene load the new scene's
            // one is found.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
