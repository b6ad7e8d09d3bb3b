using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_UserLevelUpNext : Common_Init
{
    public void setReward(int level, List<CommonObj> rewards) { throw new System.NotImplementedException("level-up"); }
}
