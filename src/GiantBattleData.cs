/*
 * A SingleInstance that creates its one GiantBurstData along with the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GiantBattleData : SingleInstance<GiantBattleData>
{
    public GiantBurstData m_GiantBurstData = new GiantBurstData();
}
