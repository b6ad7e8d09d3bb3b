/*
 * Drives the battle code in a simulated frame loop. Each test starts from Fresh, builds creatures
 * from the battle prefab and starts skills or managers. It then moves time with Player.Wait or
 * Player.Frame and checks HP, options, animation names and what the game wrote to the console.
 * Tests place characters at negative x and monsters at positive x. Managers are singletons shared
 * between tests, so Fresh destroys them and sets a new persistent data folder before each test;
 * Log captures the console output the checks read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static ENUM_ETC_OPTION;

public class BattleTests
{
    /// <summary>
    /// Reads Instance on every use instead of caching it, since Fresh destroys the manager between
    /// tests.
    /// </summary>
    static BattleDataManager Bdm { get { return BattleDataManager.Instance; } }

    static void Fresh()
    {
        // A new Guid folder per call gives each test its own persistent data location.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid()));
        Player.Reset();
        BattleDataManager.Instance.Destroy();
        CreateCharacterManager.Instance.Destroy();
        // Set after the Destroy calls so the flag is on the manager the test goes on to use.
        Bdm.isBattleStatus = true;
    }

    // A creature of the battle view at x, with 10000 HP, on the monsters' side or the characters'.
    static CreatureBasicInfo Creature(float x, bool isMonster)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/Creature"));
        go.transform.localPosition = new Vector3(x, 0f, 0f);
        CreatureBasicInfo cb = go.GetComponent<CreatureBasicInfo>();
        // Set on battleOrigin, the value the tests later read as current HP.
        cb.battleOrigin.hp = 10000;
        CreateCharacterManager m = CreateCharacterManager.Instance;
        (isMonster ? m.getListMonster() : m.getListCharacter()).Add(cb);
        return cb;
    }

    /// <summary>
    /// Builds the skill on its own object, bound to the user's actionDector; count goes to
    /// targetType.Cnt, and the tests with 1 and 2 show it sets how many targets are hit.
    /// </summary>
    static T Etc<T>(CreatureBasic user, int etcIndex, int count) where T : ExcuteEtc
    {
        T etc = new GameObject(typeof(T).Name).AddComponent<T>();
        etc.Init(user.actionDector, new EEtcInfo { EtcIndex = etcIndex, targetType = new TargetTypeInfo { Cnt = count } });
        return etc;
    }

    static bool Has(CreatureBasic cb, ENUM_ETC_OPTION type)
    {
        // Counts any option of that type still in the list, including one whose remaining time was
        // just set to zero, which stays until the next frame.
        return cb.EtcOptionOrderList.Exists(o => o.OptionType == type);
    }

    static string Log(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        // Restored in finally so a throwing action does not leave Console redirected for later
        // tests.
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void ReadyPlayGameByModeLoadsTheBattleSceneAndExitsBack()
    {
        Fresh();
        Scene.ClearAllScene();
        Scene.ShowScene("LobbyScene");
        AccountManager.Instance.Player = new User { GateNo = 7 };
        new GameObject("SceneControl").AddComponent<SceneControl>();
        PlayGameManager pgm = new PlayGameManager();
        pgm.saveCharacterSoulGageCount = 5f;
        pgm.useHealPotionCount = 2;
        // The two-argument call clears potions and soul gauge, shows the loading screen at 100 and
        // takes the gate start number 7 from the player.
        string log = Log(() => pgm.ReadyPlayGame(BattleStageMode.GATE_DEFENSE, null));
        Assert.Equal(0, pgm.useHealPotionCount);
        Assert.Contains("ShowScene PlayGameScene (loading screen 100)", log);
        Assert.Contains("[Battle] creatures set to battle finished", log);
        Assert.Equal(7, pgm.gateDefenseBattleStartNo);
        Assert.Equal(0f, pgm.saveCharacterSoulGageCount);

        SummonGiantTimerInfo timer = pgm.saveGiantTimerInfo;
        pgm.saveCharacterSoulGageCount = 5f;
        pgm.useHealPotionCount = 2;
        AccountManager.Instance.Player.GateNo = 9;
        // With the two trailing false arguments the soul gauge, giant timer and start number carry
        // over: the new GateNo 9 is not read.
        pgm.ReadyPlayGame(BattleStageMode.GATE_DEFENSE, null, null, false, false);
        Assert.Equal(5f, pgm.saveCharacterSoulGageCount);
        Assert.Same(timer, pgm.saveGiantTimerInfo);
        Assert.Equal(7, pgm.gateDefenseBattleStartNo);

        // Arena with the same flags uses loading value -1, makes a new giant timer and keeps the
        // two potions.
        Assert.Contains("(loading screen -1)", Log(() => pgm.ReadyPlayGame(BattleStageMode.ARENA_BATTLE, null, null, false, false)));
        Assert.Equal(BattleStageMode.ARENA_BATTLE, BattleStageManager.Instance.stageMode);
        Assert.NotSame(timer, pgm.saveGiantTimerInfo);
        Assert.Equal(2, pgm.useHealPotionCount);
        // Restarted inside PlayGameScene, the battle replaced it: going back reaches the lobby.
        pgm.SetPlayGameExit();
        Assert.Equal("LobbyScene", Scene.FocusSceneName);
        // ReadyBattleDataForUser switches the stage mode too.
        pgm.ReadyBattleDataForUser(BattleStageMode.BOSS_RAID, new User());
        Assert.Equal(BattleStageMode.BOSS_RAID, BattleStageManager.Instance.stageMode);

        // Time scale 0 is set so the exit can be seen restoring it to 1.
        Time.timeScale = 0f;
        SoundManager.Instance.IsBgSound = true;
        SoundManager.Instance.PlayLobbyBgm();
        ScenarioManager.Instance.executeScenario.scenarioNo = 0;
        // With scenario 0 the lobby music is stopped on the way out; with scenario 3,
        // SetPlayGameExit(true) plays it.
        Assert.Contains("bgm_lobby stop", Log(() => pgm.SetPlayGameExitLobby()));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("LobbyScene", Scene.FocusSceneName);
        ScenarioManager.Instance.executeScenario.scenarioNo = 3;
        Assert.Contains("bgm_lobby play", Log(() => pgm.SetPlayGameExit(true)));
    }

    [Fact]
    public void PreloadNamesTutorialPreloadPvpModesAndTestParties()
    {
        Fresh();
        SpineManager.Instance.Destroy();
        PlayGameManager pgm = new PlayGameManager();
        // The language becomes part of the country sound name, CharacterCountry_ko_1001, and is
        // set back afterwards.
        GameManager.Instance.GameLanguage = "ko";
        string log = Log(() => pgm.setCommonCreaturePreloadBundle(1001, new CreatureCostume { AtlasName = "Costume_7_Atlas", ThumAtlas = "Costume_7_Thum" }));
        GameManager.Instance.GameLanguage = "en";
        foreach (string name in new[] { "Character_1001 as ChaSkeletonData", "Throw_1001 as EffectSkeletonData", "MinimiThrowEffect_1001 as SkeletonData",
            "Sound_GamePlay_Character_1001", "CharacterCountry_ko_1001", "load Costume_7_Atlas", "load Costume_7_Thum" })
            Assert.Contains(name, log);
        // The per-creature preload loads no battle illustration.
        Assert.DoesNotContain("IllustBattle", log);

        // With scenario -1, step 2 loads nothing and step 1 loads the 1206 battle illustration.
        AccountManager.Instance.Player = new User { ScenarioNo = -1, ScenarioStep = 2 };
        Assert.Equal("", Log(() => pgm.SetPreloadUserResource()));
        AccountManager.Instance.Player.ScenarioStep = 1;
        Assert.Contains("load IllustBattle_1206_Atlas", Log(() => pgm.SetPreloadUserResource()));

        Assert.True(pgm.IsPvpMode(BattleStageMode.TEST_MODE));
        Assert.False(pgm.IsPvpMode(BattleStageMode.RAID_BATTLE));
        // TestNo gives 1001, 1003 and 1403; TestMonsterNo is read from BattleTester's enemy array
        // on a new manager.
        Assert.Equal(new[] { 1001, 1003, 1403 }, pgm.TestNo);
        BattleTester.Instance.Enemy_CharacterNumArrays = new[] { 2001, 2002 };
        Assert.Equal(new[] { 2001, 2002 }, new PlayGameManager().TestMonsterNo);
    }

    [Fact]
    public void EtcOptionRateValueNameAndClone()
    {
        Player.Reset();
        // Type 25 with rate 1.5 gives OptionRate 100 and OptionValue 15, a hundredfold 0.15; for
        // type 38, 0.456 gives 45, cut rather than rounded, and the value stays 0.15.
        EtcOption crit = new EtcOption(25, 1.5f, 3f, 0.15f);
        Assert.Equal(100, crit.OptionRate);
        Assert.Equal(15f, crit.OptionValue, 3);
        Assert.Equal("Critical up", crit.OptionName);
        EtcOption freeze = new EtcOption(38, 0.456f, 2f, 0.15f);
        Assert.Equal(45, freeze.OptionRate);
        Assert.Equal(0.15f, freeze.OptionValue);
        // With the last flag true the rate comes out 0 and the value is left at 0.15.
        EtcOption origin = new EtcOption(25, 0.5f, 3f, 0.15f, EtcOption.ENUM_ETC_VALUE_TYPE.DEFAULT, true);
        Assert.Equal(0, origin.OptionRate);
        Assert.Equal(0.15f, origin.OptionValue);
        // An unknown type number maps to NONE with no name.
        EtcOption unknown = new EtcOption(99, 1f, 1f, 1f);
        Assert.Equal(NONE, unknown.OptionType);
        Assert.Null(unknown.OptionName);

        crit.eExcuteEtc = new GameObject("etc").AddComponent<ExcuteOldEtc>();
        // Clone makes a new option but shares the same eExcuteEtc component.
        EtcOption clone = crit.Clone();
        Assert.NotSame(crit, clone);
        Assert.Same(crit.eExcuteEtc, clone.eExcuteEtc);
    }

    [Fact]
    public void OldEtcCancelBuffDotDamageAndDurationTargetsReachTheirTargets()
    {
        Fresh();
        // The user stands at 300 on the monster side; near is 400 away, far 700.
        CreatureBasicInfo user = Creature(300f, true), near = Creature(-100f, false), far = Creature(-400f, false);
        // Etc index 4 with one target buffs only the nearer character.
        Etc<ExcuteOldEtc>(user, 4, 1).Excute();
        Assert.True(Has(near, BUFF_INCREASE_ATT));
        Assert.False(Has(far, BUFF_INCREASE_ATT));

        // Option 5 marked passive and option 50 are put on near to see which options the cancel
        // spares.
        EtcOption passive = new EtcOption(5, 1f, 5f, 10f), gold = new EtcOption(50, 1f, 5f, 10f);
        passive.OptionBasePassive = true;
        near.setBuffDebuffTimer(passive);
        near.setBuffDebuffTimer(gold);
        // Cancel zeroes the attack buff's time but leaves both 5-second options alone; the zeroed
        // buff stays in the list until the next frame removes it.
        Etc<Etc_CancelBuff>(user, 1, 1).Excute();
        Assert.Equal(0f, near.EtcOptionOrderList.Find(o => o.OptionType == BUFF_INCREASE_ATT).OptionRemainDuration);
        Assert.Equal(new[] { 5f, 5f, 3f }, new[] { passive.OptionRemainDuration, gold.OptionRemainDuration, near.EtcOptionOrderList[3].OptionRemainDuration });
        Player.Frame();
        Assert.False(Has(near, BUFF_INCREASE_ATT));
        Assert.Equal(5f, passive.OptionRemainDuration);

        // This inactive creature at -200 is nearer than far, yet the two-target fire goes to near
        // and far, so inactive creatures are passed over.
        CreatureBasicInfo off = Creature(-200f, false);
        off.gameObject.SetActive(false);
        Etc<Etc_DOT_DAMAGE>(user, 3, 2).Excute();
        Assert.True(Has(near, DEBUFF_DOT_FIRE) && Has(far, DEBUFF_DOT_FIRE));
        Assert.Equal(10000, near.battleOrigin.hp);
        // 10 % of 5000 every 0.5 seconds for the option's 5 seconds.
        Player.Wait(1.25f);
        // Ticks at 0.5 and 1.0 seconds cost 500 each, 1000 in all, and neither the user nor the
        // inactive creature is hit.
        Assert.Equal(new[] { 9000, 9000, 10000, 10000 }, new[] { near.battleOrigin.hp, far.battleOrigin.hp, user.battleOrigin.hp, off.battleOrigin.hp });
        // Five more seconds pass the option's end; a further second brings no more damage, leaving
        // about half the HP.
        Player.Wait(5f);
        int left = far.battleOrigin.hp;
        Player.Wait(1f);
        Assert.Equal(left, far.battleOrigin.hp);
        Assert.InRange(left, 4500, 5500);

        // With two targets the duration skill calls TargetUpdate repeatedly; after three more
        // seconds near and far have equal counts, so both are updated on the same ticks.
        CountTargets counter = Etc<CountTargets>(user, 1, 2);
        counter.FindTarget();
        counter.EffectStart(null, near);
        Player.Wait(1f);
        Assert.Equal(31, counter.counts[far]);
        Player.Wait(3f);
        Assert.Equal(counter.counts[near], counter.counts[far]);
        Assert.InRange(counter.counts[near], 90, 92);
    }

    [Fact]
    public void PetrificationBlocksUntilItFinishesAndSparesGiantsAndResisters()
    {
        Fresh();
        CreatureBasicInfo user = Creature(300f, true), target = Creature(-100f, false);
        target.setBuffDebuffTimer(new EtcOption(4, 1f, 10f, 0f));
        Etc_Petrification petrify = Etc<Etc_Petrification>(user, 2, 1);
        // Petrify turns the target gray, adds the Petrification option, shows its effect at 0.7
        // scale and sets the private isSilent flag.
        Assert.Contains("shader Gray", Log(petrify.Excute));
        Assert.True(Has(target, Petrification));
        EtcEffectObject effect = target.GetComponentInChildren<EtcEffectObject>();
        Assert.Equal(new Vector3(0.7f, 0.7f, 1f), effect.cachedTransform.localScale);
        Assert.True((bool)typeof(CreatureBasic).GetField("isSilent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target));
        Assert.False(Has(target, BUFF_IMMUNITY_DAMAGE));
        // While stone, options 1 and 22 are refused; after it lifts, option 22 is accepted again.
        Assert.False(Bdm.SetAddBuffDebuff(new EtcOption(1, 1f, 2f, 0f), target, user));
        Assert.False(Bdm.SetAddBuffDebuff(new EtcOption(22, 1f, 2f, 0f), target, user));
        // After its 3 seconds the stone lifts and the creature is knocked down.
        Assert.Contains("shader Normal", Log(() => Player.Wait(3.1f)));
        Assert.False(Has(target, Petrification));
        // Lifting hides the effect object and plays the down animation.
        Assert.False(effect.cachedGameObject.activeSelf);
        Assert.Equal("down", target.skeletonAnimation.state.GetAniName(0));
        Assert.True(Bdm.SetAddBuffDebuff(new EtcOption(22, 1f, 2f, 0f), target, user));

        // A giant is not petrified, though the cancel buff still lands on it.
        target.isGiantCreature = true;
        petrify.Excute();
        Assert.False(Has(target, Petrification));
        Etc<Etc_CancelBuff>(user, 1, 1).Excute();
        Assert.True(Has(target, CancelBuff));
        target.isGiantCreature = false;
        // Option 47 on an ordinary creature also keeps petrify from taking.
        target.setBuffDebuffTimer(new EtcOption(47, 1f, 10f, 0f));
        petrify.Excute();
        Assert.False(Has(target, Petrification));
    }

    /// <summary>
    /// Records how often each target is passed to TargetUpdate, so the tests can check both which
    /// creatures are targets and how often they update.
    /// </summary>
    class CountTargets : ExcuteEtcDurationTargets
    {
        public Dictionary<CreatureBasic, int> counts = new Dictionary<CreatureBasic, int>();
        protected override void TargetUpdate(CreatureBasic cb) { counts[cb] = counts.ContainsKey(cb) ? counts[cb] + 1 : 1; }
    }

    static T Guardian<T>(string view, float consistTime) where T : ExcuteGuardianSkills
    {
        // Builds the guardian view from its prefab and runs one frame before finding the skill in
        // its children. It then starts the skill with no user, success 1.0, the given duration and
        // an increase of 10.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/" + view));
        Player.Frame();
        T skill = go.transform.GetComponentInChildren<T>();
        skill.Init(null, new EEtcInfo { succesPercent = 1.0, fConsistTime = consistTime, increasePercent = 10f });
        skill.Excute();
        return skill;
    }

    [Fact]
    public void GuardianDotDamageAndFreezeHitTheAlliesAfterSkillOne()
    {
        Fresh();
        Creature(300f, true);
        CreatureBasicInfo ally = Creature(-100f, false), away = Creature(-200f, false);
        // This inactive character must not be hit.
        away.cachedGameObject.SetActive(false);
        Etc_Guardian_DotDamage dot = Guardian<Etc_Guardian_DotDamage>("Guardian_DotDamage", 5f);
        // Past one second the loop animation is on; by about two seconds the ally has lost 200 HP.
        Player.Wait(1.05f);
        Assert.Equal("skill_loop", dot.skAnim.state.GetAniName(0));
        Player.Wait(1.1f);
        Assert.Equal(9800, ally.battleOrigin.hp);
        Assert.False(Has(away, DEBUFF_DOT_FIRE));
        new GameObject("SceneControl").AddComponent<SceneControl>();
        // Ending the battle stops further damage and hides the animation object.
        Bdm.getSceneControl().setCreatureBattleFinishStatus();
        Player.Wait(1f);
        Assert.Equal(9800, ally.battleOrigin.hp);
        Assert.False(dot.skAnim.cachedGameObject.activeSelf);

        // Turned back on after the finish above so the freeze starts in battle.
        Bdm.isBattleStatus = true;
        Etc_Guardian_Freeze freeze = Guardian<Etc_Guardian_Freeze>("Guardian_Freeze", 2f);
        Player.Wait(1.05f);
        // Freeze hits the ally within about a second and has hidden its animation by then.
        Assert.True(Has(ally, DEBUFF_FREEZ));
        Assert.False(freeze.skAnim.cachedGameObject.activeSelf);
    }

    [Fact]
    public void GuardianWallStandsAtTheFrontAndGrowsUntilItsTimeIsUp()
    {
        Fresh();
        // Monsters at 300 and 100, a character at -200.
        Creature(300f, true); Creature(100f, true); Creature(-200f, false);
        Etc_Guardian_WallMake wall = Guardian<Etc_Guardian_WallMake>("Guardian_WallMake", 2f);
        // The wall stands at x 100, the front monster's x, at y -175; the two are compared through
        // ToString.
        Assert.Equal(new Vector3(100f, -175f, 0f).ToString(), wall.cachedTransform.localPosition.ToString());
        // skill_2 plays by about half a second, and the collider reaches 500 to 520 wide by about
        // 1.15 seconds. Past its 2 seconds the animation object is off.
        Player.Wait(0.55f);
        Assert.Equal("skill_2", wall.skAnim.state.GetAniName(0));
        Player.Wait(0.6f);
        Assert.InRange(wall.Bc.size.x, 500f, 520f);
        Assert.True(wall.skAnim.cachedGameObject.activeSelf);
        Player.Wait(1f);
        Assert.False(wall.skAnim.cachedGameObject.activeSelf);
    }

    [Fact]
    public void BurstSystemPutsTheBurstBuffOnItsCreatureAndCountsTheBurst()
    {
        Fresh();
        CreatureBasicInfo giant = Creature(300f, true);
        new GameObject("BurstSystem").AddComponent<BurstSystem>().SetCreatureBasic(giant);
        // After a second the burst buff object is the giant's last child and active, and the burst
        // time reads 1.
        Player.Wait(1f);
        Transform buff = giant.cachedTransform.GetChild(giant.cachedTransform.childCount - 1);
        Assert.Equal("GiantBurstBuffObj", buff.gameObject.name);
        Assert.True(buff.gameObject.activeInHierarchy);
        // The burst data keeps its time to itself: read by reflection.
        Assert.Equal(1f, (float)typeof(GiantBurstData).GetField("fBurstTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(GiantBattleData.Instance.m_GiantBurstData), 3);
    }

    [Fact]
    public void AreaTipShowsTheChainRatesAsPercentBonuses()
    {
        Fresh();
        // Clicking opens Popup_Message with the title and the chain bonus text, scaled to 0.8.
        new GameObject("Area_Tip").AddComponent<Area_Tip>().SendMessage("OnClick");
        Popup_Message popup = Player.Find("Popup_Message").GetComponent<Popup_Message>();
        Assert.Equal("AREA TIP", popup.TitleLabel.text);
        Assert.Equal("Chain bonus by area: +25%, +50%, +75%, +100%.", popup.MessageLabel.text);
        Assert.Equal(0.8f, popup.cachedTransform.localScale.x);
    }
}
