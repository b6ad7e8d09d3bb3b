/// <summary>
/// The terms of service, to read (VIEW).
/// </summary>
public class Popup_AccessTerms : PopupInstance<Popup_AccessTerms>
{
    public UILabel TermsLabel;
    public UIButton CloseBtn;

    static Popup_AccessTerms()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_AccessTerms";
    }

    protected override void onInit()
    {
        base.onInit();
        CloseBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
        TermsLabel.text = SingleInstance<StringManager>.Instance.getString("AccessTermsText");
    }

    public Popup_AccessTerms.ENUM_ACCESSTERMS_TYPE Type { get; set; }

    public enum ENUM_ACCESSTERMS_TYPE
    {
        VIEW,
    }
}
