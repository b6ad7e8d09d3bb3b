using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CreateCharacterManager : SingleInstance<CreateCharacterManager>
{
    public List<CreatureBasic> getListCharacter() { throw new System.NotImplementedException("battle"); }
    public List<CreatureBasic> getListMonster() { throw new System.NotImplementedException("battle"); }
}
