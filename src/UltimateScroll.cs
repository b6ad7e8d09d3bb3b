using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class UltimateScroll : MonoBehaviour
{
    public void CallNotiAllCell() { throw new System.NotImplementedException("popup framework"); }
    public bool IsInit { get; set; }
    public void ResetPosition(int index = 0) { throw new System.NotImplementedException("popup framework"); }
    public List<T> setUltimateScroll<T>(GameObject cellPrefab, UltimateScroll.OnListCount countCallback, UltimateScroll.OnListNotification notiCallback) where T : Component { throw new System.NotImplementedException("popup framework"); }

    public delegate int OnListCount();

    public delegate void OnListNotification(int cellIndex, int dataIndex);
}
