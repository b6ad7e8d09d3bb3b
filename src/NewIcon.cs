using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class NewIcon
{
    public static void setNewListDelay(string key, int delaySeconds) { throw new System.NotImplementedException("equipment"); }
}
