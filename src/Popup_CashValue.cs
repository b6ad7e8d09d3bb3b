/// <summary>
/// What the paid currency is worth and how it is used, from the settings.
/// </summary>
public class Popup_CashValue : PopupInstance<Popup_CashValue>
{
    public UILabel InfoLabel;
    public UIButton CloseBtn;

    static Popup_CashValue()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = true;
        _PopupName = "Prefabs/UI/Popup/Popup_CashValue";
    }

    protected override void onInit()
    {
        base.onInit();
        CloseBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
        InfoLabel.text = SingleInstance<StringManager>.Instance.getString("CashValueInfo");
    }
}
