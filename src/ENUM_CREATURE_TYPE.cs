/*
 * NONE is zero, so it is the default for fields of this type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum ENUM_CREATURE_TYPE
{
    NONE,
    EXP_BONUS,
}
