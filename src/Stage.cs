/*
 * Two settable integers, MainNo and StageNo, both zero until set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Stage
{
    public int MainNo { get; set; }
    public int StageNo { get; set; }
}
