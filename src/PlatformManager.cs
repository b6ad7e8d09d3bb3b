/*
 * Forwards login, purchase and user key requests to the Android or iOS manager chosen from the
 * running platform. It also covers platform flows with a blocking popup. If the app resumes while
 * such a flow is still marked active, the popup is removed and a fail callback runs.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoSingleInstance<PlatformManager>, CommonPlatform
{
    public string UserKey => platform.UserKey;

    CommonPlatform platform
    {
        get
        {
            // Resolved on every access; on any other runtime platform, the editor included, it
            // stays null, so the forwarding members need Android or iOS.
            CommonPlatform _platform = null;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _platform = MonoSingleInstance<AndroidManager>.Instance;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _platform = MonoSingleInstance<iOSManager>.Instance;
                    break;
            }

            return _platform;
        }
    }

    private void Start()
    {
        CommonPlatform _platform = platform;
    }

    public void Login(System.Action callback)
    {
        platform.Login(callback);
    }

    public void Purchase(string Id, System.Action<bool> callback)
    {
        platform.Purchase(Id, callback);
    }

    float PauseTime = 0f;
    bool IsPlatformEvent = false;
    System.Action PlatformFailCallback = null;

    void OnApplicationPause(bool IsPause)
    {
        if (IsPause)
        {
            // Pause start in real seconds since startup, compared on resume.
            PauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            StartCoroutine(PlatformRoutine());
            // Logs out only with a focused scene and a long enough pause, e.g. paused at 100 and
            // resumed at 400 with CheckWaitMaxTime 300 gives 300 <= 300.
            if (null != Scene.FocusScene
                && SingleInstance<GameManager>.Instance.CheckWaitMaxTime <= (Time.realtimeSinceStartup - PauseTime))
            {
                Scene.LogOut(false);
            }
        }
    }

    public void PlatformEvent(bool isActive, System.Action callback = null)
    {
        // Each call replaces the fail callback; PlatformEvent(false) also clears it to null.
        IsPlatformEvent = isActive;
        PlatformFailCallback = callback;

        if (IsPlatformEvent)
        {
            PopupInstance<Popup_Prevent>.Show();
        }
        else if (true == PopupInstance<Popup_Prevent>.IsActive)
        {
            PopupInstance<Popup_Prevent>.Hide();
        }
    }

    IEnumerator PlatformRoutine()
    {
        // Waiting three frames lets resume handling call PlatformEvent(false) first; only if the
        // event is still active does the fail callback run.
        yield return null; yield return null; yield return null;

        if (IsPlatformEvent)
        {
            if (null != PlatformFailCallback)
            {
                PlatformFailCallback();
            }
            PlatformEvent(false);
        }
    }
}
