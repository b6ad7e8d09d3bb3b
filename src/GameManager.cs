using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Game-wide settings (Assets/Resources/Data/Settings.json), the server's clock and the makers of
/// items and creatures from client data.
/// </summary>
public class GameManager : SingleInstance<GameManager>
{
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

    static readonly DateTime Epoch = new DateTime(1970, 1, 1);

    JSONNode _Settings;
    string _GameLanguage;
    double _ServerTime;
    float _ServerTimeAt;

    public GameManager()
    {
        _Settings = JSON.Parse(Resources.Load<TextAsset>("Data/Settings").text);
        ServerUrl = CommonNew.StrBuilder.AppendFormat("http://{0}:{1}/", _Settings["ServerAddress"].Value, _Settings["ServerPort"].AsInt).ToString();
        DevelopType = (ENUM_DEVELOP_TYPE)Enum.Parse(typeof(ENUM_DEVELOP_TYPE), _Settings["DevelopType"].Value);
        GameVersion = _Settings["GameVersion"].Value;
        GameViewVersion = _Settings["GameViewVersion"].Value;
        CheckWaitMaxTime = (float)_Settings["CheckWaitMaxTime"].AsDouble;
        resetDefaultGameStore();
    }

    /// <summary>
    /// Where the server's *.php requests go, ending in '/'.
    /// </summary>
    public string ServerUrl { get; set; }
    public ENUM_DEVELOP_TYPE DevelopType { get; private set; }
    public string GameVersion { get; private set; }
    public string GameViewVersion { get; private set; }
    public float CheckWaitMaxTime { get; private set; }
    public ENUM_STORE_PLATFORM GameStore { get; set; }
    public BattleSpeedKind BattleSpeed { get; set; }

    /// <summary>
    /// Kept across runs; on until the player turns it off.
    /// </summary>
    public bool IsGiantEffect
    {
        get { return PlayerPrefs.GetInt("IsGiantEffect", 1) == 1; }
        set { PlayerPrefs.SetInt("IsGiantEffect", value ? 1 : 0); }
    }

    public static string ExternalAssetPath
    {
        get { return Path.Combine(Application.persistentDataPath, "ExternalAsset"); }
    }

    public void resetDefaultGameStore()
    {
        GameStore = (ENUM_STORE_PLATFORM)Enum.Parse(typeof(ENUM_STORE_PLATFORM), _Settings["GameStore"].Value);
    }

    /// <summary>
    /// Kept across runs; NONE until the player first logs in.
    /// </summary>
    public ENUM_LOGIN_PLATFORM LoginType
    {
        get { return (ENUM_LOGIN_PLATFORM)PlayerPrefs.GetInt("LoginType", 0); }
        set { PlayerPrefs.SetInt("LoginType", (int)value); }
    }

    /// <summary>
    /// Kept across runs in the client data; the settings' Language until one is chosen.
    /// </summary>
    public string GameLanguage
    {
        get
        {
            if (_GameLanguage == null)
            {
                _GameLanguage = SingleInstance<ClientDataManager>.Instance.getUserClientData("GameLanguage");
                if (string.IsNullOrEmpty(_GameLanguage))
                    _GameLanguage = _Settings["Language"].Value;
            }
            return _GameLanguage;
        }
        set
        {
            _GameLanguage = value;
            SingleInstance<ClientDataManager>.Instance.setGameClientData("GameLanguage", value);
        }
    }

    /// <summary>
    /// The server's clock in seconds since 1970, set from each reply's now_time and running on
    /// with real time in between.
    /// </summary>
    public double NowTime
    {
        get { return _ServerTime + (Time.realtimeSinceStartup - _ServerTimeAt); }
        set
        {
            _ServerTime = value;
            _ServerTimeAt = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// NowTime as a date, in the same frame as the server's date texts.
    /// </summary>
    public DateTime NowDate
    {
        get { return Epoch.AddSeconds(NowTime); }
        set { NowTime = (value - Epoch).TotalSeconds; }
    }

    /// <summary>
    /// The server's date text, "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    public DateTime ConvertToDateTime(string value)
    {
        return DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    public Item makeItem(int itemNo)
    {
        return new Item(SingleInstance<ClientDataManager>.Instance.getItemData(itemNo));
    }

    /// <summary>
    /// A reward node: {"type": "CREATURE", "no": n} or an item {"type": ..., "no": n, "count": c}.
    /// </summary>
    public CommonObj MakeObj(JSONNode data)
    {
        if (data["type"].Value == "CREATURE")
            return new Creature(data["no"].AsInt);

        Item item = makeItem(data["no"].AsInt);
        item.ItemAmount = data["count"].AsInt;
        return item;
    }

    /// <summary>
    /// greyed shows the image greyed out.
    /// </summary>
    public void setItemImage(UISprite sprite, Item item, bool greyed)
    {
        sprite.spriteName = item.ItemImage;
        sprite.color = greyed ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
    }

    public void setRarityBox(UISprite sprite, Item item)
    {
        sprite.spriteName = CommonNew.StrBuilder.AppendFormat("bg_rarity_{0}", item.ItemRarity).ToString();
    }

    public void ChangeStar(UISprite star, int rarity)
    {
        star.spriteName = CommonNew.StrBuilder.AppendFormat("icon_star_{0}", rarity).ToString();
    }

    /// <summary>
    /// Puts one star sprite per possible rarity (client data MaxRarity) under the grid.
    /// </summary>
    public List<UISprite> InitRarityGrid(UIGrid grid, float scale)
    {
        List<UISprite> stars = new List<UISprite>();
        int max = int.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("MaxRarity"));
        for (int i = 0; i < max; ++i)
        {
            GameObject star = new GameObject(CommonNew.StrBuilder.AppendFormat("Star{0}", i).ToString());
            star.transform.parent = grid.transform;
            star.transform.localScale = new Vector3(scale, scale, 1f);
            stars.Add(star.AddComponent<UISprite>());
        }
        return stars;
    }
}
