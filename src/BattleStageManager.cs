using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The mode of the next battle; the battle scene (not part of this code) builds it from the data handed in.
/// </summary>
public class BattleStageManager : SingleInstance<BattleStageManager>
{
    public BattleStageMode stageMode { get; private set; }

    public void ReadyBattleData(BattleStageMode mode, JSONNode data, List<Buff> buffList)
    {
        stageMode = mode;
        Debug.Log("[Battle] ready " + mode + " battle");
    }

    public void ReadyBattleDataForUser(BattleStageMode mode, User targetUser, List<Buff> buffList)
    {
        stageMode = mode;
        Debug.Log("[Battle] ready " + mode + " battle against a user");
    }
}
