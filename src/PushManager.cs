using UnityEngine;

/// <summary>
/// The push notification switches, kept across runs: IsPush for all pushes, IsPushNight for those sent
/// at night.
/// </summary>
public class PushManager : SingleInstance<PushManager>
{
    public bool IsPush
    {
        get { return PlayerPrefs.GetInt("IsPush", 1) == 1; }
        set { PlayerPrefs.SetInt("IsPush", value ? 1 : 0); }
    }

    public bool IsPushNight
    {
        get { return PlayerPrefs.GetInt("IsPushNight", 1) == 1; }
        set { PlayerPrefs.SetInt("IsPushNight", value ? 1 : 0); }
    }
}
