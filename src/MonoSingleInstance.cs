using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance finds the live component or creates it on a new object of its own.
/// </summary>
public class MonoSingleInstance<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                GameObject.DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
            _instance = this as T;
    }
}
