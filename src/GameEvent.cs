/*
 * Holds one timed game event parsed from a JSON array: its number, type, rate and end date.
 * IsEnableEvent compares the game's current date with the end date to tell whether the event still
 * runs.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class GameEvent
{
    public enum ENUM_EVENT_TYPE
    {
        NONE = 0,
        STAGE_EXP_UP = 1,
        STAGE_GOLD_UP =2,
        STAGE_BOX_DROP_UP =3,
        STAGE_RARE_MONSTER_UP = 4,
        CREATURE_EXP_UP = 5,
        EQUIP_EXP_UP =6,
        BATTLE_MODE_REWARD_UP = 7, 
        CREATURE_SKILL_UP_DISCOUNT_PRICE = 8,
        BATTLE_GIANT_DECREASE_BATTLE_POINT = 9,
        BATTLE_GATE_DEFENCE_DECREASE_BATTLE_POINT = 10,
        DAYDUNGEON_BOX_DROPUP=11,
        EVENTDUNGEON_BOX_DROPUP=12,
        DAYDUNGEON_DISCOUNT_STAMINA=13,
        TRANSMISSION_ALL_DISCOUNT=14,                   // 전승의 모든 비용 할인
        TRANSMISSION_GOLD_DISCOUNT=15,                  // 전승의 골드사용료 할인
        TRANSMISSION_GARNET_DISCOUNT=16,                  // 전승의 가넷사용료 할인
        EVOLUTION_ALL_DISCOUNT=17,                       // 진화
        EVOLUTION_GOLD_DISCOUNT=18,                      // 진화
        EVOLUTION_EVOSTONE_DISCOUNT=19,                    // 진화
        LIMITBREAK_ALL_DISCOUNT=20 ,                       // 한계돌파
        LIMITBREAK_GOLD_DISCOUNT=21,                      // 한계돌파
        LIMITBREAK_GARNET_DISCOUNT=22,                      // 한계돌파
        /// <summary>
        /// No explicit number, so it takes 23, one past the previous member.
        /// </summary>
        BATTLE_GIANT_INCREASE_BATTLE_POINT
    };

    int _EventNo;
    ENUM_EVENT_TYPE _EventType;
    int _Rate;
    DateTime _EndDate;

    public int EventNo
    {
        get { return _EventNo; }
    }

    public ENUM_EVENT_TYPE EventType
    {
        get { return _EventType; }
    }

    public int Rate
    {
        get { return _Rate; }
    }

    public DateTime EndDate
    {
        get { return _EndDate; }
    }
        
    /// <summary>
    /// //서버
    /// </summary>
    public bool IsEnableEvent
    {
        get
        {
            // Inclusive: the event stays enabled up to and including the exact end time.
            if (DateTime.Compare(SingleInstance<GameManager>.Instance.NowDate, _EndDate) <= 0)
            {
                return true;
            }

            return false;
        }
        
    }
    

    public void setJsonData(JSONNode data)
    {
        // Fields are positional: 0 is the number, 1 the type, 2 the rate, 3 the end date string.
        _EventNo = data[0].AsInt;

        _EventType = ENUM_EVENT_TYPE.NONE;
        // Unknown type numbers stay NONE, e.g. 99 gives NONE instead of an undefined enum value.
        if(Enum.IsDefined(typeof(ENUM_EVENT_TYPE),data[1].AsInt))
            _EventType =(ENUM_EVENT_TYPE) data[1].AsInt;
        _Rate = data[2].AsInt;
        _EndDate = SingleInstance<GameManager>.Instance.ConvertToDateTime(data[3].Value);
    }
}
