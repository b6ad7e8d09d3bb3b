/*
 * Names the tracked one-off game events; each member's value is its position, with
 * Token_First_Team_setting at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum TrackingEventType
{
    Token_First_Team_setting,
    First_Stage_Clear_1_1,
    First_Weapon_Equip,
    First_Login_Bonus,
    First_Stage_Clear_1_2,
    Resource_Download_Complete,
    Creature_New_User,
    Intro_Scenario_Play,
}
