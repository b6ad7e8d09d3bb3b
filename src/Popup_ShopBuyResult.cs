/// <summary>
/// The item just bought. Closing it runs exitCallback.
/// </summary>
public class Popup_ShopBuyResult : PopupInstance<Popup_ShopBuyResult>
{
    public Cell_ItemDefaultInfo ProductInfo;
    public UILabel NameLabel;
    public UILabel MessageLabel;
    public UIButton OkBtn;

    Item _UserItem;

    /// <summary>
    /// The prefab path and popup flags belong to the type, so the static constructor sets them only
    /// once.
    /// </summary>
    static Popup_ShopBuyResult()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_ShopBuyResult";
    }

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    public Item UserItem
    {
        get { return _UserItem; }
        // The value must not be null, since its ItemName is read; the message is the same
        // BuyComplete string for every item.
        set
        {
            _UserItem = value;
            ProductInfo.UserObj = value;
            NameLabel.text = value.ItemName;
            MessageLabel.text = SingleInstance<StringManager>.Instance.getString("BuyComplete");
        }
    }
}
