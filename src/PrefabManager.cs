using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Battle objects made ahead of use: the effect objects of the etc options, kept hidden until a
/// creature takes one.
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

    /// <summary>
    /// A hidden effect object for the option, made when none is free; the taker shows it.
    /// </summary>
    public EtcEffectObject getEtcEffect(ENUM_ETC_OPTION option)
    {
        InitEtcEffectDic(option, 0);
        List<EtcEffectObject> list = etcEffectDic[option];
        list.RemoveAll(e => e == null);
        EtcEffectObject effect = list.Find(e => !e.cachedGameObject.activeSelf);
        if (effect == null)
        {
            InitEtcEffectDic(option, list.Count + 1);
            effect = list[list.Count - 1];
        }
        return effect;
    }

    /// <summary>
    /// The effect object is hidden and free again.
    /// </summary>
    public void returnEtcEffect(EtcEffectObject effect)
    {
        effect.cachedGameObject.SetActive(false);
        effect.cachedTransform.parent = null;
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
