using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Creature : CommonObj
{
    public Creature(int creatureNo) { }
    public static string getTypeSpriteNameWithType(ENUM_CREATURE_TYPE type) { throw new System.NotImplementedException("game data and server"); }
    public static bool IsEqualType(List<ENUM_CREATURE_TYPE> types) { throw new System.NotImplementedException("game data and server"); }
    public CreatureAbility mAbility;
    public CreatureInfo mInfo;
    public void setData(int a, int b, int c, int d, int e, int f, int g) { throw new System.NotImplementedException("game data and server"); }
}
