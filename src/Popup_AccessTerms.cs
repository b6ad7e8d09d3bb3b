using SimpleJSON;

/// <summary>
/// The terms of service, to read (VIEW): the terms held on the client (DBManager), else the short text.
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
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();
        JSONNode terms = SingleInstance<DBManager>.Instance.getAccessTerm();
        TermsLabel.text = terms == null ? SingleInstance<StringManager>.Instance.getString("AccessTermsText") : terms[1].Value + "\n" + terms[2].Value;
    }

    public Popup_AccessTerms.ENUM_ACCESSTERMS_TYPE Type { get; set; }

    public enum ENUM_ACCESSTERMS_TYPE
    {
        VIEW,
    }
}
