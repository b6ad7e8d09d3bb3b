using UnityEngine;

/// <summary>
/// The game's start, called by Unity once when the player starts: the managers and services come
/// up, then the saved login is tried; when it fails the player is offered another login.
/// </summary>
public class GameStart : MonoBehaviour
{
    Cell_PlatformLogin _PlatformLogin;

    [RuntimeInitializeOnLoadMethod]
    static void OnStart()
    {
        GameObject go = new GameObject("GameStart");
        DontDestroyOnLoad(go);
        go.AddComponent<GameStart>();
    }

    void Awake()
    {
        GameManager game = SingleInstance<GameManager>.Instance;
        StringManager strings = SingleInstance<StringManager>.Instance;
        ClientDataManager clientData = SingleInstance<ClientDataManager>.Instance;
        Analytics analytics = MonoSingleInstance<Analytics>.Instance;
        AccountManager account = MonoSingleInstance<AccountManager>.Instance;
        _PlatformLogin = gameObject.AddComponent<Cell_PlatformLogin>();

        Scene.ShowScene("IntroScene");
        PLServiceManager.InitFaceBook();
        PLServiceManager.InitGoogleService();
        PLServiceManager.Init(() =>
        {
            PlatformManager platform = MonoSingleInstance<PlatformManager>.Instance;
            _PlatformLogin.PlatformLogin(OfferSwitch);
        });
    }

    // A failed switch offers it again.
    void OfferSwitch()
    {
        _PlatformLogin.PlatformSwitch(OfferSwitch);
    }
}
