using UnityEngine;

/// <summary>
/// The game's start, called by Unity once when the player starts: the managers and services come
/// up and the intro shows. Each intro (again after Scene.LogOut) logs in with the saved login; when
/// that fails the player is offered another login.
/// </summary>
public class GameStart : MonoBehaviour
{
    Cell_PlatformLogin _PlatformLogin;
    GameObject _Intro;

    [RuntimeInitializeOnLoadMethod]
    static void OnStart()
    {
        GameObject go = new GameObject("GameStart");
        DontDestroyOnLoad(go);
        go.AddComponent<GameStart>();
    }

    void Awake()
    {
        // Read so that each manager is made now.
        GameManager game = SingleInstance<GameManager>.Instance;
        StringManager strings = SingleInstance<StringManager>.Instance;
        ClientDataManager clientData = SingleInstance<ClientDataManager>.Instance;
        Analytics analytics = MonoSingleInstance<Analytics>.Instance;
        AccountManager account = MonoSingleInstance<AccountManager>.Instance;
        _PlatformLogin = gameObject.AddComponent<Cell_PlatformLogin>();
        // The UI root's camera, as each scene has it: NGUI places tooltips through it.
        GameObject uiCamera = new GameObject("UICamera");
        DontDestroyOnLoad(uiCamera);
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();

        PLServiceManager.InitFaceBook();
        PLServiceManager.InitGoogleService();
        PLServiceManager.Init(() =>
        {
            PlatformManager platform = MonoSingleInstance<PlatformManager>.Instance;
            PLServiceManager.InitInAppProduct();
            Scene.ShowScene("IntroScene");
        });
    }

    void Update()
    {
        GameObject intro = GameObject.Find("IntroScene");
        if (intro != null && intro != _Intro)
        {
            _Intro = intro;
            // A tap on the intro offers the login again (after a cancelled offer).
            intro.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this, "OfferSwitch"));
            _PlatformLogin.PlatformLogin(OfferSwitch);
        }
    }

    // A failed switch offers it again.
    void OfferSwitch()
    {
        _PlatformLogin.PlatformSwitch(OfferSwitch);
    }
}
