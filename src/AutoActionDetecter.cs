using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AutoActionDetecter : MonoBehaviour
{
    public void AddBuffDebuffTarget(CreatureBasic target, int actType, int etcIndex) { throw new System.NotImplementedException("battle"); }
    public CreatureBasic GetCreatureBasic { get; set; }
    public List<DistanceCreature> getTargets(TargetTypeInfo targetType, int count, int arg2, bool flag) { throw new System.NotImplementedException("battle"); }
    public List<DistanceCreature> getTeamNear(ENUM_DECTECTOR_TYPE type) { throw new System.NotImplementedException("battle"); }
}
