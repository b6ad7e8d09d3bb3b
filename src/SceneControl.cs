using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The control of the battle scene (PlayGameScene, whose content is not written here), on the scene's
/// object named SceneControl.
/// </summary>
public class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Every creature stops fighting: the battle no longer runs, so damage over time and the guardian
    /// skills end.
    /// </summary>
    public void setCreatureBattleFinishStatus()
    {
        SingleInstance<BattleDataManager>.Instance.isBattleStatus = false;
        Debug.Log("[Battle] creatures set to battle finished");
    }
}
