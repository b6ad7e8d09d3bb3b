using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Scene
{
    public static void ClearAllScene() { throw new System.NotImplementedException("popup framework"); }
    public static Scene FocusScene { get; set; }
    public static string FocusSceneName { get; set; }
    public static void LogOut(bool flag) { throw new System.NotImplementedException("popup framework"); }
    public static bool onClickBackKey() { throw new System.NotImplementedException("popup framework"); }
    public static void PopScene() { throw new System.NotImplementedException("popup framework"); }
    public static void ShowScene(string sceneName, bool isContinue = true, bool isSceneLoading = false, int sceneLoadingIndex = -1) { throw new System.NotImplementedException("popup framework"); }
}
