using UnityEngine;

/// <summary>
/// One instance per component type. Instance is the component already in the scene, or, when there
/// is none, a new GameObject named after the type carrying it. A destroyed instance is looked up
/// again on the next read.
/// </summary>
public class SingletonManager<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
