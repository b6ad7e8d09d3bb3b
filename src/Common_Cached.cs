/*
 * Subclasses read cachedGameObject and cachedTransform instead of gameObject and transform; each
 * getter asks Unity on the first read and returns the stored reference after that, and
 * SetLocalScale goes through the cached transform.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour base that keeps its GameObject and Transform at hand.
/// </summary>
public class Common_Cached : MonoBehaviour
{
    GameObject _cachedGameObject;
    Transform _cachedTransform;

    public GameObject cachedGameObject
    {
        get
        {
            if (_cachedGameObject == null)
                _cachedGameObject = gameObject;
            return _cachedGameObject;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (_cachedTransform == null)
                _cachedTransform = transform;
            return _cachedTransform;
        }
    }

    public void SetLocalScale(float x, float y, float z)
    {
        cachedTransform.localScale = new Vector3(x, y, z);
    }
}
