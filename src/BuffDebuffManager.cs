using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BuffDebuffManager : MonoSingleInstance<BuffDebuffManager>
{
    public void Prepared_FromObjName(string objName) { throw new System.NotImplementedException("battle"); }
    public void UseBuffDebuff(string objName, CreatureBasic target) { throw new System.NotImplementedException("battle"); }
}
