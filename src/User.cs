/*
 * Holds one player's state and merges server replies into it: setJsonData reads user_data key by
 * key and hands the bag object to UserBag, getResource reads the private resource dictionary that
 * setJsonData fills, and ItemMailGetShow shows the bag's mail objects in Popup_ItemGet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A player: the logged-in one (AccountManager.Player) or another one met in the game. The
/// server's replies carry the player's data as "user_data" and "bag"; only the keys present change.
/// </summary>
public class User
{
    /// <summary>
    /// A type that has never been set reads as zero through getResource.
    /// </summary>
    Dictionary<Item.ENUM_ITEM_BUY_TYPE, int> _Resources = new Dictionary<Item.ENUM_ITEM_BUY_TYPE, int>();

    public User()
    {
        Bag = new UserBag();
        Level = new ValueChange(1);
        Exp = new ValueChange(0);
        NickName = string.Empty;
        UniqueCode = string.Empty;
        PackageBannerBuyCountDic = new Dictionary<string, int>();
        SummonBannerList = new List<BannerSummon>();
    }

    public UserBag Bag { get; private set; }
    public ValueChange Exp { get; private set; }
    public ValueChange Level { get; private set; }
    public int GateNo { get; set; }
    public Creature MascotCreature { get; set; }
    public int NeedExp { get; set; }
    public string NickName { get; set; }
    public int No { get; set; }
    public Dictionary<string, int> PackageBannerBuyCountDic { get; private set; }
    public DateTime PremiumMonthlyPaymentEndDate { get; set; }
    public int ScenarioNo { get; set; }
    public int ScenarioStep { get; set; }
    public List<BannerSummon> SummonBannerList { get; private set; }
    public string UniqueCode { get; set; }

    /// <summary>
    /// Gold, cash, garnet or stamina owned.
    /// </summary>
    public int getResource(Item.ENUM_ITEM_BUY_TYPE type)
    {
        int value;
        // TryGetValue leaves value at 0 when the type is missing, for example before the first
        // reply.
        _Resources.TryGetValue(type, out value);
        return value;
    }

    public void setJsonData(JSONNode reply)
    {
        JSONNode data = reply["user_data"];
        // This relies on SimpleJSON's missing key comparing equal to null; a reply without
        // user_data changes no user field, but the bag is still read below.
        if (data != null)
        {
            No = Read(data, "user_no", No);
            NickName = data["nick_name"] != null ? data["nick_name"].Value : NickName;
            UniqueCode = data["unique_code"] != null ? data["unique_code"].Value : UniqueCode;
            Level.Value = Read(data, "level", Level.Value);
            Exp.Value = Read(data, "exp", Exp.Value);
            NeedExp = Read(data, "need_exp", NeedExp);
            GateNo = Read(data, "gate_no", GateNo);
            ScenarioNo = Read(data, "scenario_no", ScenarioNo);
            ScenarioStep = Read(data, "scenario_step", ScenarioStep);
            foreach (Item.ENUM_ITEM_BUY_TYPE type in new[] { Item.ENUM_ITEM_BUY_TYPE.GOLD, Item.ENUM_ITEM_BUY_TYPE.CASH, Item.ENUM_ITEM_BUY_TYPE.GARNET, Item.ENUM_ITEM_BUY_TYPE.STAMINA })
                _Resources[type] = Read(data, type.ToString().ToLower(), getResource(type));
            if (data["mascot_no"] != null)
                MascotCreature = new Creature(data["mascot_no"].AsInt);
            if (data["premium_end_date"] != null)
                PremiumMonthlyPaymentEndDate = SingleInstance<GameManager>.Instance.ConvertToDateTime(data["premium_end_date"].Value);
            if (data["package_buy"] != null)
            {
                // package_buy replaces the whole dictionary: after {"p1":1,"p2":1}, a reply with
                // {"p1":2} leaves only p1 = 2.
                PackageBannerBuyCountDic.Clear();
                for (int i = 0; i < data["package_buy"].Count; ++i)
                    PackageBannerBuyCountDic[data["package_buy"][i].Key] = data["package_buy"][i].AsInt;
            }
            if (data["summon_banner"] != null)
            {
                // summon_banner likewise replaces the whole list, with one BannerSummon per array
                // element, kept in order.
                SummonBannerList.Clear();
                for (int i = 0; i < data["summon_banner"].Count; ++i)
                    SummonBannerList.Add(new BannerSummon(data["summon_banner"][i]));
            }
        }
        if (reply["bag"] != null)
            Bag.setJsonData(reply["bag"]);
    }

    static int Read(JSONNode data, string key, int old)
    {
        // An absent key returns old: Read(data, "level", 3) with no level key gives 3.
        return data[key] != null ? data[key].AsInt : old;
    }

    /// <summary>
    /// Shows what came in by mail (a package bought), if anything did.
    /// </summary>
    public void ItemMailGetShow()
    {
        // The copy keeps AddRange from touching the bag's own list; get-mail objects come first,
        // then the others.
        List<CommonObj> list = new List<CommonObj>(Bag.MailGetObjs);
        list.AddRange(Bag.MailEtcObjs);
        if (list.Count == 0)
            return;

        Popup_ItemGet popup = PopupInstance<Popup_ItemGet>.Show();
        popup.setGetList(list);
        popup.ShowReward(SingleInstance<StringManager>.Instance.getString("ItemGetMail"), false);
    }
}
