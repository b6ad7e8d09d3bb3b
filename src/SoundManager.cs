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
        get { return PlayerPrefs.GetInt("IsBgSound", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("IsBgSound", value ? 1 : 0);
            if (BgmName != null)
                Debug.Log("[Sound] bgm " + BgmName + (value ? " play" : " stop"));
        }
    }

    public bool IsEffectSound
    {
        get { return PlayerPrefs.GetInt("IsEffectSound", 1) == 1; }
        set { PlayerPrefs.SetInt("IsEffectSound", value ? 1 : 0); }
    }

    public bool IsVibrate
    {
        get { return PlayerPrefs.GetInt("IsVibrate", 1) == 1; }
        set { PlayerPrefs.SetInt("IsVibrate", value ? 1 : 0); }
    }

    public bool IsVoice
    {
        get { return PlayerPrefs.GetInt("IsVoice", 1) == 1; }
        set { PlayerPrefs.SetInt("IsVoice", value ? 1 : 0); }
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
}
