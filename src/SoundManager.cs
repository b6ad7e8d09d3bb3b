using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class SoundManager : SingleInstance<SoundManager>
{
    public bool IsBgSound { get; set; }
    public bool IsEffectSound { get; set; }
    public bool IsVibrate { get; set; }
    public bool IsVoice { get; set; }
    public void playEffect(string bundleName, string clipName, bool flag, float volume = 1) { throw new System.NotImplementedException("game data and server"); }
    public void PlayLobbyBgm() { throw new System.NotImplementedException("game data and server"); }
    public void stopSoundBg() { throw new System.NotImplementedException("game data and server"); }
}
