/*
 * Drives the game's popups through clicks and held keys on the Player harness, then checks what
 * their callbacks receive, what their labels read and when they close. PopupInstance<T>.Show
 * returns the popup to fill, so each test calls its setter right after Show and before any click.
 * The back-key test walks from the intro to the lobby and play scenes to see which popup or scene
 * answers Escape. The shop test answers the sell and buy requests from a local server. The last
 * test binds an UltimateScroll to eight rows and follows which cell holds which row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopupTests : DataTestBase
{
    /// <summary>
    /// Presses and releases Escape on separate frames, so the press and the release each get their
    /// own Player.Frame.
    /// </summary>
    static void BackKey()
    {
        Player.HoldKey(KeyCode.Escape, true);
        Player.Frame();
        Player.HoldKey(KeyCode.Escape, false);
        Player.Frame();
    }

    [Fact]
    public void SelectLoginPlatformGivesTheClickedPlatformAndCloses()
    {
        List<int> got = new List<int>();
        // setData takes the callback that receives the platform number: the Google Play click
        // gives 0 and the Facebook click gives 1.
        PopupInstance<Popup_SelectLoginPlatform>.Show().setData(got.Add);
        Click("Popup_SelectLoginPlatform/googleplayButton");
        Assert.False(PopupInstance<Popup_SelectLoginPlatform>.IsActive);

        PopupInstance<Popup_SelectLoginPlatform>.Show().setData(got.Add);
        Click("Popup_SelectLoginPlatform/facebookButton");
        Assert.Equal(new[] { 0, 1 }, got);
        Assert.Null(Player.Find("Popup_SelectLoginPlatform"));
    }

    [Fact]
    public void MessageAndConfirmRunTheirCallbacksOnceAndClose()
    {
        List<string> log = new List<string>();
        Popup_Message message = PopupInstance<Popup_Message>.Show();
        message.setPopupConfirm("Sure?", () => log.Add("ok"), () => log.Add("cancel"));
        // With both callbacks given, setPopupConfirm shows OK and Cancel, and the OK button is
        // labelled OK.
        Assert.Equal("OK", Player.Find("Popup_Message/OkBtn/OkLabel").GetComponent<UILabel>().text);
        Click("Popup_Message/OkBtn");
        Assert.False(PopupInstance<Popup_Message>.IsActive);

        PopupInstance<Popup_Message>.Show().setPopupConfirm("Sure?", () => log.Add("ok"), () => log.Add("cancel"));
        Click("Popup_Message/CancelBtn");

        message = PopupInstance<Popup_Message>.Show();
        message.setMessage("Done");
        message.exitCallback = () => log.Add("exit");
        // setMessage leaves only the OK button, and exitCallback runs on that click. The log keeps
        // a single exit, so the callback does not carry over to the next message shown.
        Assert.Null(Player.Find("Popup_Message/CancelBtn"));
        Click("Popup_Message/OkBtn");
        PopupInstance<Popup_Message>.Show().setMessage("Again");
        Click("Popup_Message/OkBtn");

        PopupInstance<Popup_Confirm>.Show().setPopupConfirm("Title", Color.white, "Log out?", "Log out", () => log.Add("confirm"));
        Assert.Equal("Log out", Player.Find("Popup_Confirm/ConfirmBtn/ConfirmLabel").GetComponent<UILabel>().text);
        // Cancel closes Popup_Confirm without running its confirm callback.
        Click("Popup_Confirm/CancelBtn");
        Assert.False(PopupInstance<Popup_Confirm>.IsActive);
        // ConfirmPopup on PopupManager reaches the same Popup_Confirm, and the price 1500 is shown
        // with a thousands separator as 1,500.
        SingleInstance<PopupManager>.Instance.ConfirmPopup.setPopupConfirmPrice("", Color.white, "Sell?", "Sell", () => log.Add("confirm"), Item.ENUM_ITEM_BUY_TYPE.GOLD, 1500);
        Assert.Equal("1,500", Player.Find("Popup_Confirm/Price/PriceLabel").GetComponent<UILabel>().text);
        Click("Popup_Confirm/ConfirmBtn");

        // Each callback ran once, and confirm only came from the priced popup.
        Assert.Equal(new[] { "ok", "cancel", "exit", "confirm" }, log);
        Assert.False(PopupInstance<Popup_Confirm>.IsActive);
    }

    [Fact]
    public void BackKeyClosesTheTopPopupElseTheSceneDecides()
    {
        Scene.ShowScene("IntroScene");
        Scene.ShowScene("LobbyScene");
        AndroidManager android = AndroidManager.Instance;
        PopupInstance<Popup_Message>.Show().setMessage("Hello");
        // With Popup_Prevent on top, the back key is swallowed and both popups stay open until it
        // is hidden.
        PopupInstance<Popup_Prevent>.Show();
        BackKey();
        Assert.True(PopupInstance<Popup_Prevent>.IsActive);
        Assert.True(PopupInstance<Popup_Message>.IsActive);
        PopupInstance<Popup_Prevent>.Hide();
        BackKey();
        Assert.False(PopupInstance<Popup_Message>.IsActive);
        PopupInstance<Popup_CashValue>.Show();
        Click("Popup_CashValue/PopupBg");    // its background closes it
        Assert.False(PopupInstance<Popup_CashValue>.IsActive);

        // With no popup left, the lobby answers Escape by asking to quit and stays focused.
        BackKey();
        Assert.Equal("Quit the game?", Player.Find("Popup_Message/MessageLabel").GetComponent<UILabel>().text);
        Assert.Equal("LobbyScene", Scene.FocusSceneName);
        Click("Popup_Message/CancelBtn");

        Scene.ShowScene("PlayGameScene");
        // Showing the play scene removes the lobby object. Escape from the play scene brings the
        // lobby back into focus, with no quit question and no quitting.
        Assert.Null(Player.Find("LobbyScene"));
        Scene.ShowScene("PlayGameScene", false);
        BackKey();
        Assert.Equal("LobbyScene", Scene.FocusSceneName);
        Assert.NotNull(Player.Find("LobbyScene"));
        Assert.False(PopupInstance<Popup_Message>.IsActive);
        Assert.False(Application.isQuitting);

        SingleInstance<GameManager>.Instance.LoginType = GameManager.ENUM_LOGIN_PLATFORM.GUEST;
        PopupInstance<Popup_Message>.Show().setMessage("Bye");
        // LogOut(true) returns to the intro, closes the open message and resets LoginType from
        // GUEST to NONE. In the intro, onClickBackKey reports false.
        Scene.LogOut(true);
        Assert.Equal("IntroScene", Scene.FocusSceneName);
        Assert.False(Scene.onClickBackKey());
        Assert.False(PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(GameManager.ENUM_LOGIN_PLATFORM.NONE, SingleInstance<GameManager>.Instance.LoginType);
    }

    [Fact]
    public void ConfirmSendsTheSaleOrPurchaseAndMoneyGoesToTheStore()
    {
        GameServer.Server server = StartServer();
        List<string> sent = new List<string>();
        foreach (string api in new[] { "game_shop/item_sell_shop.php", "game_shop/item_buy_shop.php" })
            server.Apis[api] = form => { sent.Add(api + " " + form["item_no"] + "x" + form[api.Contains("sell") ? "item_multi_sell" : "item_count"]); return new System.Text.Json.Nodes.JsonObject(); };
        List<string> replies = new List<string>();
        Item iron = new Item(J("{'no': 7, 'name': 'Iron', 'type': 'MATERIAL', 'buy': 'GOLD', 'sell': 30}"));

        PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.SELL, iron, 3, r => replies.Add("sold"), false, 1000);
        Assert.Equal("Sell Iron x3?", Player.Find("Popup_Confirm/MessageLabel").GetComponent<UILabel>().text);
        // The sale price is count times the item's sell value: 3 × 30 gives 90.
        Assert.Equal("90", Player.Find("Popup_Confirm/Price/PriceLabel").GetComponent<UILabel>().text);
        Click("Popup_Confirm/ConfirmBtn");
        // Until waits for the reply before the next popup opens.
        Until(() => replies.Count == 1);
        PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.BUY, iron, 2, r => replies.Add("bought"));
        Click("Popup_Confirm/ConfirmBtn");
        Until(() => replies.Count == 2);

        Item pack = new Item(J("{'no': 9, 'name': 'Pack', 'type': 'ETC', 'buy': 'MONEY'}"));
        // An item bought with MONEY goes to the store instead. Its callback gets null and no
        // request reaches the server, so sent holds only two entries.
        PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.BUY, pack, 1, r => replies.Add("store " + (r == null)));
        Click("Popup_Confirm/ConfirmBtn");
        Assert.Equal(new[] { "sold", "bought", "store True" }, replies);
        Assert.Equal(new[] { "game_shop/item_sell_shop.php [\"7\"]x{\"7\":\"3\"}", "game_shop/item_buy_shop.php 7x2" }, sent);
        server.Stop();
    }

    [Fact]
    public void UltimateScrollReusesItsCellsAndStopsAtTheLastRow()
    {
        UltimateScroll scroll = new GameObject("Scroll").AddComponent<UltimateScroll>();
        List<string> bound = new List<string>();
        // Builds the scroll from the Cell_ItemDefault prefab for eight rows and returns the pooled
        // cells. The last argument binds a cell to a row, and bound records each pairing.
        List<Cell_ItemDefaultInfo> cells = scroll.setUltimateScroll<Cell_ItemDefaultInfo>(
            (GameObject)Resources.Load("Prefabs/UI/Common/Cell_ItemDefault"), () => 8, (cell, row) => bound.Add(cell + ":" + row));
        Assert.True(scroll.IsInit);
        // Six cells serve eight rows, so cells are reused as rows scroll past.
        Assert.Equal(6, cells.Count);

        scroll.ResetPosition(5);
        scroll.CallNotiAllCell();
        // Asking for row 5 of eight stops the window at the last row. Cells 0–4 take rows 3–7, and
        // cell 5, with no row left for it, is hidden.
        Assert.Equal(new[] { "0:3", "1:4", "2:5", "3:6", "4:7" }, bound);
        Assert.False(cells[5].gameObject.activeSelf);
        bound.Clear();
        // OnScroll arrives through SendMessage. Scrolling by 2 from there rebinds cell 0 to row 1.
        Player.Find("Scroll").SendMessage("OnScroll", 2f);
        Assert.Equal("0:1", bound[0]);
    }
}
