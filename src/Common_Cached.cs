using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Common_Cached : MonoBehaviour
{
    public GameObject cachedGameObject { get; set; }
    public Transform cachedTransform { get; set; }
    public void SetLocalScale(float x, float y, float z) { throw new System.NotImplementedException("popup framework"); }
}
