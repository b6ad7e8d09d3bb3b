using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class SpineManager : SingleInstance<SpineManager>
{
    public string getSpinePath(int charNo, CreatureCostume costume) { throw new System.NotImplementedException("battle"); }
    public string getThrowSpinePath(int charNo, CreatureCostume costume) { throw new System.NotImplementedException("battle"); }
    public void SaveSpineData(string path, string dataName) { throw new System.NotImplementedException("battle"); }
}
