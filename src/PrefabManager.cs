using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PrefabManager : SingleInstance<PrefabManager>
{
    public void InitEtcEffectDic(ENUM_ETC_OPTION option, int count) { throw new System.NotImplementedException("battle"); }
}
