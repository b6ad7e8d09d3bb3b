using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class SceneControl
{
    public void setCreatureBattleFinishStatus() { throw new System.NotImplementedException("battle"); }
}
