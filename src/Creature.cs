using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A creature built from its entry in the client data's creature list ("no", "name", "type", "hp").
/// </summary>
public class Creature : CommonObj
{
    public CreatureAbility mAbility = new CreatureAbility();
    public CreatureInfo mInfo = new CreatureInfo();

    JSONNode _Data;
    int _No;
    int _Tag;
    int _Level = 1;
    int _Grade;
    int _Evolution;
    int _CostumeNo;

    public Creature(int creatureNo)
    {
        _Type = ENUM_COMMON_TYPE.CREATURE;
        _Data = SingleInstance<ClientDataManager>.Instance.getCreatureData(creatureNo);
        _No = creatureNo;
        if (_Data["type"] != null)
            mInfo.CharType = (ENUM_CREATURE_TYPE)Enum.Parse(typeof(ENUM_CREATURE_TYPE), _Data["type"].Value);
        mAbility.nHp = _Data["hp"].AsInt;
    }

    public override string ObjectShortName { get { return _Data["name"].Value; } }

    public static string getTypeSpriteNameWithType(ENUM_CREATURE_TYPE type)
    {
        return CommonNew.StrBuilder.AppendFormat("icon_type_{0}", type.ToString().ToLower()).ToString();
    }

    /// <summary>
    /// True when every type in the list is one and the same.
    /// </summary>
    public static bool IsEqualType(List<ENUM_CREATURE_TYPE> types)
    {
        return types.Count > 0 && types.TrueForAll(type => type == types[0]);
    }

    /// <summary>
    /// An owned (or battle) creature: its bag tag, number, hit points, level, grade, evolution and
    /// costume (-1 for none).
    /// </summary>
    public void setData(int tag, int creatureNo, int hp, int level, int grade, int evolution, int costumeNo)
    {
        _Tag = tag;
        _No = creatureNo;
        mAbility.nHp = hp;
        _Level = level;
        _Grade = grade;
        _Evolution = evolution;
        _CostumeNo = costumeNo;
    }
}
