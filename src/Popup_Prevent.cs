/// <summary>
/// Blocks every touch while a platform or server step is under way. The back key does not close it.
/// </summary>
public class Popup_Prevent : PopupInstance<Popup_Prevent>
{
    static Popup_Prevent()
    {
        _IsPreventTouch = true;
        _IsBg = false;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Prevent";
    }

    protected override void onClickExit() { }
}
