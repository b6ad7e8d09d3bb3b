using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The running battle's data: whether it runs, the area chain rates and the etc options of the
/// creatures' actions (both from client data), and the rule that puts a buff or debuff on a creature.
/// </summary>
public class BattleDataManager : SingleInstance<BattleDataManager>
{
    static System.Random random = new System.Random();
    float[] areaChainPowerRate;
    JSONNode etcOptionLevelInfo;

    // Set by the battle scene while its battle runs; SceneControl clears it when the battle finishes.
    public bool isBattleStatus { get; set; }

    /// <summary>
    /// Power multipliers of an area chain (1.1 is +10 %), from the client data "AreaChainPowerRate".
    /// </summary>
    public float[] AreaChainPowerRate
    {
        get
        {
            if (areaChainPowerRate == null)
            {
                JSONNode rates = JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("AreaChainPowerRate"));
                areaChainPowerRate = new float[rates.Count];
                for (int i = 0; i < rates.Count; i++)
                    areaChainPowerRate[i] = (float)rates[i].AsDouble;
            }
            return areaChainPowerRate;
        }
    }

    /// <summary>
    /// A new option for entry etcIndex of the client data "EtcOptionLevelInfo" (No, Rate, Duration,
    /// Value), executed by the creature for its action actType.
    /// </summary>
    public EtcOption CheckEtcOptionLevelInfo(CreatureBasic creature, int actType, int etcIndex)
    {
        if (etcOptionLevelInfo == null)
            etcOptionLevelInfo = JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("EtcOptionLevelInfo"));
        JSONNode info = etcOptionLevelInfo[etcIndex.ToString()];
        EtcOption option = new EtcOption(info["No"].AsInt, (float)info["Rate"].AsDouble, (float)info["Duration"].AsDouble, (float)info["Value"].AsDouble);
        option.OptionExecuteCreature = creature;
        option.OptionAction = (BattleInfos.EnumAction)actType;
        return option;
    }

    // The battle scene's control object, while that scene is up.
    public SceneControl getSceneControl()
    {
        GameObject go = GameObject.Find("SceneControl");
        return go == null ? null : go.GetComponent<SceneControl>();
    }

    /// <summary>
    /// Puts the option on the target for its duration and returns true. Refused when the target is
    /// blocked from receiving its kind, when the target is immune to a debuff (a giant, or holding
    /// BUFF_RESIST) unless the option's ExcuteEtc ignores immunity and excepts this target, or when
    /// the chance (OptionRate percent) fails.
    /// </summary>
    public bool SetAddBuffDebuff(EtcOption option, CreatureBasic target, CreatureBasic executor)
    {
        bool isDebuff = option.OptionKind == (int)EtcOption.Kind.DEBUFF;
        if (target.isUnableStatus(isDebuff ? UnableStatus.ReciveDebuff : UnableStatus.ReciveBuff))
            return false;

        ExcuteEtc etc = option.eExcuteEtc;
        bool isImmune = target.isGiantCreature || target.EtcOptionOrderList.Exists(o => o.OptionType == ENUM_ETC_OPTION.BUFF_RESIST);
        if (isDebuff && isImmune && !(etc != null && etc.IsIgnoreImmunity() && etc.IsExeptionAbleEtcOption(target)))
            return false;

        if (random.Next(100) >= option.OptionRate)
            return false;

        option.OptionExecuteCreature = executor;
        target.setBuffDebuffTimer(option);
        return true;
    }
}
