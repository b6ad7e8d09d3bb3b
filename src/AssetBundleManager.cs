using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Objects from the downloaded asset bundles. No bundles ship here: each bundle is loaded (logged)
/// once, and an object is what Resources holds under its name, or null.
/// </summary>
public class AssetBundleManager : MonoSingleInstance<AssetBundleManager>
{
    HashSet<string> loadedBundles = new HashSet<string>();

    // isKeep keeps the bundle loaded for later requests.
    public void getBundleObject<T>(string name, Action<T> callback, bool isKeep) where T : UnityEngine.Object
    {
        LoadBundle(name, isKeep);
        if (callback != null)
            callback(Resources.Load<T>(name));
    }

    public void getBundleObjectForGameObject<T>(string bundleName, string objectName) where T : Component
    {
        LoadBundle(bundleName, true);
        Debug.Log("[AssetBundle] " + bundleName + ": " + objectName + " (" + typeof(T).Name + ")");
    }

    void LoadBundle(string name, bool isKeep)
    {
        if (loadedBundles.Contains(name))
            return;
        if (isKeep)
            loadedBundles.Add(name);
        Debug.Log("[AssetBundle] load " + name);
    }
}
