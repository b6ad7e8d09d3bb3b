/*
 * Runs the login flow against a local game server. It covers the first-run platform prompt,
 * signing in a saved guest, and signing in through each platform and failing on each. It also
 * covers the platform switch with its user check, the Android message callbacks, and logout after
 * a long pause. The sign-in services are then tested on their own, followed by the revenue,
 * partner and stage-clear trackers. The constructor resets the users that Facebook and Play Games
 * report, and the sign-in state of both services, so each test starts signed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using Selberix;
using UnityEngine;
using Xunit;
using L = GameManager.ENUM_LOGIN_PLATFORM;

// Login, platforms and tracking. The sign-in services start with nobody to sign in; Player.Reset drops Play
// Games as Social's platform, so it is activated again as the start does.
public class LoginTests : DataTestBase
{
    /// <summary>
    /// Looks up a message in the string table, so expected texts follow the table and not literals.
    /// </summary>
    static readonly Func<string, string> Text = SingleInstance<StringManager>.Instance.getString;

    /// <summary>
    /// Clears the users that FB and PlayGamesPlatform report, makes Facebook initialise at once
    /// without failing, then signs both platforms out and sets them up again.
    /// </summary>
    public LoginTests()
    {
        FB.StandInUser = PlayGamesPlatform.StandInUser = null;
        FB.StandInInitFails = false;
        FB.StandInInitSeconds = 0f;
        FB.LogOut();
        PLServiceManager.GamePlatformInstance.init(false);
        PLServiceManager.GamePlatformInstance.signOut();
        PLServiceManager.InitFaceBook();
    }


    /// <summary>
    /// Finds the named object and calls the method on it with a string argument, the way the
    /// Android and Google managers receive their results in these tests.
    /// </summary>
    static void Send(string name, string method, string arg) { GameObject.Find(name).SendMessage(method, arg); }

    [Fact]
    public void StartOffersTheSwitchOnAFirstRunAndLogsASavedGuestIn()
    {
        GameServer.Server server = StartServer();
        ProductsNotInit();
        // A first run has no saved login, so booting shows the platform prompt. Cancelling closes
        // it, and tapping the intro shows it again.
        Assert.Contains("InAppBilling Init Success", Log(() => { Player.Boot(); Player.Frame(); }));
        Assert.Equal(Text("UserPlatformMessage"), Message);
        Click("Popup_Message/CancelBtn");
        Assert.False(PopupInstance<Popup_Message>.IsActive);
        Click("IntroScene");
        Assert.Equal(Text("UserPlatformMessage"), Message);

        // Reset, scene clear and Destroy make the next Boot read the saved GUEST type and guest
        // key back from client data.
        Player.Reset();
        Scene.ClearAllScene();
        Game.LoginType = L.GUEST;
        SingleInstance<ClientDataManager>.Instance.setGameClientData(Cell_PlatformLogin.GuestKey, "guest-7");
        Game.Destroy();    // the next start reads the saved login
        // The server URL is set again after Destroy so that the new start reaches this test's
        // server.
        SingleInstance<GameManager>.Instance.ServerUrl = server.Url;
        Player.Boot();
        Until(() => Scene.FocusSceneName == "LobbyScene");
        Assert.NotNull(server.Find("guest-7"));
        // LogOut(false) lands back in the lobby, while LogOut(true) returns to the first-run
        // platform prompt.
        Scene.LogOut(false);
        Until(() => Scene.FocusSceneName == "LobbyScene");
        Scene.LogOut(true);
        Player.Frame();
        Assert.Equal(Text("UserPlatformMessage"), Message);
        server.Stop();
    }

    [Fact]
    public void PlatformLoginSignsInEachPlatformAndAFailureSignsOutThenCallsBack()
    {
        GameServer.Server server = StartServer();
        Cell_PlatformLogin login = new GameObject("Login").AddComponent<Cell_PlatformLogin>();
        SingleInstance<ClientDataManager>.Instance.setGameClientData(Cell_PlatformLogin.GuestKey, "guest-1");
        FB.StandInUser = "ann";
        PlayGamesPlatform.StandInUser = "bob";
        int fails = 0;
        // Each platform creates its server account under its own key: the saved guest key, the
        // Facebook user id, and "gpg-code-" followed by the Play Games user.
        foreach (var (type, key) in new[] { (L.GUEST, "guest-1"), (L.FACEBOOK, "ann"), (L.ANDROID, "gpg-code-bob") })
        {
            Scene.ClearAllScene();
            Game.LoginType = type;
            // The failure callback is never called while these sign-ins succeed, which the count
            // of 2 checked later depends on.
            login.PlatformLogin(() => fails++);
            Until(() => Scene.FocusSceneName == "LobbyScene");
            Assert.NotNull(server.Find(key));
            Assert.Equal(type, Game.LoginType);
        }

        FB.StandInUser = PlayGamesPlatform.StandInUser = null;
        FB.LogOut();
        // With no user, each platform signs itself out, shows the fail message, closes the blocker
        // and resets LoginType to NONE. The callback runs only when the message's OK is clicked.
        // The count is 0 before the first OK, 1 before the second and 2 after it.
        foreach (L type in new[] { L.FACEBOOK, L.ANDROID })
        {
            Game.LoginType = type;
            string log = Log(() => login.PlatformLogin(() => fails++));
            Assert.Contains(type == L.FACEBOOK ? "[Facebook] LogOut" : "[PlayGames] SignOut", log);
            Assert.Equal(Text("UserPlatformFailMessage"), Message);
            Assert.False(PopupInstance<Popup_Prevent>.IsActive);
            Assert.Equal(L.NONE, Game.LoginType);
            Assert.Equal(type == L.FACEBOOK ? 0 : 1, fails);
            Click("Popup_Message/OkBtn");
        }
        Assert.Equal(2, fails);
        Game.LoginType = L.GUEST;
        // An empty guest key calls the failure callback at once, with no message to dismiss.
        SingleInstance<ClientDataManager>.Instance.setGameClientData(Cell_PlatformLogin.GuestKey, "");
        login.PlatformLogin(() => fails++);
        Assert.Equal(3, fails);
        server.Stop();
    }

    [Fact]
    public void PlatformSwitchChecksTheUserOnTheServerAndCancelSignsOut()
    {
        GameServer.Server server = StartServer();
        Cell_PlatformLogin login = new GameObject("Login").AddComponent<Cell_PlatformLogin>();
        PlayGamesPlatform.StandInUser = "bob";
        // OK on the message opens the platform select. A Google Play user with no account gets the
        // new-user check, and Cancel there signs the platform out without creating an account.
        login.PlatformSwitch(null);
        Click("Popup_Message/OkBtn");
        Click("Popup_SelectLoginPlatform/googleplayButton");
        Until(() => PopupInstance<Popup_UserCheck>.IsActive);
        Assert.Equal(Text("UserCheckNewMessage"), Player.Find("Popup_UserCheck/MessageLabel").GetComponent<UILabel>().text);
        Click("Popup_UserCheck/CancelBtn");
        Assert.False(PLServiceManager.GamePlatformInstance.IsLoggedIn);
        Assert.Equal(L.NONE, Game.LoginType);
        Assert.Null(server.Find("gpg-code-bob"));

        // This login creates the account named Player1, so the Facebook switch below finds an
        // existing user and formats the check message with Player1 and 1.
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("ann", L.FACEBOOK, null);
        Until(() => Scene.FocusSceneName == "LobbyScene");
        Scene.ClearAllScene();
        Game.LoginType = L.NONE;
        FB.StandInUser = "ann";
        login.PlatformSwitch(null);
        Click("Popup_Message/OkBtn");
        Click("Popup_SelectLoginPlatform/facebookButton");
        Until(() => PopupInstance<Popup_UserCheck>.IsActive);
        Assert.Equal(string.Format(Text("UserCheckMessage"), "Player1", 1), Player.Find("Popup_UserCheck/MessageLabel").GetComponent<UILabel>().text);
        Click("Popup_UserCheck/OkBtn");
        Until(() => Scene.FocusSceneName == "LobbyScene");
        Assert.Equal("Player1", MonoSingleInstance<AccountManager>.Instance.Player.NickName);
        Assert.Equal(L.FACEBOOK, Game.LoginType);
        server.Stop();
    }

    [Fact]
    public void AndroidAnswersByMessagesAndPlatformManagerFollowsThePlatform()
    {
        // On iPhone, Login leaves UserKey null.
        Application.platform = RuntimePlatform.IPhonePlayer;
        bool called = false;
        PlatformManager.Instance.Login(() => called = true);
        Assert.Null(PlatformManager.Instance.UserKey);

        Application.platform = RuntimePlatform.Android;
        // On Android, Login only calls the Java activity. The callback waits for the
        // LoginFinishCallBack message, and "{}" leaves an empty UserKey.
        string log = Log(() => PlatformManager.Instance.Login(() => called = true));
        Assert.Contains("[Device] com.unity3d.player.UnityPlayer.currentActivity.GoogleLogin()", log);
        Assert.False(called);
        Send("AndroidManager", "LoginFinishCallBack", "{}");
        Assert.True(called && AndroidManager.Instance.IsLogin);
        Assert.Equal("", PlatformManager.Instance.UserKey);

        List<bool> bought = new List<bool>();
        // ResposePurchase "Success" reports nothing by itself. The failed inventory message and
        // the failed purchase message each report false once.
        Assert.Contains("currentActivity.Purchase(jewel15)", Log(() => PlatformManager.Instance.Purchase("jewel15", bought.Add)));
        Send("AndroidManager", "ResposePurchase", "Success");
        Send("AndroidManager", "FinishAndroidInventory", "Failed");
        Send("AndroidManager", "ResposePurchase", "Failed");
        Assert.Equal(new[] { false, false }, bought);

        PopupInstance<Popup_Message>.Show().setMessage("Hello");
        // Holding Escape for two frames keeps the popup open, and releasing it closes the popup.
        Player.HoldKey(KeyCode.Escape, true);
        Player.Frame();
        Player.Frame();
        Assert.True(PopupInstance<Popup_Message>.IsActive);
        Player.HoldKey(KeyCode.Escape, false);
        Player.Frame();
        Assert.False(PopupInstance<Popup_Message>.IsActive);
    }

    [Fact]
    public void ALongPauseLogsOutAndAPlatformEventStillSetAfterResumeFails()
    {
        Scene.ShowScene("LobbyScene");
        PlatformManager platform = PlatformManager.Instance;
        int fails = 0;
        // PlatformEvent(true) shows the blocker. After a 9 second pause the lobby stays, and the
        // failure callback runs on the third frame after resuming and closes the blocker.
        platform.PlatformEvent(true, () => fails++);
        Assert.True(PopupInstance<Popup_Prevent>.IsActive);
        Player.Pause(true);
        Player.Frame(9f);
        Player.Pause(false);
        Player.Frame();
        Player.Frame();
        Assert.Equal(0, fails);
        Player.Frame();
        Assert.Equal(1, fails);
        Assert.False(PopupInstance<Popup_Prevent>.IsActive);
        Assert.Equal("LobbyScene", Scene.FocusSceneName);

        // After a 10 second pause the game returns to IntroScene. The event is cleared with false
        // after resuming, and fails stays at 1.
        platform.PlatformEvent(true, () => fails++);
        Player.Pause(true);
        Player.Frame(10f);
        Player.Pause(false);
        platform.PlatformEvent(false);
        Player.Wait(0.2f);
        Assert.Equal(1, fails);
        Assert.Equal("IntroScene", Scene.FocusSceneName);
    }

    [Fact]
    public void SignInServicesKeepTheirUserAndFacebookWaitsForItsStart()
    {
        FB.StandInUser = "ann";
        // Facebook takes one second to initialise, so sign-in has not finished at 0.8 seconds and
        // has finished at 1.2 seconds, with token "fb-token-ann". signOut clears UserId to an
        // empty string.
        FB.StandInInitSeconds = 1f;
        FB.Init();
        Player.Reset();
        PLServiceManager.InitFaceBook();
        PLFacebook fb = PLServiceManager.Facebook;
        bool ok = false, failed = false;
        fb.signIn(() => ok = true, () => failed = true);
        Player.Wait(0.8f);
        Assert.False(ok);
        Player.Wait(0.4f);
        Assert.True(ok && fb.IsLoggedIn);
        Assert.Equal(new[] { "ann", "fb-token-ann" }, new[] { fb.UserId, fb.Token });
        fb.signOut();
        Assert.Equal("", fb.UserId);

        failed = false;
        FB.StandInInitSeconds = 0f;
        // An initialisation failure reaches signIn's failure callback within 0.2 seconds.
        FB.StandInInitFails = true;
        FB.Init();
        Player.Reset();
        PLServiceManager.InitFaceBook();
        ok = false;
        PLServiceManager.Facebook.signIn(() => ok = true, () => failed = true);
        Player.Wait(0.2f);
        Assert.True(failed && !ok);

        PLLoginPlatform games = PLServiceManager.GamePlatformInstance;
        games.init(false);
        string token = null;
        // With no user, signIn fails at once. LoginToken then calls back with null, which
        // overwrites "failed".
        games.signIn(null, () => token = "failed");
        Assert.Equal("failed", token);
        games.LoginToken(t => token = t);
        Assert.Null(token);
        PlayGamesPlatform.StandInUser = "bob";
        games.signIn(() => games.LoginToken(t => token = t), null);
        Assert.Equal("gpg-code-bob", token);
        games.signOut();
        Assert.False(games.IsLoggedIn);

        PLServiceManager.InitGoogleService();
        PLGoogleService google = PLServiceManager.GoogleService;
        Player.Frame();
        ok = failed = false;
        // signIn starts the Google activity through Bridge and waits for onSignInResult. An empty
        // result fails the first call, and the JSON result completes the second, which is why ok
        // and failed are both true.
        Assert.Contains("Bridge.startActivity(PLGoogleService, onSignInResult)", Log(() => google.signIn(() => ok = true, () => failed = true)));
        Send("PLGoogleService", "onSignInResult", "");
        google.signIn(() => ok = true, () => failed = true);
        Send("PLGoogleService", "onSignInResult", "{\"id\": \"g-1\", \"token\": \"t-1\"}");
        Assert.True(ok && failed && google.IsLoggedIn);
        // LoginToken returns the id from the result, while IdToken holds its token.
        google.LoginToken(t => token = t);
        Assert.Equal(new[] { "g-1", "t-1" }, new[] { token, google.IdToken });
        google.signOut(null);
        // A sign-out result of "0" leaves the user signed in, and only "1" signs out and clears
        // ID.
        Send("PLGoogleService", "onSignOutResult", "0");
        Assert.True(google.IsLoggedIn);
        Send("PLGoogleService", "onSignOutResult", "1");
        Assert.False(google.IsLoggedIn);
        Assert.Equal("", google.ID);
    }

    [Fact]
    public void TrackersSendTheirEventsAndMailEscapesSpaces()
    {
        PLAdjust adjust = PLServiceManager.Adjust;
        PLAmazonAnalytics amazon = PLServiceManager.AmazonInstance;
        Player.Frame();
        MonoSingleInstance<Analytics>.Instance.AddRevenue(adjust);    // made once per process, before this test's Analytics
        string log = Log(() =>
        {
            MonoSingleInstance<Analytics>.Instance.trackRevenueEvent("jewel15");
            adjust.trackEvent(TrackingEventType.First_Login_Bonus);
            adjust.trackRevenueEvent("rev", 0, "USD");
            adjust.trackRevenueEvent("rev", 1.99, "");
            adjust.trackRevenueEvent("", 1.99, "USD");
            adjust.trackRevenueEvent("jewel15");
            adjust.trackRevenueEvent("rev", 1.99, "USD");
            adjust.trackPartnerEvent("par", "k", "v");
            adjust.trackPartnerEvent("par", "k", "");
            adjust.trackCallbackEvent("cb", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } });
            for (int sub = 1; sub <= 16; sub++)
                adjust.trackStageClearEvent(1, sub, 0);
            adjust.trackStageClearEvent(2, 5, 0);
            Player.Pause(true);
            Player.Pause(false);
            PLServiceManager.Instance.SendEmail();
        });
        // Substring(20) removes the "[Adjust] trackEvent " prefix, which is 20 characters long.
        string[] events = log.Split('\n').Where(l => l.StartsWith("[Adjust] trackEvent ")).Select(l => l.Substring(20).Trim()).ToArray();
        // The revenue 0.99 is a float widened to double, which prints as 0.9900000095367432.
        // Revenue with amount 0, an empty currency or an empty name sends nothing, and so does a
        // partner event with an empty value. Only three of the seventeen stage-clear calls produce
        // an event.
        Assert.Equal(new[] { "f4nr7g revenue 0.9900000095367432 USD", "748xc8", "f4nr7g revenue 0.9900000095367432 USD", "rev revenue 1.99 USD", "par partner {k=v}", "cb callback {a=1, b=2}", "pazucf", "nyzj64", "xxjpmr" }, events);
        Assert.Contains("[AWS] RecordEvent monetization jewel15 x1", log);
        Assert.Contains("($0.99) store GOOGLE_STORE", log);
        Assert.Contains("[AWS] PauseSession", log);
        Assert.Contains("[AWS] ResumeSession", log);
        // The mail link percent-encodes spaces as %20 and the colon as %3A.
        Assert.Contains("[Application] OpenURL mailto:?subject=Question%20about%20the%20game&body=Please%20write%20your%20question%20here%3A", log);
    }
}
