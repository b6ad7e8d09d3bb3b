using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A creature on the battle field: its HP, the buffs and debuffs on it in the order they came, and
/// the statuses that block it. An option with an ExcuteEtc shows its effect object on the creature
/// while it lasts. Each frame the options count down; one that runs out is dropped and finished
/// through its ExcuteEtc.
/// </summary>
public class CreatureBasic : Common_Cached
{
    public AutoActionDetecter actionDector;
    public SkeletonAnimation skeletonAnimation;
    public bool isGiantCreature;

    BattleOrigin _battleOrigin = new BattleOrigin();
    List<EtcOption> _etcOptionOrderList = new List<EtcOption>();
    List<UnableStatus> unableStatusList = new List<UnableStatus>();
    Dictionary<EtcOption, EtcEffectObject> _etcEffectDic = new Dictionary<EtcOption, EtcEffectObject>();
    bool isSilent;

    public BattleOrigin battleOrigin { get { return _battleOrigin; } }
    public List<EtcOption> EtcOptionOrderList { get { return _etcOptionOrderList; } }

    void Update()
    {
        for (int i = _etcOptionOrderList.Count - 1; i >= 0; i--)
        {
            EtcOption option = _etcOptionOrderList[i];
            if (option.OptionBasePassive)
                continue;
            option.OptionRemainDuration -= Time.deltaTime;
            if (option.OptionRemainDuration > 0f)
                continue;
            _etcOptionOrderList.Remove(option);
            if (option.eExcuteEtc != null)
            {
                removeEtcEffect(option);
                option.eExcuteEtc.EffectFinish(this);
                option.eExcuteEtc.ExcuteFinish(this);
            }
        }
    }

    /// <summary>
    /// Damage over time: every interval, while the option lasts and the battle runs, the creature loses
    /// the option's value as a percent of power.
    /// </summary>
    public IEnumerator Dot_InvokeRepeat(float interval, EtcOption option, AttackInfos attackInfo, int power)
    {
        while (true)
        {
            yield return new WaitForSeconds(interval);
            if (option.OptionRemainDuration <= 0f || !SingleInstance<BattleDataManager>.Instance.isBattleStatus)
                yield break;
            battleOrigin.hp -= (int)(power * option.OptionValue / 100f);
        }
    }

    /// <summary>
    /// The option (re)starts its full duration on this creature.
    /// </summary>
    public void setBuffDebuffTimer(EtcOption option)
    {
        option.OptionRemainDuration = option.OptionDuration;
        if (!_etcOptionOrderList.Contains(option))
        {
            _etcOptionOrderList.Add(option);
            if (option.eExcuteEtc != null)
                setEtcEffect(option);
        }
    }

    public void setRemoveEtcOption(ENUM_ETC_OPTION option)
    {
        foreach (EtcOption o in _etcOptionOrderList.FindAll(o => o.OptionType == option))
            removeEtcEffect(o);
        _etcOptionOrderList.RemoveAll(o => o.OptionType == option);
    }

    // The option's effect object is shown on the creature and its effect starts.
    void setEtcEffect(EtcOption option)
    {
        EtcEffectObject effect = SingleInstance<PrefabManager>.Instance.getEtcEffect(option.OptionType);
        effect.cachedTransform.parent = cachedTransform;
        effect.cachedTransform.localPosition = new Vector3(0f, 0f, 0f);
        effect.cachedGameObject.SetActive(true);
        _etcEffectDic[option] = effect;
        option.eExcuteEtc.EffectStart(effect, this);
    }

    void removeEtcEffect(EtcOption option)
    {
        EtcEffectObject effect;
        if (!_etcEffectDic.TryGetValue(option, out effect))
            return;
        _etcEffectDic.Remove(option);
        SingleInstance<PrefabManager>.Instance.returnEtcEffect(effect);
    }

    // Knocked down: the "down" animation plays once.
    public void setHitDown()
    {
        skeletonAnimation.state.SetAnimation(0, "down", false);
    }

    public void setSilentStatus(bool value)
    {
        isSilent = value;
    }

    // A status set twice needs two removals.
    public void SetUnableStatus(UnableStatus status)
    {
        unableStatusList.Add(status);
    }

    public void SetRemoveUnableStatus(UnableStatus status)
    {
        unableStatusList.Remove(status);
    }

    // Read by BattleDataManager.SetAddBuffDebuff.
    public bool isUnableStatus(UnableStatus status)
    {
        return unableStatusList.Contains(status);
    }
}
