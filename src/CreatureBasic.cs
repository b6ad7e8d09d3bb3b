using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CreatureBasic : Common_Cached
{
    public AutoActionDetecter actionDector;
    public BattleOrigin battleOrigin;
    public IEnumerator Dot_InvokeRepeat(float interval, EtcOption option, AttackInfos attackInfo, int power) { throw new System.NotImplementedException("battle"); }
    public List<EtcOption> EtcOptionOrderList { get; set; }
    public bool isGiantCreature;
    public void setBuffDebuffTimer(EtcOption option) { throw new System.NotImplementedException("battle"); }
    public void setHitDown() { throw new System.NotImplementedException("battle"); }
    public void setRemoveEtcOption(ENUM_ETC_OPTION option) { throw new System.NotImplementedException("battle"); }
    public void SetRemoveUnableStatus(UnableStatus status) { throw new System.NotImplementedException("battle"); }
    public void setSilentStatus(bool value) { throw new System.NotImplementedException("battle"); }
    public void SetUnableStatus(UnableStatus status) { throw new System.NotImplementedException("battle"); }
    public SkeletonAnimation skeletonAnimation;
}
