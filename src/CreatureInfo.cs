/*
 * Holds one CharType field, which defaults to NONE, the enum's zero value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CreatureInfo
{
    public ENUM_CREATURE_TYPE CharType;
}
