using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BattleDataManager : SingleInstance<BattleDataManager>
{
    public float[] AreaChainPowerRate { get; set; }
    public EtcOption CheckEtcOptionLevelInfo(CreatureBasic creature, int actType, int etcIndex) { throw new System.NotImplementedException("battle"); }
    public SceneControl getSceneControl() { throw new System.NotImplementedException("battle"); }
    public bool isBattleStatus { get; set; }
    public bool SetAddBuffDebuff(EtcOption option, CreatureBasic target, CreatureBasic executor) { throw new System.NotImplementedException("battle"); }
}
