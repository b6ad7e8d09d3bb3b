using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The scenario being played and its step; -1 while none is.
/// </summary>
public class ExecuteScenario
{
    public int scenarioNo = -1;
    public int scenarioStepNo = -1;
}
