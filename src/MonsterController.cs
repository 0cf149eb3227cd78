/*
 * Drives one pooled monster in a Unity scene. Awake wires up the aggro controller, navigation
 * agent, animator, state manager and child colliders. Start and OnEnable fill in the level and
 * name label, and Update advances aggro and two cooldown timers. Damage arrives through Hit,
 * KnockDownHit, UIRaceDamage and DotDamage: each lowers unitData.hp, refreshes the overhead bar
 * and boss UI, and asks stateMgr for a follow-up state such as HIT, STUN or DIE. Die and the _Die
 * coroutine switch off collision, drop orbs and coins, wait, restore components and hand the
 * object back to SpawnManager for reuse, while damage popups and the health bar are borrowed from
 * PoolManager and returned by coroutines or DetachHpBar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Description
/// 몬스터의 정보와 액트 처리를 하는 클래스
/// 몬스터가 어떤 상태로 있는지에 대한 처리는
/// MonsterStateManager_Abstract 클래스에서 처리 된다.
/// </summary>
public class MonsterController : UnitController
{
    #region Properties

    /// <summary>
    /// Description
    /// 몬스터의 해시 정보
    /// 몬스터 애니메이터에서는 정수형 해시값으로 상태값을 보낸다.
    /// 하지만 이 해시를 매번 처리하지 않고 int 변수로 선언 후 값을 저장해서 처리 한다.
    /// </summary>
    public MonsterHashData hashData { get; set; }

    /// <summary>
    /// Description
    /// 네비게이션 매쉬 에이전트
    /// </summary>
    public NavMeshAgent nav { get; set; }

    /// <summary>
    /// Description
    /// 몬스터가 타겟으로 잡은 타겟 마크
    /// 타겟으로 잡은 타겟 마크에다가 실제 액트를 수행하는 타겟을 설정한다.
    /// </summary>
    public GameObject targetMark { get; set; }

    /// <summary>
    /// Description
    /// 몬스터의 트랜스폼 컴포넌트
    /// GetComponent 를 실행하지 않기 위해서
    /// 몬스터 생성시 몬스터의 transform 컴포넌트를 받아서 사용 한다.
    /// </summary>
    public Transform myTransform { get; set; }

    /// <summary>
    /// Description
    /// 몬스터 체력바
    /// 풀링에서 생성 후 몬스터의 생성과 동시에 활성화 처리를 해서
    /// 월드에 표시 한다.
    /// </summary>
    public UI_WorldMapMonsterNickName hpBar { get; set; }

    /// <summary>
    /// Description
    /// 몬스터 어그로 컨트롤러
    /// Monster - Aggro - Detection - Skill - Common 순으로 우선순위
    /// </summary>
    public AggroController aggro_controller;

    /// <summary>
    /// Description
    /// 몬스터의 상태 매니져
    /// 몬스터의 상태를 컨트롤 한다.
    /// </summary>
    public MonsterStateManager_Abstract stateMgr;

    /// <summary>
    /// Description
    /// 몬스터의 액트 목표 게임 오브젝트
    /// </summary>
    public GameObject target
    {
        get
        {
            // Always reads the current target from the aggro controller, so the value follows
            // whatever aggro was added by Hit or updated each frame in Update.
            return aggro_controller.GetTarget();
        }
        set { }
    }

    /// <summary>
    /// Description
    /// 몬스터의 전투 속성 (상태 매니져의 속성)
    /// </summary>
    public BattleAttribute battleAttribute
    {
        get
        {
            // Delegates to stateMgr, so it is only usable after Awake has assigned stateMgr or
            // ChangeStateManager has replaced it.
            return stateMgr.battleAttribute;
        }
    }

    /// <summary>
    /// Unit direction from this monster toward the last knockback source point; KnockBack
    /// recomputes it on each call and moves the monster the opposite way.
    /// </summary>
    public Vector3 m_KnockBackNormalPos = new Vector3(0, 0, 0);

    /// <summary>
    /// KnockBack only moves the monster while this equals 1; any other value makes the call do
    /// nothing.
    /// </summary>
    public int m_KnockBackIs = 0;
    public float m_KnockBackPos = 0f;
    public float MaxKnockBack = 0.3f;

    /// <summary>
    /// Reset to false on every OnEnable, so a pooled monster that is reused starts with it cleared.
    /// </summary>
    public bool ColliderCheck = false;

    /// <summary>
    /// Both cooldown timers grow by Time.deltaTime every frame in Update, so they read as elapsed
    /// seconds; m_MonSkillCool starts at 0.
    /// </summary>
    public float m_AttackMaxCoolTime;
    public float m_AttackCoolTime;
    public float m_MonSkillCool = 0;

    /// <summary>
    /// Only element 0 is inspected by SkillToDie, and _Die clears the list so a recycled monster
    /// starts with no skills.
    /// </summary>
    public List<MonsterSkillInfo> m_MySkillList = new List<MonsterSkillInfo>();

    /// <summary>
    /// Both summon limits are set back to 0 in _Die when the monster is recycled.
    /// </summary>
    public int SummonMaxCount;
    public int SummonMaxCountLong;

    /// <summary>
    /// Grade sprite name chosen by Setinfo from the table main_class values 1 to 5, or string.Empty
    /// for any other value.
    /// </summary>
    public string MonMainClass_sprite;

    /// <summary>
    /// Tutorial flags set through Hold, TutorialEscape and TutorialStun; BossHit reads
    /// IsTutorialHold to cancel critical damage.
    /// </summary>
    public bool IsTutorialHold;
    public bool IsTutorialEscape;
    public bool IsTutorialStun;

    public Vector3 OldPosion = new Vector3(0, 0, 0);
    #endregion

    #region UNITY_FUNCTION

    /// <summary>
    /// Description
    /// 유니티 엔진에서 Awake() 함수의 설명입니다.
    /// 몬스터의 컴포넌트 ( 현재 실제 상태 로직이 실행되는 컴포넌트 )
    /// 를 가져온다. 몬스터의 Act 에 따른 상태 처리는 액츄어 컴포넌트를
    /// 가져온 후 실행한다. ( ex) Actor.Act() 와 같은 방식으로 실행 ) 
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // Each monster owns its own AggroController: Update ticks it every frame, Hit feeds it
        // aggro, and the target property reads from it.
        aggro_controller = new AggroController();
        aggro_controller.controller = this;
        aggro_controller.Init();

        // GameObject.Find searches the whole scene by name; if no object named HashData exists,
        // hashData stays null.
        GameObject gameobj = GameObject.Find("HashData");
        if (null != gameobj)
        {
            hashData = gameobj.GetComponent<MonsterHashData>();
        }

        nav = this.gameObject.GetComponent<NavMeshAgent>();
        animator = this.gameObject.GetComponent<Animator>();
        // The concrete MonsterStateManager component fills the abstract-typed field;
        // ChangeStateManager can later swap in another implementation.
        stateMgr = this.gameObject.GetComponent<MonsterStateManager>();

        myTransform = transform;

        // The prefab must contain children named BodyCollider, with a CapsuleCollider, and
        // TargetMark, because both lookups are used without a null check; CheckCollider below is
        // optional.
        bodyCol = myTransform.Find("BodyCollider").GetComponent<CapsuleCollider>();
        targetMark = myTransform.Find("TargetMark").gameObject;

        // An optional CheckCollider child gets its capsule center, radius, height and direction
        // copied from the body collider so both cover the same volume.
        Transform tr = myTransform.Find("CheckCollider");

        if (null != tr)
        {
            CapsuleCollider traCapsule = tr.GetComponent<CapsuleCollider>();
            traCapsule.center = bodyCol.center;
            traCapsule.radius = bodyCol.radius;
            traCapsule.height = bodyCol.height;
            traCapsule.direction = bodyCol.direction;
        }

        IsDie = false;
    }

    /// <summary>
    /// Description
    /// Start()가 처음으로 실행된 프레임 업데이트 바로 직전에 호출됩니다.
    /// 대부분 이곳에 초기화를 선언해주시면 됩니다.
    /// 인 게임의 몬스터 정보를 설정한다. ( spawnPoolUnitData 의 정보를 가지고 설정한다 )
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // The target mark stays hidden until ShowTargetMark(true) is called.
        targetMark.SetActive(false);
        // Stopping 0.1 short of attackDistance makes the agent halt just inside attack range; for
        // example an attackDistance of 2.0 gives a stoppingDistance of 1.9.
        nav.stoppingDistance = battleAttribute.attackDistance - 0.1f;
        // Setinfo writes into hpBar, which OnEnable attaches before Start runs on the first
        // activation.
        Setinfo();
    }

    private void OnEnable()
    {
        // A bar is attached only when none is held; OnDisable detaches it, so each enable of a
        // recycled monster fetches a fresh bar from the pool.
        if (null == hpBar)
        {
            AttachHpBar();

            // Setinfo needs unitData.statusData for its table lookup, so it is only called here
            // once that data exists; Start calls it again without this check.
            if (null != unitData.statusData)
            {
                Setinfo();
            }
        }

        IsDie = false;
        ColliderCheck = false;
    }

    private void OnDisable()
    {
        // Returns the pooled health bar whenever the object is deactivated; DetachHpBar does
        // nothing if Die already released it.
        DetachHpBar();
    }

    /// <summary>
    /// Description
    /// Update은 매 프레임 마다 호출됩니다.
    /// 주로 매 프레임 진행되어야 하는 로직들로 작성되어 있습니다.
    /// 어그로 컨트롤러를 업데이트 한다.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        aggro_controller.Update();

        m_AttackCoolTime += Time.deltaTime;
        m_MonSkillCool += Time.deltaTime;
    }

    #endregion

    #region FUNCTION

    /// <summary>
    /// Description
    /// MonsterStateManager_Abstract 형의 상태값을
    /// stateMgr 에 설정한다.
    /// </summary>
    /// <param name="stateM"></param>
    public void ChangeStateManager(MonsterStateManager_Abstract stateM)
    {
        // Replaces the manager that battleAttribute, every hit handler and every state change go
        // through; the new one is used from the next call on.
        stateMgr = stateM;
    }

	/// <summary>
	/// Forwards the tuple form unchanged to UnitController; none of the monster-specific reactions
	/// in the Hit_Data overload apply to it.
	/// </summary>
	public override void Hit (Tuple<GameObject, UnitData> tuple)
	{
		base.Hit (tuple);
	}

    /// <summary>
    /// Description
    /// 몬스터 공격을 받았을 경우 처리 하는 함수
    /// 타겟팅된 공격이면 타겟을 설정한다.
    /// </summary>
    /// <param name="hitData"></param>
    public override void Hit(Hit_Data hitData)
    {
        // Hits are ignored entirely, including aggro and damage, while the state manager is
        // inactive or the monster has already died.
        if (!stateMgr.IsActivate)
            return;

        //리젠스킬을 하기위해 체력이 다되도 죽지않는 몬스터는 여기서 return
        if (IsDie)
            return;

        // Every accepted hit adds Figure-type aggro toward the attacker's transform with weight 1
        // before any damage is applied.
        aggro_controller.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, hitData.unitData.transform, 1f));

        //몬스터체력 감소
        base.Hit(hitData);

        // isdie2 is true only when the first skill is a time-attack skill and this hit took hp to
        // zero or below.
        bool isdie2 = false;

        // Fetches this same component again and asks it whether the time-attack rule applies.
        MonsterController tempMC = gameObject.GetComponent<MonsterController>();
        if (tempMC.SkillToDie())
        {
            if (unitData.hp <= 0)
            {
                isdie2 = true;
            }
        }

        // Outside raid mode the reaction depends on monster type and current state; in raid mode
        // every hit that reaches here goes straight to HIT_NOMOTION.
        if (NetworkManager.instance.isRaidMode == false)
        {
            // A time-attack monster at zero hp that is casting a skill or in HIT_NOMOTION returns
            // here, skipping the hit effect, StateHit and the IDLE reset below.
            if (isdie2)
            {
                //슈퍼아머는 피격 모션을 재생하면 안된다.
                if (stateMgr.curState == E_MonsterState.BATTLE_LONG_SKILL ||
                    stateMgr.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
                    stateMgr.curState == E_MonsterState.HIT_NOMOTION)
                {
                    return;
                }
            }
            else
            {
                //타워 특수 몹은 피격 모션 없이 몬스터의 상태가 변해서는 안된다.
                if (stateMgr.battleAttribute.monsterType == MonsterType.TOWER)
                {
                    //피격 모션 재생 안함
                }
                else if (stateMgr.battleAttribute.monsterType == MonsterType.BOSS)
                {
                    // Bosses take their damage and UI updates through BossHit, except while
                    // frozen, and they are also excluded from StateHit further down.
                    if (stateMgr.curState != E_MonsterState.FREEZE)
                    {
                        BossHit(hitData);
                    }
                }
                else
                {
                    //광역 처리 넉백을 방지 하기 위해서 추가된 부분
                    //넉백 히트 상태로 들어오지 못하게 한다.
                    if (stateMgr.curState == E_MonsterState.HIT_NOMOTION ||
                        stateMgr.curState == E_MonsterState.BACKHOLD)
                    {
                        //피격 모션 재생 안함
                    }
                    else if (stateMgr.curState == E_MonsterState.BATTLE_LONG_SKILL ||
                       stateMgr.curState == E_MonsterState.BATTLE_SHORT_SKILL)
                    {
                        //피격 모션 재생 안함
                    }
                    else if (stateMgr.curState != E_MonsterState.BATTLE_ATTACK &&
                        !unitData.m_unitstate_skill.IsStaminabarrier)
                    {
                        // Reached only when not in BATTLE_ATTACK and no stamina barrier is up: a
                        // HIT_PASS hit type or a skill_id of -1 gives HIT_NOMOTION, otherwise HIT
                        // is entered unless a knock, stun or freeze state is playing.
                        if (battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS || hitData.skill_id == -1 ||
                            stateMgr.curState == E_MonsterState.HIT_NOMOTION)
                        {
                            //피격 모션 재생 안함
                            stateMgr.ChangeState(E_MonsterState.HIT_NOMOTION);
                        }
                        else
                        {
                            //아래 상태가 아니거나
                            if (stateMgr.curState != E_MonsterState.KNOCKDOWN &&
                                stateMgr.curState != E_MonsterState.KNOCKOUT &&
                                stateMgr.curState != E_MonsterState.KNOCKFLOATAIR &&
                                stateMgr.curState != E_MonsterState.STUN &&
                                stateMgr.curState != E_MonsterState.FREEZE)
                            {
                                stateMgr.ChangeState(E_MonsterState.HIT);
                            }
                        }
                    }
                    else
                    {
                        //추격 상태가 아니면 HIT_NOMOTION 상태로 변경
                        if (unitData.m_unitstate_skill.IsStaminabarrier && stateMgr.curState == E_MonsterState.CHASE)
                        {
                            //추격중이면 할것없이
                        }
                        else
                        {
                            // Reached during BATTLE_ATTACK or with a stamina barrier up; a barrier
                            // monster that is chasing keeps its state, every other case flinches
                            // without animation.
                            stateMgr.ChangeState(E_MonsterState.HIT_NOMOTION);
                        }
                    }
                }
            }
        }
        else
        {
            stateMgr.ChangeState(E_MonsterState.HIT_NOMOTION);
        }
        // The hit effect coroutine starts only while the effect object is inactive, so overlapping
        // hits do not restart it; _Hiteffect switches it off after its wait.
        if (!m_EffectHitObj.activeSelf && IsEffectVisible())
        {
            StartCoroutine(_Hiteffect());
        }

        //보스 상태 관리 타입에 맞지 않으므로 상태값 변경 불가.
        //보스는 위에 별도 처리있으므로 제외
        if (stateMgr.battleAttribute.monsterType != MonsterType.BOSS)
        {
            stateMgr.StateHit(hitData); // 스킬에 의한 공격 필요합니다.
        }

        // At zero hp a time-attack monster has its state effects cleared and is put in IDLE
        // instead of dying, returning before the camera shake; any other monster goes to DIE.
        if (0 >= unitData.hp)
        {
            if (SkillToDie())
            {
                unitData.AllDelStateAttribute();
                stateMgr.ChangeState(E_MonsterState.IDLE);
                return;
            }
            else
            {
                stateMgr.ChangeState(E_MonsterState.DIE);
            }
        }
        else
        {
            // A surviving monster moves to STUN or FREEZE if the hit left that status on it, with
            // stun checked first.
            if (unitData.m_unitstate_skill.IsSturn)
            {
                stateMgr.ChangeState(E_MonsterState.STUN);
            }
            else if (unitData.m_unitstate_skill.IsFreeze)
            {
                stateMgr.ChangeState(E_MonsterState.FREEZE);
            }
        }

        // Only hits from the currently controlled character shake the camera, using whichever
        // camera manager matches the free-camera setting.
        if (CharacterManager.instance.GetCurrentCharacter() == hitData.obj)
        {
            if (GlobalUtil.GetUseFreeCamera())
            {
                MainCameraManager.instance.OnSlowTimeShake();
            }
            else
            {
                CameraManager.instance.OnSlowTimeShake();
            }
        }
    }

    /// <summary>
    /// Computes boss damage itself: the attacker's critical value is zeroed under a stamina
    /// barrier, immunity or tutorial hold, then racial and main damage are applied and shown, and
    /// the boss UI and tutorial hooks are updated.
    /// </summary>
    public void BossHit(Hit_Data hitData)
    {
        // Captured before any damage so both boss UI calls below receive the hp from before this
        // hit.
        int oldhp = unitData.hp;
        float iscri = hitData.unitData.GetCriticalDamage();
        if (unitData.m_unitstate_skill.IsStaminabarrier)
        {
            //처치형 보스 여기 안옴. 별도 처리함
            //유지형 보스일 경우 배리어에는 크리티컬 없음
            iscri = 0;
        }

		// IsImmune is refreshed from CheckImmune on every boss hit rather than kept from an
		// earlier one.
		unitData.IsImmune = unitData.CheckImmune ();
		if (unitData.IsImmune) {
			iscri = 0;
		}

        if (IsTutorialHold)
            iscri = 0;
		
        // iscri goes into GetDamage and later into UpdateUIDamage, where any value above 0 selects
        // the critical damage popup.
        float f_damage = hitData.unitData.GetDamage(hitData.combo, unitData, iscri, hitData.skill_id);
        // Racial bonus damage is derived from f_damage and applied through UIRaceDamage before the
        // main damage, and UIRaceDamage may already send the boss to DIE.
        List<AttibuteDamage> lstAD = hitData.unitData.GetRaceDamage(f_damage, unitData);
        stateMgr.unit.UIRaceDamage(lstAD);

        // The float damage is truncated by the int cast, so 152.9 becomes 152.
        unitData.HitDamage((int)f_damage);

        stateMgr.unit.UpdateUIDamage((int)f_damage, iscri);
        if(null != stateMgr.unit.hpBar)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        // [튜토리얼: 인게임] 보스일 경우 탈출 이벤트 //
        if(null != TutorialManager.instance)
        {
            if (TutorialManager.instance.IsTutorial())
            {
                if (true != TutorialManager.instance.bossEventCheck)
                {
                    // In the tutorial, dropping below 71 percent hp fires the escape event while
                    // bossEventCheck is not set; after it is set, dropping below 50 percent fires
                    // the other success call. For example 700 of 1000 hp gives 0.70, which passes
                    // the first test.
                    float hpPercent = (float)unitData.hp / (float)unitData.maxHp;
                    if (hpPercent < 0.71f)
                    {
                        TutorialManager.instance.InGameTutorialEscapeSuccess();
                        TutorialManager.instance.BossEvent();
                    }
                }
                else
                {
                    float hpPercent = (float)unitData.hp / (float)unitData.maxHp;
                    if (hpPercent < 0.5f)
                    {
                        TutorialManager.instance.InGameTutorialShinmuSuccess();
                    }
                }
            }
        }
        //-------------------------------------//

        if (0 >= unitData.m_unitstate_skill.barrierHP)     //배리어체력이 다됫을때 UI_MonsterInfo갱신
        {
            //  몬스터HP퍼센드갱신
            if (null != UI_MonsterInfo.instance)
                UI_MonsterInfo.instance.SetHp(oldhp, unitData.hp, unitData.maxHp, unitData.monster_type);
            //몬스터 체력바 갱신
            EventManager.Event evp_temp = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.UI_MonsterSwitch_InGameBoss, 
                                                EventManager.eEventDisseminate.None);
            // With the barrier gone the UI gets the old and new hp; while barrierHP is above 0 the
            // else branch passes oldhp twice, so the displayed hp does not drop. In both branches
            // the event parameter is filled in after CreateEventRegister returns.
            UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo param = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)evp_temp.event_param;
            param.SetInfo(oldhp, unitData.hp, unitData); // 깎이기 전, 현재 hp값 전달
        }
        else
        {
            //  몬스터HP퍼센드갱신
            if (null != UI_MonsterInfo.instance)
                UI_MonsterInfo.instance.SetHp(oldhp, oldhp, unitData.maxHp, unitData.monster_type);
            //몬스터 체력바 갱신
            EventManager.Event evp_temp = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.UI_MonsterSwitch_InGameBoss,
                                                EventManager.eEventDisseminate.None);
            UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo param = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)evp_temp.event_param;
            param.SetInfo(oldhp, oldhp, unitData); // 배리어가 닳지 않으므로 현재 hp값 대신 최근 hp값 전달
        }
    }

    /// <summary>
    /// Description
    /// 몬스터를 죽임 상태로 변경
    /// 보스몹 처치 조건 비활성화
    /// </summary>
    public void Killed()
    {
        // Guarded by IsDie so an already dead monster is not sent to DIE again.
        if (!IsDie)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);
        }
    }
	//넉백 체크 튜토리얼위 새로들어온 보스 추가
    public void Hold(bool value)
    {
        // Only stores the flag; BossHit reads it to suppress critical damage.
        IsTutorialHold = value;
        //설정후 반드시 체크해줄것
    }

    public void TutorialEscape(bool value)
    {
        IsTutorialEscape = value;
        //노 피격
    }

    public void TutorialStun(bool value)
    {
        IsTutorialStun = value;
    }

    /// <summary>
    /// Description
    /// 몬스터 죽음 상태로 변경
    /// </summary>
    public void Die(bool isdie2 = false)
    {
        // The teardown runs once, because IsDie is set inside the guard and later calls skip it.
        if (!IsDie)
        {
            // Body collision, detection targets, the throw hit area and navigation are switched
            // off; _Die turns the body collider and throw area back on before release, while
            // navigation stays off.
            bodyCol.enabled = false;

            detectArea.ClearTargets();

            if (throwHitArea != null)
                throwHitArea.enabled = false;

            nav.enabled = false;
            IsDie = true;

            unitData.AllDelStateAttribute();

            // Non-boss monsters drop a soul orb when DropOrbInfo returns one; bosses never drop
            // orbs here.
            if (stateMgr.battleAttribute.monsterType != MonsterType.BOSS)
            {
                //몬스터 개별 오브
                //보스는 오브 주지 않음
                DropOrbInfo orbInfo = unitData.DropOrbInfo();
                if (null != orbInfo)
                {
                    SoulManager.instance.Active(myTransform.position, orbInfo.orbType, orbInfo.power);
                }
            }

            // Coins are rolled for every monster type, and RandCoin decides the count.
            RandCoin(stateMgr.battleAttribute.monsterType);

            // isdie2 shortens the wait in _Die from 3 seconds to 2.
            StartCoroutine(_Die(isdie2));
            DetachHpBar();

            CharacterManager.instance.AddMonsterKillCount();//인게임 처치수UI
        }
    }

    /// <summary>
    /// Bosses and event bosses always drop 16 coins, a GENERIC monster has a 50 percent chance of 1
    /// or 2 coins, and any other type drops none; each coin picks one of three effect types
    /// starting at GOLDCOIN.
    /// </summary>
    public void RandCoin(MonsterType _montpye)
    {
        int coinCnt = 0;

        Vector3 MCoinPos = myTransform.transform.position;
        // Coins spawn 0.2 above the monster's position.
        MCoinPos.y += 0.2f;

        if (_montpye == (MonsterType.BOSS) || (stateMgr.unit.unitData.IseventBoss))
        {
            coinCnt = 16;
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MAKECOINLARGE, false));
        }
        else if (_montpye == MonsterType.GENERIC)
        {
            // Random.Range with int bounds excludes the maximum, so (0, 2) yields 0 or 1 and (1,
            // 3) yields 1 or 2.
            bool coin = UnityEngine.Random.Range(0, 2) == 1;
            if(coin){
                coinCnt = UnityEngine.Random.Range(1,3);
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MAKECOINSMALL, false));
            }
        }
        for (int i = 0; i < coinCnt; i++)
        {
            // rand is 0, 1 or 2 and is added to GOLDCOIN, so the three enum entries starting at
            // GOLDCOIN must be coin effects.
            int rand = UnityEngine.Random.Range(0, 3);

            GameObject MakeCoin = EffectManager.instance.Fetch((EffectType)((int)EffectType.GOLDCOIN + rand), MCoinPos, Quaternion.identity);

            if (null != MakeCoin)
            {
                // Only a successful fetch gets its MoveEffect initialized; a failed fetch just
                // yields fewer visible coins.
                MakeCoin.GetComponent<MoveEffect>().init();
            }
        }
    }

    /// <summary>
    /// Description
    /// 넉백 히트
    /// </summary>
    /// <param name="hitData"></param>
    public override void KnockDownHit(Hit_Data hitData)
    {
        //몬스터가 죽으면 처리하지 않는다.
        if (IsDie)
        {
            return;
        }
        //백홀드는 무적
        if (stateMgr.curState == E_MonsterState.BACKHOLD)
        {
            return;
        }

        // During the GRAB step of the in-game tutorial, knockdown hits are ignored completely.
        if(null != TutorialManager.instance)
        {
            if(TutorialManager.instance.IsTutorial())
            {
                if (TutorialManager.instance.GetCurrIngameTutoState.Equals(TutorialManager.InGameTutorial.GRAB))
                    return;
            }
        }


        //시간 스킬에 죽도록 걸려있고, 체력이 없으면
        if(SkillToDie())
        {
            // A time-attack monster already at zero hp only has its effects cleared; because this
            // check runs before damage, the hit that first brings hp to zero is still applied.
            if (0 >= unitData.hp)
            {
                unitData.AllDelStateAttribute();
                return;
            }
        }

        //배리어 몬스터라면
        if (unitData.m_unitstate_skill.IsStaminabarrier)
        {
            // Barrier monsters lose the knock and go through the full Hit path instead, which
            // handles barrier reactions, then return.
            hitData.isKnock = 0;
            Hit(hitData);
            return;
        }

        if(battleAttribute.monsterType == MonsterType.BOSS)
        {
            // Bosses also lose the knock but continue here, taking damage through base.Hit without
            // entering a knock state.
            hitData.isKnock = 0;
        }

        //피격 처리
        base.Hit(hitData);

        //keyhabstate 넉다운 넉아웃 넉에어로 처리한다
        if (hitData.isKnock == 1)
        {
            // isKnock values 1 to 4 map to KNOCKDOWN, KNOCKOUT, KNOCKFLOATAIR and PULLED; 0 or any
            // other value leaves the state unchanged.
            stateMgr.ChangeState(E_MonsterState.KNOCKDOWN);
        }
        else if (hitData.isKnock == 2)
        {
            stateMgr.ChangeState(E_MonsterState.KNOCKOUT);
        }
        else if (hitData.isKnock == 3)
        {
            stateMgr.ChangeState(E_MonsterState.KNOCKFLOATAIR);
        }
        else if (hitData.isKnock == 4)
        {
            stateMgr.ChangeState(E_MonsterState.PULLED);
        }

        if (null != stateMgr.unit.hpBar)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        // [튜토리얼: 인게임] 보스일 경우 탈출 이벤트 //
        if (stateMgr.battleAttribute.monsterType.Equals(MonsterType.BOSS))
        {
            // Same tutorial thresholds as BossHit, below 0.71 and then below 0.5 of max hp,
            // applied here only to bosses.
            if (null != TutorialManager.instance)
            {
                if (TutorialManager.instance.IsTutorial())
                {
                    if (true != TutorialManager.instance.bossEventCheck)
                    {
                        float hpPercent = (float)unitData.hp / (float)unitData.maxHp;
                        if (hpPercent < 0.71f)
                        {
                            TutorialManager.instance.InGameTutorialEscapeSuccess();
                            TutorialManager.instance.BossEvent();
                        }
                    }
                    else
                    {
                        float hpPercent = (float)unitData.hp / (float)unitData.maxHp;
                        if (hpPercent < 0.5f)
                        {
                            TutorialManager.instance.InGameTutorialShinmuSuccess();
                        }
                    }
                }
            }
        }
        //-------------------------------------//

        stateMgr.StateHit(hitData);  // 스킬에 의한 공격 필요합니다.

        if (!m_EffectHitObj.activeSelf && IsEffectVisible())
        {
            StartCoroutine(_Hiteffect());
        }
    }

    /// <summary>
    /// Description
    /// 뒤로 붙이기
    /// </summary>
    public bool BackHold()
    {
        // Returns false when the monster is dead or is a time-attack monster at zero hp; otherwise
        // it enters BACKHOLD and returns true, after which KnockDownHit ignores it and Hit plays
        // no reaction.
        if (stateMgr.curState == E_MonsterState.DIE)
        {
            return false;
        }

        //시간 스킬에 죽도록 걸려있고, 체력이 없으면
        if (SkillToDie())
        {
            if (0 >= unitData.hp)
            {
                //가지고 있는 스킬 다 지우고 리턴
                unitData.AllDelStateAttribute();

                return false;
            }
        }

        stateMgr.ChangeState(E_MonsterState.BACKHOLD);
        return true;
    }

    public void ShowTargetMark(bool targetVisible)
    {
        targetMark.SetActive(targetVisible);
    }

    /// <summary>
    /// 몬스터에게 가진 UI Damage에 대한 정보 입력
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="iscri"></param>
    public void UpdateUIDamage(int damage, float iscri)
    {
        // Any positive iscri selects the critical popup; 0 or a negative value keeps the normal
        // one.
        E_PoolObjectType uiType = E_PoolObjectType.UI_MONSTERDAMAGE;
        if(0 < iscri)
        {
            uiType = E_PoolObjectType.UI_CRITICALDAMAGE_MONSTER;
        }

        // The target mark's world position is projected to screen space through the main camera
        // and back through the UI camera, so the popup lands over the monster on the UI layer.
        GameObject uiDamage = PoolManager.instance.Fetch(uiType, UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(stateMgr.unit.targetMark.transform.position)), Quaternion.identity);
        if (null != uiDamage)
        {
            if (null != UIManager.instance)
                uiDamage.transform.parent = UIManager.instance.parent_damage;
            EventManager.instance.CreateEventRegister((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.Item_MoveObject, EventManager.instance.CreateEventParam().SetInfo(uiDamage));

            uiDamage.transform.localScale = Vector3.one;

            uiDamage.GetComponent<UI_Damage>().SetDamage(damage, uiType);
            uiDamage.GetComponentInChildren<Animation>().Play();

            // Starting by name runs UpdateDamageUI, which waits for the popup animation and
            // releases it under the type stored in UI_Damage._temptype.
            StartCoroutine("UpdateDamageUI", uiDamage);
        }
    }

    /// <summary>
    /// Only the first skill decides: an empty list or a skill id of 0 gives false, otherwise the
    /// skill table type must equal monster_timeattack.
    /// </summary>
    public bool SkillToDie()
    {
        if (m_MySkillList.Count <= 0)
            return false;

        int id = m_MySkillList[0].skill_id;

        if (id != 0)
        {
            TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(id);
            if (data.type.Equals("monster_timeattack"))
            {
                return true;
            }
        }

        return false;
    }

    IEnumerator RaceDamage(int id, int damage)
    {
        // Each racial popup appears 0.25 seconds after the call, so it shows after the main damage
        // number.
        yield return new WaitForSeconds(0.25f);

        //속성은 우측 35도 아래에 보여지도록 한다.
        Vector3 pivot = new Vector3(0.1f, -0.2f, 0.0f);
        E_PoolObjectType _uiType = E_PoolObjectType.UI_RACE_MONSTER;

        // IDs 3221 to 3224 choose a weakness label type that is passed to SetDamage; any other id
        // keeps UI_RACE_MONSTER, and the object itself is always fetched as UI_RACE_MONSTER.
        switch (id) // 3220 + 1(휴먼)
        {
            case 3221: _uiType = E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER; break;
            case 3222: _uiType = E_PoolObjectType.UI_WEAKNESS_DRAGON_MONSTER; break;
            case 3223: _uiType = E_PoolObjectType.UI_WEAKNESS_DEMON_MONSTER; break;
            case 3224: _uiType = E_PoolObjectType.UI_WEAKNESS_TAOIST_MONSTER; break;
        }

        GameObject uiDamage = PoolManager.instance.Fetch(E_PoolObjectType.UI_RACE_MONSTER, UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(stateMgr.unit.targetMark.transform.position + pivot)), Quaternion.identity);

        if (null != uiDamage)
        {
            if (null != UIManager.instance)
                uiDamage.transform.parent = UIManager.instance.parent_damage;
            EventManager.instance.CreateEventRegister((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.Item_MoveObject, EventManager.instance.CreateEventParam().SetInfo(uiDamage));

            uiDamage.transform.localScale = Vector3.one;

            uiDamage.GetComponent<UI_Damage>().SetDamage(damage, _uiType);
            uiDamage.GetComponent<UI_Damage>().SetDamageType(E_PoolObjectType.UI_RACE_MONSTER);

            Animation ani = uiDamage.GetComponentInChildren<Animation>();
            ani.Play();

            // The coroutine holds the popup until its animation stops, then releases it under the
            // type UI_Damage recorded.
            while (ani.isPlaying)
            {
                yield return null;
            }

            E_PoolObjectType temp = uiDamage.GetComponent<UI_Damage>()._temptype;

            PoolManager.instance.Release(temp, uiDamage);
        }
        yield return true;
    }

    /// <summary>
    /// Description
    /// 
    /// 혜성에 의한 속성 데미지.
    /// 몬스터에게 온 속성 데미지를 입힌다.
    /// </summary>
    public bool UIRaceDamage(List<AttibuteDamage> lst)
    {
        // Returns false when the monster is dead, already at zero hp under the time-attack rule,
        // or killed by this damage; it returns true when the monster survives.
        if (IsDie)
        {
            return false;
        }
        //시간 스킬에 죽도록 걸려있고, 체력이 없으면
        if (SkillToDie())
        {
            if (0 >= unitData.hp)
            {
                unitData.AllDelStateAttribute();
                return false;
            }
        }

        // All entries are summed and applied in one HitDamage call, while each entry gets its own
        // delayed popup; for example 30.6 and 20.6 show as 30 and 20 but apply 51.
        float allDamage = 0f;
        for (int i = 0; i < lst.Count; i++)
        {
            allDamage += lst[i].Damage;
            
            StartCoroutine(RaceDamage(lst[i].ID, (int)lst[i].Damage));
        }

        int oldHp = unitData.hp;

        // A total of zero or less skips HitDamage but still refreshes every hp display.
        if(0 < allDamage)
            unitData.HitDamage((int)allDamage);

        if (null != stateMgr.unit.hpBar)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        //  몬스터HP퍼센드갱신
        if (null != UI_MonsterInfo.instance)
            UI_MonsterInfo.instance.SetHp(oldHp, unitData.hp, unitData.maxHp, unitData.monster_type);
        //몬스터 체력바 갱신
        EventManager.Event evp_temp = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.UI_MonsterSwitch_InGameBoss, 
                                            EventManager.eEventDisseminate.None);
        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo param = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)evp_temp.event_param;
        param.SetInfo(oldHp, unitData.hp, unitData);    // 깎이기 전, 현재 hp값 전달

        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Description
    /// 
    /// 도움스킬에 의한 지속 데미지.
    /// 몬스터에게 도움 스킬 처리로 인한 데미지 생성
    /// </summary>
    public bool DotDamage(int hpType, int damage, E_PoolObjectType _type, E_DAMAGE_TPYE _damtpye)
    {
        // Applies a fixed amount from a support skill, shows a popup of the given pool type and
        // updates all hp displays, ending in DIE with false or HIT with true.
        if (IsDie)
        {
            return false;
        }
        //시간 스킬에 죽도록 걸려있고, 체력이 없으면
        if (SkillToDie())
        {
            if (0 >= unitData.hp)
            {
                unitData.AllDelStateAttribute();
                return false;
            }
        }

        Hit();

        int oldHp = unitData.hp;

        unitData.HitDamage(damage);

        GameObject uiDamage = PoolManager.instance.Fetch(_type, UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(stateMgr.unit.targetMark.transform.position)), Quaternion.identity);
        if (null != uiDamage)
        {
            if (null != UIManager.instance)
                uiDamage.transform.parent = UIManager.instance.parent_damage;
            EventManager.instance.CreateEventRegister((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.Item_MoveObject, EventManager.instance.CreateEventParam().SetInfo(uiDamage));

            uiDamage.transform.localScale = Vector3.one;

            uiDamage.GetComponent<UI_Damage>().SetDamage(damage, _type);
            uiDamage.GetComponentInChildren<Animation>().Play();

            StartCoroutine("UpdateDamageUI", uiDamage);
        }
        if(null != stateMgr.unit.hpBar)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        //  몬스터HP퍼센드갱신
        if (null != UI_MonsterInfo.instance)
            UI_MonsterInfo.instance.SetHp(oldHp, unitData.hp, unitData.maxHp, unitData.monster_type);
        //몬스터 체력바 갱신
        EventManager.Event evp_temp = EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.UI_MonsterSwitch_InGameBoss,
                                            EventManager.eEventDisseminate.None);
        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo param = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)evp_temp.event_param;
        param.SetInfo(oldHp, unitData.hp, unitData);    // 깎이기 전, 현재 hp값 전달

        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);
            return false;
        }

        // Every tick the monster survives forces HIT, whatever state it was in.
        stateMgr.ChangeState(E_MonsterState.HIT);
        return true;
    }

    public void ChangeTarget(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        target = obj;
    }

    /// <summary>
    /// Description
    /// 몬스터 액트 타겟을 설정한다.
    /// </summary>
    /// <param name="targetObj"></param>
    public void SetTarget(GameObject targetObj)
    {
        // A null argument only reaches an assignment when there is no target; a different non-null
        // argument returns early unless it or the current target is the player character.
        if (targetObj == null)
        {
            if (target == null)
            {
                target = CharacterManager.instance.GetCurrentCharacter();
            }
            return;
        }

        if (target == targetObj)
        {
            return;
        }

        if (targetObj != CharacterManager.instance.GetCurrentCharacter() &&
            target != CharacterManager.instance.GetCurrentCharacter())
        {
            return;
        }
        target = targetObj;
    }

    public void KnockBack(Vector3 targetpos, float distance)
    {
        // Acts only while m_KnockBackIs is 1: it re-enables the agent, moves the monster distance
        // units directly away from targetpos and makes that spot the agent destination. Monster at
        // (0,0,0), targetpos (3,0,4) and distance 2 give the normal (0.6,0,0.8) and a new position
        // of (-1.2,0,-1.6).
        if (m_KnockBackIs == 1)
        {
            stateMgr.unit.nav.enabled = true;
            m_KnockBackNormalPos = (targetpos - this.transform.position).normalized;
            this.transform.position -= m_KnockBackNormalPos * distance;
            stateMgr.unit.nav.destination = this.transform.position;
        }
    }

    #endregion

    #region COROUTINE_FUNCTION

    /// <summary>
    /// Description
    /// UI 데미지를 풀링한다.
    /// 풀링으로 다시 넣고
    /// PoolManager.instance.Release(E_PoolObjectType.UI_DAMAGE, damage);
    /// 데미지를 제거 한다.
    /// </summary>
    IEnumerator CheckUIDamage(GameObject damage)
    {
        // Waits for the first child Animation to stop playing, then releases the object to the
        // UI_DAMAGE pool.
        Animation ani = damage.GetComponentInChildren<Animation>();

        while (ani.isPlaying)
        {
            yield return null;
        }

        PoolManager.instance.Release(E_PoolObjectType.UI_DAMAGE, damage);
    }

    /// <summary>
    /// Description
    /// 몬스터 사망 시 처리작업
    /// 몬스터 풀링 매니져를 통해서 몬스터 제거
    /// </summary>
    IEnumerator _Die(bool _isdelay)
    {
        // The stage is told about the kill at once, and the skill list and summon limits are
        // cleared before the wait so the recycled monster starts fresh.
        StageManager.instance.KillMonster(gameObject);

        m_MySkillList.Clear();

        SummonMaxCount = 0;
        SummonMaxCountLong = 0;

        // The corpse stays for 2 seconds when isdie2 was true, otherwise for 3.
        if (_isdelay)
        {
            yield return new WaitForSeconds(2.0f);
        }
        else
        {
            yield return new WaitForSeconds(3.0f);
        }

        bodyCol.enabled = true;

        if (throwHitArea != null)
            throwHitArea.enabled = true;

        nav.enabled = false;

        // Constraints are reset to freeze vertical movement and all rotation for the next spawn.
        _rigidbody.constraints =
            RigidbodyConstraints.FreezePositionY |
            RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationZ;

        // State returns to IDLE before SpawnManager.Release takes the object back, keyed by
        // unitId.
        stateMgr.ChangeState(E_MonsterState.IDLE);

        //몬스터 Release
        SpawnManager.instance.Release(unitData.unitId, gameObject);
    }

    public IEnumerator _Hiteffect()
    {
        // Shows the monster hit effect at effectPos; after m_Hit03fSecond the hit and barrier-hit
        // objects are switched off, which lets Hit start this coroutine again.
        SetHitEffect(EffectType.MONSTER_HIT, effectPos);
        yield return m_Hit03fSecond;

        m_EffectHitObj.SetActive(false);

        if (null != m_EffectBarrierHitObj)
            m_EffectBarrierHitObj.SetActive(false);
    }

    private void SetShadow(bool _isShadowActive)
    {
        return;
    }

    #endregion

    #region 
    /// <summary>
    /// 몬스터에게 체력바 추가
    /// </summary>
    protected void AttachHpBar()
    {
        // Without a PoolManager nothing is attached and hpBar stays null.
        if (null == PoolManager.instance)
            return;
        
        // The bar is fetched as UI_NICKNAME, and DetachHpBar releases it as UI_NICKNAME.
        GameObject barObj = PoolManager.instance.Fetch(E_PoolObjectType.UI_NICKNAME, targetMark.transform.position, Quaternion.identity);

        if (null != barObj)
        {
            if (null != UIManager.instance)
                barObj.transform.parent = UIManager.instance.transform;
            // The new bar is registered through the Item_MoveObject UI event, the same step used
            // for the damage popups.
            EventManager.instance.CreateEventRegister((int)EventManager.eEventModule_Connect.UI, (int)UI.Task.Item_MoveObject, EventManager.instance.CreateEventParam().SetInfo(barObj));

            barObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            hpBar = barObj.GetComponent<UI_WorldMapMonsterNickName>();

            // The bar is told to follow targetMark, the same anchor the damage popups use.
            hpBar.SetTargetPos(targetMark);
        }
    }

    /// <summary>
    /// 몬스터에게 체력바 해제
    /// </summary>
    protected void DetachHpBar()
    {
        // Returns at once when no bar is held, so OnDisable after Die, which already detached the
        // bar, does nothing more.
        if (null == hpBar)
            return;

        if (null != PoolManager.instance)
        {
            PoolManager.instance.Release(E_PoolObjectType.UI_NICKNAME, hpBar.gameObject);
        }

        // hpBar is cleared even without a PoolManager, so the next OnEnable fetches a new bar.
        hpBar = null;
    }

    /// <summary>
    /// 몬스터 스킬 애니메이션 키프레임 사운딩
    /// </summary>
    /// <param name="soundName"></param>
    public void EventAniKeySound(string soundName)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName));
    }

    /// <summary>
    /// 몬스터 등장씬 애니메이션 키프레임 사운딩
    /// </summary>
    public void MonsterEventAni_AppearStart()
    {
        CutSceneEventManager.instance.PlayCutScene(E_EVENT_CUT_SCENE_TYPE.BOSS);
    }

    /// <summary>
    /// 몬스터 등장씬 애니메이션 키프레임 사운딩
    /// </summary>
    public void MonsterEventAni_AppearEnd()
    {
        CutSceneEventManager.instance.EndCutScene(E_EVENT_CUT_SCENE_TYPE.BOSS);
    }

    #endregion

    #region Animation Attack Events
    public void AniEventNormalAttack_Effect(int _skillIndex)
    {

    }
    public void AniEventRaidAttack_Normal(float angle)
    {

    }
    public void AniEventAnythingEffectPlay(string effectPrefabName)
    {
        // Spawns the named effect at the monster's current position and rotation; the returned
        // object is not kept.
        EffectManager.instance.Fetch(effectPrefabName, transform.position, transform.rotation);
    }
    #endregion

    /// <summary>
    /// Description
    /// UI 데미지를 풀링한다.
    /// 풀링으로 다시 넣고
    /// PoolManager.instance.Release(E_PoolObjectType.UI_DAMAGE, damage);
    /// 데미지를 제거 한다.
    /// </summary>
    IEnumerator UpdateDamageUI(GameObject obj)
    {
        // Works like CheckUIDamage but releases under the type stored in the popup's
        // UI_Damage._temptype, which is what UpdateUIDamage and DotDamage rely on.
        Animation ani = obj.GetComponentInChildren<Animation>();

        while (ani.isPlaying)
        {
            yield return null;
        }

        E_PoolObjectType temp = obj.GetComponent<UI_Damage>()._temptype;

        PoolManager.instance.Release(temp, obj);
    }

    /// <summary>
    /// 챕터 몬스터 UI
    /// </summary>
    public void Setinfo()
    {
        UI_WorldMapMonsterNickName.Info info = new UI_WorldMapMonsterNickName.Info();

        // The label needs two tables, monster info keyed by statusData.unitID and base monster
        // keyed by unitId; if either lookup is null, nothing is changed.
        TableDataMonsterInfo monster_info = TableManager.instance.tableMonsterInfo.GetData(unitData.statusData.unitID);
        TableDataBaseMonster charInfo = TableManager.instance.tableBaseMonster.GetData(unitData.unitId);

        if (null != monster_info && null != charInfo)
        {
            CharacterStatus UserChar = NetworkData.UserInfo.instance.Character;
            string name = CommonMethod.GetLocalText(charInfo.name_kor);

            // The name color depends on player level minus monster level, so a level 30 player
            // against a level 25 monster passes 5; the text is LV, the level, then the localized
            // name.
            info.nick_name = GlobalUtil.GetApplyColorName(UserChar.Level - monster_info.level, "LV " + monster_info.level.ToString() + " " + name); ;

            info.element_sprite_name = monster_info.element_ui;
            info.tribe_text = monster_info.race_ui;

            info.main_class = unitData.monster_type;
            info.sub_class = monster_info.sub_class;

            hpBar.SetInfo_Single(info);

            // statusData.unitLevel is overwritten with the table level each time Setinfo runs.
            unitData.statusData.unitLevel = monster_info.level;

            switch (monster_info.main_class)
            {
                case 1: MonMainClass_sprite = CommonData.sprite_name_monster_grade_01; break;
                case 2: MonMainClass_sprite = CommonData.sprite_name_monster_grade_02; break;
                case 3: MonMainClass_sprite = CommonData.sprite_name_monster_grade_03; break;
                case 4: MonMainClass_sprite = CommonData.sprite_name_monster_grade_04; break;
                case 5: MonMainClass_sprite = CommonData.sprite_name_monster_grade_05; break;
                default: MonMainClass_sprite = string.Empty; break;
            }
         }
    }
}
