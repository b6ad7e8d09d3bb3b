// Stand-in for NGUI's UIRect (outside code): the base of widgets, with their cached object and transform.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get { return gameObject; } }

    public Transform cachedTransform { get { return transform; } }
}
