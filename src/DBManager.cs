using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class DBManager : SingleInstance<DBManager>
{
    public void setAccessTerm(string a, string b, string c) { throw new System.NotImplementedException("game data and server"); }
}
