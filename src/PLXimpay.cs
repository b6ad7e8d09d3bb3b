using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PLXimpay
{
    public PLXimpay(JSONNode data) { }
    public string cbParam;
    public string payKey;
    public int payKeyNo;
    public string title;
}
