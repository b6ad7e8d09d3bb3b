using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The creatures of the battle: the player's characters and the monsters, filled as the battle
/// creates them.
/// </summary>
public class CreateCharacterManager : SingleInstance<CreateCharacterManager>
{
    List<CreatureBasic> listCharacter = new List<CreatureBasic>();
    List<CreatureBasic> listMonster = new List<CreatureBasic>();

    public List<CreatureBasic> getListCharacter()
    {
        return listCharacter;
    }

    public List<CreatureBasic> getListMonster()
    {
        return listMonster;
    }
}
