/// <summary>
/// The loading mark shown over a dim screen while a request is answered. The back key does not close
/// it.
/// </summary>
public class Popup_Loading : PopupInstance<Popup_Loading>
{
    static Popup_Loading()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Loading";
    }

    protected override void onClickExit() { }

    public enum LoadingType
    {
        Basic,
    }
}
