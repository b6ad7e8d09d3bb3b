using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Battle objects made ahead of use: the effect objects of the etc options, kept hidden.
/// </summary>
public class PrefabManager : SingleInstance<PrefabManager>
{
    Dictionary<ENUM_ETC_OPTION, List<EtcEffectObject>> etcEffectDic = new Dictionary<ENUM_ETC_OPTION, List<EtcEffectObject>>();

    /// <summary>
    /// Makes sure count hidden effect objects (EtcEffect_number) exist for the option.
    /// </summary>
    public void InitEtcEffectDic(ENUM_ETC_OPTION option, int count)
    {
        if (!etcEffectDic.ContainsKey(option))
            etcEffectDic.Add(option, new List<EtcEffectObject>());
        List<EtcEffectObject> list = etcEffectDic[option];
        while (list.Count < count)
        {
            GameObject go = new GameObject("EtcEffect_" + (int)option);
            go.SetActive(false);
            list.Add(go.AddComponent<EtcEffectObject>());
        }
    }

    // The effect objects go with the manager.
    public new void Destroy()
    {
        foreach (List<EtcEffectObject> list in etcEffectDic.Values)
            foreach (EtcEffectObject effect in list)
                UnityEngine.Object.Destroy(effect.gameObject);
        base.Destroy();
    }
}
