using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AssetBundleManager : MonoSingleInstance<AssetBundleManager>
{
    public void getBundleObject<T>(string name, Action<T> callback, bool flag) where T : UnityEngine.Object { throw new System.NotImplementedException("battle"); }
    public void getBundleObjectForGameObject<T>(string bundleName, string objectName) where T : Component { throw new System.NotImplementedException("battle"); }
}
