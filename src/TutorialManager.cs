using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class TutorialManager : SingleInstance<TutorialManager>
{
    public bool CheckTutorial(string key, TutorialManager.TutorialStartTrigger trigger, bool flag) { throw new System.NotImplementedException("equipment"); }
    public bool IsAbleContent(int contentNo, bool flag) { throw new System.NotImplementedException("equipment"); }
    public bool IsRunningTutorial(int tutorialNo) { throw new System.NotImplementedException("equipment"); }

    public enum TutorialStartTrigger
    {
        Doing,
    }
}
