using UnityEngine;

/// <summary>
/// The tutorial the player is going through, kept across runs ("TutorialNo"; 0 when none runs).
/// Tutorials and the contents they open share one numbering: a content opens once the tutorials
/// before it are done.
/// </summary>
public class TutorialManager : SingleInstance<TutorialManager>
{
    public enum TutorialStartTrigger
    {
        Doing,
    }

    int TutorialNo
    {
        get { return PlayerPrefs.GetInt("TutorialNo", 0); }
    }

    /// <summary>
    /// True when a tutorial leads at this point (key: the step's screen, empty for any), so that
    /// other guides keep back; with IsShow its step is shown.
    /// </summary>
    public bool CheckTutorial(string key, TutorialManager.TutorialStartTrigger trigger, bool IsShow)
    {
        if (TutorialNo == 0)
            return false;
        if (IsShow)
            Debug.Log(CommonNew.StrBuilder.AppendFormat("[Tutorial] {0} {1} {2}", TutorialNo, trigger, key).ToString());
        return true;
    }

    /// <summary>
    /// With IsMessage a content still closed says so.
    /// </summary>
    public bool IsAbleContent(int contentNo, bool IsMessage)
    {
        bool IsAble = TutorialNo == 0 || TutorialNo > contentNo;
        if (!IsAble && IsMessage)
            PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("ContentLock"));
        return IsAble;
    }

    public bool IsRunningTutorial(int tutorialNo)
    {
        return TutorialNo == tutorialNo;
    }
}
