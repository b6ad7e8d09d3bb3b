using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of scenes; the top one is shown. Scenes themselves are not written here: each scene is a
/// plain root object named after it.
/// </summary>
public class Scene
{
    static List<Scene> SceneList = new List<Scene>();

    string Name;
    GameObject Root;

    Scene(string name)
    {
        Name = name;
        Root = new GameObject(name);
    }

    public static Scene FocusScene
    {
        get { return SceneList.Count > 0 ? SceneList[SceneList.Count - 1] : null; }
    }

    public static string FocusSceneName
    {
        get { return FocusScene != null ? FocusScene.Name : string.Empty; }
    }

    /// <summary>
    /// With IsContinue the new scene goes on top of the current one, which PopScene brings back;
    /// without it the new scene replaces the current one.
    /// </summary>
    public static void ShowScene(string sceneName, bool IsContinue = true, bool IsSceneLoading = false, int SceneLoadingIndex = -1)
    {
        if (FocusScene != null && !IsContinue)
            Drop();
        else if (FocusScene != null)
            FocusScene.Root.SetActive(false);
        SceneList.Add(new Scene(sceneName));
        Debug.Log("[Scene] ShowScene " + sceneName + (IsSceneLoading ? " (loading screen " + SceneLoadingIndex + ")" : ""));
    }

    public static void PopScene()
    {
        if (FocusScene == null)
            return;
        Drop();
        if (FocusScene != null)
            FocusScene.Root.SetActive(true);
        Debug.Log("[Scene] PopScene, now " + FocusSceneName);
    }

    public static void ClearAllScene()
    {
        while (FocusScene != null)
            Drop();
    }

    /// <summary>
    /// The back key when no popup is open: a scene on top of another goes back to it. The lobby and a
    /// scene with none beneath do nothing and return false, so the caller offers to quit.
    /// </summary>
    public static bool onClickBackKey()
    {
        if (SceneList.Count <= 1 || FocusSceneName == "LobbyScene")
            return false;
        PopScene();
        return true;
    }

    /// <summary>
    /// Ends the session: every popup and scene goes, with the logged-in player, and the intro starts
    /// again. With IsForget the saved login is dropped too (signed out of its platform), so the intro
    /// asks how to log in.
    /// </summary>
    public static void LogOut(bool IsForget)
    {
        Debug.Log("[Scene] LogOut" + (IsForget ? ", saved login forgotten" : ""));
        SingleInstance<PopupManager>.Instance.DestroyAll();
        MonoSingleInstance<AccountManager>.Instance.Player = null;
        if (IsForget)
        {
            switch (SingleInstance<GameManager>.Instance.LoginType)
            {
                case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
                    if (PLServiceManager.Facebook != null)
                        PLServiceManager.Facebook.signOut();
                    break;
                case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
                case GameManager.ENUM_LOGIN_PLATFORM.IOS:
                    PLServiceManager.GamePlatformInstance.signOut();
                    break;
            }
            SingleInstance<GameManager>.Instance.LoginType = GameManager.ENUM_LOGIN_PLATFORM.NONE;
        }
        ClearAllScene();
        ShowScene("IntroScene");
    }

    internal static void ShowUI(bool IsShow)
    {
        if (FocusScene != null)
            FocusScene.Root.SetActive(IsShow);
    }

    static void Drop()
    {
        Object.Destroy(FocusScene.Root);
        SceneList.RemoveAt(SceneList.Count - 1);
    }
}
