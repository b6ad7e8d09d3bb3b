/*
 * EtcOption holds one buff, debuff or other extra option value (number, rate, duration, value,
 * kind, image, name), and the ExcuteEtc subclasses below apply such options to battle creatures. A
 * static table keyed by option number is built by the first construction that runs the
 * parameterless constructor, and the detailed constructor reads name, type, kind and image from
 * it. An executor gets its option in Init, picks targets through Targets in Excute, and hands a
 * Clone per target to BattleDataManager.SetAddBuffDebuff, acting further only when that call
 * returns true. Guardian skills instead drive their work from Spine animation callbacks and a
 * timer coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EtcOption : IDisposable
{
    /// <summary>
    /// Back-reference to the executor that produced this option; ExcuteEtc.Calculate sets it, and
    /// Clone copies the reference, so clones share the executor.
    /// </summary>
    public ExcuteEtc eExcuteEtc;
    /// <summary>
    /// Set true by the cancel-buff and petrification executors in their Init.
    /// </summary>
    public bool bIsBodyEffect = false;

    /// <summary>
    /// Fills the shared static table once; the null check makes later constructions leave it as
    /// built. Dictionary.Add throws on a repeated key, so each option number may appear only once
    /// in this list.
    /// </summary>
    public EtcOption()
    {
        if (EquipEtcOptionDataList == null)
        {
            EquipEtcOptionDataList = new Dictionary<int, EquipEtcOptionData>();
            
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_STUN,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_SLAYER,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_VAMP,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_IMMUNITY_DAMAGE,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_DEF,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_BLOCK,(int)Kind.BUFF,0);

            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_BLIND,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DOT_FIRE,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DOT_POISON,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DOT_BLOOD,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DOT_ICE,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DOT_ELE,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DECREASE_DEF,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DECREASE_BLOCK,(int)Kind.DEBUFF,0);

            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_ATT,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DECREASE_ATT,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_HEAL,(int)Kind.BUFF,0);

            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_CRITICAL,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DECREASE_CRITICAL,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_RESIST,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_DECREASE_RESIST,(int)Kind.DEBUFF,0);

            //기타
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_DURATION_HEAL,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_SILENT,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_REMOVE_DEBUFF,(int)Kind.BUFF,0);
        // A nonzero resource number replaces the image name, so this entry's image is "18" instead
        // of its own option number; the same holds for 35 below.
        MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_FREEZ,(int)Kind.DEBUFF,18);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_MANA_EXPLOSION,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_CONTRACT_EXTENSION,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_REFLECT_DAMAGE,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_PROVOKE,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_REVIVE,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_DURATION_HEAL_ALWAYS,(int)Kind.BUFF,35);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_INCREASE_ATTRIBUTE,(int)Kind.BUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.DEBUFF_CAPTIVATE,(int)Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.BUFF_RESIST,(int)Kind.BUFF,0);

            // These three use kind 3, which is neither BUFF (1) nor DEBUFF (2), so the BUFF check
            // in Etc_CancelBuff never matches them.
            MakeEtcOption(ENUM_ETC_OPTION.INCREASE_DROP,3,0);
            MakeEtcOption(ENUM_ETC_OPTION.INCREASE_EXP,3,0);
            MakeEtcOption(ENUM_ETC_OPTION.INCREASE_GOLD,3,0);

            // These pass Kind directly and go through the overload that casts it to int.
            MakeEtcOption(ENUM_ETC_OPTION.Petrification,Kind.DEBUFF,0);
            MakeEtcOption(ENUM_ETC_OPTION.CancelBuff,Kind.DEBUFF,0);
        }
    }

    /// <summary>
    /// Chains to the parameterless constructor so the table exists before the lookups below. With
    /// isOriginData false, Rate is taken as a 0 to 1 chance and turned into a whole percent and
    /// some values are scaled; with true, both stay raw and OptionRate stays 0. OptionRateOrigin
    /// keeps the unconverted rate either way.
    /// </summary>
    public EtcOption(int No, float Rate, float Duration, float Value, ENUM_ETC_VALUE_TYPE ValueType = ENUM_ETC_VALUE_TYPE.DEFAULT, bool isOriginData = false) : this()
    {        
        OptionNo = No;        
        OptionValue = Value;
        OptionValueType = ValueType;
        OptionRateOrigin = Rate;

        if (!isOriginData)
        {
            //원래 0~1 까지 확률을 %로 바꿔줌
            OptionRate = (int)(Rate * 100);

            // 100보다 크면 100
            if (OptionRate >= 100)
            {
                // Example: Rate 1.5 gives 150 and is clamped here to 100; Rate 0.355 gives 35
                // because the int cast drops the fraction.
                OptionRate = 100;
            }

            // Enum.Parse on the number's decimal string yields that enum value, so this acts as a
            // cast of No.
            switch ((ENUM_ETC_OPTION)Enum.Parse(typeof(ENUM_ETC_OPTION), No.ToString()))
            {
                case ENUM_ETC_OPTION.BUFF_INCREASE_CRITICAL:
                case ENUM_ETC_OPTION.DEBUFF_DECREASE_CRITICAL:
                case ENUM_ETC_OPTION.BUFF_INCREASE_RESIST:
                case ENUM_ETC_OPTION.DEBUFF_DECREASE_RESIST:
                case ENUM_ETC_OPTION.BUFF_INCREASE_BLOCK:
                case ENUM_ETC_OPTION.DEBUFF_DECREASE_BLOCK:
                    // Value for these six options is multiplied by 100, e.g. 0.15 becomes 15.
                    OptionValue *= 100;
                    break;
            }
        }

        OptionDuration = Duration;

        // An option number missing from the table leaves OptionName unset, and initDB then marks
        // the type NONE.
        if (EquipEtcOptionDataList.ContainsKey(OptionNo))
        {
            OptionName = EquipEtcOptionDataList[OptionNo].OptionName;
        }

        initDB();
    
    }

    /// <summary>
    /// Does not chain to the parameterless constructor, so it neither builds nor reads the table;
    /// only OptionType is set and OptionNo stays 0.
    /// </summary>
    public EtcOption(ENUM_ETC_OPTION option)
    {

        OptionType = option;
    }

    private void MakeEtcOption(ENUM_ETC_OPTION optionType,Kind optionKind, int resourceNo = 0)
    {
        MakeEtcOption(optionType, (int)optionKind, resourceNo);
    }

    /// <summary>
    /// Builds one table entry from type, kind, image name and the localized name that StringManager
    /// returns for the option number as a string, then adds it under that number.
    /// </summary>
    private void MakeEtcOption(ENUM_ETC_OPTION optionType, int optionKind, int resourceNo = 0)
    {
        EquipEtcOptionData elItem = new EquipEtcOptionData();
        elItem.OptionNo = optionType;
        elItem.OptionKind = optionKind;

        // By default the image name is the option number itself, so option n gets image "n".
        elItem.OptionImage = resourceNo == 0 ? ((int)elItem.OptionNo).ToString() : resourceNo.ToString();

        elItem.OptionName = SingleInstance<StringManager>.Instance.getEtcOptionString(((int)elItem.OptionNo).ToString());

        EquipEtcOptionDataList.Add((int)elItem.OptionNo,elItem);
    }

    /// <summary>
    /// Copies type, kind and image from the table entry for OptionNo; an unknown number gets type
    /// NONE and keeps kind 0 and a null image.
    /// </summary>
    private void initDB()
    {
        if (EquipEtcOptionDataList.ContainsKey(OptionNo))
        {
            EquipEtcOptionData elItem = EquipEtcOptionDataList[OptionNo];

            OptionType = elItem.OptionNo;
        
            OptionKind = elItem.OptionKind;
            OptionImage= elItem.OptionImage;
        }
        else
        {
            OptionType = ENUM_ETC_OPTION.NONE;
        }
    }

    /// <summary>
    /// OptionKind stores these as ints: BUFF is 1, DEBUFF 2.
    /// </summary>
    public enum Kind
    {
        BUFF = 1,
        DEBUFF
    }

    /// <summary>
    /// Tells what OptionValue is based on: DEFAULT, or attack, defense or HP of either the
    /// executing creature or the target. Guardian fire damage uses BASE_EXECUTE_ATT.
    /// </summary>
    public enum ENUM_ETC_VALUE_TYPE
    {
        DEFAULT = 0,

        BASE_EXECUTE_ATT = 1,
        BASE_EXECUTE_DEF = 2,
        BASE_EXECUTE_HP = 3,

        BASE_TARGET_ATT = 4,
        BASE_TARGET_DEF = 5,
        BASE_TARGET_HP = 6,

    }

    //여기서부터 데이터
    private static Dictionary<int,EquipEtcOptionData> EquipEtcOptionDataList;
    //데이터 저장용 변수----------------------
    public int AttachNo { set; get; }
    public int OptionNo { set; get; }
    public ENUM_ETC_OPTION OptionType { set; get; }
    public string OptionDetail { set; get; }
    public float OptionRateOrigin { set; get; }
    /// <summary>
    /// Whole percent from 0 to 100 when the detailed constructor converted it; 0 when isOriginData
    /// was true.
    /// </summary>
    public int OptionRate { set; get; }
    public float OptionDuration { set; get; }

    public float OptionValue { set; get; }
    public int OptionKind { set; get; }
    /// <summary>
    /// Etc_CancelBuff ends a buff by setting this to 0.
    /// </summary>
    public float OptionRemainDuration { set;get;}
    public string OptionImage { set; get; }
    public string OptionName { set; get; }
    public CreatureBasic OptionExecuteCreature { set;get;}
    public bool OptionIsGiantPassive { set; get; }
    public BattleInfos.EnumAction OptionAction { set;get;}
        
    public ENUM_ETC_VALUE_TYPE OptionValueType { set;get;}
    /// <summary>
    /// Etc_CancelBuff leaves options with this flag set untouched.
    /// </summary>
    public bool OptionBasePassive = false;
    public int OptionDuplicateTag { set; get; }
    //------------------------------------

    private void ConvertEtcOptionValueToPercent()
    {
        // Same scaling as the constructor, but keyed on OptionType, so it depends on initDB having
        // run; calling it after the constructor's own scaling would multiply by 100 a second time.
        switch (OptionType)
        {
            case ENUM_ETC_OPTION.BUFF_INCREASE_CRITICAL:
            case ENUM_ETC_OPTION.DEBUFF_DECREASE_CRITICAL:
            case ENUM_ETC_OPTION.BUFF_INCREASE_RESIST:
            case ENUM_ETC_OPTION.DEBUFF_DECREASE_RESIST:
            case ENUM_ETC_OPTION.BUFF_INCREASE_BLOCK:
            case ENUM_ETC_OPTION.DEBUFF_DECREASE_BLOCK:
                OptionValue *= 100;
                break;
        }
    }

    /// <summary>
    /// Shallow copy: value fields are independent, so each target's copy has its own remaining
    /// duration, while references such as OptionExecuteCreature and eExcuteEtc are shared.
    /// </summary>
    public EtcOption Clone()
    {
        return this.MemberwiseClone() as EtcOption;
    }

    public void Dispose()
    {        
    }
}


public class Etc_60 : ExcuteEtc
{
    void Start()
    {

    }
    void Update()
    {

    }
}
/// <summary>
/// Debuff that, when it lands on a target, ends every buff there that is not a base passive.
/// </summary>
public class Etc_CancelBuff : ExcuteEtc
{
    public override void Init(AutoActionDetecter _user, EEtcInfo _info)
    {
        base.Init(_user, _info);
        _option.bIsBodyEffect = true;
    }
    public override void Excute()
    {
        // Targets reruns FindTarget, so targets are picked fresh on each execution.
        _targets = Targets;

        foreach (var item in _targets)
        {
            // Each target gets its own clone, and its buffs are cancelled only if the manager
            // reports that the debuff was applied.
            if(SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(_option.Clone(), item.targetCreature, UserCreature.GetCreatureBasic))
            {
                List<EtcOption> list = item.targetCreature.EtcOptionOrderList;

                for (int i = 0; i < list.Count; i++)
                {
                    EtcOption option = list[i];
                    if (option.OptionBasePassive == false && option.OptionKind == (int)EtcOption.Kind.BUFF)
                    {
                        // Only the remaining time is zeroed; the option itself stays in the list
                        // here.
                        option.OptionRemainDuration = 0f;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both overrides return true for every call, unlike the false defaults in ExcuteEtc.
    /// </summary>
    public override bool IsIgnoreImmunity()
    {
        return true;
    }
    public override bool IsExeptionAbleEtcOption(CreatureBasic creatureBasic)
    {
        return true;
    }
}
public class Etc_DOT_DAMAGE : ExcuteEtc
{
    public override void Excute()
    {
        Debug.LogError("fire in the holl!");
        base.Excute();

        _targets = Targets;

        foreach (var item in _targets)
        {
            // The option lands by its rate and lasts its duration; while it lasts the target loses
            // the option's value as a percent of 5000 every 0.5 seconds.
            EtcOption option = _option.Clone();
            // The same clone is registered on the target and passed to the repeating coroutine.
            if (SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(option, item.targetCreature, UserCreature.GetCreatureBasic))
            {
                item.targetCreature.StartCoroutine(item.targetCreature.Dot_InvokeRepeat(0.5f, option, new AttackInfos { attackerCreature = UserCreature.GetCreatureBasic, damage = 5000 }, 5000));
            }
        }
    }
}
/// <summary>
/// Guardian skill that puts fire damage over time on every active ally, with the first monster as
/// attacker.
/// </summary>
public class Etc_Guardian_DotDamage : ExcuteGuardianSkills
{
    void Awake()
    {
        SingleInstance<PrefabManager>.Instance.InitEtcEffectDic(ENUM_ETC_OPTION.DEBUFF_DOT_FIRE, 6);
    }
    protected override void EventCallback(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        Debug.LogError("evet :" + e);
    }
    /// <summary>
    /// When the one-shot "skill_1" ends, animation index 1 loops and damage is applied once, but
    /// only while the battle is still running.
    /// </summary>
    protected override void CompleteCallback(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.GetAniName(trackIndex) == "skill_1")
        {
            skAnim.state.SetAnimation_AniIndex(0, 1, true);
            if (SingleInstance<BattleDataManager>.Instance.isBattleStatus)
            {
                DoDotDamage();
            }
        }
    }

    /// <summary>
    /// Plays animation index 0 once; its completion triggers the damage, while TimeChecker hides
    /// the animation after fConsistTime seconds or when the battle ends.
    /// </summary>
    public override void Excute()
    {
        base.Excute();

        skAnim.state.SetAnimation_AniIndex(0, 0, false);

        StartCoroutine(TimeChecker());
    }

    /// <summary>
    /// Does nothing without at least one monster; the first monster becomes the user creature and
    /// the attacker.
    /// </summary>
    private void DoDotDamage()
    {
        List<CreatureBasic> monsters = SingleInstance<CreateCharacterManager>.Instance.getListMonster();
        List<CreatureBasic> allys = SingleInstance<CreateCharacterManager>.Instance.getListCharacter();
        if (monsters != null && monsters.Count > 0)
        {
            _userCreature = monsters[0].actionDector;
            foreach (CreatureBasic item in allys)
            {
                // A new option per ally; the constructor turns succesPercent into a clamped
                // percent, e.g. 0.4 gives 40.
                EtcOption option = new EtcOption((int)ENUM_ETC_OPTION.DEBUFF_DOT_FIRE, (float)_etcInfo.succesPercent, _etcInfo.fConsistTime, _etcInfo.increasePercent, EtcOption.ENUM_ETC_VALUE_TYPE.BASE_EXECUTE_ATT);
               
                AttackInfos attInfo;
                attInfo = new AttackInfos();
                attInfo.damage = Owner.Power;
                attInfo.attackerCreature = monsters[0];
                // Allies whose object is inactive in the hierarchy are skipped, and the option
                // built for them goes unused.
                if (item.cachedGameObject.activeInHierarchy)
                {
                    item.setBuffDebuffTimer(option);
                    // Ticks every 0.5 seconds with the guardian's Power as both the attack damage
                    // and the last argument.
                    item.StartCoroutine(item.Dot_InvokeRepeat(0.5f, option, attInfo, Owner.Power));
                }
            }
        }
    }
}
/// <summary>
/// Guardian skill that tries to freeze every ally when its animation finishes.
/// </summary>
public class Etc_Guardian_Freeze : ExcuteGuardianSkills
{
    
	void Awake () 
    {
        SingleInstance<PrefabManager>.Instance.InitEtcEffectDic(ENUM_ETC_OPTION.DEBUFF_FREEZ, 6);
    }

    protected override void EventCallback(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
     
    }
    /// <summary>
    /// Freezes only after "skill_1", but hides the animation object after any completed track.
    /// </summary>
    protected override void CompleteCallback(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.GetAniName(trackIndex) == "skill_1")
        {
            DoFreeze();
        }

        skAnim.cachedGameObject.SetActive(false);
    }

    public override void Excute()
    {
        base.Excute();

        skAnim.state.SetAnimation_AniIndex(0, 0, false);
    }

    private void DoFreeze()
    {
        List<CreatureBasic> monsters = SingleInstance<CreateCharacterManager>.Instance.getListMonster();
        List<CreatureBasic> allys = SingleInstance<CreateCharacterManager>.Instance.getListCharacter();
        if (monsters != null && monsters.Count > 0)
        {
            _userCreature = monsters[0].actionDector;
            foreach (CreatureBasic item in allys)
            {
                // Value 0: the freeze uses only rate and duration, and the manager decides per
                // ally whether it lands.
                EtcOption option = new EtcOption((int)ENUM_ETC_OPTION.DEBUFF_FREEZ, (float)_etcInfo.succesPercent, _etcInfo.fConsistTime, 0f);
                SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(option, item, monsters[0]);
            }
        }
    }
}
/// <summary>
/// Guardian skill that places a growing wall collider at the first creature of the monsters' F
/// detector list.
/// </summary>
public class Etc_Guardian_WallMake : ExcuteGuardianSkills
{
    private BoxCollider2D bc;
    /// <summary>
    /// Looked up once among children, inactive ones included, and then cached.
    /// </summary>
    public BoxCollider2D Bc
    {
        get
        {
            if (bc == null)
            {
                bc = this.GetComponentInChildren<BoxCollider2D>(true);
            }
            return bc;
        }
    }
    protected override void EventCallback(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        Debug.LogError("evet :" + e);
    }
    protected override void CompleteCallback(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.GetAniName(trackIndex) == "skill_1")
        {
            skAnim.state.SetAnimation(0, "skill_2", true);
        }
    }

    /// <summary>
    /// Needs a monster and at least one creature in its F detector list; otherwise it returns
    /// before base.Excute, so the animation never shows.
    /// </summary>
    public override void Excute()
    {
        List<CreatureBasic> monsters = SingleInstance<CreateCharacterManager>.Instance.getListMonster();
        if (monsters != null && monsters.Count > 0)
        {
            List<DistanceCreature> list = monsters[0].actionDector.getTeamNear(ENUM_DECTECTOR_TYPE.F);
            if (list.Count <= 0)
            {
                return;
            }

            base.Excute();
            // Moves to the first listed creature in world space, then pins local y to -175.
            cachedTransform.position = list[0].targetCreature.cachedTransform.position;
            Vector3 pos = cachedTransform.localPosition;
            pos.y = -175f;
            cachedTransform.localPosition = pos;

            skAnim.state.SetAnimation(0, "skill_1", false);

            StartCoroutine(IncreaseBc());
            StartCoroutine(TimeChecker());
        }
    }

    /// <summary>
    /// Width starts at 0 and grows 500 units per second until it reaches at least 500, about one
    /// second; at 60 frames per second that is about 8.3 units per frame. Height is left as it was.
    /// </summary>
    private IEnumerator IncreaseBc()
    {
        Vector3 v = Bc.size;
        v.x = 0f;
        Bc.size = v;
        yield return null;
        while (true)
        {
            Bc.size += (Vector2.right * Time.deltaTime * 500f);
            if (bc.size.x >= 500f)
            {
                break;
            }
            yield return null;
        }
    }
}
/// <summary>
/// Petrifies a target: while it lasts the creature is grayed, silenced, held in place and shut off
/// from new buffs and debuffs.
/// </summary>
public class Etc_Petrification : ExcuteEtc
{
    public override void Init(AutoActionDetecter _user, EEtcInfo _info)
    {
        base.Init(_user, _info);
        _option.bIsBodyEffect = true;
    }
    public override void Excute()
    {
        _targets = Targets;

        foreach (var item in _targets)
        {
            if (SingleInstance<BattleDataManager>.Instance.SetAddBuffDebuff(_option.Clone(), item.targetCreature, UserCreature.GetCreatureBasic))
            {
                // On success, damage immunity is stripped and four unable statuses are set, which
                // ExcuteFinish later clears.
                item.targetCreature.setRemoveEtcOption(ENUM_ETC_OPTION.BUFF_IMMUNITY_DAMAGE);
                item.targetCreature.skeletonAnimation.SetNextShaderIndex(SkeletonRenderer.SpineCurrentIndex.Gray);

                //병사 못옴직이게 해라
                item.targetCreature.SetUnableStatus(UnableStatus.Anchor);
                item.targetCreature.SetUnableStatus(UnableStatus.ReciveBuff);
                item.targetCreature.SetUnableStatus(UnableStatus.ReciveDebuff);
                item.targetCreature.SetUnableStatus(UnableStatus.Move);
            }
        }
    }
    /// <summary>
    /// Shrinks the effect object to 0.7 scale and silences the target; EffectFinish undoes the
    /// silence and the gray shader and calls setHitDown.
    /// </summary>
    public override void EffectStart(EtcEffectObject etcEffectObjComponent, CreatureBasic cbTarget)
    {
        base.EffectStart(etcEffectObjComponent, cbTarget);
        etcEffectObjComponent.SetLocalScale(0.7f, 0.7f, 1f);
        cbTarget.setSilentStatus(true);
    }
    public override void EffectFinish(CreatureBasic cbTarget)
    {
        base.EffectFinish(cbTarget);
        cbTarget.skeletonAnimation.SetNextShaderIndex(SkeletonRenderer.SpineCurrentIndex.Normal);
        cbTarget.setHitDown();
        cbTarget.setSilentStatus(false);
    }
    public override void ExcuteFinish(CreatureBasic cb)
    {
        base.ExcuteFinish(cb);
        //병사 움직이게 해준다
        cb.SetRemoveUnableStatus(UnableStatus.Anchor);
        cb.SetRemoveUnableStatus(UnableStatus.ReciveBuff);
        cb.SetRemoveUnableStatus(UnableStatus.ReciveDebuff);
        cb.SetRemoveUnableStatus(UnableStatus.Move);
    }

    /// <summary>
    /// False for giants and for creatures holding BUFF_RESIST, true otherwise; the cast requires
    /// the creature to be a CreatureBasicInfo.
    /// </summary>
    public override bool IsExeptionAbleEtcOption(CreatureBasic creatureBasic)
    {
        if (creatureBasic.isGiantCreature == true)
        {
            return false;
        }

        if (((CreatureBasicInfo)creatureBasic).isExistEtcOption(ENUM_ETC_OPTION.BUFF_RESIST) == true)
        {
            return false;
        }

        return true;
    }

    public override bool IsIgnoreImmunity()
    {
        return true;
    }
}
/// <summary>
/// Base for options that act on their targets every frame for the option's duration; subclasses
/// supply TargetUpdate.
/// </summary>
public abstract class ExcuteEtcDurationTargets : ExcuteEtc
{
    public override void EffectStart(EtcEffectObject etcEffectObjComponent, CreatureBasic cbTarget)
    {
        base.EffectStart(etcEffectObjComponent, cbTarget);
        // Passes the current _targets list object; a later FindTarget assigns a new list, so this
        // run keeps its own.
        StartCoroutine(TargetsUpdate(_targets, _option.OptionDuration));
    }

    IEnumerator TargetsUpdate(List<DistanceCreature> targets, float duration)
    {
        float accTime = 0;
        // Runs while accumulated time has not passed the duration, so a duration of 0 still runs
        // one frame, and 1 second at 60 fps runs about 61 frames.
        while (duration >= accTime)
        {
            foreach (DistanceCreature target in targets)
            {
                TargetUpdate(target.targetCreature);
            }
            accTime += Time.deltaTime;
            yield return null;
        }
    }

    protected abstract void TargetUpdate(CreatureBasic cb);
}
/// <summary>
/// Base for guardian skills driven by a Spine animation; skAnim must be assigned, as Start
/// subscribes to its events.
/// </summary>
public abstract class ExcuteGuardianSkills : ExcuteEtc
{
    protected float currentTime = 0;
    public SkeletonAnimation skAnim;
    protected Guardian Owner;

    /// <summary>
    /// Owner is the Guardian found in the parents; the animation object starts hidden until Excute
    /// shows it.
    /// </summary>
    void Start()
    {
        Owner = GetComponentInParent<Guardian>();

        skAnim.state.Event += EventCallback;
        skAnim.state.Complete += CompleteCallback;

        skAnim.cachedGameObject.SetActive(false);
    }

    public override void Excute()
    {
        base.Excute();
        // Resetting the timer restarts the fConsistTime window for this run.
        currentTime = 0f;

        skAnim.cachedGameObject.SetActive(true);
    }

    protected abstract void EventCallback(Spine.AnimationState state, int trackIndex, Spine.Event e);
    protected abstract void CompleteCallback(Spine.AnimationState state, int trackIndex, int loopCount);

    /// <summary>
    /// Adds frame time; once it reaches fConsistTime or the battle ends, clamps the timer to
    /// fConsistTime, hides the animation and stops.
    /// </summary>
    protected IEnumerator TimeChecker()
    {
        while (true)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= _etcInfo.fConsistTime || SingleInstance<BattleDataManager>.Instance.isBattleStatus == false)
            {
                currentTime = _etcInfo.fConsistTime;
                skAnim.cachedGameObject.SetActive(false);
                break;
            }
            yield return null;
        }
    }
}
