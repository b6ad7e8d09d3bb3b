using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BtnCheck : MonoBehaviour
{
    public Action ClickCallback { get; set; }
    public bool IsEnable { get; set; }
}
