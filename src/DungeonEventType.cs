/*
 * Two dungeon event kinds: POINT_DUNGEON is zero and STAMP_DUNGEON is one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum DungeonEventType
{
    POINT_DUNGEON,
    STAMP_DUNGEON,
}
