/*
 * Special shop package that extends the BannerPackage JSON with a title, an end date, a monthly
 * flag, a package key number, per-level reward objects and a level-package flag. IsEnableBuy and
 * getStatusString apply the same rules to each item. Monthly packs depend only on the player's
 * premium monthly end date. Other packs depend on the level and on the buy count kept under the
 * key banner number-index. The player's number goes into the BannerKey.
 */
using SimpleJSON;
using System.Collections.Generic;
using System;

public class SpecialPackage : BannerPackage
{
    private bool _isMonthlyPack;
    private string _title;
    private DateTime _endDate;

    public string title { get { return _title; } }
    public bool isMonthlyPack { get { return _isMonthlyPack; } }
    public int packageKeyNo { get; private set; }
    public Dictionary<string, CommonObj> levelPackageObjsDic { get; private set; }
    public bool isLevelPackage { get; private set; }
    public DateTime endDate { get { return _endDate; } }
    public bool isSelected { get; set; }

    public SpecialPackage(JSONNode data) :
        base(data, MonoSingleInstance<AccountManager>.Instance.Player.No)
    {
        _title = data[9].Value;
        _endDate = SingleInstance<GameManager>.Instance.ConvertToDateTime(data[10].Value);

        // An array shorter than 12 leaves the monthly flag false.
        if (data.Count >= 12)
            _isMonthlyPack = data[11].AsInt == 1;

        packageKeyNo = data[12].AsInt;

        levelPackageObjsDic = new Dictionary<string, CommonObj>();
        // Entry 13 is a JSON object keyed by level text, and each value becomes a reward object.
        for (int i = 0; i < data[13].Count; ++i)
        {
            var levelStr = data[13][i].Key;
            levelPackageObjsDic.Add(levelStr, SingleInstance<GameManager>.Instance.MakeObj(data[13][levelStr]));
        }

        isLevelPackage = data[14].AsInt == 1;
    }

    public bool IsEnableBuy(int index)
    {
        // An index of 2 with two keys fails, since 2 + 1 > 2.
        if (index + 1 > KeyList.Count)
            return false;

        if (_isMonthlyPack)
        {
            // Buyable only once NowDate reaches the end of the current monthly period; level and
            // buy counts are not checked.
            return SingleInstance<GameManager>.Instance.NowDate >= MonoSingleInstance<AccountManager>.Instance.Player.PremiumMonthlyPaymentEndDate;
        }
        bool IsBuy = true;
        var IsLevel = IsEnableLevel;

        // An EnableBuyCount of 0 means no purchase limit here, whereas in
        // BannerPackage.IsEnableView it hides the banner.
        if (EnableBuyCount > 0)
        {
            string keyCheck = CommonNew.StrBuilder.AppendFormat("{0}-{1}", BannerNo, index).ToString();
            int checkBuyCount = 0;
            if (MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic.ContainsKey(keyCheck))
            {
                checkBuyCount = MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic[keyCheck];
            }
            // With a limit of 1 and one recorded purchase, the item is sold out.
            if (checkBuyCount >= EnableBuyCount)
            {
                IsBuy = false;
            }
        }
        return IsBuy && IsLevel;
    }

    public string getStatusString(int index)
    {
        // An index out of range shows "0" instead of a price.
        if (index + 1 > KeyList.Count)
            return "0";

        if (_isMonthlyPack)
        {
            if (SingleInstance<GameManager>.Instance.NowDate < MonoSingleInstance<AccountManager>.Instance.Player.PremiumMonthlyPaymentEndDate)
            {
                return StringManager.Instance.getString("BuyComplete");
            }

            return PayPriceString(index);
        }

        if (EnableBuyCount > 0)
        {
            string keyCheck = CommonNew.StrBuilder.AppendFormat("{0}-{1}", BannerNo, index).ToString();
            int checkBuyCount = 0;
            if (MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic.ContainsKey(keyCheck))
            {
                checkBuyCount = MonoSingleInstance<AccountManager>.Instance.Player.PackageBannerBuyCountDic[keyCheck];
            }
            if (checkBuyCount >= EnableBuyCount)
            {
                return StringManager.Instance.getString("BuyComplete");
            }
        }

        return PayPriceString(index);
    }
}
