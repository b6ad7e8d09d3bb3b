/*
 * Creates and holds the game's platform services: analytics, Adjust, Facebook, Google sign-in,
 * Play Games, the in-app store and a web view. Most of them live in static fields and are built
 * lazily the first time their property is read. Init sets up the Amazon, game platform and Adjust
 * services once, then runs the caller's callback. InitInAppProduct starts billing for Google and
 * App Store builds and copies store prices into ClientDataManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Selberix;
using SimpleJSON;

public class PLServiceManager : SingleInstance<PLServiceManager>
{
    /// <summary>
    /// IsInit guards Init's one-time setup. IsProductInit is set only after billing init succeeds,
    /// so a failed attempt can be retried.
    /// </summary>
    static bool IsInit = false;
    static bool IsProductInit = false;
    /// <summary>
    /// Holds only the latest callback given to Init; InitComplete runs it once and then clears it.
    /// </summary>
    static Action _InitCallback;
    #region [whitebullet hack]


    private List<PLXimpay> _pLXimpayList = null;

    public List<PLXimpay> PLXimpayList { get { return _pLXimpayList; } }

    /// <summary>
    /// Creates the list on the first call. The list is cleared and refilled only when data has an
    /// ximpay_inventory key, with one PLXimpay per array element; otherwise the old entries stay.
    /// </summary>
    public void setXimpayCbParamList(JSONNode data)
    {
        if (_pLXimpayList == null)
            _pLXimpayList = new List<PLXimpay>();

        if (data["ximpay_inventory"] != null)
        {
            _pLXimpayList.Clear();

            data = data["ximpay_inventory"];
            for (int i = 0; i < data.Count; ++i)
            {
                _pLXimpayList.Add(new PLXimpay(data[i]));
            }
        }
    }
    #endregion

    #region Transition

    public void SendEmail()
    {
        // An empty address leaves the recipient for the user to fill in; subject and body are the
        // localized strings for MailSubject and MailBody.
        string email = string.Empty;
        string subject = "MailSubject";
        string body = "MailBody";

        string title = MyEscapeURL(SingleInstance<StringManager>.Instance.getString(subject));
        string mailbody = MyEscapeURL(SingleInstance<StringManager>.Instance.getString(body));
        Application.OpenURL("mailto:" + email + "?subject=" + title + "&body=" + mailbody);
    }

    /// <summary>
    /// EscapeURL turns spaces into plus signs, which a mailto link does not read as spaces, so they
    /// become %20; for example "Hi there" becomes "Hi%20there".
    /// </summary>
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    #endregion

    #region instance

    static PLAdjust plAdjust;

    /// <summary>
    /// On the first read, the Adjust prefab is instantiated and kept across scene loads. A PLAdjust
    /// is then created, started and registered with Analytics for both event and revenue tracking.
    /// </summary>
    public static PLAdjust Adjust
    {
        get
        {
            if (plAdjust == null)
            {
                GameObject prefab = (GameObject)Resources.Load("Prefabs/Adjust", typeof(GameObject));
                GameObject adjustObject = GameObject.Instantiate(prefab) as GameObject;
                GameObject.DontDestroyOnLoad(adjustObject);
                plAdjust = new PLAdjust();
                plAdjust.start();
                MonoSingleInstance<Analytics>.Instance.AddTracking(plAdjust);
                MonoSingleInstance<Analytics>.Instance.AddRevenue(plAdjust);
                Debug.LogError("pladjust start");
            }

            return plAdjust;
        }
    }


    static PLFacebook facebook;

    public static PLFacebook Facebook
    {
        get
        {
            return facebook;
        }
    }

    public static void InitFaceBook()
    {
        // Reuses a scene object named PLFacebook if one exists. Adding the component runs its
        // Awake, which starts the Facebook SDK.
        if (facebook == null)
        {
            GameObject facebookObject = GameObject.Find("PLFacebook");
            if (facebookObject == null)
            {
                facebookObject = new GameObject("PLFacebook");
            }
            facebook = facebookObject.AddComponent<PLFacebook>();
        }
    }

    public static void InitGoogleService()
    {
        // Adds a new object on each call; GoogleService stays null until this runs.
        googleService = new GameObject("PLGoogleService").AddComponent<PLGoogleService>();
    }

    static PLGoogleService googleService;

    public static PLGoogleService GoogleService
    {
        get
        {
            return googleService;
        }
    }

    static PLLoginPlatform gamePlatformInstance;

    public static PLLoginPlatform GamePlatformInstance
    {
        get
        {
            if (gamePlatformInstance == null)
            {
                gamePlatformInstance = new GameObject("PLGamePlatform").AddComponent<PLGamePlatform>();
            }
            return gamePlatformInstance;
        }
    }

    static PLStore storeInstance;

    public static PLStore StoreInstance
    {
        get
        {
            if (storeInstance == null)
            {
                storeInstance = new PLStore();
            }
            return storeInstance;
        }
    }

    static PLAmazonAnalytics amazonInstance;

    public static PLAmazonAnalytics AmazonInstance
    {
        get
        {
            if (amazonInstance == null)
            {
                // The object is kept across scene loads and registered as a revenue tracker; the
                // component creates its analytics manager in its own Start.
                amazonInstance = new GameObject("PLAmazonInstance").AddComponent<PLAmazonAnalytics>();
                    GameObject.DontDestroyOnLoad(amazonInstance);
                    MonoSingleInstance<Analytics>.Instance.AddRevenue(amazonInstance);
            }
            return amazonInstance;
        }
    }

    #endregion

    /// <summary>
    /// The callback runs before Init returns, on the first call or on any later one. The store
    /// switch has only empty cases, so setup is the same for every store.
    /// </summary>
    public static void Init(Action ResponseCallback)
    {
        _InitCallback = ResponseCallback;
        if (!IsInit)
        {
            PLAmazonAnalytics amazon = AmazonInstance;

            GamePlatformInstance.init(false);
            PLAdjust adjust = Adjust;

            switch (SingleInstance<GameManager>.Instance.GameStore)
            {
                case GameManager.ENUM_STORE_PLATFORM.ONE_STORE:
                    {
                    }
                    break;

                case GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE:
                    {
                    }
                    break;

                case GameManager.ENUM_STORE_PLATFORM.APP_STORE:
                    {
                    }
                    break;

                case GameManager.ENUM_STORE_PLATFORM.CULTURELAND_STORE:
                    {
                    }
                    break;
            }
            IsInit = true;

            InitComplete();
        }
        else
            InitComplete();
    }

    static void InitComplete()
    {
        if (_InitCallback != null)
        {
            _InitCallback();
            _InitCallback = null;
        }
    }



    static PLWebViewPlugin webView;
    public static PLWebViewPlugin WebView
    {
        get
        {
            if (webView == null)
            {
                webView = new GameObject("WebViewObject").AddComponent<PLWebViewPlugin>();
            }
            return webView;
        }
    }


    /// <summary>
    /// Only Google Play and App Store builds set up billing; other stores do nothing here.
    /// </summary>
    public static void InitInAppProduct()
    {
        if (!IsProductInit)
        {
            switch (SingleInstance<GameManager>.Instance.GameStore)
            {
                case GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE:
                case GameManager.ENUM_STORE_PLATFORM.APP_STORE:
                    {
                        List<string> KeyList = SingleInstance<ClientDataManager>.Instance.getPaymentKeyList();
                        // The payment keys are registered as SKUs before init, and the same list
                        // drives the inventory query.
                        StoreInstance.AddMapSku(KeyList);

                        StoreInstance.init((success, message) =>
                        {
                            if (success)
                            {
                                IsProductInit = true;
                                Debug.Log("InAppBilling Init Success");
                                Debug.Log(message);
                                    StoreInstance.queryInventory(KeyList.ToArray(), (querySucceeded, inventory) =>
                                        {
                                            if (inventory != null)
                                            {
                                                List<OnePF.SkuDetails> list = inventory.GetAllAvailableSkus();
                                                for (int i = 0; i < list.Count; i++)
                                                {
                                                    Debug.LogError(list[i].Sku + " " + list[i].Price + " " + list[i].PriceValue + " "+ list[i].CurrencyCode);
                                                    // Stores each SKU's numeric price, display price and
                                                    // currency under its key. When the same product
                                                    // number has an XimPay key, the same data is copied
                                                    // to that key; for example, a SKU priced 0.99 USD
                                                    // gives both keys PaymentData(0.99, its display
                                                    // price, "USD").
                                                    SingleInstance<ClientDataManager>.Instance.setPayData(list[i].Sku, new PaymentData(float.Parse(list[i].PriceValue), list[i].Price, list[i].CurrencyCode));
                                                    int key_no = SingleInstance<ClientDataManager>.Instance.getPayKeyNo(list[i].Sku);
                                                    string ximpayKey = SingleInstance<ClientDataManager>.Instance.getPaymentKey(key_no, GameManager.ENUM_STORE_PLATFORM.XimPay);
                                                    if (!string.IsNullOrEmpty(ximpayKey))
                                                    {
                                                        SingleInstance<ClientDataManager>.Instance.setPayData(ximpayKey, new PaymentData(float.Parse(list[i].PriceValue), list[i].Price, list[i].CurrencyCode));
                                                    }
                                                }
                                            }
                                        });
                            }
                            else
                            {
                                Debug.Log("InAppBilling Init Fail");
                                Debug.Log(message);
                            }
                        });
                    }
                    break;
            }
        }
    }
}
