/*
 * Four members valued zero to three, in the order listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum UnableStatus
{
    Move,
    Anchor,
    ReciveBuff,
    ReciveDebuff,
}
