using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Holds what the next battle is made of until the battle scene builds it: the mode, the battle data
/// from the server or the user to fight, and the buffs taken in.
/// </summary>
public class BattleStageManager : SingleInstance<BattleStageManager>
{
    JSONNode battleData;
    User targetUser;
    List<Buff> buffList;

    public BattleStageMode stageMode { get; private set; }

    public void ReadyBattleData(BattleStageMode mode, JSONNode data, List<Buff> buffList)
    {
        stageMode = mode;
        battleData = data;
        this.buffList = buffList;
        Debug.Log("[Battle] ready " + mode + " battle");
    }

    public void ReadyBattleDataForUser(BattleStageMode mode, User targetUser, List<Buff> buffList)
    {
        stageMode = mode;
        this.targetUser = targetUser;
        this.buffList = buffList;
        Debug.Log("[Battle] ready " + mode + " battle against a user");
    }
}
