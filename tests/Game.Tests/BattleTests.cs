using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static void Fresh()
    {
        Player.Reset();
        SingleInstance<BattleDataManager>.Instance.Destroy();
        SingleInstance<CreateCharacterManager>.Instance.Destroy();
        SingleInstance<BattleStageManager>.Instance.Destroy();
        SingleInstance<BattleDataManager>.Instance.isBattleStatus = true;
    }

    // A creature of the battle view at x, on the monsters' side or the characters'.
    static CreatureBasicInfo Creature(float x, bool isMonster)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/Creature"));
        go.transform.localPosition = new Vector3(x, 0f, 0f);
        CreatureBasicInfo cb = go.GetComponent<CreatureBasicInfo>();
        cb.battleOrigin.hp = 10000;
        CreateCharacterManager m = SingleInstance<CreateCharacterManager>.Instance;
        (isMonster ? m.getListMonster() : m.getListCharacter()).Add(cb);
        return cb;
    }

    static T Etc<T>(CreatureBasic user, int etcIndex, int count) where T : ExcuteEtc
    {
        T etc = new GameObject(typeof(T).Name).AddComponent<T>();
        etc.Init(user.actionDector, new EEtcInfo { EtcIndex = etcIndex, targetType = new TargetTypeInfo { Cnt = count } });
        return etc;
    }

    static bool Has(CreatureBasic cb, ENUM_ETC_OPTION type)
    {
        return cb.EtcOptionOrderList.Exists(o => o.OptionType == type);
    }

    static string Log(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void ReadyPlayGameKeepsGateDefenseDataOnlyWhenResumingAndLoadsTheBattleScene()
    {
        Fresh();
        Scene.ClearAllScene();
        Scene.ShowScene("LobbyScene");
        MonoSingleInstance<AccountManager>.Instance.Player = new User { GateNo = 7 };
        new GameObject("SceneControl").AddComponent<SceneControl>();
        PlayGameManager pgm = new PlayGameManager();
        pgm.saveCharacterSoulGageCount = 5f;
        pgm.useHealPotionCount = 2;

        string log = Log(() => pgm.ReadyPlayGame(BattleStageMode.GATE_DEFENSE, null));
        Assert.Contains("[Scene] ShowScene PlayGameScene (loading screen 100)", log);
        Assert.Contains("[Battle] creatures set to battle finished", log);
        Assert.Equal(7, pgm.gateDefenseBattleStartNo);
        Assert.Equal(0f, pgm.saveCharacterSoulGageCount);
        Assert.Equal(0, pgm.useHealPotionCount);
        Assert.True(pgm.isPlayGameOn);

        SummonGiantTimerInfo timer = pgm.saveGiantTimerInfo;
        pgm.saveCharacterSoulGageCount = 5f;
        pgm.useHealPotionCount = 2;
        MonoSingleInstance<AccountManager>.Instance.Player.GateNo = 9;
        pgm.ReadyPlayGame(BattleStageMode.GATE_DEFENSE, null, null, false, false);
        Assert.Equal(5f, pgm.saveCharacterSoulGageCount);
        Assert.Same(timer, pgm.saveGiantTimerInfo);
        Assert.Equal(7, pgm.gateDefenseBattleStartNo);
        Assert.Equal(2, pgm.useHealPotionCount);

        log = Log(() => pgm.ReadyPlayGame(BattleStageMode.ARENA_BATTLE, null, null, false, false));
        Assert.Contains("[Scene] ShowScene PlayGameScene (loading screen -1)", log);
        Assert.Equal(BattleStageMode.ARENA_BATTLE, SingleInstance<BattleStageManager>.Instance.stageMode);
        Assert.Equal(0f, pgm.saveCharacterSoulGageCount);
        Assert.NotSame(timer, pgm.saveGiantTimerInfo);
        Assert.Equal(2, pgm.useHealPotionCount);

        // The battle restarted inside PlayGameScene replaced it, so going back reaches the lobby.
        pgm.SetPlayGameExit();
        Assert.Equal("LobbyScene", Scene.FocusSceneName);
        pgm.ReadyBattleDataForUser(BattleStageMode.BOSS_RAID, new User());
        Assert.Equal(BattleStageMode.BOSS_RAID, SingleInstance<BattleStageManager>.Instance.stageMode);
        Assert.Equal("PlayGameScene", Scene.FocusSceneName);
    }

    [Fact]
    public void ExitToTheLobbyResetsSpeedTimeAndMusicByScenario()
    {
        Fresh();
        PlayGameManager pgm = new PlayGameManager();
        pgm.gateDefenseBattleStartNo = 4;
        Time.timeScale = 0f;
        SingleInstance<SoundManager>.Instance.PlayLobbyBgm();
        MonoSingleInstance<ScenarioManager>.Instance.executeScenario.scenarioNo = 0;
        string log = Log(() => pgm.SetPlayGameExitLobby());
        Assert.Contains("[Sound] bgm bgm_lobby stop", log);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(BattleSpeedKind.X1, SingleInstance<GameManager>.Instance.BattleSpeed);
        Assert.Equal(1, pgm.gateDefenseBattleStartNo);
        Assert.False(pgm.isPlayGameOn);
        Assert.Equal("LobbyScene", Scene.FocusSceneName);

        MonoSingleInstance<ScenarioManager>.Instance.executeScenario.scenarioNo = 3;
        Assert.Contains("[Sound] bgm bgm_lobby play", Log(() => pgm.SetPlayGameExit(true)));
    }

    [Fact]
    public void PreloadNamesTutorialPreloadPvpModesAndTestParties()
    {
        Fresh();
        SingleInstance<SpineManager>.Instance.Destroy();
        PlayGameManager pgm = new PlayGameManager();
        SingleInstance<GameManager>.Instance.GameLanguage = "ko";
        CreatureCostume costume = new CreatureCostume { AtlasName = "Costume_77_Atlas", ThumAtlas = "Costume_77_Thum_Atlas" };
        string log = Log(() => pgm.setCommonCreaturePreloadBundle(1001, costume));
        foreach (string name in new[] { "Spine/Character_1001 as ChaSkeletonData", "Spine/Throw_1001 as EffectSkeletonData", "MinimiThrowEffect_1001 as SkeletonData",
            "load Sound_GamePlay_Character_1001", "load Sound_GamePlay_CharacterCountry_ko_1001", "load Costume_77_Atlas", "load Costume_77_Thum_Atlas" })
            Assert.Contains(name, log);
        Assert.DoesNotContain("IllustBattle_1001", log);
        SingleInstance<GameManager>.Instance.GameLanguage = "en";

        MonoSingleInstance<AccountManager>.Instance.Player = new User { ScenarioNo = -1, ScenarioStep = 2 };
        Assert.Equal("", Log(() => pgm.SetPreloadUserResource()));
        MonoSingleInstance<AccountManager>.Instance.Player.ScenarioStep = 1;
        Assert.Contains("load IllustBattle_1206_Atlas", Log(() => pgm.SetPreloadUserResource()));

        Assert.True(pgm.IsPvpMode(BattleStageMode.TEST_MODE));
        Assert.False(pgm.IsPvpMode(BattleStageMode.RAID_BATTLE));

        Assert.Equal(new[] { 1001, 1003, 1403 }, pgm.TestNo);
        MonoSingleInstance<BattleTester>.Instance.Enemy_CharacterNumArrays = new[] { 2001, 2002 };
        Assert.Equal(new[] { 2001, 2002 }, new PlayGameManager().TestMonsterNo);
    }
    [Fact]
    public void EtcOptionRateValueNameAndClone()
    {
        Player.Reset();
        EtcOption crit = new EtcOption(25, 1.5f, 3f, 0.15f);
        Assert.Equal(100, crit.OptionRate);
        Assert.Equal(1.5f, crit.OptionRateOrigin);
        Assert.Equal(15f, crit.OptionValue, 3);
        Assert.Equal("Critical up", crit.OptionName);
        Assert.Equal((int)EtcOption.Kind.BUFF, crit.OptionKind);

        EtcOption freeze = new EtcOption(38, 0.456f, 2f, 0.15f);
        Assert.Equal(45, freeze.OptionRate);
        Assert.Equal(0.15f, freeze.OptionValue);
        Assert.Equal("18", freeze.OptionImage);

        EtcOption origin = new EtcOption(25, 0.5f, 3f, 0.15f, EtcOption.ENUM_ETC_VALUE_TYPE.DEFAULT, true);
        Assert.Equal(0, origin.OptionRate);
        Assert.Equal(0.15f, origin.OptionValue);

        EtcOption unknown = new EtcOption(99, 1f, 1f, 1f);
        Assert.Equal(ENUM_ETC_OPTION.NONE, unknown.OptionType);
        Assert.Null(unknown.OptionName);

        crit.eExcuteEtc = new GameObject("etc").AddComponent<ExcuteOldEtc>();
        EtcOption clone = crit.Clone();
        clone.OptionRemainDuration = 9f;
        Assert.Same(crit.eExcuteEtc, clone.eExcuteEtc);
        Assert.Equal(0f, crit.OptionRemainDuration);
    }

    [Fact]
    public void OldEtcCancelBuffAndDotDamageReachTheirTargets()
    {
        Fresh();
        CreatureBasicInfo user = Creature(300f, true), near = Creature(-100f, false), far = Creature(-400f, false);

        Etc<ExcuteOldEtc>(user, 4, 1).Excute();
        Assert.True(Has(near, ENUM_ETC_OPTION.BUFF_INCREASE_ATT));
        Assert.False(Has(far, ENUM_ETC_OPTION.BUFF_INCREASE_ATT));

        EtcOption passive = new EtcOption(5, 1f, 5f, 10f);
        passive.OptionBasePassive = true;
        near.setBuffDebuffTimer(passive);
        EtcOption gold = new EtcOption(50, 1f, 5f, 10f);
        near.setBuffDebuffTimer(gold);
        Etc<Etc_CancelBuff>(user, 1, 1).Excute();
        Assert.Equal(0f, near.EtcOptionOrderList.Find(o => o.OptionType == ENUM_ETC_OPTION.BUFF_INCREASE_ATT).OptionRemainDuration);
        Assert.Equal(5f, passive.OptionRemainDuration);
        Assert.Equal(5f, gold.OptionRemainDuration);
        Assert.Equal(3f, near.EtcOptionOrderList.Find(o => o.OptionType == ENUM_ETC_OPTION.CancelBuff).OptionRemainDuration);
        Player.Frame();
        Assert.False(Has(near, ENUM_ETC_OPTION.BUFF_INCREASE_ATT));

        Etc<Etc_DOT_DAMAGE>(user, 3, 2).Excute();
        Assert.Equal(5000, near.battleOrigin.hp);
        Assert.Equal(5000, far.battleOrigin.hp);
        Assert.Equal(10000, user.battleOrigin.hp);
    }

    [Fact]
    public void PetrificationBlocksUntilItFinishesAndSparesGiantsAndResisters()
    {
        Fresh();
        CreatureBasicInfo user = Creature(300f, true), target = Creature(-100f, false);
        target.setBuffDebuffTimer(new EtcOption(4, 1f, 10f, 0f));
        Etc_Petrification petrify = Etc<Etc_Petrification>(user, 2, 1);
        petrify.Excute();
        Assert.True(Has(target, ENUM_ETC_OPTION.Petrification));
        Assert.False(Has(target, ENUM_ETC_OPTION.BUFF_IMMUNITY_DAMAGE));
        Assert.False(SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(new EtcOption(1, 1f, 2f, 0f), target, user));
        Assert.False(SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(new EtcOption(22, 1f, 2f, 0f), target, user));

        // At the end of its 3 seconds the stone lifts and the creature is knocked down.
        Player.Wait(3.1f);
        Assert.False(Has(target, ENUM_ETC_OPTION.Petrification));
        Assert.Equal("down", target.skeletonAnimation.state.GetAniName(0));
        Assert.True(SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(new EtcOption(1, 1f, 2f, 0f), target, user));

        target.setRemoveEtcOption(ENUM_ETC_OPTION.DEBUFF_STUN);
        target.isGiantCreature = true;
        petrify.Excute();
        Assert.False(Has(target, ENUM_ETC_OPTION.Petrification));
        Etc<Etc_CancelBuff>(user, 1, 1).Excute();
        Assert.True(Has(target, ENUM_ETC_OPTION.CancelBuff));
        target.isGiantCreature = false;
        target.setBuffDebuffTimer(new EtcOption(47, 1f, 10f, 0f));
        petrify.Excute();
        Assert.False(Has(target, ENUM_ETC_OPTION.Petrification));
    }

    class CountTargets : ExcuteEtcDurationTargets
    {
        public Dictionary<CreatureBasic, int> counts = new Dictionary<CreatureBasic, int>();
        protected override void TargetUpdate(CreatureBasic cb) { counts[cb] = counts.ContainsKey(cb) ? counts[cb] + 1 : 1; }
    }

    [Fact]
    public void DurationTargetsUpdateEveryFrameForTheDuration()
    {
        Fresh();
        CreatureBasicInfo user = Creature(300f, true), a = Creature(-100f, false), b = Creature(-200f, false);
        CountTargets etc = Etc<CountTargets>(user, 1, 2);
        etc.FindTarget();
        etc.EffectStart(null, a);
        Player.Wait(1f);
        Assert.Equal(31, etc.counts[b]);
        Player.Wait(3f);
        Assert.Equal(etc.counts[a], etc.counts[b]);
        Assert.InRange(etc.counts[a], 90, 92);
    }
}
