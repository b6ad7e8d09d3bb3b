using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class User
{
    public User() { }
    public UserBag Bag { get; set; }
    public ValueChange Exp { get; set; }
    public int GateNo { get; set; }
    public void ItemMailGetShow() { throw new System.NotImplementedException("game data and server"); }
    public ValueChange Level { get; set; }
    public Creature MascotCreature { get; set; }
    public int NeedExp { get; set; }
    public string NickName { get; set; }
    public int No { get; set; }
    public Dictionary<string, int> PackageBannerBuyCountDic { get; set; }
    public DateTime PremiumMonthlyPaymentEndDate { get; set; }
    public int ScenarioNo { get; set; }
    public int ScenarioStep { get; set; }
    public List<BannerSummon> SummonBannerList { get; set; }
    public string UniqueCode { get; set; }
}
