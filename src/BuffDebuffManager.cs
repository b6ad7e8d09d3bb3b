using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Buff and debuff objects shown on creatures, made from their views (Prefabs/Battle/name) and kept
/// hidden under this manager until used.
/// </summary>
public class BuffDebuffManager : MonoSingleInstance<BuffDebuffManager>
{
    Dictionary<string, GameObject> buffDebuffObjs = new Dictionary<string, GameObject>();

    public void Prepared_FromObjName(string objName)
    {
        if (buffDebuffObjs.ContainsKey(objName))
            return;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/" + objName));
        go.name = objName;
        go.transform.parent = transform;
        go.SetActive(false);
        buffDebuffObjs.Add(objName, go);
    }

    /// <summary>
    /// The prepared object shows on the target; without a target it stays hidden.
    /// </summary>
    public void UseBuffDebuff(string objName, CreatureBasic target)
    {
        if (target == null)
            return;
        GameObject go = buffDebuffObjs[objName];
        go.transform.parent = target.cachedTransform;
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        go.SetActive(true);
    }
}
