using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ClientJSONManager : SingleInstance<ClientJSONManager>
{
    /// <summary>
    /// The objects of a list of reward nodes (see GameManager.MakeObj); none for a missing list.
    /// </summary>
    public List<CommonObj> GetItemList(JSONNode data)
    {
        List<CommonObj> list = new List<CommonObj>();
        for (int i = 0; i < data.Count; ++i)
            list.Add(SingleInstance<GameManager>.Instance.MakeObj(data[i]));
        return list;
    }
}
