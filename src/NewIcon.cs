using System;
using UnityEngine;

/// <summary>
/// "New" marks keyed by name. Once seen, a mark stays away for a delay; the time is kept across runs.
/// </summary>
public class NewIcon
{
    public static void setNewListDelay(string key, int delaySeconds)
    {
        PlayerPrefs.SetString("NewIcon_" + key, DateTime.Now.AddSeconds(delaySeconds).Ticks.ToString());
    }

    internal static bool IsNew(string key)
    {
        string ticks = PlayerPrefs.GetString("NewIcon_" + key);
        return ticks == "" || long.Parse(ticks) <= DateTime.Now.Ticks;
    }
}
