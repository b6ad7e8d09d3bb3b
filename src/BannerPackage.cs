/*
 * Package banner that lists payment keys from a JSON array and limits how often each item can be
 * bought. For each key it builds a buy key from the banner number and the index, and that key is
 * looked up in the player's purchase counts. IsEnableView adds a check to the Banner checks: at
 * least one item must still be under EnableBuyCount. PayPrice and PayPriceString resolve an item's
 * price through client data.
 */
using System.Collections.Generic;
using SimpleJSON;

public class BannerPackage : Banner
{
    private string _BannerKey;
    private List<int> _KeyList = new List<int>();
    private List<string> _BuyKeyList = new List<string>();
    private int _EnableBuyCount;

    public List<string> BuyKeyList { get { return _BuyKeyList; } }

    protected BannerPackage() { }
    public BannerPackage(JSONNode data, int UserNo)
        : base(data[0].AsInt, data[3].Value, data[4].AsInt, data[5].AsInt, data[6].AsInt, data[7].AsInt, data[8].AsInt)
    {
        for (int i = 0; i < data[2].Count; i++)
        {
            this._KeyList.Add(data[2][i].AsInt);
            // Banner 12 gives buy keys 12-0, 12-1 and so on, the same form SpecialPackage builds
            // when it checks purchases.
            this._BuyKeyList.Add(CommonNew.StrBuilder.AppendFormat("{0}-{1}", this.BannerNo, i).ToString());
        }

        this._EnableBuyCount = data[1].AsInt;
        this._BannerKey = CommonNew.StrBuilder.AppendFormat("{0}_BP_{1}", UserNo, BannerNo).ToString();
    }

    public List<int> KeyList
    {
        get
        {
            return _KeyList;
        }
    }

    public float PayPrice(int Index)
    {
        // An index past the list gives a price of 0.
        if (KeyList.Count > Index)
            return (SingleInstance<ClientDataManager>.Instance.getPaymentPrice(SingleInstance<ClientDataManager>.Instance.getPaymentKey(KeyList[Index])));
        return 0f;
    }

    public string PayPriceString(int Index)
    {
        if (KeyList.Count > Index)
            return SingleInstance<ClientDataManager>.Instance.getPaymentPriceString(SingleInstance<ClientDataManager>.Instance.getPaymentKey(KeyList[Index]));
        return "0";
    }

    public override string BannerKey
    {
        get
        {
            return _BannerKey;
        }
    }

    public int EnableBuyCount
    {
        get
        {
            return _EnableBuyCount;
        }
    }

    public override bool IsEnableView(ENUM_VIEW_TYPE TargetViewType)
    {
        // The base call runs first, so it records the view type even when every item turns out to
        // be sold out.
        if (base.IsEnableView(TargetViewType))
        {
            for (int i = 0; i < _BuyKeyList.Count; i++)
            {
                int checkBuyCount = 0;
                if (MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic.ContainsKey(_BuyKeyList[i]))
                {
                    checkBuyCount = MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic[_BuyKeyList[i]];
                }
                // A limit of 2 with one purchase still shows the banner, and a missing record
                // counts as 0. A limit of 0 or an empty key list never shows it.
                if (EnableBuyCount > checkBuyCount)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
