using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GameManager : SingleInstance<GameManager>
{
    public BattleSpeedKind BattleSpeed { get; set; }
    public void ChangeStar(UISprite star, int rarity) { throw new System.NotImplementedException("game data and server"); }
    public float CheckWaitMaxTime { get; set; }
    public DateTime ConvertToDateTime(string value) { throw new System.NotImplementedException("game data and server"); }
    public GameManager.ENUM_DEVELOP_TYPE DevelopType { get; set; }
    public static string ExternalAssetPath { get; set; }
    public string GameLanguage { get; set; }
    public GameManager.ENUM_STORE_PLATFORM GameStore { get; set; }
    public string GameVersion { get; set; }
    public string GameViewVersion { get; set; }
    public List<UISprite> InitRarityGrid(UIGrid grid, float scale) { throw new System.NotImplementedException("game data and server"); }
    public bool IsGiantEffect { get; set; }
    public GameManager.ENUM_LOGIN_PLATFORM LoginType { get; set; }
    public Item makeItem(int itemNo) { throw new System.NotImplementedException("game data and server"); }
    public CommonObj MakeObj(JSONNode data) { throw new System.NotImplementedException("game data and server"); }
    public DateTime NowDate { get; set; }
    public double NowTime { get; set; }
    public void resetDefaultGameStore() { throw new System.NotImplementedException("game data and server"); }
    public void setItemImage(UISprite sprite, Item item, bool flag) { throw new System.NotImplementedException("game data and server"); }
    public void setRarityBox(UISprite sprite, Item item) { throw new System.NotImplementedException("game data and server"); }

    public enum ENUM_DEVELOP_TYPE
    {
        ALPHA,
    }

    public enum ENUM_LOGIN_PLATFORM
    {
        NONE,
        GUEST,
        FACEBOOK,
        ANDROID,
        IOS,
    }

    public enum ENUM_STORE_PLATFORM
    {
        GOOGLE_STORE,
        APP_STORE,
        ONE_STORE,
        CULTURELAND_STORE,
        XimPay,
    }
}
