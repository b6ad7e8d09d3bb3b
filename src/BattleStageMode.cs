/*
 * Lists the battle modes, valued from ADVENTURE at zero to TEST_MODE at eight in the order
 * declared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum BattleStageMode
{
    ADVENTURE,
    ARENA_BATTLE,
    TIME_ATTACK,
    BOSS_RAID,
    RUMBLE_BATTLE,
    RAID_BATTLE,
    GATE_DEFENSE,
    GUILD_GREAT_BATTLE,
    TEST_MODE,
}
