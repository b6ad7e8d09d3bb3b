/*
 * ExcuteEtc is the base for option executors: Init stores the user creature and effect info, then
 * resolves the EtcOption for that action type and index from BattleDataManager and links it back
 * to this executor. Subclasses override Excute to act on targets and use the effect and finish
 * hooks. ExcuteOldEtc only asks the user's action detector to add the buff or debuff to each
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExcuteEtc : Common_Cached
{
    Skill ownerSkill;
    float fSec;
    int iRemainCnt;
    protected AutoActionDetecter _userCreature;
    protected List<DistanceCreature> _targets = new List<DistanceCreature>();
    protected EEtcInfo _etcInfo;
    protected EtcOption _option;

    public AutoActionDetecter UserCreature
    {
        get
        {
            return _userCreature;
        }
    }
    /// <summary>
    /// Returns a fresh copy each time; FindTarget also overwrites _targets along the way.
    /// </summary>
    public List<DistanceCreature> Targets
    {
        get
        {
            List<DistanceCreature> _temptargets = new List<DistanceCreature>();
            _temptargets.AddRange(FindTarget());
            return _temptargets;
        }
    }
    public virtual void Init(AutoActionDetecter _user, EEtcInfo _info)
    {
        _userCreature = _user;
        _etcInfo = _info;
        Calculate();
    }


    public void SetSkill(Skill _skill)
    {
        ownerSkill = _skill;
    }

    public virtual void Excute()
    {
    }

    public List<DistanceCreature> FindTarget()
    {
        _targets = UserCreature.getTargets(_etcInfo.targetType, _etcInfo.targetType.Cnt, 0, true);
        return _targets;
    }

    void Calculate()
    {
        // Without a user creature, _option stays null.
        if (UserCreature != null)
        {
            _option = SingleInstance<BattleDataManager>.Instance.CheckEtcOptionLevelInfo(UserCreature.GetCreatureBasic, _etcInfo.ActType, _etcInfo.EtcIndex);
            _option.eExcuteEtc = this;            
        }
    }

    
    public virtual void EffectStart(EtcEffectObject etcEffectObjComponent,CreatureBasic cbTarget)
    {
    }
    public virtual void EffectFinish(CreatureBasic cbTarget)
    {
    }

    public virtual void ExcuteFinish(CreatureBasic creatureBasic)
    {
    }
    /// <summary>
    /// Both defaults return false; subclasses override them per option.
    /// </summary>
    public virtual bool IsExeptionAbleEtcOption(CreatureBasic creatureBasic)
    {
        return false;
    }

    public virtual bool IsIgnoreImmunity()
    {
        return false;
    }
}

public class ExcuteOldEtc : ExcuteEtc
{
    public override void Init(AutoActionDetecter _user, EEtcInfo _info)
    {

        base.Init(_user, _info);
    }

    public override void Excute()
    {
        _targets = FindTarget();

        for (int i = 0; i < _targets.Count; i++)
        {
            UserCreature.GetCreatureBasic.actionDector.AddBuffDebuffTarget(_targets[i].targetCreature, _etcInfo.ActType, _etcInfo.EtcIndex);
        }

    }
}
