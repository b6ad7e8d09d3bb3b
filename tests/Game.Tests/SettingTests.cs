/*
 * Opens Popup_Setting for a logged-in player and drives its tabs, toggles, language buttons,
 * account buttons and web links, checking labels, stored settings and what reaches the local
 * server or the log. Login clears the scenes, logs in through AccountManager and waits for the
 * lobby, so tests that need accounts on the server use it after StartServer. Settings written by
 * the popup are read back after Player.Reset and Game.Destroy. Link tests set the user each
 * sign-in service will sign in before clicking, then answer the popups that follow in order.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using L = GameManager.ENUM_LOGIN_PLATFORM;

// The settings popup through its buttons. The sign-in services start with nobody to sign in.
public class SettingTests : DataTestBase
{
    /// <summary>
    /// Looks a key up in StringManager in whatever language is loaded at that moment, so expected
    /// texts follow a language switch.
    /// </summary>
    static readonly Func<string, string> Text = key => SingleInstance<StringManager>.Instance.getString(key);

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one: both services lose
    /// their user, are signed out and set up again.
    /// </summary>
    public SettingTests()
    {
        FB.StandInUser = PlayGamesPlatform.StandInUser = null;
        FB.LogOut();
        PLServiceManager.GamePlatformInstance.init(false);
        PLServiceManager.GamePlatformInstance.signOut();
        PLServiceManager.InitFaceBook();
    }

    static void ClickSetting(string path) { Click("Popup_Setting/" + path); }


    static T Get<T>(string path) where T : Component { return Player.Find("Popup_Setting/" + path).GetComponent<T>(); }

    static string LabelOf(string path) { return Player.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// A path that Player.Find cannot reach counts as not showing, and the page asserts rely on
    /// hidden pages being unreachable this way.
    /// </summary>
    static bool Shown(string path) { return Player.Find("Popup_Setting/" + path) != null; }

    static Popup_Setting Open()
    {
        Popup_Setting popup = PopupInstance<Popup_Setting>.Show();
        // Lets half a second of frames pass before the popup's state is read.
        Player.Wait(0.5f);
        return popup;
    }

    // A player logged in through the server with that key and platform.
    void Login(string key, L type)
    {
        // Clearing the scenes first makes the wait below end on this login's lobby, not on one
        // left from an earlier login.
        Scene.ClearAllScene();
        MonoSingleInstance<AccountManager>.Instance.RequestLogin(key, type, null);
        Until(() => Scene.FocusSceneName == "LobbyScene");
    }

    [Fact]
    public void OpeningShowsTheVersionTheThirdPageTheStoredTogglesAndTheAccountButtonsForTheLogin()
    {
        // These three stored toggles are set off beforehand, so the popup must read them rather
        // than show defaults.
        SingleInstance<SoundManager>.Instance.IsBgSound = false;
        PushManager.Instance.IsPushNight = false;
        Game.IsGiantEffect = false;
        LoggedIn(1, 3).UniqueCode = "UC00000001";
        Game.LoginType = L.GUEST;
        Popup_Setting popup = Open();
        Assert.Equal("Ver.[FFC000]1.0.0[-]", popup.VersionInfoLabel.text);
        Assert.Equal("UC00000001", popup.UniqueCodeLabel.text);
        // The popup opens on the third page.
        Assert.Equal(new[] { false, false, true }, new[] { Shown("SettingObjs0"), Shown("SettingObjs1"), Shown("SettingObjs2") });
        // Only background sound, push-at-night and giant effect show off, matching the values set
        // above.
        Assert.Equal(new[] { false, true, true, true, true, false, false },
            new[] { popup.BgSoundCheckBtn, popup.EffectSoundCheckBtn, popup.VoiceCheckBtn, popup.VibrateCheckBtn, popup.PushCheckBtn, popup.PushNightCheckBtn, popup.GiantEffectBtn }.Select(b => b.IsEnable));
        Assert.False(popup.VoiceBtnLabel.gameObject.activeSelf);
        Assert.Equal(2, popup.CheckBtnGrid.maxPerLine);
        // Two of the six language buttons show, and the second sits at y -133.
        Assert.Equal(new[] { true, true, false, false, false, false }, popup.LangBtns.Select(b => b.gameObject.activeSelf));
        Assert.Equal(new Vector3(0f, -133f, 0f), popup.LangBtns[1].transform.localPosition);

        // A guest can link either platform: both buttons show and are enabled, Facebook reads
        // unlinked, and the drop button is disabled and drawn black.
        Assert.True(popup.OsBtn.isEnabled && popup.fbBtn.isEnabled && Shown("SettingObjs2/OsBtn") && Shown("SettingObjs2/fbBtn"));
        Assert.Equal(Text("SettingInfoAccountUnLink"), popup.fbLinkLabel.text);
        Assert.False(popup.DropBtn.isEnabled);
        Assert.Equal(Color.black, popup.DropBtn.BtnSprite.color);

        // Show is called again to refresh the already open popup, which is read through the first
        // reference. For a platform login, its button is disabled, centred at x 0, with its on
        // sprite and linked label. The other platform's button is hidden, and dropping the account
        // becomes allowed.
        foreach (L type in new[] { L.FACEBOOK, L.ANDROID })
        {
            Game.LoginType = type;
            PopupInstance<Popup_Setting>.Show();
            UIButton linked = type == L.FACEBOOK ? popup.fbBtn : popup.OsBtn, other = type == L.FACEBOOK ? popup.OsBtn : popup.fbBtn;
            Assert.False(linked.isEnabled || other.gameObject.activeSelf);
            Assert.Equal(0f, linked.transform.localPosition.x);
            Assert.Equal(type == L.FACEBOOK ? "link_fb_on" : "link_andgs_on", linked.BtnSprite.spriteName);
            Assert.Equal(Text("SettingInfoAccountLink"), (type == L.FACEBOOK ? popup.fbLinkLabel : popup.OsLinkLabel).text);
            Assert.True(popup.DropBtn.isEnabled);
        }
    }

    [Fact]
    public void TabsShowTheirPageOnlyAndEachToggleWritesItsSettingKeptAcrossARestart()
    {
        LoggedIn(1, 3);
        Popup_Setting popup = Open();
        // A tab shows only its own page and is disabled while selected.
        ClickSetting("SettingTabs0");
        Assert.Equal(new[] { true, false, false }, new[] { Shown("SettingObjs0"), Shown("SettingObjs1"), Shown("SettingObjs2") });
        Assert.False(popup.SettingTabs[0].isEnabled);
        // Each of these toggles starts on, so one click turns it off.
        foreach (string check in new[] { "BgSoundCheckBtn", "EffectSoundCheckBtn", "VoiceCheckBtn", "VibrateCheckBtn", "GiantEffectBtn" })
            ClickSetting("SettingObjs0/CheckBtnGrid/" + check);
        ClickSetting("SettingTabs1");
        Assert.Equal(new[] { false, true, false }, new[] { Shown("SettingObjs0"), Shown("SettingObjs1"), Shown("SettingObjs2") });
        ClickSetting("SettingObjs1/PushCheckBtn");
        // Push-at-night is clicked twice, so it ends as it started, on.
        ClickSetting("SettingObjs1/PushNightCheckBtn");
        ClickSetting("SettingObjs1/PushNightCheckBtn");

        // Reset and Destroy drop the running state, so the values below come from what the toggles
        // stored.
        Player.Reset();
        Game.Destroy();
        SoundManager sound = SingleInstance<SoundManager>.Instance;
        Assert.Equal(new[] { false, false, false, false, false, true },
            new[] { sound.IsBgSound, sound.IsEffectSound, sound.IsVoice, sound.IsVibrate, PushManager.Instance.IsPush, PushManager.Instance.IsPushNight });
        Assert.False(SingleInstance<GameManager>.Instance.IsGiantEffect);
        LoggedIn(1, 3);
        popup = Open();
        Assert.False(popup.GiantEffectBtn.IsEnable || popup.PushCheckBtn.IsEnable);
        Assert.True(popup.PushNightCheckBtn.IsEnable);
    }

    [Fact]
    public void LanguageConfirmSavesItDropsTheStringsAndLogsOutAndTheNextStartReadsIt()
    {
        try
        {
            LoggedIn(1, 3);
            Game.LoginType = L.GUEST;
            Open();
            ClickSetting("SettingTabs0");
            // The first language button asks before switching.
            ClickSetting("SettingObjs0/LangBtns0");
            Assert.Equal(Text("SettingLangWarningMessage"), Message);
            // OK logs out through Scene and moves to the intro, yet keeps the GUEST login type.
            // Strings are already served in the new language.
            string log = Log(() => Click("Popup_Message/OkBtn"));
            Assert.Contains("[Scene] LogOut\n", log.Replace("\r", ""));
            Assert.Equal("IntroScene", Scene.FocusSceneName);
            Assert.Equal(L.GUEST, Game.LoginType);
            Assert.Equal("설정", Text("Setting"));

            Player.Reset();
            Game.Destroy();
            // With the string tables dropped as well, GameManager reads the language back as kr
            // and strings load from it.
            SingleInstance<StringManager>.Instance.Destroy();
            Assert.Equal("kr", SingleInstance<GameManager>.Instance.GameLanguage);
            Assert.Equal("확인", Text("Confirm"));
        }
        finally
        {
            // Both singletons are destroyed even when an assert fails, so the next test builds
            // them afresh.
            SingleInstance<GameManager>.Instance.Destroy();
            SingleInstance<StringManager>.Instance.Destroy();
        }
    }

    [Fact]
    public void LogOutAsksWithTheGuestTextAndConfirmForgetsTheLogin()
    {
        LoggedIn(1, 3);
        Game.LoginType = L.GUEST;
        Open();
        // The question text depends on the login type, and guests get their own text.
        ClickSetting("SettingObjs2/LogOutBtn");
        Assert.Equal(Text("ConfirmLogOutGuest"), LabelOf("Popup_Confirm/MessageLabel"));
        Click("Popup_Confirm/CancelBtn");
        Game.LoginType = L.FACEBOOK;
        ClickSetting("SettingObjs2/LogOutBtn");
        Assert.Equal(Text("ConfirmLogOut"), LabelOf("Popup_Confirm/MessageLabel"));
        // Confirming signs out of Facebook, sets the login type to NONE, returns to the intro and
        // closes the settings.
        Assert.Contains("[Facebook] LogOut", Log(() => Click("Popup_Confirm/ConfirmBtn")));
        Assert.Equal(L.NONE, Game.LoginType);
        Assert.Equal("IntroScene", Scene.FocusSceneName);
        Assert.False(PopupInstance<Popup_Setting>.IsActive);
    }

    [Fact]
    public void AccessTermsAreFetchedAndStoredOnceThenShownFromTheClient()
    {
        GameServer.Server server = StartServer();
        var terms = server.Apis["gamedata/setting_access_terms.php"];
        string sentDate = null;
        // Wraps the server's own handler to capture the UpdateDate field the client sends.
        server.Apis["gamedata/setting_access_terms.php"] = form => { sentDate = form["UpdateDate"]; return terms(form); };
        LoggedIn(1, 3);
        Open();
        // The request must carry this stored update time of the terms, read before the click.
        string heldDate = SingleInstance<ClientDataManager>.Instance.getAccessTermUpdateTime();
        ClickSetting("SettingObjs2/AccessTermBtn");
        // The terms popup opens only after the server replies, not on the click itself.
        Assert.False(PopupInstance<Popup_AccessTerms>.IsActive);
        Until(() => PopupInstance<Popup_AccessTerms>.IsActive);
        Assert.Equal(heldDate, sentDate);
        SimpleJSON.JSONNode row = SingleInstance<DBManager>.Instance.getAccessTerm();
        // The reply's three fields are stored in DBManager, and the popup shows the second and
        // third joined by a newline.
        Assert.Equal(server.AccessTerms, new[] { row[0].Value, row[1].Value, row[2].Value });
        Assert.Equal(server.AccessTerms[1] + "\n" + server.AccessTerms[2], LabelOf("Popup_AccessTerms/TermsLabel"));
        Click("Popup_AccessTerms/CloseBtn");

        // With the server stopped, the second click shows the stored terms at once.
        server.Stop();
        ClickSetting("SettingObjs2/AccessTermBtn");
        Assert.True(PopupInstance<Popup_AccessTerms>.IsActive);
        Assert.Equal(server.AccessTerms[1] + "\n" + server.AccessTerms[2], LabelOf("Popup_AccessTerms/TermsLabel"));
    }

    [Fact]
    public void AccountDeletionAsksTwiceThenDropsTheAccountAndLogsOut()
    {
        GameServer.Server server = StartServer();
        Login("fb-ann", L.FACEBOOK);
        Open();
        ClickSetting("SettingObjs2/DropBtn");
        Assert.Equal(Text("SettingDropMessage"), LabelOf("Popup_Confirm/MessageLabel"));
        // The first confirm only brings up the final question, and the account is still on the
        // server.
        Click("Popup_Confirm/ConfirmBtn");
        Assert.Equal(Text("SettingDropFinalMessage"), LabelOf("Popup_Confirm/MessageLabel"));
        Assert.NotNull(server.Find("fb-ann"));
        Click("Popup_Confirm/ConfirmBtn");
        // The second confirm removes the account, returns to the intro and sets the login type to
        // NONE.
        Until(() => Scene.FocusSceneName == "IntroScene");
        Assert.Null(server.Find("fb-ann"));
        Assert.Equal(L.NONE, Game.LoginType);
        server.Stop();
    }

    [Fact]
    public void WebPagesOpenWithEscapedFieldsAndTheCodeIsCopiedAndCashValueShown()
    {
        LoggedIn(1, 3).UniqueCode = "UC 1&2";
        Open();
        // Log captures the device calls: each web page opens through startWebView, and the copy
        // goes through copyText with the raw code.
        string log = Log(() =>
        {
            ClickSetting("SettingObjs2/ServiceCenterBtn");
            ClickSetting("SettingObjs2/communityBtn");
            ClickSetting("SettingObjs2/faqBtn");
            ClickSetting("SettingObjs2/UniqueCodeCopyBtn");
        });
        string web = "[Device] com.selberix.webview.Bridge.startWebView(WebViewObject, ";
        // Only the service centre page carries the os, device model, unique code and game version
        // fields; the community and FAQ pages open bare.
        Assert.Contains(web + "http://127.0.0.1:8080/help/center.php?os=" + WWW.EscapeURL(SystemInfo.operatingSystem) + "&dv=" + WWW.EscapeURL(SystemInfo.deviceModel) + "&uc=UC+1%262&gv=1.0.0, ", log);
        Assert.Contains(web + "http://127.0.0.1:8080/community/, ", log);
        Assert.Contains(web + "http://127.0.0.1:8080/help/, ", log);
        Assert.Contains("copyText(UC 1&2)", log);
        Assert.Equal(Text("SettingCopyUniqueCode"), Message);
        Click("Popup_Message/OkBtn");
        ClickSetting("SettingObjs2/CashValueBtn");
        Assert.True(PopupInstance<Popup_CashValue>.IsActive);
    }

    [Fact]
    public void AGuestLinksAFreePlatformAccountAndAKeyTakenMeanwhileIsRefused()
    {
        GameServer.Server server = StartServer();
        Login("guest-1", L.GUEST);
        Popup_Setting popup = Open();
        // Setting FB.StandInUser gives Facebook a user to sign in when the link button is clicked.
        FB.StandInUser = "ann";
        ClickSetting("SettingObjs2/fbBtn");
        Until(() => PopupInstance<Popup_Message>.IsActive);
        // The first answer asks whether to link, and Cancel signs Facebook out again.
        Assert.Equal(Text("SettingOsLinkUserMessage"), Message);
        Assert.Contains("[Facebook] LogOut", Log(() => Click("Popup_Message/CancelBtn")));
        Assert.False(PLServiceManager.Facebook.IsLoggedIn);

        ClickSetting("SettingObjs2/fbBtn");
        Until(() => PopupInstance<Popup_Message>.IsActive);
        // OK links the guest: the server finds one account under both keys and the login type
        // becomes FACEBOOK. The open popup updates its buttons at once.
        Click("Popup_Message/OkBtn");
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(Text("SettingPlatformLinkSuccess"), Message);
        Assert.Same(server.Find("guest-1"), server.Find("ann"));
        Assert.Equal(L.FACEBOOK, Game.LoginType);
        Assert.False(popup.fbBtn.isEnabled || popup.OsBtn.gameObject.activeSelf);
        Assert.True(popup.DropBtn.isEnabled);
        Click("Popup_Message/OkBtn");

        Login("guest-2", L.GUEST);
        popup = Open();
        PlayGamesPlatform.StandInUser = "bob";
        ClickSetting("SettingObjs2/OsBtn");
        Until(() => PopupInstance<Popup_Message>.IsActive);
        // Adding this key to guest-1's links between the question and the OK makes the server
        // refuse the link, so the guest stays a guest.
        server.Find("guest-1").Links.Add("gpg-code-bob");
        Click("Popup_Message/OkBtn");
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(Text("SettingPlatformLinkError"), Message);
        Assert.Equal(L.GUEST, Game.LoginType);
        server.Stop();
    }

    [Fact]
    public void APlatformAccountWithAGameOffersTheSwitchAndCancelSignsOut()
    {
        GameServer.Server server = StartServer();
        // Logging in with this key first gives it an account with a game, which guest-1's link
        // attempt then runs into.
        Login("gpg-code-bob", L.ANDROID);
        Login("guest-1", L.GUEST);
        Open();
        PlayGamesPlatform.StandInUser = "bob";
        ClickSetting("SettingObjs2/OsBtn");
        Until(() => PopupInstance<Popup_UserLink>.IsActive);
        // The user-link popup names the existing player, and Cancel signs the platform out.
        Assert.Equal(string.Format(Text("UserLinkMessage"), "Player1", 1), LabelOf("Popup_UserLink/MessageLabel"));
        Click("Popup_UserLink/CancelBtn");
        Assert.False(PLServiceManager.GamePlatformInstance.IsLoggedIn);

        ClickSetting("SettingObjs2/OsBtn");
        Until(() => PopupInstance<Popup_UserLink>.IsActive);
        Click("Popup_UserLink/OkBtn");
        // OK explains the switch between the two players, then logs in with the platform and
        // returns to the intro with no player loaded.
        Assert.Equal(string.Format(Text("SettingLoginUserMessage2"), "Player1", 1, "Player2", 1), Message);
        Click("Popup_Message/OkBtn");
        Assert.Equal(L.ANDROID, Game.LoginType);
        Assert.Equal("IntroScene", Scene.FocusSceneName);
        Assert.Null(MonoSingleInstance<AccountManager>.Instance.Player);
        Login("gpg-code-bob", L.ANDROID);
        // Logging in again reaches the account made with this key at the start, whose unique code
        // is UC00000001.
        Assert.Equal("UC00000001", Open().UniqueCodeLabel.text);
        server.Stop();
    }
}
