/// <summary>
/// The coupon popup, with its close button.
/// </summary>
public class Popup_Coupon : PopupInstance<Popup_Coupon>
{
    public UIButton CloseBtn;

    static Popup_Coupon()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Coupon";
    }

    protected override void onInit()
    {
        base.onInit();
        CloseBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }
}
