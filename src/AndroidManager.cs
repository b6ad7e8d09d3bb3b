/*
 * Bridges the game to the Android Java activity. It calls activity methods by name for login,
 * logout, purchase and inventory setup, and keeps the caller's callback in a field. When a string
 * status arrives at one of its public handler methods, it runs that callback. Each new request
 * replaces the stored callback, so only the latest caller is told. Update also turns a released
 * back key into a popup or scene back action, or else into a quit confirmation.
 */
using UnityEngine;

public class AndroidManager : MonoSingleInstance<AndroidManager>, CommonPlatform
{
    public bool IsLogin { get { return _IsLogin; } }

    System.Action _LoginCallback;
    System.Action _IabInitCallback;
    System.Action<bool> _PurchaseCallback;

    bool _IsLogin;
    /// <summary>
    /// Holds UnityPlayer.currentActivity, fetched in Awake; every Java call here goes through it,
    /// so Awake must run first.
    /// </summary>
    AndroidJavaObject activity;
    int _StatusHeight = 0;
    bool IsPressedBackKey = false;

    void Awake()
    {
        _IsLogin = false;
        IsPressedBackKey = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Update()
    {
        // The flag is set while Escape is held and handled on the first frame the key is up, so
        // one press gives one action however long it is held.
        if (Input.GetKey(KeyCode.Escape))
        {
            IsPressedBackKey = true;
        }
        else if( IsPressedBackKey )
        {
            // The popup manager gets the key first, then the scene; the quit confirmation appears
            // only when neither reports handling it.
            if( false == SingleInstance<PopupManager>.Instance.ExitFocusPopup()
                && false == Scene.onClickBackKey() )
            {
                PopupInstance<Popup_Message>.Show().setPopupConfirm(
                    SingleInstance<StringManager>.Instance.getBuildString("MessageGameEnd"), 
                    GameEnd);
            }
            
            IsPressedBackKey = false;
        }
    }
    void GameEnd()
    {
        Application.Quit();
    }

    public string UserKey
    {
        get
        {
            // Depends on Unity's Social local user, not on _IsLogin, so it can be empty even after
            // LoginFinishCallBack has run.
            if (Social.localUser.authenticated)
            {
                return Social.localUser.id;
            }

            return string.Empty;
        }
    }

    public void Login(System.Action callback)
    {
        // A second Login before the result arrives replaces the first callback, so only the latest
        // one runs.
        _LoginCallback = callback;
        activity.Call("GoogleLogin");
    }

    private void LoginFinishCallBack(string userInfo)
    {
        _IsLogin = true;
        Debug.Log("!!!!!!! LoginFinishCallBack userInfo = " + userInfo);
        if (_LoginCallback != null)
        {
            _LoginCallback();
        }
    }

    public void LogOut()
    {
        _IsLogin = false;
        activity.Call("GoogleLogOut");
    }

    public void Keyreceive(string keyCode)
    {
        Debug.Log("Keyreceive = " + keyCode);
    }

    // 구매 시도
    public void Purchase(string Id, System.Action<bool> callback)
    {
        _PurchaseCallback = callback;
        activity.Call("Purchase",Id);
    }

    public void ResposePurchase(string Status)
    {
        bool IsWaiting = true;
        if (Status.CompareTo("Failed") == 0)
        {
            IsWaiting = true;
        }

        // Whatever the status, the reply is handled by SetAndroidPurchase.
        SetAndroidPurchase(Status);
    }


    // 인벤토리 초기화
    public void ReadyAndroidInventory(System.Action callback)
    {
        _IabInitCallback = callback;
        activity.Call("initAndroidInventory");
    }

    // 인벤토리 초기화 성공여부 콜백
    public void FinishAndroidInventory(string Status)
    {
        bool IsWaiting = true;
        if (Status.CompareTo("Failed") == 0)
        {
            IsWaiting = false;
        }

        SetAndroidPurchase(Status);
    }





    // 안드로이드 결제 세팅
    private void SetAndroidPurchase(string purchase)
    {
        bool IsWainting = true;
        if (purchase.CompareTo("Failed") == 0)
        {
            IsWainting = false;
        }

        // Only the status "Failed" reaches the purchase callback, and then with false; any other
        // status is only logged.
        if (!IsWainting)
        {
            if (_PurchaseCallback != null)
            {
                _PurchaseCallback(IsWainting);
            }
        }
        Debug.Log("SetAndroidPurchase purchase = " + purchase);
    }
}
