using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The burst of a giant battle: how long it has been going, counted by the frame while the battle's
/// BurstSystem runs.
/// </summary>
public class GiantBurstData
{
    float fBurstTime;

    public void Init()
    {
        fBurstTime = 0f;
    }

    public void Update()
    {
        fBurstTime += Time.deltaTime;
    }
}
