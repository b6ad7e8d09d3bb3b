using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ClientDataManager : SingleInstance<ClientDataManager>
{
    public string getAccessTermUpdateTime() { throw new System.NotImplementedException("game data and server"); }
    public string getClientData(string key) { throw new System.NotImplementedException("game data and server"); }
    public string getFlexibleClientData(string key) { throw new System.NotImplementedException("game data and server"); }
    public List<Item.ItemInfoData> getItemInfoList() { throw new System.NotImplementedException("game data and server"); }
    public int getPayKeyNo(string payKey) { throw new System.NotImplementedException("game data and server"); }
    public string getPaymentCurrency(string payKey) { throw new System.NotImplementedException("game data and server"); }
    public string getPaymentKey(int payKeyNo) { throw new System.NotImplementedException("game data and server"); }
    public string getPaymentKey(int payKeyNo, GameManager.ENUM_STORE_PLATFORM store) { throw new System.NotImplementedException("game data and server"); }
    public List<string> getPaymentKeyList() { throw new System.NotImplementedException("game data and server"); }
    public float getPaymentPrice(string payKey) { throw new System.NotImplementedException("game data and server"); }
    public string getPaymentPriceString(string payKey) { throw new System.NotImplementedException("game data and server"); }
    public int getPayType(string payKey) { throw new System.NotImplementedException("game data and server"); }
    public string getUserClientData(string key) { throw new System.NotImplementedException("game data and server"); }
    public List<KeyValuePair<int, List<CommonObj>>> getUserLevelUpAllReward() { throw new System.NotImplementedException("game data and server"); }
    public List<CommonObj> getUserLevelUpReward(int level) { throw new System.NotImplementedException("game data and server"); }
    public bool IsAcecessTerms() { throw new System.NotImplementedException("game data and server"); }
    public void setGameClientData(string key, string value) { throw new System.NotImplementedException("game data and server"); }
    public void setPayData(string payKey, PaymentData data) { throw new System.NotImplementedException("game data and server"); }
}
