using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Entering a coupon code; OK sends it to the server and tells how it went.
/// </summary>
public class Popup_Coupon : PopupInstance<Popup_Coupon>
{
    public UIInput CouponInput;
    public UIButton OkBtn;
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
        OkBtn.onClick.Add(new EventDelegate(this, "onClickOk"));
        CloseBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();
        CouponInput.value = string.Empty;
    }

    void onClickOk()
    {
        if (string.IsNullOrEmpty(CouponInput.value))
            return;
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields.Add("coupon_code", CouponInput.value);
        SingleInstance<NetworkManager>.Instance.requestApi("game_user/coupon_use.php", fields, ResponseCoupon);
    }

    void ResponseCoupon(JSONNode data)
    {
        onClickExit();
        PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString(data["error"] == null ? "CouponSuccess" : "CouponError"));
    }
}
