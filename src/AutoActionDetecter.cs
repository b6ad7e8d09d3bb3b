using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Finds a creature's targets. The creature's team is the list of CreateCharacterManager that holds
/// it (characters or monsters); the other list is the enemy.
/// </summary>
public class AutoActionDetecter : MonoBehaviour
{
    public CreatureBasic GetCreatureBasic
    {
        get { return GetComponentInParent<CreatureBasic>(); }
    }

    /// <summary>
    /// Gives each target the option of this creature's action actType, entry etcIndex.
    /// </summary>
    public void AddBuffDebuffTarget(CreatureBasic target, int actType, int etcIndex)
    {
        EtcOption option = SingleInstance<BattleDataManager>.Instance.CheckEtcOptionLevelInfo(GetCreatureBasic, actType, etcIndex);
        SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(option, target, GetCreatureBasic);
    }

    /// <summary>
    /// Up to count active enemies, the nearest first (the farthest first when isNear is false), within
    /// range (0: any range).
    /// </summary>
    public List<DistanceCreature> getTargets(TargetTypeInfo targetType, int count, int range, bool isNear)
    {
        Vector3 pos = transform.position;
        List<DistanceCreature> list = getNear(getTeam(true), pos);
        if (range > 0)
            list.RemoveAll(d => Distance(d.targetCreature, pos) > range);
        if (!isNear)
            list.Reverse();
        if (list.Count > count)
            list.RemoveRange(count, list.Count - count);
        return list;
    }

    /// <summary>
    /// F (front): the active creatures of this team, the one nearest the enemy's front first.
    /// </summary>
    public List<DistanceCreature> getTeamNear(ENUM_DECTECTOR_TYPE type)
    {
        List<DistanceCreature> enemies = getNear(getTeam(true), transform.position);
        Vector3 front = enemies.Count > 0 ? enemies[0].targetCreature.cachedTransform.position : transform.position;
        return getNear(getTeam(false), front);
    }

    List<CreatureBasic> getTeam(bool isEnemy)
    {
        CreateCharacterManager manager = SingleInstance<CreateCharacterManager>.Instance;
        bool isMonster = manager.getListMonster().Contains(GetCreatureBasic);
        return isMonster != isEnemy ? manager.getListMonster() : manager.getListCharacter();
    }

    static List<DistanceCreature> getNear(List<CreatureBasic> creatures, Vector3 pos)
    {
        List<DistanceCreature> list = new List<DistanceCreature>();
        foreach (CreatureBasic cb in creatures)
        {
            if (cb.cachedGameObject.activeInHierarchy)
                list.Add(new DistanceCreature { targetCreature = cb });
        }
        list.Sort((a, b) => Distance(a.targetCreature, pos).CompareTo(Distance(b.targetCreature, pos)));
        return list;
    }

    static float Distance(CreatureBasic cb, Vector3 pos)
    {
        return Math.Abs(cb.cachedTransform.position.x - pos.x);
    }
}
