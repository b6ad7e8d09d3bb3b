using UnityEngine;

/// <summary>
/// The push notification switches, kept across runs: IsPush for all pushes, IsPushNight for those sent
/// at night.
/// </summary>
public class PushManager : SingleInstance<PushManager>
{
    public bool IsPush
    {
        get { return GetSetting("IsPush"); }
        set { SetSetting("IsPush", value); }
    }

    public bool IsPushNight
    {
        get { return GetSetting("IsPushNight"); }
        set { SetSetting("IsPushNight", value); }
    }

    // A switch is on until the player turns it off.
    static bool GetSetting(string key)
    {
        return PlayerPrefs.GetInt(key, 1) == 1;
    }

    static void SetSetting(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
