/*
 * Plain data: two integer codes, a float time, a float percent, a double percent, and a
 * TargetTypeInfo reference that starts null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class EEtcInfo
{
    public int ActType;
    public int EtcIndex;
    public float fConsistTime;
    public float increasePercent;
    public double succesPercent;
    public TargetTypeInfo targetType;
}
