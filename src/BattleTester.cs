/*
 * A MonoSingleInstance component holding enemy and player integer arrays, both null until
 * assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BattleTester : MonoSingleInstance<BattleTester>
{
    public int[] Enemy_CharacterNumArrays;
    public int[] Player_CharacterNumArrays;
}
