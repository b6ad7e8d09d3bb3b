using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GiantBurstData
{
    public void Init() { throw new System.NotImplementedException("battle"); }
    public void Update() { throw new System.NotImplementedException("battle"); }
}
