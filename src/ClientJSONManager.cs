using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ClientJSONManager : SingleInstance<ClientJSONManager>
{
    public List<CommonObj> GetItemList(JSONNode data) { throw new System.NotImplementedException("game data and server"); }
}
