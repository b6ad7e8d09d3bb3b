using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class StringManager : SingleInstance<StringManager>
{
    public string getBuildString(string key) { throw new System.NotImplementedException("game data and server"); }
    public string getEtcOptionString(string key) { throw new System.NotImplementedException("game data and server"); }
    public string getString(string key) { throw new System.NotImplementedException("game data and server"); }
}
