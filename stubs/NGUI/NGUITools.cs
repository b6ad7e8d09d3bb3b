// Stand-in for NGUI's NGUITools (outside code): adding a copy of a prefab under a parent, and the look-up of
// a component on an object or its parents.
using UnityEngine;

public static class NGUITools
{
    // A live copy of the prefab (an empty object without one) as the parent's last child, at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        Transform p = parent == null ? null : parent.transform;
        GameObject go;
        if (prefab == null)
        {
            go = new GameObject("GameObject");
            go.transform.parent = p;
        }
        else
            go = (GameObject)Object.Instantiate(prefab, p);
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        return go;
    }

    // The first T on the object itself or on the nearest parent that has one.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null)
                return c;
        }
        return null;
    }
}
