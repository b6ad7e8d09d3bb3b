using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The client data shipped with the game (Assets/Resources/Data/ClientData.json): plain values,
/// the item, creature and payment lists and the level-up rewards. The user's own client data is
/// kept across runs in PlayerPrefs.
/// </summary>
public class ClientDataManager : SingleInstance<ClientDataManager>
{
    JSONNode _Data;
    Dictionary<string, PaymentData> _PayData = new Dictionary<string, PaymentData>();

    JSONNode Data
    {
        get
        {
            if (_Data == null)
                _Data = JSON.Parse(Resources.Load<TextAsset>("Data/ClientData").text);
            return _Data;
        }
    }

    /// <summary>
    /// The value as text: a list or table comes back as its JSON; a missing key gives null.
    /// </summary>
    public string getClientData(string key)
    {
        JSONNode node = Data[key];
        if (node == null)
            return null;
        return node is JSONData ? node.Value : node.ToString();
    }

    /// <summary>
    /// A value that may differ by language: "key_language" first, then "key".
    /// </summary>
    public string getFlexibleClientData(string key)
    {
        string value = getClientData(CommonNew.StrBuilder.AppendFormat("{0}_{1}", key, SingleInstance<GameManager>.Instance.GameLanguage).ToString());
        return value ?? getClientData(key);
    }

    public string getUserClientData(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public void setGameClientData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// True once the terms are held on the client (DBManager).
    /// </summary>
    public bool IsAcecessTerms()
    {
        return !string.IsNullOrEmpty(getAccessTermUpdateTime());
    }

    public string getAccessTermUpdateTime()
    {
        JSONNode terms = SingleInstance<DBManager>.Instance.getAccessTerm();
        return terms == null ? string.Empty : terms[0].Value;
    }

    static JSONNode Find(JSONNode list, Predicate<JSONNode> match)
    {
        for (int i = 0; i < list.Count; ++i)
            if (match(list[i]))
                return list[i];
        return null;
    }

    /// <summary>
    /// The item list's entry; a missing number gives an empty node.
    /// </summary>
    public JSONNode getItemData(int itemNo)
    {
        return Find(Data["Items"], item => item["no"].AsInt == itemNo) ?? new JSONClass();
    }

    public JSONNode getCreatureData(int creatureNo)
    {
        return Find(Data["Creatures"], creature => creature["no"].AsInt == creatureNo) ?? new JSONClass();
    }

    /// <summary>
    /// The items sold for money, with their payment numbers.
    /// </summary>
    public List<Item.ItemInfoData> getItemInfoList()
    {
        List<Item.ItemInfoData> list = new List<Item.ItemInfoData>();
        for (int i = 0; i < Data["Items"].Count; ++i)
            if (Data["Items"][i]["pay_key"].AsInt > 0)
                list.Add(new Item.ItemInfoData { ItemNo = Data["Items"][i]["no"].AsInt, ItemPayKey = Data["Items"][i]["pay_key"].AsInt });
        return list;
    }

    // Payments: {"no", "type", "price", "price_string", "currency", "keys": {store name: store key}}.
    JSONNode getPayment(string payKey)
    {
        return Find(Data["Payments"], pay => Find(pay["keys"], key => key.Value == payKey) != null);
    }

    public string getPaymentKey(int payKeyNo)
    {
        return getPaymentKey(payKeyNo, SingleInstance<GameManager>.Instance.GameStore);
    }

    /// <summary>
    /// The store's key for the payment number; empty when that store has none.
    /// </summary>
    public string getPaymentKey(int payKeyNo, GameManager.ENUM_STORE_PLATFORM store)
    {
        JSONNode pay = Find(Data["Payments"], p => p["no"].AsInt == payKeyNo);
        return pay == null ? string.Empty : pay["keys"][store.ToString()].Value;
    }

    public List<string> getPaymentKeyList()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < Data["Payments"].Count; ++i)
        {
            string key = getPaymentKey(Data["Payments"][i]["no"].AsInt);
            if (!string.IsNullOrEmpty(key))
                list.Add(key);
        }
        return list;
    }

    /// <summary>
    /// -1 for a key no payment has.
    /// </summary>
    public int getPayKeyNo(string payKey)
    {
        JSONNode pay = getPayment(payKey);
        return pay == null ? -1 : pay["no"].AsInt;
    }

    /// <summary>
    /// 0 a shop item, 1 a package; -1 for a key no payment has.
    /// </summary>
    public int getPayType(string payKey)
    {
        JSONNode pay = getPayment(payKey);
        return pay == null ? -1 : pay["type"].AsInt;
    }

    /// <summary>
    /// The store's price once it has told it (setPayData), else the client data's.
    /// </summary>
    public float getPaymentPrice(string payKey)
    {
        PaymentData data;
        if (_PayData.TryGetValue(payKey, out data))
            return data.Price;
        JSONNode pay = getPayment(payKey);
        return pay == null ? 0f : (float)pay["price"].AsDouble;
    }

    public string getPaymentPriceString(string payKey)
    {
        PaymentData data;
        if (_PayData.TryGetValue(payKey, out data))
            return data.PriceString;
        JSONNode pay = getPayment(payKey);
        return pay == null ? string.Empty : pay["price_string"].Value;
    }

    public string getPaymentCurrency(string payKey)
    {
        PaymentData data;
        if (_PayData.TryGetValue(payKey, out data))
            return data.Currency;
        JSONNode pay = getPayment(payKey);
        return pay == null ? string.Empty : pay["currency"].Value;
    }

    public void setPayData(string payKey, PaymentData data)
    {
        _PayData[payKey] = data;
    }

    /// <summary>
    /// Every level with rewards, lowest level first.
    /// </summary>
    public List<KeyValuePair<int, List<CommonObj>>> getUserLevelUpAllReward()
    {
        List<KeyValuePair<int, List<CommonObj>>> list = new List<KeyValuePair<int, List<CommonObj>>>();
        JSONNode rewards = Data["UserLevelUpReward"];
        for (int i = 0; i < rewards.Count; ++i)
            list.Add(new KeyValuePair<int, List<CommonObj>>(int.Parse(rewards[i].Key), SingleInstance<ClientJSONManager>.Instance.GetItemList(rewards[i])));
        list.Sort((a, b) => a.Key.CompareTo(b.Key));
        return list;
    }

    /// <summary>
    /// null for a level without rewards.
    /// </summary>
    public List<CommonObj> getUserLevelUpReward(int level)
    {
        JSONNode rewards = Data["UserLevelUpReward"][level.ToString()];
        return rewards == null ? null : SingleInstance<ClientJSONManager>.Instance.GetItemList(rewards);
    }
}
