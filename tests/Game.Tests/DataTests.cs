/*
 * Provides a test base and the data-level tests that use it. DataTestBase gives each test its own
 * persistentDataPath through an environment variable and resets the player and the scenes. It adds
 * helpers that start the game server on a free loopback port, step frames until a condition holds,
 * capture console output, click objects by path and read the message popup. DataTests then checks
 * login and registration against the server, plus the parsing and rules of arena, event, dungeon
 * reward and giant battle data, most of which needs no server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SimpleJSON;
using UnityEngine;
using Xunit;

// A fresh world and persistentDataPath per test; the game server stand-in on a free loopback port.
public class DataTestBase : IDisposable
{
    /// <summary>
    /// Read during field initialisation, before the constructor overwrites the variable, so Dispose
    /// can put back whatever value came before this test.
    /// </summary>
    readonly string oldPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
    protected readonly GameManager Game = SingleInstance<GameManager>.Instance;

    protected DataTestBase()
    {
        // A new GUID folder for each test, so files saved by one test are never read by the next.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid()));
        Player.Reset();
        Scene.ClearAllScene();
    }

    public void Dispose() { Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", oldPath); }

    // The game inits the store products once per process; a test that needs a fresh init clears that.
    protected static void ProductsNotInit()
    {
        // Sets a private static field through reflection, because the game offers no way to reset
        // it.
        typeof(PLServiceManager).GetField("IsProductInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>
    /// Turns single quotes into double quotes, so test JSON can be written inside C# string
    /// literals. Any apostrophe inside a value is changed as well.
    /// </summary>
    protected static JSONNode J(string json) { return JSON.Parse(json.Replace('\'', '"')); }

    protected GameServer.Server StartServer()
    {
        // Binding to port 0 lets the OS choose a free loopback port. The probe is stopped so the
        // server can bind to that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Server server = new GameServer.Server();
        server.Start(port);
        // Points the client at this server, so all later requests in the test go to it.
        Game.ServerUrl = server.Url;
        return server;
    }

    // Frames run until the condition holds (replies come in real time).
    protected static void Until(Func<bool> done)
    {
        // Runs at most 2000 frames with a 5 ms sleep after each, so roughly ten seconds or more.
        // The final assert turns a timeout into a test failure instead of a hang.
        for (int i = 0; i < 2000 && !done(); i++) { Player.Frame(); Thread.Sleep(5); }
        Assert.True(done());
    }

    /// <summary>
    /// Swaps Console.Out for a buffer while the action runs, then returns everything the action
    /// wrote.
    /// </summary>
    protected static string Log(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        action();
        Console.SetOut(old);
        return log.ToString();
    }

    /// <summary>
    /// Makes a player with the given number and level the current account player directly, without
    /// any server login.
    /// </summary>
    protected static User LoggedIn(int no, int level)
    {
        User player = new User { No = no };
        player.Level.Value = level;
        return MonoSingleInstance<AccountManager>.Instance.Player = player;
    }

    protected static void Click(string path) { Player.Find(path).SendMessage("OnClick"); }

    /// <summary>
    /// The text of the label on the currently open message popup.
    /// </summary>
    protected static string Message { get { return Player.Find("Popup_Message/MessageLabel").GetComponent<UILabel>().text; } }
}

public class DataTests : DataTestBase
{
    [Fact]
    public void LoginFillsThePlayerAndShowsTheLobbyAndAnErrorRunsFail()
    {
        GameServer.Server server = StartServer();
        bool failed = false;
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("android-token", GameManager.ENUM_LOGIN_PLATFORM.ANDROID, () => failed = true);
        // The loading popup appears synchronously when the request is sent, before any reply
        // arrives.
        Assert.True(PopupInstance<Popup_Loading>.IsActive);
        Until(() => Scene.FocusSceneName == "LobbyScene");
        User player = MonoSingleInstance<AccountManager>.Instance.Player;
        Assert.Equal(1000, player.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD));
        Assert.Equal("Attack", player.Bag.EquipList[0].OptionList[0].OptionName);
        Assert.Equal(GameManager.ENUM_LOGIN_PLATFORM.ANDROID, Game.LoginType);
        // NowDate must be taken from the login reply and be within five seconds of real UTC time.
        Assert.InRange((DateTime.UtcNow - Game.NowDate).TotalSeconds, -5, 5);

        // An empty guest token is refused, and this request's failure callback runs.
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("", GameManager.ENUM_LOGIN_PLATFORM.GUEST, () => failed = true);
        Until(() => failed);
        server.Stop();
        // With the server stopped and a null failure callback, the network failure is reported
        // only through the NetworkError message.
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("android-token", GameManager.ENUM_LOGIN_PLATFORM.ANDROID, null);
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(SingleInstance<StringManager>.Instance.getString("NetworkError"), Message);
    }

    [Fact]
    public void RegisterShowsEachErrorThenRegistersOnceOnTheServer()
    {
        GameServer.Server server = StartServer();
        Popup_Register popup = null;
        // Fills in the three inputs and flips the terms checkbox only when its state differs from
        // the one wanted, then submits. It returns the message that is shown, or null when none is
        // shown.
        Func<string, string, string, bool, string> register = (id, pw, pw2, terms) =>
        {
            popup.IdInput.value = id;
            popup.PwInput.value = pw;
            popup.Pw2Input.value = pw2;
            if (popup.CheckObj.IsEnable != terms)
                popup.CheckObj.SendMessage("OnClick");
            popup.gameObject.SendMessage("onClickRegister");
            return PopupInstance<Popup_Message>.IsActive ? Message : null;
        };
        Func<string, string> text = SingleInstance<StringManager>.Instance.getString;
        popup = PopupInstance<Popup_Register>.Show();
        Assert.False(popup.SuperObj.CheckSprite.gameObject.activeSelf);
        // The terms check comes before any input check: valid inputs without the terms accepted
        // still fail on it.
        Assert.Equal(text("IntroAccessTermError"), register("player@mail.com", "password1", "password1", false));
        Assert.Equal(text("RegisterEmailError"), register("player-mail.com", "password1", "password1", true));
        Assert.Equal(text("RegisterIdError"), register("a@b.c", "password1", "password1", true));
        Assert.Equal(text("RegisterPwError1"), register("player@mail.com", "pass", "pass", true));
        Assert.Equal(text("RegisterPwError2"), register("player@mail.com", "password1", "password2", true));
        // Hidden so that the valid submit below starts with no message on screen.
        PopupInstance<Popup_Message>.Hide();

        register("player@mail.com", "password1", "password1", true);
        Until(() => !PopupInstance<Popup_Register>.IsActive);
        // The server stored the account under the given id, with the password that was entered.
        Assert.Equal("password1", server.Find("player@mail.com").Password);
        popup = PopupInstance<Popup_Register>.Show();
        register("player@mail.com", "password2", "password2", true);
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(text("RegisterExistIdError"), Message);
        server.Stop();
    }

    [Fact]
    public void ArenaEntriesCostStaminaThenCashAndHistoryKnowsItsOpponents()
    {
        // The daily count is loaded once per process; here it is not loaded yet.
        typeof(Arena).GetField("ArenaDailyCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, int.MinValue);
        Arena arena = new Arena();
        Assert.True(arena.IsEnableArena);
        Assert.Equal(5, arena.MaxInCount);
        Assert.Equal(Item.ENUM_ITEM_BUY_TYPE.STAMINA, arena.ArenaStaminaData.StaminaType);
        Assert.Equal(2, arena.ArenaStaminaData.Price(25));
        // Once the used count reaches the maximum of 5, an entry costs cash, 120 at argument 25,
        // instead of 2 stamina.
        arena.UserArenaCount = 5;
        Assert.False(arena.IsEnableArena);
        Assert.Equal(Item.ENUM_ITEM_BUY_TYPE.CASH, arena.ArenaStaminaData.StaminaType);
        Assert.Equal(120, arena.ArenaStaminaData.Price(25));
        // One added count makes stamina the cost again.
        arena.AddCount = 1;
        Assert.Equal(Item.ENUM_ITEM_BUY_TYPE.STAMINA, arena.ArenaStaminaData.StaminaType);
        arena.UserArenaRound = 2;
        Assert.True(arena.IsNextRound);
        arena.UserArenaRound = 3;
        Assert.False(arena.IsNextRound);

        User rival = new User { No = 7 };
        // The first element is matched by number against the given users, and the second element
        // gives the result. A number with no match gives a user whose No is 0, as the last line
        // shows.
        ArenaHistory won = new ArenaHistory(J("[7, 1, 30]"), new[] { rival }.ToList());
        Assert.Same(rival, won.TargetUser);
        Assert.Equal(ArenaHistory.ENUM_RESULT_TYPE.WIN, won.Result);
        Assert.Equal(0, new ArenaHistory(J("[8, 0, 0]"), new[] { rival }.ToList()).TargetUser.No);
    }

    [Fact]
    public void EventsRunUpToTheirEndAndDungeonLevelsReadTheirRewards()
    {
        GameEvent ev = new GameEvent();
        // Type 3 gives CREATURE_EXP_UP, and the fourth element is the end time.
        ev.setJsonData(J("[3, 5, 150, '2026-08-10 12:00:00']"));
        Assert.Equal(GameEvent.ENUM_EVENT_TYPE.CREATURE_EXP_UP, ev.EventType);
        Game.NowDate = new DateTime(2026, 8, 10, 12, 0, 0);
        // The event still counts as running at its exact end second and stops one second later.
        Assert.True(ev.IsEnableEvent);
        Game.NowDate = new DateTime(2026, 8, 10, 12, 0, 1);
        Assert.False(ev.IsEnableEvent);
        // This array maps to no known type, so the result is NONE.
        ev.setJsonData(J("[4, 99, 0, '2026-08-10 12:00:00']"));
        Assert.Equal(GameEvent.ENUM_EVENT_TYPE.NONE, ev.EventType);

        EventDungeonLevel_Stamp stamp = new EventDungeonLevel_Stamp(J(
            "{'stamp_items': {'first_clear': [{'no': 1001, 'count': 10}], 'clear': [{'no': 1002, 'count': 500}, {'type': 'CREATURE', 'no': 901}]}}"));
        // Only the clear list feeds m_listAccReward, numbered from 1 in order. The first_clear
        // entry is not part of it.
        Assert.Equal(new[] { 1, 2 }, stamp.m_listAccReward.Select(r => r.iNum));
        // An entry with no type is read as an item, here gold with count 500; an entry with type
        // CREATURE makes a creature.
        Assert.Equal("Gold x500", stamp.m_listAccReward[0].commonObj.ObjectShortName);
        Assert.Equal(ENUM_CREATURE_TYPE.EXP_BONUS, stamp.m_listAccReward[1].commonObj.AsCreature.mInfo.CharType);
        object point = new EventDungeonLevel_Point(J("{'point': 500}"));
        // The point level stores its points in the private _clearPoint field of the DungeonLevel
        // base class.
        Assert.Equal(500, typeof(SpecialDungeon.DungeonLevel).GetField("_clearPoint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(point));
    }

    [Fact]
    public void BattleGiantRebuildsOnANewGiantTimeAndOnlyRefreshesHpOnTheSame()
    {
        Game.NowTime = 1000;
        BattleGiant battle = new BattleGiant();
        // A giant_now_hp of -1 means full HP, taken from giant_battle_point. The remaining time is
        // giant_time minus NowTime, so 4600 − 1000 = 3600.
        battle.setBattleGiantData(J("{'giant_data': {'giant_time': 4600, 'giant_now_hp': -1, 'creature_no': 3, 'giant_battle_point': 50000}, 'd_count': 2}"));
        Giant giant = battle.TargetGiant;
        Assert.Equal(50000, battle.GiantNowHp);
        Assert.Equal(3600, battle.GiantRemainTime);
        Player.Wait(1f);    // the server's clock runs on between replies
        // The remaining time also counts real time elapsed since the reply: one second later it is
        // 3599.
        Assert.Equal(3599, battle.GiantRemainTime);
        // The same giant_time keeps the same Giant object and updates only its HP. d_count is
        // missing here, so the try count of 2 stays.
        battle.setBattleGiantData(J("{'giant_data': {'giant_time': 4600, 'giant_now_hp': 1234}}"));
        Assert.Same(giant, battle.TargetGiant);
        Assert.Equal(1234, battle.GiantNowHp);
        Assert.Equal(2, battle.GiantDailyTryCount);
        battle.setBattleGiantData(J("{'giant_data': {'giant_time': 900, 'creature_no': 4, 'giant_battle_point': 80}, 'd_count': 0}"));
        Assert.NotSame(giant, battle.TargetGiant);
        Assert.Equal(80, battle.GiantMaxHp);
        // A new giant_time builds a new Giant, and the time is not clamped: 900 − 1000 − 1 second
        // elapsed = −101.
        Assert.Equal(-101, battle.GiantRemainTime);
        Assert.Equal(0, battle.GiantDailyTryCount);
    }
}
