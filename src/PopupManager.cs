using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of open popups: the last one shown has the focus and gets the back key.
/// </summary>
public class PopupManager : SingleInstance<PopupManager>
{
    class FocusPopup
    {
        public Common_Init Popup;
        public Action Exit;
        public Action Update;
        public bool IsHideUI;
    }

    List<FocusPopup> FocusList = new List<FocusPopup>();
    List<Common_Init> LoadedList = new List<Common_Init>();

    /// <summary>
    /// The size of the UI root in UI units (NGUI's fixed-height root).
    /// </summary>
    public Vector2 ScreenSize
    {
        get { return new Vector2(1280f, 720f); }
    }

    public Popup_Confirm ConfirmPopup
    {
        get { return PopupInstance<Popup_Confirm>.Show(); }
    }

    /// <summary>
    /// Closes the popup on top as its close button would; false when no popup is open.
    /// </summary>
    public bool ExitFocusPopup()
    {
        FocusList.RemoveAll(f => f.Popup == null);
        if (FocusList.Count == 0)
            return false;
        FocusList[FocusList.Count - 1].Exit();
        return true;
    }

    internal void Focus(Common_Init popup, Action exit, Action update)
    {
        FocusPopup focus = FocusList.Find(f => f.Popup == popup) ?? new FocusPopup { Popup = popup, Exit = exit, Update = update };
        FocusList.Remove(focus);
        FocusList.Add(focus);
    }

    /// <summary>
    /// The player's data changed under the open popups (a server reply): each shows it again.
    /// </summary>
    internal void UpdatePopups()
    {
        FocusList.RemoveAll(f => f.Popup == null);
        foreach (FocusPopup f in FocusList.ToArray())
            f.Update();
    }

    internal void Unfocus(Common_Init popup)
    {
        FocusList.RemoveAll(f => f.Popup == popup);
        UpdateUI();
    }

    internal void HideUI(Common_Init popup)
    {
        FocusList.Find(f => f.Popup == popup).IsHideUI = true;
        UpdateUI();
    }

    /// <summary>
    /// Closes every open popup without running their exit callbacks.
    /// </summary>
    internal void HideAll()
    {
        foreach (FocusPopup f in FocusList)
            if (f.Popup != null)
                f.Popup.cachedGameObject.SetActive(false);
        FocusList.Clear();
        UpdateUI();
    }

    internal void Loaded(Common_Init popup)
    {
        LoadedList.Add(popup);
    }

    /// <summary>
    /// The session ends (a scene reload in Unity): every popup loaded so far goes, so the next Show
    /// loads it anew.
    /// </summary>
    internal void DestroyAll()
    {
        HideAll();
        foreach (Common_Init popup in LoadedList)
            if (popup != null)
                UnityEngine.Object.Destroy(popup.cachedGameObject);
        LoadedList.Clear();
    }

    void UpdateUI()
    {
        Scene.ShowUI(!FocusList.Exists(f => f.IsHideUI && f.Popup != null));
    }
}
