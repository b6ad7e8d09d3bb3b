using UnityEngine;

/// <summary>
/// Common_Cached with two hooks: onInit runs once when the object wakes, onStart when it starts.
/// </summary>
public class Common_Init : Common_Cached
{
    void Awake()
    {
        onInit();
    }

    void Start()
    {
        onStart();
    }

    protected virtual void onInit() { }
    protected virtual void onStart() { }
}
