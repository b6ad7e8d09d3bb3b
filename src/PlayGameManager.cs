/*
 * Holds the state of one battle session: mode, server JSON, buffs, target stage, potion use counts
 * and saved giant and soul gauge data. ReadyPlayGame or ReadyBattleDataForUser tears down the
 * previous battle managers and hands the new data to BattleStageManager. Only then does it open
 * PlayGameScene. SetPlayGameExit or SetPlayGameExitLobby resets this state and destroys the
 * managers again before changing scenes. It also fills debug test rosters from BattleTester,
 * preloads per-creature bundles and classifies PvP modes.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using System;
using CommonNew;

public class PlayGameManager : SingleInstance<PlayGameManager>
{
    public bool DebugAttackerAliance = true;
    public bool isEtcOptionLogShow = true;
    public bool isShowGiantSummonEvent = true;
    public string strSceneLoadingName;

    public bool isTestModeOn;
    public bool isDebugLogShow;
    public int DebugAttackerNo;

    AutoButtonCtrl AutoBtn;

    public int[] TestNo;
    public int[] TestAiOn;
    public int TestLevel;
    public int TestRarity;
    public int TestUpgrade;
    public int[] TestMonsterNo;
    public int[] TestMonsterAiOn;
    public int TestMonsterLevel;
    public int TestMonsterRarity;
    public int TestMonsterUpgrade;

    public int useHealPotionCount;
    public int useRevivePotionCount;

    public int gateDefenseBattleStartNo;

    // 저장시킬 거대화 몬스터 정보 변수 (거대화 몬스터, 현재 공격 횟수, 행동 게이지)
    public SummonGiantTimerInfo saveGiantTimerInfo;
    // 저장시킬 혼 게이지 정보 변수
    public float saveCharacterSoulGageCount;

    #region playGame
    public SimpleJSON.JSONNode jsonNode;
    #endregion

    public Stage TargetStage;
    public StageRepeat StageRepeatData;

    public Creature demoAbility;

    public bool isPlayGameOn = false; // 플레이 게임 중인지 

    public int userFocusItemNo;

    public BattleStageMode battleMode;

    public List<Buff> buffList;

    User targetUser;

    [HideInInspector]
    public bool IsEnableGateAutoSkill;

    public PlayGameManager()
    {
        // initDatas runs before the tester arrays are filled; TestModeSetting reads the
        // BattleTester singleton, so building this manager touches it.
        initDatas( );
        TestModeSetting();
    }

    void TestModeSetting()
    {
        int index;

        TestLevel = 1;
        TestUpgrade = 0;
        TestRarity = 0;
        int ArrayCount = 0;
        // A null or empty BattleTester array falls back to the fixed three-entry roster below.
        if (MonoSingleInstance<BattleTester>.Instance.Player_CharacterNumArrays != null)
        {
            ArrayCount = MonoSingleInstance<BattleTester>.Instance.Player_CharacterNumArrays.Length;
        }

        if (ArrayCount != 0)
        {
            TestNo = new int[ArrayCount];
            TestAiOn = new int[ArrayCount];
            index = 0;
            while (ArrayCount != index)
            {
                TestNo[index] = MonoSingleInstance<BattleTester>.Instance.Player_CharacterNumArrays[index];
                // TestAiOn takes the same numbers as TestNo, so each tester character appears in
                // both arrays.
                TestAiOn[index] = MonoSingleInstance<BattleTester>.Instance.Player_CharacterNumArrays[index];
                ++index;
            }
        }
        else
        {
            // Fallback roster of three fixed numbers, with only the first repeated in TestAiOn and
            // the other two slots set to 0.
            TestNo = new int[3];
            TestNo[0] = 1001;
            TestNo[1] = 1003;
            TestNo[2] = 1403;
            TestAiOn = new int[3];
            TestAiOn[0] = 1001;
            TestAiOn[1] = 0;
            TestAiOn[2] = 0;
        }

        // The enemy side mirrors the player side, reading Enemy_CharacterNumArrays and using the
        // same fallback numbers.
        TestMonsterLevel = 1;
        TestMonsterUpgrade = 0;
        TestMonsterRarity = 0;
        ArrayCount = 0;
        if (MonoSingleInstance<BattleTester>.Instance.Enemy_CharacterNumArrays != null)
        {
            ArrayCount = MonoSingleInstance<BattleTester>.Instance.Enemy_CharacterNumArrays.Length;
        }

        if (ArrayCount != 0)
        {
            TestMonsterNo = new int[ArrayCount];
            TestMonsterAiOn = new int[ArrayCount];
            index = 0;
            while (ArrayCount != index)
            {
                TestMonsterNo[index] = MonoSingleInstance<BattleTester>.Instance.Enemy_CharacterNumArrays[index];
                TestMonsterAiOn[index] = MonoSingleInstance<BattleTester>.Instance.Enemy_CharacterNumArrays[index];
                ++index;
            }
        }
        else
        {

            TestMonsterNo = new int[3];
            TestMonsterNo[0] = 1001;
            TestMonsterNo[1] = 1003;
            TestMonsterNo[2] = 1403;
            TestMonsterAiOn = new int[3];
            TestMonsterAiOn[0] = 1001;
            TestMonsterAiOn[1] = 0;
            TestMonsterAiOn[2] = 0;
        }
    }

    ~PlayGameManager()
    {

    }

    public void initDatas()
    {
        // Resets item focus, stage, JSON and repeat data, sets the gate start number back to 1 and
        // drops saved gauge data through ClearSaveDataInfo.
        userFocusItemNo = 0;
        gateDefenseBattleStartNo = 1;

        TargetStage = null;
        jsonNode = null;
        StageRepeatData = null;

        ClearSaveDataInfo();
    }

    public void DestroyBattleManagers()
    {
        // ClearBattleData and FinishSceneInfo both rely on these five Destroy calls to drop the
        // previous battle.
        SingleInstance<PrefabManager>.Instance.Destroy();
        SingleInstance<BattleDataManager>.Instance.Destroy();
        SingleInstance<BattleStageManager>.Instance.Destroy();
        SingleInstance<CreateCharacterManager>.Instance.Destroy();
        SingleInstance<ActiveActionManager>.Instance.Destroy();
    }

    // 모든 정보 초기화
    public void ClearSaveDataInfo()
    {
        // Zeroes the soul gauge and replaces the giant timer info; ReadyPlayGame keeps these only
        // for a resumed gate defense.
        saveCharacterSoulGageCount = 0f;
        saveGiantTimerInfo = new SummonGiantTimerInfo();
    }


    /// <summary>
    /// 정신력 타이머 등의 정보가 남아있을 수 있음
    /// 이것을 SaveDataInfo에 별도 저장해 놓고
    /// isInitCreatureSaveData가 false인 경우
    /// 이것을 복구시키고 전투를 시작하도록 수정
    /// </summary>
    /// <param name="battleMode"></param>
    /// <param name="data"></param>
    /// <param name="buffList"></param>
    /// <param name="isInitUsedPotion"></param>
    /// <param name="isInitCreatureSaveData"></param> 전투가 새로 시작되는 경우 true. 난전 복귀(대기시간) 등의 이유로 계속 시뮬레이팅 해야 하는 경우 false.
    public void ReadyPlayGame(BattleStageMode battleMode, SimpleJSON.JSONNode data, System.Collections.Generic.List<Buff> buffList = null
        , bool isInitUsedPotion = true, bool isInitCreatureSaveData = true)
    {
        // Saved gauge data survives only for gate defense with isInitCreatureSaveData false. Every
        // other mode clears it here. A fresh gate defense clears it and takes its start number
        // from the player's GateNo.
        if (battleMode == BattleStageMode.GATE_DEFENSE)
        {
            if (isInitCreatureSaveData)
            {
                ClearSaveDataInfo();
                gateDefenseBattleStartNo = MonoSingleInstance<AccountManager>.Instance.Player.GateNo;
            }
        }
        else
            ClearSaveDataInfo();

        this.battleMode = battleMode;
        jsonNode = data;
        this.buffList = buffList;

        // Each new battle starts at normal speed, whatever speed the previous one ended at.
        SingleInstance<GameManager>.Instance.BattleSpeed = BattleSpeedKind.X1;

        isPlayGameOn = false;

        // A scene control left from the previous battle is given its finish status before its
        // managers are destroyed.
        if (SingleInstance<BattleDataManager>.Instance.getSceneControl() != null)
            SingleInstance<BattleDataManager>.Instance.getSceneControl().setCreatureBattleFinishStatus();

        // With isInitUsedPotion false the heal and revive counts carry over from the previous
        // battle.
        if (isInitUsedPotion)
        {
            useHealPotionCount = 0;
            useRevivePotionCount = 0;
        }

        // Repeats the saved-data reset for any fresh start; only a gate defense with false reaches
        // this point with saved data kept.
        if (isInitCreatureSaveData)
        {
            saveCharacterSoulGageCount = 0f;
            saveGiantTimerInfo = new SummonGiantTimerInfo();
        }
        // Destroys the old managers and sets isPlayGameOn true; it must precede ReadyBattleData so
        // the Destroy calls hit the previous battle and not the data just handed over.
        ClearBattleData();
        SingleInstance<BattleStageManager>.Instance.ReadyBattleData(battleMode, data, buffList);


        loadPlayGameScene();

    }

    //유저 보스 레이드, 강적 준비 데이터 만들기
    public void ReadyBattleDataForUser(BattleStageMode battleMode, User TargetUser, System.Collections.Generic.List<Buff> buffList = null)
    {
        // Like ReadyPlayGame but for a user target; potion counts, saved gauge data and battle
        // speed are left as they are.
        this.battleMode = battleMode;
        targetUser = TargetUser;
        this.buffList = buffList;
        ClearBattleData();
        SingleInstance<BattleStageManager>.Instance.ReadyBattleDataForUser(battleMode, TargetUser, buffList);
        loadPlayGameScene();
    }

    void ClearBattleData()
    {
        DestroyBattleManagers();
        isPlayGameOn = true;
    }

    void loadPlayGameScene()
    {
        // The mode is read from BattleStageManager, not from the battleMode field; gate defense
        // passes loading index 100, every other mode the default -1.
        BattleStageMode _battleMode = SingleInstance<BattleStageManager>.Instance.stageMode;

        switch (_battleMode)
        {
            case BattleStageMode.GATE_DEFENSE:
                ReplaceSceneControl("PlayGameScene", true, 100);
                break;
            default:
                ReplaceSceneControl("PlayGameScene", true);
                break;
        }
    }

    private void ReplaceSceneControl(string sceneName, bool IsSceneLoding = false, int SceneLoadingIndex = -1)
    {
        // True when another scene has focus, e.g. coming from LobbyScene, and false when a battle
        // starts again from PlayGameScene itself.
        bool IsContinue = ( Scene.FocusSceneName.CompareTo( "PlayGameScene" ) != 0 );
        Scene.ShowScene( sceneName, IsContinue, IsSceneLoding, SceneLoadingIndex );
    }

    public void SetPlayGameExit(bool moveToLobby = false)
    {
        // Runs before any scene change; moveToLobby clears the whole scene stack and opens
        // LobbyScene, otherwise only the top scene is popped.
        this.FinishSceneInfo();

        if (moveToLobby)
        {
            Scene.ClearAllScene();
            Scene.ShowScene("LobbyScene");
        }
        else
        {
            Scene.PopScene();
        }
    }

    public void SetPlayGameExitLobby()
    {
        // Same path as SetPlayGameExit(true).
        this.FinishSceneInfo();

        Scene.ClearAllScene();
        Scene.ShowScene("LobbyScene");
    }

    private void FinishSceneInfo()
    {
        // Teardown mirrors ReadyPlayGame: normal speed, finish status, then initDatas, which also
        // drops saved gauge data, then the managers; timeScale returns to 1 afterwards.
        SingleInstance<GameManager>.Instance.BattleSpeed = BattleSpeedKind.X1;

        isPlayGameOn = false;
        if (SingleInstance<BattleDataManager>.Instance.getSceneControl() != null)
            SingleInstance<BattleDataManager>.Instance.getSceneControl().setCreatureBattleFinishStatus();

        initDatas();
        DestroyBattleManagers();
        Time.timeScale = 1f;

        // Background sound stops when scenarioNo is 0 or scenarioStepNo is 11; otherwise the lobby
        // music plays.
        if (MonoSingleInstance<ScenarioManager>.Instance.executeScenario.scenarioNo == 0
            || MonoSingleInstance<ScenarioManager>.Instance.executeScenario.scenarioStepNo == 11)
            SingleInstance<SoundManager>.Instance.stopSoundBg();
        else
            SingleInstance<SoundManager>.Instance.PlayLobbyBgm();
    }

    #region 전투BI 분석
    public void LogDatas(string battleInfo, BattleStageMode stageMode, Stage targetStage, int waveNo)
    {
        // TUTORIAL_BATTLE_FINISH and a null targetStage return before any mode branch.
        if (battleInfo == "BATTLE_START")
        {
        }
        else if (battleInfo == "BATTLE_FINISH")
        {
        }
        else if (battleInfo == "TUTORIAL_BATTLE_FINISH")
        {
            return;
        }

        if (targetStage == null)
        {
            return;
        }

        if (stageMode == BattleStageMode.ADVENTURE)
        {
            if (battleInfo == "BATTLE_START" && waveNo == 1)
            {

                switch (targetStage.MainNo)
                {
                    case 1:
                        switch (targetStage.StageNo)
                        {
                            case 1:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (battleInfo == "BATTLE_FINISH" && waveNo == 3)
            {
                switch (targetStage.MainNo)
                {
                    case 1:
                        switch (targetStage.StageNo)
                        {
                            case 1:
                                break;
                            case 5:
                                break;
                            case 10:
                                break;
                            case 15:
                                break;
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        else if (stageMode == BattleStageMode.ARENA_BATTLE
            || stageMode == BattleStageMode.TIME_ATTACK
            || stageMode == BattleStageMode.BOSS_RAID

            )
        {

        }
        else if (stageMode == BattleStageMode.RUMBLE_BATTLE
            || stageMode == BattleStageMode.RAID_BATTLE)
        {

        }
        else if (stageMode == BattleStageMode.GATE_DEFENSE)
        {
        }
        else if (stageMode == BattleStageMode.TIME_ATTACK)
        {

        }
        else if (stageMode == BattleStageMode.BOSS_RAID)
        {
        }
    }
    #endregion

    #region PreloadBundle
    public void setCommonCreaturePreloadBundle(int charNo, CreatureCostume costume = null, bool isAsync = false)
    {
        // A costume is passed to both spine path lookups and replaces the two atlas names; the
        // sound and throw effect names depend on charNo only.
        string spine = SingleInstance<SpineManager>.Instance.getSpinePath(charNo, costume);
        string thrSpine = SingleInstance<SpineManager>.Instance.getThrowSpinePath(charNo, costume);
        string sound = StrBuilder.AppendFormat("Sound_GamePlay_Character_{0}", charNo).ToString();
        // The format inserts charNo, e.g. 1001 turns "IllustBattle_{0}_Atlas" into
        // "IllustBattle_1001_Atlas".
        string illustAtlas = (costume == null) ? StrBuilder.AppendFormat("IllustBattle_{0}_Atlas", charNo).ToString() : costume.AtlasName;
        string thumAtlas = (costume == null) ? StrBuilder.AppendFormat("Creature_Thum_{0}_Atlas", charNo).ToString() : costume.ThumAtlas;
        string thrEffect = StrBuilder.AppendFormat("MinimiThrowEffect_{0}", charNo).ToString();

        // Carries the game language and charNo, so each language loads its own voice clip.
        string charcountrySound = StrBuilder.AppendFormat("Sound_GamePlay_CharacterCountry_{0}_{1}",
            SingleInstance<GameManager>.Instance.GameLanguage, charNo).ToString();

        SingleInstance<SpineManager>.Instance.SaveSpineData(spine, "ChaSkeletonData");
        SingleInstance<SpineManager>.Instance.SaveSpineData(thrSpine, "EffectSkeletonData");

        MonoSingleInstance<AssetBundleManager>.Instance.getBundleObject<AudioClip>(sound, null, true);
        MonoSingleInstance<AssetBundleManager>.Instance.getBundleObject<AudioClip>(charcountrySound, null, true);

        MonoSingleInstance<AssetBundleManager>.Instance.getBundleObjectForGameObject<UIAtlas>(illustAtlas, illustAtlas);
        MonoSingleInstance<AssetBundleManager>.Instance.getBundleObjectForGameObject<UIAtlas>(thumAtlas, thumAtlas);

        //throw effect spine file, atlas
        SingleInstance<SpineManager>.Instance.SaveSpineData(thrEffect, "SkeletonData");
    }

    public void SetPreloadUserResource()
    {
        // Preloads only when ScenarioNo is -1 and ScenarioStep is 1, using a fixed list of
        // creature numbers without costumes; otherwise nothing loads.
        if (MonoSingleInstance<AccountManager>.Instance.Player.ScenarioNo == -1 && MonoSingleInstance<AccountManager>.Instance.Player.ScenarioStep == 1)
        {
            //튜토리얼 시,리소스 준비///일단 여기서는 아군+몬스터 중 일부리소스만 지정함
            setCommonCreaturePreloadBundle(901, null);
            setCommonCreaturePreloadBundle(902, null);

            //아군 3명
            setCommonCreaturePreloadBundle(3);
            setCommonCreaturePreloadBundle(4);
            setCommonCreaturePreloadBundle(5);
            setCommonCreaturePreloadBundle(3006);

            // 기사1, 근접1, 원거리2
            setCommonCreaturePreloadBundle(1001); //몬스터
            setCommonCreaturePreloadBundle(1103);  //몬스터
            setCommonCreaturePreloadBundle(1403);  //몬스터
            setCommonCreaturePreloadBundle(3003);
            setCommonCreaturePreloadBundle(2402);
            setCommonCreaturePreloadBundle(1206);
        }
    }
    #endregion

    #region AutoBtn
    /// <summary>
    /// GetAutoBtn returns null until a caller sets the button here.
    /// </summary>
    public void SetAutoBtn(AutoButtonCtrl btn) { AutoBtn = btn; }
    public AutoButtonCtrl GetAutoBtn() { return AutoBtn; }
        #endregion

    public bool IsPvpMode(BattleStageMode stageMode)
    {
        // Only ARENA_BATTLE, RUMBLE_BATTLE, GUILD_GREAT_BATTLE and TEST_MODE count as PvP; every
        // other mode, gate defense included, returns false.
        bool isPvpMode = false;
        switch (stageMode)
        {
            case BattleStageMode.ARENA_BATTLE:
            case BattleStageMode.RUMBLE_BATTLE:
            case BattleStageMode.GUILD_GREAT_BATTLE:
            case BattleStageMode.TEST_MODE:
                isPvpMode = true;
                break;
        }

        return isPvpMode;
    }
}
