using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class QuestBeginerManager : MonoSingleInstance<QuestBeginerManager>
{
    public void CheckForQuestBeginer() { throw new System.NotImplementedException("equipment"); }
}
