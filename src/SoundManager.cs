using UnityEngine;

/// <summary>
/// Sound switches kept across runs, and the playing of sounds. There is no audio device here: the
/// clips are placeholders and each play or stop is logged.
/// </summary>
public class SoundManager : SingleInstance<SoundManager>
{
    string BgmName;

    public bool IsBgSound
    {
        get { return GetSetting("IsBgSound"); }
        set
        {
            SetSetting("IsBgSound", value);
            if (BgmName != null)
                Debug.Log("[Sound] bgm " + BgmName + (value ? " play" : " stop"));
        }
    }

    public bool IsEffectSound
    {
        get { return GetSetting("IsEffectSound"); }
        set { SetSetting("IsEffectSound", value); }
    }

    public bool IsVibrate
    {
        get { return GetSetting("IsVibrate"); }
        set { SetSetting("IsVibrate", value); }
    }

    public bool IsVoice
    {
        get { return GetSetting("IsVoice"); }
        set { SetSetting("IsVoice", value); }
    }

    /// <summary>
    /// Plays the clip of the bundle when effect sounds are on.
    /// </summary>
    public void playEffect(string bundleName, string clipName, bool flag, float volume = 1f)
    {
        if (IsEffectSound)
            Debug.Log("[Sound] effect " + bundleName + "/" + clipName + " volume " + volume);
    }

    public void PlayLobbyBgm()
    {
        BgmName = "bgm_lobby";
        if (IsBgSound)
            Debug.Log("[Sound] bgm " + BgmName + " play");
    }

    public void stopSoundBg()
    {
        if (BgmName != null && IsBgSound)
            Debug.Log("[Sound] bgm " + BgmName + " stop");
        BgmName = null;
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
