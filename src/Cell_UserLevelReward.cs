using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_UserLevelReward : Common_Init
{
    public CommonObj UserObj { get; set; }
}
