using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Anything the player can own or be given: an item (with equipment) or a creature.
/// </summary>
public class CommonObj
{
    public enum ENUM_COMMON_TYPE
    {
        ITEM,
        CREATURE,
    }

    protected ENUM_COMMON_TYPE _Type;

    public ENUM_COMMON_TYPE Type { get { return _Type; } }
    public Item AsItem { get { return this as Item; } }
    public Creature AsCreature { get { return this as Creature; } }

    /// <summary>
    /// The text under a reward icon.
    /// </summary>
    public virtual string ObjectShortName { get { return string.Empty; } }
}
