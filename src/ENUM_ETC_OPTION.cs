using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Buff, debuff and bonus options by their number in the game's data. The code pins 15 (DEBUFF_DOT_FIRE)
/// and 38 (DEBUFF_FREEZ); the rest count on from those in the order EtcOption registers them. The group
/// before DEBUFF_FREEZ counts back from 38, so the icons EtcOption borrows fit: DEBUFF_FREEZ shows 18
/// (DEBUFF_DOT_ICE) and BUFF_DURATION_HEAL_ALWAYS shows 35 (BUFF_DURATION_HEAL).
/// </summary>
public enum ENUM_ETC_OPTION
{
    NONE = 0,
    DEBUFF_STUN = 1,
    BUFF_SLAYER = 2,
    BUFF_VAMP = 3,
    BUFF_IMMUNITY_DAMAGE = 4,
    BUFF_INCREASE_DEF = 5,
    BUFF_INCREASE_BLOCK = 6,
    DEBUFF_BLIND = 7,
    DEBUFF_DOT_FIRE = 15,
    DEBUFF_DOT_POISON = 16,
    DEBUFF_DOT_BLOOD = 17,
    DEBUFF_DOT_ICE = 18,
    DEBUFF_DOT_ELE = 19,
    DEBUFF_DECREASE_DEF = 20,
    DEBUFF_DECREASE_BLOCK = 21,
    BUFF_INCREASE_ATT = 22,
    DEBUFF_DECREASE_ATT = 23,
    BUFF_HEAL = 24,
    BUFF_INCREASE_CRITICAL = 25,
    DEBUFF_DECREASE_CRITICAL = 26,
    BUFF_INCREASE_RESIST = 27,
    DEBUFF_DECREASE_RESIST = 28,
    BUFF_DURATION_HEAL = 35,
    DEBUFF_SILENT = 36,
    BUFF_REMOVE_DEBUFF = 37,
    DEBUFF_FREEZ = 38,
    BUFF_MANA_EXPLOSION = 39,
    BUFF_CONTRACT_EXTENSION = 40,
    BUFF_REFLECT_DAMAGE = 41,
    DEBUFF_PROVOKE = 42,
    BUFF_REVIVE = 43,
    BUFF_DURATION_HEAL_ALWAYS = 44,
    BUFF_INCREASE_ATTRIBUTE = 45,
    DEBUFF_CAPTIVATE = 46,
    BUFF_RESIST = 47,
    INCREASE_DROP = 48,
    INCREASE_EXP = 49,
    INCREASE_GOLD = 50,
    Petrification = 51,
    CancelBuff = 52,
}
