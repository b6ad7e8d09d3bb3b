using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Base of every popup. Each popup type has one instance, loaded from the view _PopupName on the first
/// Show and kept until the session ends (Scene.LogOut); the subclass's static constructor sets the
/// view name and the options.
/// _IsBg dims what is beneath, _IsBgExit closes the popup on a tap on that background, and
/// _IsPreventTouch lays a collider over the screen so touches do not reach what is beneath.
/// </summary>
public class PopupInstance<T> : Common_Init where T : PopupInstance<T>
{
    protected static bool _IsBg;
    protected static bool _IsBgExit;
    protected static bool _IsPreventTouch;
    protected static string _PopupName;

    static T _Instance;

    /// <summary>
    /// Runs once, on the next onClickExit.
    /// </summary>
    public Action exitCallback;

    PopupScript _popupScript;
    UISprite _BackGround;

    /// <summary>
    /// Opens the popup (loading it the first time), refreshes it with UIUpdate and puts it on top of
    /// the popup stack. Showing an open popup again refreshes it and brings it to the top.
    /// </summary>
    public static T Show()
    {
        if (_Instance == null)
        {
            RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
            GameObject go = (GameObject)Instantiate(Resources.Load(_PopupName));
            _Instance = go.GetComponent<T>();
            _Instance.setTouchBg();
            SingleInstance<PopupManager>.Instance.Loaded(_Instance);
        }
        _Instance.cachedGameObject.SetActive(true);
        SingleInstance<PopupManager>.Instance.Focus(_Instance, _Instance.onClickExit, _Instance.onUpdate);
        _Instance.PlayPopupSound();
        _Instance.UIUpdate();
        return _Instance;
    }

    /// <summary>
    /// Closes the popup without running exitCallback.
    /// </summary>
    public static void Hide()
    {
        if (_Instance == null)
            return;
        _Instance.cachedGameObject.SetActive(false);
        SingleInstance<PopupManager>.Instance.Unfocus(_Instance);
    }

    public static bool IsActive
    {
        get { return _Instance != null && _Instance.cachedGameObject.activeSelf; }
    }

    protected PopupScript popupScript
    {
        get
        {
            if (_popupScript == null)
                _popupScript = new PopupScript(this);
            return _popupScript;
        }
    }

    public virtual Vector3 PopupPos
    {
        get { return cachedTransform.localPosition; }
        set { cachedTransform.localPosition = value; }
    }

    /// <summary>
    /// The close button, the back key and a tap on an _IsBgExit background come here.
    /// </summary>
    protected virtual void onClickExit()
    {
        Hide();
        Action callback = exitCallback;
        exitCallback = null;
        if (callback != null)
            callback();
    }

    protected virtual void UIUpdate() { }

    /// <summary>
    /// A refresh of the open popup's content after the data under it changed.
    /// </summary>
    protected virtual void updatePopup() { }

    void onUpdate()
    {
        popupScript.UpdateCurrencies();
        updatePopup();
    }

    protected virtual void PlayPopupSound() { }

    /// <summary>
    /// A full-screen popup hides the scene's UI beneath it while it is open.
    /// </summary>
    protected void HideUI()
    {
        SingleInstance<PopupManager>.Instance.HideUI(this);
    }

    /// <summary>
    /// Fills the popup's full-screen background with the top background of UIBgManager.
    /// </summary>
    protected void setBackGround()
    {
        if (_BackGround == null)
            _BackGround = AddScreenSprite("BackGround", -2);
        MonoSingleInstance<UIBgManager>.Instance.setBg(_BackGround);
    }

    /// <summary>
    /// Shows or hides the beginner quest's guide arrows for what the popup now shows.
    /// </summary>
    protected void setQuestBeginer()
    {
        MonoSingleInstance<QuestBeginerManager>.Instance.CheckForQuestBeginer();
    }

    void setTouchBg()
    {
        if (!_IsBg && !_IsPreventTouch && !_IsBgExit)
            return;
        UISprite bg = AddScreenSprite("PopupBg", -1);
        bg.spriteName = "color_box";
        Color color = Color.black;
        color.a = _IsBg ? 0.6f : 0f;
        bg.color = color;
        if (_IsPreventTouch)
            bg.gameObject.AddComponent<BoxCollider2D>().size = SingleInstance<PopupManager>.Instance.ScreenSize;
        if (_IsBgExit)
            bg.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    UISprite AddScreenSprite(string name, int depth)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = cachedTransform;
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.depth = depth;
        sprite.width = (int)SingleInstance<PopupManager>.Instance.ScreenSize.x;
        sprite.height = (int)SingleInstance<PopupManager>.Instance.ScreenSize.y;
        return sprite;
    }
}
