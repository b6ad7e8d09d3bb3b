/*
 * A MonoSingleInstance component that creates its ExecuteScenario along with the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ScenarioManager : MonoSingleInstance<ScenarioManager>
{
    public ExecuteScenario executeScenario = new ExecuteScenario();
}
