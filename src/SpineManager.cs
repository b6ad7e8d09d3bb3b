using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Skeleton data of the creatures, loaded once per path. A costume is a skin of the creature's own
/// skeleton, so the paths depend on the character number only.
/// </summary>
public class SpineManager : SingleInstance<SpineManager>
{
    Dictionary<string, string> spineDatas = new Dictionary<string, string>();

    public string getSpinePath(int charNo, CreatureCostume costume)
    {
        return "Spine/Character_" + charNo;
    }

    public string getThrowSpinePath(int charNo, CreatureCostume costume)
    {
        return "Spine/Throw_" + charNo;
    }

    // The skeleton at path is kept under dataName; there are no skeleton files here, so the load is logged.
    public void SaveSpineData(string path, string dataName)
    {
        if (spineDatas.ContainsKey(path))
            return;
        spineDatas.Add(path, dataName);
        Debug.Log("[Spine] load " + path + " as " + dataName);
    }
}
