using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BattleStageManager : SingleInstance<BattleStageManager>
{
    public void ReadyBattleData(BattleStageMode mode, JSONNode data, List<Buff> buffList) { throw new System.NotImplementedException("battle"); }
    public void ReadyBattleDataForUser(BattleStageMode mode, User targetUser, List<Buff> buffList) { throw new System.NotImplementedException("battle"); }
    public BattleStageMode stageMode { get; set; }
}
