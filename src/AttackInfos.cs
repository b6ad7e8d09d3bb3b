/*
 * Pairs the attacking creature with a damage amount, both public fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AttackInfos
{
    public AttackInfos() { }
    public CreatureBasic attackerCreature;
    public int damage;
}
