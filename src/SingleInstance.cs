using System;

/// <summary>
/// Plain lazy singleton: the first use of Instance creates it; Destroy drops it so that the next use makes a new one.
/// </summary>
public class SingleInstance<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }

    public void Destroy()
    {
        if (ReferenceEquals(_instance, this))
            _instance = null;
    }
}
