/*
 * Runs one character unit's input, movement, cooldowns, HP popups and animation events. In Start
 * it subscribes to shared UI_Buttons listeners. Each Update it reads the keyboard axes or an
 * on-screen joystick, moves the unit through a CharacterController and requests states from
 * PC_StateManager. Button handlers turn taps and holds into state changes, and skill cooldowns run
 * as one coroutine per button, stored in a dictionary so that a restart stops the old one.
 * Animation events come in through public AniEvent methods, which call delegates bound by
 * AniEventInitialize to stage handlers or world-map handlers, or forward by SendMessage to
 * components on the same GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.AI;
using UniversalMobileJoystick;
using NetworkData;

public class PlayerUnitController2 : UnitController
{
	public PC_StateManager stateMgr { get; set; }
	public PlayerHashData hashData { get; set; }
	public CharacterController controller { get; set; }
	public UniversalMobileJoystick.UMJ_Joystick moveStick { get; set; }
	
	public NavMeshAgent nav { get; set; }
	public UnitMagnification magnification { get; set; }
	public UnitTarget targetCon { get; set; }
	public PC_AI ai_con { get; set; }

	/// <summary>
	/// Animation-event handlers, each bound by AniEventInitialize to a _Single or _World method.
	/// The matching public AniEvent entry point invokes the handler, so binding must happen first;
	/// Awake does it before any frame.
	/// </summary>
	private AniEventFloat oneAttack;
	private AniEventInt effectSetting;
	private AniEventEffectType projectile;
	private AniEventInt fetchSkillObject;
	private AniEventInt continuousAttack;
	private AniEventInt fxRelease;
	private AniEventVoid followCharStart;
	private AniEventVoid followCharEnd;
	private AniEventVoid skillStrike;
	private AniEventFloat slowTime;
	private AniEventVoid ActiveSpecialSkillCamera;
	private AniEventVoid archerNormalAttack;

	private AniEventVoid demonFormEffectStart;
	private AniEventVoid demonFormEffectEnd;
	private AniEventVoid demonFormRoar;
	private AniEventVoid applyDemonForm;
	private AniEventVoid releaseDemonForm;

	public Transform target_transform;

	/// <summary>
	/// Set on press and release by BtnEventCharge and BtnEventDash. BtnEventAttack and
	/// BtnEventDodge compare end minus start with GlobalDefine.Time.BUTTON_CLICK to tell a tap from
	/// a hold.
	/// </summary>
	protected float btnPressStartTime;
	protected float btnPressEndTime;
	/// <summary>
	/// Written by GetSpeed from the result of SpAction, and read by BtnEventDash and
	/// UpdateRecovery.
	/// </summary>
	protected bool isBtnPress;

	public GameObject targetMark { get; set; }
	public float macho_roll_speed = 0.6f;
	/// <summary>
	/// Per skill slot, 0 to 2, gate for SetSkillCooltime; a false entry means using that slot
	/// starts no cooldown.
	/// </summary>
	public bool[] isCool = new bool[] { true, true, true };
	public bool swapFlag;
	public bool tagFlag;

	public bool isEnemy;   // 적으로 분류해 줄지 확인 상대 플레이어도 이걸 체크 해줄 것임.
	public bool isAutoChar;
	/// <summary>
	/// Set true by PlayAI and false by StopAI; while true, user input marks isInputAction so that
	/// user actions can interrupt the AI.
	/// </summary>
	public bool IsControll_AI;
	public bool IsChangeState;
	/// <summary>
	/// True while the user is acting during AI control; SetUserInputAction keeps it false for auto
	/// characters.
	/// </summary>
	public bool isInputAction;
	private bool isInputMove;
	/// <summary>
	/// Buttons currently held, as reported by CheckUserInputBtn; a button already in the list is
	/// not added twice.
	/// </summary>
	private List<UnityEngine.GameObject> list_userInputBtns = new List<UnityEngine.GameObject>();
	public bool IsLockInput;

	/// <summary>
	/// At most one cooldown coroutine per button. ResisterCoolTimeCoroutine replaces an entry, and
	/// UnResisterCoolTimeCoroutine stops it but leaves the key with a null value.
	/// </summary>
	private Dictionary<E_BUTTONS, UnityEngine.Coroutine> dicCorPlayingSkillCoolBtn = new Dictionary<E_BUTTONS, UnityEngine.Coroutine>();
	/// <summary>
	/// What the attack button runs. Awake sets it to Normal, and OpenTreaserBox sets it back to
	/// Normal after a box opens.
	/// </summary>
	public ButtonAttackAction btnAction;

	public bool isCharge;
	public bool IsBTypeAttack;

	public Transform backHoldTarget;

	/// <summary>
	/// Counts down to zero in Update; Normal only enters ATTACK when it has reached zero.
	/// </summary>
	protected float attack_cool_time = 0f;

	public DemonForm demonformSc;
	public bool isDemonForm;
	public bool isDemonAni;
	public bool isUseDirect_SpecialSkill;  // 전용 - 연출 보여줄지.
	public bool isUserUserInputBtn;
	private Coroutine corCheckUserInput;
	/// <summary>
	/// Set by ShowVictoryAction; from then on ActivateDemonForm and DeactivateDemonForm return at
	/// once.
	/// </summary>
	private bool isVictoryAction;

	/// <summary>
	/// Caches sibling components after base.Awake. Start, Update and the button handlers use these
	/// fields without null checks, so their presence on the prefab is required.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// Defaults to showing special-skill direction when GameOption is absent; otherwise the
		// player's option decides. AniEventSlowTime_Single reads this flag.
		isUseDirect_SpecialSkill = true;
		if (null != GameOption.instance) {
			isUseDirect_SpecialSkill = GameOption.instance.isShowUltimateSkill;
		}

		// Binds the stage (_Single) animation handlers; passing false would bind the world-map
		// ones instead.
		AniEventInitialize (true );

		controller = GetComponent<CharacterController>();
		magnification = GetComponent<UnitMagnification>();
		unitData = GetComponent<UnitData>();
		targetCon = GetComponent<UnitTarget>();
		// Expects a child named TargetMark. Start hides it, and the damage popups are placed at
		// its position.
		targetMark = transform.Find("TargetMark").gameObject;
		stateMgr = GetComponent<PC_StateManager>();
		nav = GetComponent<NavMeshAgent>();
		btnAction = Normal;
		ai_con = GetComponent<PC_AI>();
	}

	/// <summary>
	/// Each time the unit is enabled it hands itself to the user info panel, if there is one, and
	/// registers an IndicatorRefresh event whose parameter is this GameObject.
	/// </summary>
	protected virtual void OnEnable() {
		if (UI_UserInfo.instance != null) {
			UI_UserInfo.instance.SetCurrentUnitInfoData(gameObject);	// NOTE : 여기서 걸리는 이유는, 몬스터도 현재 이 스크립트를 사용하기 때문이다.
		}

		// MEMO : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅.
		var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.IndicatorRefresh, EventManager.eEventDisseminate.None);
		eventMgr.event_param.param = gameObject;
	}

	protected override void Start() 
	{
		base.Start();
		// Looks up the static joystick under the in-game manager first, then at a root-level path.
		// If neither exists, moveStick stays null.
		var obj = GameObject.Find("InGameManager(Clone)/UI_InGame/_UMJmanager/UMJStatic");
		if(null != obj)
			moveStick = obj.GetComponent<UniversalMobileJoystick.UMJ_Joystick>();
		else
		{
			obj = GameObject.Find("_UMJmanager/UMJStatic");
			if(null != obj)
				moveStick = obj.GetComponent<UniversalMobileJoystick.UMJ_Joystick>();
		}

		var hash = GameObject.Find("HashData");
		if (null != hash) {
			hashData = hash.GetComponent<PlayerHashData> ();
		}

		// Both registrations return at once for auto characters, so such units never receive
		// button input.
		RegistryBtnEvent ();
		RegisterPressBtn ();

		
		var root_bone = transform.Find ("root_bone");
		if (null != root_bone) {
			var mesh = root_bone.GetComponent<MeshRenderer> ();
			if (null != mesh) {
				mesh.enabled = false;
			}
		}
		// 내가 조종하는 캐릭터가 아니어도 정보창은 한거번 꺼둬서 다른 캐릭터 정보 갱신이 되도록~~

		targetMark.SetActive (false);
		
		// The unit finishes Start hidden; whatever activates it later triggers OnEnable again,
		// which refreshes the UI panel and the indicator.
		gameObject.SetActive (false);

		if (null != ai_con) {
			// PVE stages give the AI the PVE profile; every other stage type uses SINGLE.
			if (Main.stageType == E_StageEventType.PVE) {
				ai_con.InitAI (this, AI_TYPE.PVE);
			} else {
				ai_con.InitAI (this, AI_TYPE.SINGLE);
			}
		}

		// Starts under manual control in IDLE. The global AI-skill setting is then copied to this
		// unit's AI, and the auto icon is refreshed.
		StopAI ();
		if (null != CharacterManager.instance) {
			SetUseSkill_AI (CharacterManager.instance.isUseSkill_AI);
			UI_Buttons.instance.SetAutoIcon(CharacterManager.instance.IsControll_AI, CharacterManager.instance.isUseSkill_AI);
		}

		//데몬폼 전용 스크립트 가져옴.
		if (null == demonformSc) {
			var demonformObj = transform.Find("Demonform");
			if (null != demonformObj) {
				demonformSc = demonformObj.gameObject.GetComponent<DemonForm>();			
			}
		}
		// The regen delay is scaled by 0.001, so a delay value of 5000 gives one RegeinAddHp call
		// every 5 seconds, first after 5 seconds. InvokeRepeating finds the method by its name
		// string.
		float time = unitData.statusData.GetHP_RegenDelayTime_Second () * 0.001f;
		InvokeRepeating ("RegeinAddHp", time, time);
	}

	/// <summary>
	/// Subscribes this unit's handlers to the shared button listeners. Macho gets a
	/// press-and-release dodge handler in place of the dash and click-dodge handlers.
	/// </summary>
	protected virtual void RegistryBtnEvent()
	{
		if(isAutoChar) return;

		UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnEventAttack;

		// 마초 마우스 우클릭 시에는  roll인 상태로 검사
		if (stateMgr.characterType != E_CHARACTER.Macho) 
		{
			
			UI_Buttons.GetEventListener (E_BUTTONS.DASH).onPress += BtnEventDash;
			UI_Buttons.GetEventListener (E_BUTTONS.DODGE).onClick += BtnEventDodge;	
		} 
		else 
		{
			UI_Buttons.GetEventListener (E_BUTTONS.DODGE).onPress += BtnEventDodgeForMacho;	
		}

		UI_Buttons.GetEventListener (E_BUTTONS.GUARD).onPress += BtnEventGuard;
		UI_Buttons.GetEventListener (E_BUTTONS.SKILL1).onClick += BtnEventSkill1;

		UI_Buttons.GetEventListener (E_BUTTONS.SKILL2).onClick += BtnEventSkill2;

		UI_Buttons.GetEventListener (E_BUTTONS.SKILL3).onClick += BtnEventSkill3;

		// 자동 버튼 등록
		UI_Buttons.GetEventListener(E_BUTTONS.AUTO).onClick += BtnEventAuto;
		UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick +=BtnEventCharge;
	}

	/// <summary>
	/// Adds CheckUserInputBtn as a press listener on the action buttons, so the controller knows
	/// when the user is holding any of them.
	/// </summary>
	private void RegisterPressBtn () {
		if(isAutoChar) return;

		//키패드 키입력
		UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onPress += CheckUserInputBtn;
		UI_Buttons.GetEventListener (E_BUTTONS.SKILL1).onPress += CheckUserInputBtn;
		UI_Buttons.GetEventListener (E_BUTTONS.SKILL2).onPress += CheckUserInputBtn;
		UI_Buttons.GetEventListener (E_BUTTONS.SKILL3).onPress += CheckUserInputBtn;
		UI_Buttons.GetEventListener (E_BUTTONS.SKILL3).onPress += CheckUserInputBtn;

		if(stateMgr.characterType != E_CHARACTER.Macho) {
			UI_Buttons.GetEventListener(E_BUTTONS.DASH).onPress += CheckUserInputBtn;
			UI_Buttons.GetEventListener(E_BUTTONS.DODGE).onPress += CheckUserInputBtn;
		} else {
			UI_Buttons.GetEventListener (E_BUTTONS.DODGE).onPress += CheckUserInputBtn;	
		}
	}

	protected override void Update()
	{
		base.Update();

		// Clamps at zero so that Normal's check of attack_cool_time <= 0 becomes true on the first
		// frame after expiry.
		if (attack_cool_time > 0f) {
			attack_cool_time -= Time.deltaTime;
			if (attack_cool_time < 0f) {
				attack_cool_time = 0f;
			}
		}

		// Manual movement only runs when the state manager allows movement, the unit is not an
		// auto character and it is not on a vehicle.
		if (stateMgr.CanMove() && false == isAutoChar && stateMgr.state != E_PC_State.VEHICLE_IDLE && stateMgr.state != E_PC_State.VEHICLE_MOVE) {
			if (MoveInput()) {
				SetUserInputMove (true);
				// While the AI is running, any stick or keyboard movement counts as a user action.
				if (IsControll_AI && ai_con.isPlayAI) {
					SetUserInputAction (true);
				}
				stateMgr.SetState (E_PC_State.MOVE);
				float speed = 0f;
				animator.SetFloat (hashData.paramSpeed, speed);
			} else {
				// On the first frame without input after moving, the move flag is cleared.
				// CheckPressed is scheduled 0.2 s later to end the user action if nothing else is
				// held, and any pending check is stopped first so only one runs.
				if (isInputMove) {
					SetUserInputMove (false);
					if (null != corCheckUserInput) {
						StopCoroutine (corCheckUserInput);
						corCheckUserInput = null;
					}
					corCheckUserInput = StartCoroutine (CheckPressed (0.2f));
				}
				// Falls back to IDLE only when the global CharacterManager flag says manual
				// control; under AI the AI keeps its own state.
				if (false == CharacterManager.instance.IsControll_AI) {
					stateMgr.SetState (E_PC_State.IDLE);
				}
			}
		}

		// While charging, a Charging message carrying the current time is sent every frame;
		// otherwise the unit data runs its recovery step with the current state and the dash flag.
		if (isCharge) {
			SendMessage("Charging", Time.time, SendMessageOptions.DontRequireReceiver);
		} else {
			unitData.UpdateRecovery ((int)stateMgr.state, isBtnPress);
		}
	}

	/// <summary>
	/// Called repeatedly by the InvokeRepeating set up in Start; AddHP ignores it once the unit is
	/// dead.
	/// </summary>
	public void RegeinAddHp()
	{
		AddHP ((int)unitData.statusData.GetHP_RegenValue ());
	}

	// MEMO : (유저 인풋 바인딩) i.e. 누르고 있다면 제외
	public void CheckUserInputBtn(UnityEngine.GameObject btn, bool state)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;
		if(true == state) {
			if (list_userInputBtns.Contains (btn)) {
				return;
			}
			list_userInputBtns.Add (btn);
			if (false == isUserUserInputBtn) {
				isUserUserInputBtn = true;
			}

			if (IsControll_AI) {
				SetUserInputAction (true);
			}
		}
		else {
			if (list_userInputBtns.Contains (btn) == false) {
				return;
			}
			list_userInputBtns.Remove (btn);
			if (null != corCheckUserInput) {
				StopCoroutine (corCheckUserInput);
				corCheckUserInput = null;
			}
			corCheckUserInput = StartCoroutine (CheckPressed (GlobalDefine.Time.BUTTON_CLICK));
		}
	}

	/// <summary>
	/// After the wait, recomputes whether any button is still held. Only when none are held and
	/// there is no movement does it end the user action and clear its own handle.
	/// </summary>
	private IEnumerator CheckPressed( float _waitTime ) {
		yield return new WaitForSeconds (_waitTime);

		isUserUserInputBtn = (list_userInputBtns.Count > 0) ? true : false;
		if (false == isUserUserInputBtn && false == isInputMove) {
			if(true == IsControll_AI) {
				SetUserInputAction (false);
			}
			corCheckUserInput = null;
		}
	}

	// MEMO : (기본 공격) 공격 버튼 누를 시
	public virtual void BtnEventAttack(GameObject btn)
	{	
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Attack) == false) {
				return;
			}
		}

		if( (btnPressEndTime-btnPressStartTime) > GlobalDefine.Time.BUTTON_CLICK ) return;
		btnAction (btn);
	}

	/// <summary>
	/// Click form: enters CHARGE_ATTACK at once unless the unit uses the B-type attack.
	/// </summary>
	public virtual void BtnEventCharge(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Attack) == false) {
				return;
			}
		}

		// NOTE : 소서러 차지 구분 때문에. 
		if(false == IsBTypeAttack)
			stateMgr.SetState(E_PC_State.CHARGE_ATTACK);
	}

	/// <summary>
	/// Press-and-release form. Charging can only start from IDLE, MOVE, HIT or a skill state. In
	/// any other state a release drops to IDLE with StopCharging when CanCancel is false for that
	/// state.
	/// </summary>
	public virtual void BtnEventCharge(GameObject btn, bool state)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Attack) == false) {
				return;
			}
		}

		if(stateMgr.state != E_PC_State.IDLE && 
			stateMgr.state != E_PC_State.MOVE &&
			stateMgr.state != E_PC_State.HIT &&
			stateMgr.state != E_PC_State.SKILL_A &&
			stateMgr.state != E_PC_State.SKILL_B &&
			stateMgr.state != E_PC_State.SKILL_C){
			//차지 중
			if( state == false ) {
				if(!stateMgr.CanCancel(stateMgr.state))
				{
					SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
					stateMgr.SetState (E_PC_State.IDLE);					
				}
			}
			return;
		}

		// Press stamps the start time and sends StartChargeAttack. Release stamps the end time
		// and, if a charge is running, fires CHARGE_ATTACK for a hold longer than BUTTON_CLICK or
		// sends StopCharging for a tap.
		if(state)
		{
			btnPressStartTime = Time.time;
			//차지 시작.
			SendMessage("StartChargeAttack",Time.time, SendMessageOptions.DontRequireReceiver);


		}else{
			btnPressEndTime = Time.time;
			//인식할 시간이 넘어갔으면.. 차지킥 발동.
			if(isCharge)
			{
				if( (btnPressEndTime - btnPressStartTime) > GlobalDefine.Time.BUTTON_CLICK )
					stateMgr.SetState (E_PC_State.CHARGE_ATTACK);
				else
					SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
			}
		}
		// isCharge follows the button state, so Update sends Charging only while it is held.
		isCharge = state;
		// Outside the world map, pressing while the AI is running forces IDLE so that the charge
		// is not overridden by the AI.
		if(false == GlobalUtil.GetCheckWorldmap() && true == state && true == IsControll_AI && true == ai_con.isPlayAI) {
			stateMgr.SetState (E_PC_State.IDLE);
		}
	}

	/// <summary>
	/// Stamps press or release time, then sets moveSpeed to dashSpeed or walkSpeed from isBtnPress,
	/// which GetSpeed maintains.
	/// </summary>
	public virtual void BtnEventDash(GameObject btn, bool state)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		if(state) {
			btnPressStartTime = Time.time;
			
		}else{
			btnPressEndTime = Time.time;
		}

		unitData.moveSpeed = isBtnPress ? unitData.dashSpeed : unitData.walkSpeed;
		LogMgr.Log(LogEnum.Default, "BtnEventDash moveSpeed : {0}", unitData.moveSpeed);

	}

	// 방어
	public virtual void BtnEventGuard(GameObject btn, bool state)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		stateMgr.SetState ((state) ? E_PC_State.BLOCK_START : E_PC_State.BLOCK_END);
	}

	// 회피 공격
	public virtual void BtnEventDodge(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

	    // In a tutorial, only the escape step lets the dodge through, and it also marks that step
	    // as done.
	    if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
	    {
	        if (TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Escape) == true)
	        {
	            TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.ESCAPE);
	        }
	        else
	        {
	            return;
	        }
	    }

		// Only a tap rolls. The unit first turns toward any current input direction, then enters
		// ROLL.
		if( (btnPressEndTime-btnPressStartTime) < GlobalDefine.Time.BUTTON_CLICK )
		{
			var dir = GetInputDirection();
			if(dir != Vector2.zero) {
				transform.rotation = LookDirection( dir );
			}
			stateMgr.SetState(E_PC_State.ROLL);

			// Cooldown comes from the special action's level-up table, level 1 first and then
			// level 0. With no row a warning is logged and no cooldown runs. The coroutine drives
			// only the DODGE button UI and is not stored in the cooldown dictionary.
			TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 1);
			if (data == null)
			{
				data = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 0);
				if (data == null)
				{
					LogMgr.LogWarning(LogEnum.Default, string.Format("[PlayerUnitController2 : BtnEventDodge] Not Found Skill Data. ID {0}", unitData.specialActionID));
				}
			}
			if (data != null) {
				StartCoroutine (SeButtonCoolTime (E_BUTTONS.DODGE, data.coolTime, data.coolTime));
			}
		}
	}

	// MEMO : 주인공 마초 전용 버튼
	public virtual void BtnEventDodgeForMacho(GameObject btn, bool state) 
	{
		LogMgr.Log(LogEnum.Default, "BtnEventDodgeForMacho State : {0}", state);
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if (TutorialManager.instance.TutorialButtonCheck (TutorialManager.SubUIImg.Escape) == true) {
				TutorialManager.instance.CurrEventSuccess (TutorialManager.InGameTutorial.ESCAPE);
			} else {
				return;
			}
		}

		if (true == state) { 
			stateMgr.SetState (E_PC_State.ROLL); 
			return;
		}
		if (stateMgr.state != E_PC_State.JUMP) {
			if( stateMgr.state == E_PC_State.ROLL ) {
				TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData (unitData.specialActionID, 1);
				if (data == null) {
					data = TableManager.instance.tableSkillLevelUp.GetData (unitData.specialActionID, 0);
					if (data == null) {
						LogMgr.LogWarning (LogEnum.Default, string.Format("[PlayerUnitController2 : BtnEventDodgeForMacho] Not Found Skill Data. ID {0}", unitData.specialActionID));
					}
				}
				if (data != null) {
					StartCoroutine (SeButtonCoolTime (E_BUTTONS.DODGE, data.coolTime, data.coolTime));
				}
				stateMgr.SetState (E_PC_State.IDLE);
			}
		}

	}
		
	/// <summary>
	/// Swap is refused during demon form; swapFlag marks the swap before the SWAP state is
	/// requested.
	/// </summary>
	public virtual void BtnEventSwap(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if(true == isDemonForm) return;

		swapFlag = true;
		stateMgr.SetState (E_PC_State.SWAP);
	}

	/// <summary>
	/// Slot 0 with skill ID 0 is empty and does nothing. The skill starts only if the unit is not
	/// already in SKILL_A and MpAction_Skill accepts it. The unit then faces the nearest target.
	/// </summary>
	public virtual void BtnEventSkill1(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if (unitData.skill_ID [0] == 0) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Skill) == true) {
				TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.SKILL);
			} else {
				return;
			}
		}

		if (stateMgr.state != E_PC_State.SKILL_A) {
			// NOTE : BtnEvnetSkill. state machine packet
			if( unitData.MpAction_Skill( unitData.skill_ID[0]) ) {
				CheckDetect ();
				stateMgr.SetState (E_PC_State.SKILL_A);
				// SetState can refuse the change, so the cooldown starts only when the unit really
				// is in SKILL_A afterwards.
				if (stateMgr.state == E_PC_State.SKILL_A) {
					SetSkillCooltime (0, unitData.skill_ID [0]);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as slot 0, for slot 1 and SKILL_B, gated by the tutorial's Max step.
	/// </summary>
	public virtual void BtnEventSkill2(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if (unitData.skill_ID [1] == 0) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Max) == false) {
				return;
			}
		}

		if (stateMgr.state != E_PC_State.SKILL_B) {
			// NOTE : BtnEvnetSkill. state machine packet
			if( unitData.MpAction_Skill( unitData.skill_ID[1]) ) {
				CheckDetect ();
				stateMgr.SetState (E_PC_State.SKILL_B);
				if (stateMgr.state == E_PC_State.SKILL_B) {
					SetSkillCooltime (1, unitData.skill_ID [1]);
				}
			}
		}
	}

	/// <summary>
	/// Slot 2 and SKILL_C. Unlike slots 0 and 1, this one does not compare against the current
	/// state before spending the skill.
	/// </summary>
	public virtual void BtnEventSkill3(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if (unitData.skill_ID [2] == 0) return;
		if(IsLockInput) return;

		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
			if(TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Max) == false) {
				return;
			}
		}

		// NOTE : BtnEvnetSkill. state machine packet
		if( unitData.MpAction_Skill( unitData.skill_ID[2]) ) {
			CheckDetect ();
			stateMgr.SetState (E_PC_State.SKILL_C);
			if (stateMgr.state == E_PC_State.SKILL_C) {
				SetSkillCooltime (2, unitData.skill_ID [2]);
			}
		}
	}

	/// <summary>
	/// Empty hooks for holding a skill button; subclasses can override them.
	/// </summary>
	public virtual void BtnEventPressSkill1(GameObject btn, bool isPress)
	{

	}

	public virtual void BtnEventPressSkill2(GameObject btn, bool isPress)
	{

	}

	public virtual void BtnEventPressSkill3(GameObject btn, bool isPress)
	{

	}

	/// <summary>
	/// Returns the skill table description, or string.Empty for ID 0 or an ID with no table row.
	/// </summary>
	public string FindSkillDesc( int skillId ) {
		string resultDesc = string.Empty;

		if(skillId != 0) {
			var data = TableManager.instance.tableDataSkillInfo.GetData(skillId);
			if (data != null) {
				resultDesc = data.desc;
			}
		}

		return resultDesc;
	}

	/// <summary>
	/// Leaves any vehicle state, ends the user-action flag, then lets CharacterManager toggle
	/// control of the main character and refreshes the auto icon from the resulting flags.
	/// </summary>
	public virtual void BtnEventAuto(GameObject btn)
	{
		if(false == gameObject.activeSelf) return;
		if(IsLockInput) return;

		// NOTE : 탈것 상태일 때 자동전투 버튼 비활성화
		if (stateMgr.state == E_PC_State.VEHICLE_IDLE || stateMgr.state == E_PC_State.VEHICLE_MOVE) {
			stateMgr.SetState (E_PC_State.IDLE);
		}

		SetUserInputAction (false);
		CharacterManager.instance.ChangeMainCharacterControll();
		UI_Buttons.instance.SetAutoIcon(CharacterManager.instance.IsControll_AI, CharacterManager.instance.isUseSkill_AI);

	}
	public virtual void BtnEventTagAttack(GameObject btn){ }

	public void Test_EventTagAttack(){ }


	/// <summary>
	/// Shows a pooled damage or guard number over the unit. The world position goes to screen space
	/// through the main camera, then back to world through the UI camera. A ReleaseUIDamage event
	/// is registered for the popup, and UpdateDamageUI returns it to the pool when its animation
	/// ends.
	/// </summary>
	public virtual void UpdateUIDamage(int damage, bool guard = false)
	{
		var tempType = E_PoolObjectType.UI_DAMAGE;
		if(guard) tempType = E_PoolObjectType.UI_GUARD;

		var uiDamage = PoolManager.instance.Fetch (tempType, Vector3.zero, Quaternion.identity);
		if(null != uiDamage)
		{
			uiDamage.transform.position = UI_Camera.GetCurrentCamera(uiDamage.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position));
			if(null != UIManager.instance)
				uiDamage.transform.parent = UIManager.instance.parent_damage;

			EventManager.instance.CreateEventRegister( 
				(int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.ReleaseUIDamage, EventManager.instance.CreateEventParam().SetInfo(uiDamage), true, EventManager.eEventDisseminate.None);

			uiDamage.transform.localScale = Vector3.one;
			// The last argument is true for units not marked isEnemy, so own-side and enemy
			// numbers can be styled apart.
			uiDamage.GetComponent<UI_Damage>().SetDamage(damage, tempType, false, !isEnemy);
			uiDamage.GetComponentInChildren<Animation>().Play();
			StartCoroutine("UpdateDamageUI", uiDamage);
		}
	}

	/// <summary>
	/// Race-bonus popup, delayed 0.25 s and offset from the unit. Label IDs 3221 to 3224 pick the
	/// matching weakness type passed to SetDamage; any other ID keeps UI_RACE. The popup waits for
	/// its animation, then releases itself to the pool under its _temptype.
	/// </summary>
	IEnumerator RaceDamage(int id, int damage)
	{
		yield return new WaitForSeconds(0.25f);
		Vector3 pivot = new Vector3(0.1f, -0.2f, 0f);
		var _uiType = E_PoolObjectType.UI_RACE;
		switch (id)	//	damage label id
		{
			case 3221:
				_uiType = E_PoolObjectType.UI_WEAKNESS_HUMAN;
				break;
			case 3222:
				_uiType = E_PoolObjectType.UI_WEAKNESS_DRAGON;
				break;
			case 3223:
				_uiType = E_PoolObjectType.UI_WEAKNESS_DEMON;
				break;
			case 3224:
				_uiType = E_PoolObjectType.UI_WEAKNESS_TAOIST;
				break;
		}

		var uiDamage = PoolManager.instance.Fetch (E_PoolObjectType.UI_RACE, Vector3.zero, Quaternion.identity);
		if (null != uiDamage)
		{
			uiDamage.transform.position = UI_Camera.GetCurrentCamera(uiDamage.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position + pivot));
			if(null != UIManager.instance)
				uiDamage.transform.parent = UIManager.instance.parent_damage;

			EventManager.instance.CreateEventRegister( 
				(int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.ReleaseUIDamage, EventManager.instance.CreateEventParam().SetInfo(uiDamage), true, EventManager.eEventDisseminate.None);

			uiDamage.transform.localScale = Vector3.one;
			uiDamage.GetComponent<UI_Damage>().SetDamage(damage, _uiType);
			uiDamage.GetComponent<UI_Damage>().SetDamageType(E_PoolObjectType.UI_RACE);

			Animation ani = uiDamage.GetComponentInChildren<Animation>();
			ani.Play();
			while (ani.isPlaying)
				yield return null;

			E_PoolObjectType temp = uiDamage.GetComponent<UI_Damage>()._temptype;
			PoolManager.instance.Release(temp, uiDamage);
		}
		yield return true;
	}

	/// <summary>
	/// Starts one popup per entry and applies the summed damage in one hit. Each popup value and
	/// the total are truncated to int separately: 10.6 and 20.7 show as 10 and 20 but apply 31.
	/// Returns false and schedules SingleDie after 2 s once HP is 0 or below.
	/// </summary>
	public virtual bool UIRaceDamage(List<AttibuteDamage> lst)
	{
		float sumOfDamage = 0f;
		for (int i = 0; i < lst.Count; ++i)
		{
			sumOfDamage += lst[i].Damage;
			StartCoroutine(RaceDamage(lst[i].ID, (int)lst[i].Damage));
		}

		if (sumOfDamage > 0f) {
			unitData.HitDamage( (int)sumOfDamage );		
		}

		if(unitData.hp <= 0)
		{
			stateMgr.SetState (E_PC_State.DIE);
			//다른곳으로이동.
			Invoke("SingleDie",2f);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Applies damage over time. It plays the hit reaction, subtracts HP, shows the popup at the
	/// target mark, then posts an indicator update. The result is DIE with false returned, or HIT
	/// with true returned.
	/// </summary>
	public virtual bool DotDamage( int hpType, int damage, E_PoolObjectType _type, E_DAMAGE_TPYE _damtpye)
	{
		Hit();

		unitData.HitDamage(damage);

		var uiDamage = PoolManager.instance.Fetch (_type, Vector3.zero, Quaternion.identity);
		if(null != uiDamage)
		{
			uiDamage.transform.position = UI_Camera.GetCurrentCamera(uiDamage.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(stateMgr.unit.targetMark.transform.position));
			if(null != UIManager.instance)
				uiDamage.transform.parent = UIManager.instance.parent_damage;

			EventManager.instance.CreateEventRegister( 
				(int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.ReleaseUIDamage, EventManager.instance.CreateEventParam().SetInfo(uiDamage), true, EventManager.eEventDisseminate.None);

			//생성된 UI_Damage 좌표 설정해주고 마지막에 플레이 해준다.
			uiDamage.transform.localScale = Vector3.one;
			uiDamage.GetComponent<UI_Damage>().SetDamage(damage, _type); 
			uiDamage.GetComponentInChildren<Animation>().Play(); 
			StartCoroutine("UpdateDamageUI", uiDamage);
		}

		// Non-auto units post a PC indicator update. Auto units post a monster indicator update
		// only in STORY stages; other auto units post nothing.
		if (!isAutoChar) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.PcUpdateIndicator, EventManager.eEventDisseminate.None);
			eventMgr.event_param.param = gameObject;
		} else if(Main.stageType == E_StageEventType.STORY) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅. Story에 한해서 AutoChar체크.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.MonsterUpdateIndicator, EventManager.eEventDisseminate.None);
			eventMgr.event_param.param = gameObject;
		}

		if(unitData.hp <= 0)
		{
			stateMgr.SetState (E_PC_State.DIE);
			//다른곳으로이동.
			Invoke("SingleDie",2f);
			return false;
		}

		stateMgr.SetState (E_PC_State.HIT);
		return true;
	}

	/// <summary>
	/// Disabling the CharacterController marks the death as handled, so a second Invoke does
	/// nothing. Auto characters stop before any death counting. Own-side units add to the die
	/// count, and enemies add to the enemy count only in PVE.
	/// </summary>
	void SingleDie()
	{
		if(controller.enabled)
		{
			EventManager.instance.CreateEventRegister(
				(int)EventManager.eCategory.clientLogic,
				(int)EventManager.eProtocol.UnRegistryHitObjectAni,
				EventManager.eEventDisseminate.None
			).event_param.param = unitData;

			unitData.AllDelStateAttribute ();
			controller.enabled = false;
			
			if (isAutoChar) {
				return;
			}
			if (!isEnemy) {
				CharacterManager.instance.SetDieCount(unitData.unitId);
			}
			if (Main.stageType == E_StageEventType.PVE && isEnemy) {
				CharacterManager.instance.SetEnemyDieCount(unitData.unitId);
			}
		}
	}

	/// <summary>
	/// Polls each frame until the popup is destroyed or its child Animation is gone or stopped,
	/// then returns it to the pool if the popup, its UI_Damage and the pool manager still exist.
	/// </summary>
	protected IEnumerator UpdateDamageUI(GameObject obj)
	{
		while(true)
		{
			if (null == obj) { 	// BUGFIX : 바뀐 풀링 구조에 의하여 오브젝트가 삭제되는 경우에 참조오류Core발생.. 따로 비 활성화와 삭제를 적용하여 동작시킴.
				break;
			}

			if(null == obj.GetComponentInChildren<Animation>() || obj.GetComponentInChildren<Animation>().isPlaying == false)
			{
				break;
			}
			yield return null;
		}

		if ((null != obj) && (null != obj.GetComponentInChildren<UI_Damage>()) && (null != PoolManager.instance)) // NOTE : null Reference 체크 추가 - 사체 이후 UI_Damage 참조오류도 발생함....
		{
			var tempType = obj.GetComponentInChildren<UI_Damage>()._temptype;
			PoolManager.instance.Release(tempType, obj);
		}
	}

	#region Move
	/// <summary>
	/// 탐지 범위가 360도 이상
	/// </summary>
	public void CheckTarget()
	{
		if (weaponArea == null)
			return;

		if (CheckInput())
			return;

		var t = weaponArea.GetShortDistanceTargetTransform(transform, 180f);
		if (t == null) 
		{
			t = weaponArea.GetShortDistanceTargetTransform(transform);
			if (t == null) 
				return;
		}

		// y is zeroed so the unit only yaws and never tilts toward a target above or below it.
		var look = t.position - transform.position;
		look.y = 0;
		transform.rotation = Quaternion.LookRotation(look, Vector3.up);
	}

	public void CheckDetect()
	{
		if (weaponArea == null)
			return;

		// Cleared first, so target_transform is null whenever no target is found.
		target_transform = null;

		var t = weaponArea.GetShortDistanceTargetTransform(transform);
		if (t == null)
			return;

		target_transform = t;
		
		var look = t.position - transform.position;
		look.y = 0;
		transform.rotation = Quaternion.LookRotation(look, Vector3.up);
	}

	public bool CheckInput()
	{
		var dir = GetInputDirection();
		if (dir != Vector2.zero)
		{
			transform.rotation = LookDirection(dir);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Free camera: returns zero while the support manager is active. Otherwise it takes keyboard
	/// axes first, then the normalized joystick, each rotated into camera space. Fixed camera: raw
	/// keyboard axes, else the normalized joystick. Keyboard values are not normalized here; Move
	/// normalizes them.
	/// </summary>
	public Vector2 GetInputDirection()
	{
		if(GlobalUtil.GetUseFreeCamera())
		{
			if (SupportManager.instance != null && SupportManager.instance.IsSupport () == true)
			{
				return Vector2.zero;
			}
			var _direction = Vector2.zero;
			_direction.x = Input.GetAxis("Horizontal");
			_direction.y = Input.GetAxis("Vertical");
			if(_direction != Vector2.zero) return GetInputDirection_ActionCamera(_direction);

			var dir = moveStick.JSK_Direction.normalized;
			if(dir != Vector2.zero) {
				return GetInputDirection_ActionCamera(dir);
			}
			return Vector2.zero;
		}


		var _direction2 = Vector2.zero;
		_direction2.x = Input.GetAxis("Horizontal");
		_direction2.y = Input.GetAxis("Vertical");

		if (SupportManager.instance != null && SupportManager.instance.IsSupport () == true)
		{
			return Vector2.zero;
		}

		if(_direction2 != Vector2.zero) return _direction2;
		if(moveStick.JSK_Direction.normalized != Vector2.zero) return moveStick.JSK_Direction.normalized;

		return Vector2.zero;
	}

	/// <summary>
	/// Rotates the input by the camera's yaw so that stick-up means camera-forward. With a yaw of
	/// 90, input (0,1) becomes (1,0).
	/// </summary>
	Vector2 GetInputDirection_ActionCamera( Vector2 _direction ) {
		if(_direction != Vector2.zero) {
			

			var rotation = Quaternion.Euler(0,MainCameraManager.instance.GetAngleY(),0);
			var move = new Vector3(_direction.x, 0, _direction.y);
			var newMove = rotation * move;

			_direction.x = newMove.x;
			_direction.y = newMove.z;
			return _direction;
		}
		return Vector2.zero;
	}

	/// <summary>
	/// 타격시 적과 이격 거리 유지
	/// </summary>
	public void KnockBack(Vector3 targetpos, float distance)
	{
		Vector3 targetdis = transform.position + (transform.position - targetpos).normalized;
		NavMeshPath path = new NavMeshPath();
		var result = NavMesh.CalculatePath(transform.position, targetdis, stateMgr.unit.nav.areaMask, path);
		if (result)
		{
			transform.position = transform.position + (transform.position - targetpos).normalized * distance;
			if (!stateMgr.unit.nav.enabled)
			{
				stateMgr.unit.nav.enabled = true;
			}
			stateMgr.unit.nav.destination = transform.position + (transform.position - targetpos).normalized * distance;
		}
	}

	public bool MoveInputCheck()
	{
		var dir = GetInputDirection();
		if(dir != Vector2.zero)return true;
		return false;
	}

	/// <summary>
	/// Returns false without moving while input is locked. Otherwise it moves along the input and
	/// turns toward it by rotationSpeed times deltaTime per frame, then reports whether there was
	/// input.
	/// </summary>
	public bool MoveInput()
	{
		if(IsLockInput) return false;

		var dir = GetInputDirection();
		if(dir != Vector2.zero)
		{
			Move(dir);			
			var look = LookDirection(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, look, unitData.rotationSpeed * Time.deltaTime);
			return true;
		}
		return false;
	}

	public bool MoveInput(float moveSpeed, float rotSpeed)
	{
		var dir = GetInputDirection();
		if (dir != Vector2.zero)
		{
			Move(dir, moveSpeed);
			var look = LookDirection(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, look, rotSpeed * Time.deltaTime);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Scales moveSpeed by macho_roll_speed for one Move call and then restores it. With 5 and 0.6
	/// the roll step moves at 3. The unit does not turn.
	/// </summary>
	public bool MoveInputForMachoRoll()
	{
		var dir = GetInputDirection();
		if(dir != Vector2.zero)
		{
			var moveSpeed = unitData.moveSpeed;
			unitData.moveSpeed *= macho_roll_speed;
			Move(dir);
			unitData.moveSpeed = moveSpeed;
			return true;
		}
		return false;
	}

	public bool MoveInputForMachoRoll(Vector3 _dir)
	{
		// The cast keeps the vector's x and y as the 2D direction.
		var dir = (Vector2)_dir;
		if(dir != Vector2.zero)
		{
			var moveSpeed = unitData.moveSpeed;
			unitData.moveSpeed *= macho_roll_speed;
			Move(dir);
			unitData.moveSpeed = moveSpeed;
			return true;
		}
		return false;
	}

	public bool MoveInputForMachoShildCharge()
	{
		var dir = GetInputDirection();
		if (dir == Vector2.zero)
		{
			// With no input, the unit charges along its facing. The forward vector's x and z are
			// taken as the 2D direction.
			var forward = transform.rotation * new Vector3(0,0,1);
			dir = new Vector2(forward.x, forward.z);
		}

		// Moves at 1.2 times moveSpeed for this frame, restores the stored speed, then turns
		// toward the move direction. The result is false in every case.
		var moveSpeed = unitData.moveSpeed;
		unitData.moveSpeed *= 1.2f;
		Move(dir);

		unitData.moveSpeed = moveSpeed;

		var look = LookDirection(dir);
		transform.rotation = Quaternion.Lerp(transform.rotation, look, unitData.rotationSpeed * Time.deltaTime);
		return false;
	}

	/// <summary>
	/// World-map shield charge. It heads along the current forward, or straight at _target when
	/// given, at moveSpeed with gravity added. It does not turn the unit and returns false.
	/// </summary>
	public bool MoveInputForMachoShildCharge_World( Transform _target = null)
	{
		Vector3 dir = transform.forward;

		if (_target != null) {
			dir = _target.position - transform.position;	
		}

		var moveVec = dir.normalized * unitData.moveSpeed * Time.deltaTime;
		moveVec += Physics.gravity * Time.deltaTime;
		controller.Move(moveVec);

		return false;
	}




	/// <summary>
	/// Maps the 2D input to the XZ plane and normalizes it, so input (3,4) moves along (0.6,0,0.8)
	/// at moveSpeed. One frame of gravity is added so the CharacterController stays pressed to the
	/// ground.
	/// </summary>
	public void Move(Vector2 direct)
	{
		Vector3 move = new Vector3(direct.x, 0, direct.y);
		Vector3 moveVec = move.normalized * unitData.moveSpeed * Time.deltaTime;
		moveVec += Physics.gravity * Time.deltaTime;
		controller.Move(moveVec);
	}

	public void Move(Vector2 direct, float moveSpeed)
	{
		Vector3 move = new Vector3(direct.x, 0, direct.y);
		Vector3 moveVec = move.normalized * moveSpeed * Time.deltaTime;
		moveVec += Physics.gravity * Time.deltaTime;
		controller.Move(moveVec);
	}

	public bool CharMoveInput(float moveSpd, float rotSpd)
	{
		var dir = GetInputDirection();
		if(dir != Vector2.zero)
		{
			CharMove(dir, moveSpd);			
			var look = LookDirection(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, look, rotSpd * Time.deltaTime);
			return true;
		}
		return false;
	}

	public void CharMove(Vector2 direct, float moveSpd)
	{
		Vector3 move = new Vector3(direct.x, 0, direct.y);
		Vector3 moveVec = move.normalized * moveSpd * Time.deltaTime;
		moveVec += Physics.gravity * Time.deltaTime;
		controller.Move(moveVec);
	}

	/// <summary>
	/// The combo index is zero-based, so with a B-type max of 4 the CHARGE cooldown is saved when
	/// combo 3 is reached.
	/// </summary>
	public void CheckComboCoolTime(int _combo)
	{
		if (_combo >= unitData.GetBTypeComboMaxCount () - 1) {
			NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo (E_BUTTONS.CHARGE, unitData.GetChargeCoolTime (), Time.time);
		}
	}
	#endregion
	#region Looking
	/// <summary>
	/// Reads dir.x and dir.y as world x and z; Vector2 arguments convert implicitly. Callers pass a
	/// non-zero direction.
	/// </summary>
	public Quaternion LookDirection(Vector3 dir)
	{
		Vector3 direct = new Vector3(dir.x, 0, dir.y);
		return Quaternion.LookRotation(direct, Vector3.up);
	}

	public void UpdateDirection()
	{
		var go = targetCon.targetEnemy;
		if (go == null)
			return;

		var trans = go.transform;
		var look = trans.position - transform.position;

		look.y = 0;
		transform.rotation = Quaternion.LookRotation(look, Vector3.up);
	}

	/// <summary>
	/// 이동중의 몬스터 방향을 바라보도록 회전
	/// </summary>
	public void UpdateForwardDirection()
	{
		// The path needs at least two corners; the unit faces the first segment, flattened to the
		// ground plane.
		if (nav.path.corners.Length <= 1) return;
		var look = Vector3.Normalize(nav.path.corners[1] - nav.path.corners[0]);

		look.y = 0;
		transform.rotation = Quaternion.LookRotation(look, Vector3.up);
	}
	#endregion
	#region Utils

	/// <summary>
	/// Asks SpAction whether MOVE can be afforded as a dash. The result picks dash or walk speed,
	/// is stored in isBtnPress, and makes the method return speed or 0.
	/// </summary>
	protected float GetSpeed(float speed)
	{
		var result = unitData.SpAction(E_PC_State.MOVE);
		unitData.moveSpeed = (result) ? unitData.dashSpeed : unitData.walkSpeed;
		LogMgr.Log(LogEnum.Default, "BtnEventDash moveSpeed : {0}", unitData.moveSpeed);

		isBtnPress = result;
		return (result) ? speed : 0f;
	}

	// _value => + value, - value 모두 사용가능.(마이너스일때 체력소모)
	public void AddHP(int _value){
		if(unitData.hp <= 0) return;
		if(stateMgr.state == E_PC_State.DIE) return;

		unitData.AddHP(_value);		
		stateMgr.StateAddHP(_value, false);

		if (!isAutoChar) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.PcUpdateIndicator, EventManager.eEventDisseminate.None);				
			eventMgr.event_param.param = gameObject;
		} else if(Main.stageType == E_StageEventType.STORY) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅. Story에 한해서 AutoChar체크.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.MonsterUpdateIndicator, EventManager.eEventDisseminate.None);
			eventMgr.event_param.param = gameObject;
		}

		// In PVE the battle score panel is told this unit's side and its current and maximum HP.
		if( Main.instance != null && Main.stageType == E_StageEventType.PVE && UI_PVE_BattleScore.instance != null )
		{
			UI_PVE_BattleScore.instance.SetHP_PVE(unitData.unitId,isEnemy, unitData.hp, unitData.maxHp);
		}
	}
	/// <summary>
	/// Same as AddHP but flagged as a skill heal, and it also shows a pooled SKILLHPUP popup at the
	/// target mark.
	/// </summary>
	public void AddHP_Skill(int _value)
	{
		if(unitData.hp <= 0) return;
		if(stateMgr.state == E_PC_State.DIE) return;

		unitData.AddHP(_value);		
		stateMgr.StateAddHP(_value, true);

		if (!isAutoChar) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.PcUpdateIndicator, EventManager.eEventDisseminate.None);				
			eventMgr.event_param.param = gameObject;
		} else if(Main.stageType == E_StageEventType.STORY) {
			// 명시 : 동일 프레임의 컨트롤러 갱신 상황에서 최신의 PC가 확인되면 갱신 세팅. Story에 한해서 AutoChar체크.
			var eventMgr = EventManager.instance.CreateEventRegister((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.MonsterUpdateIndicator, EventManager.eEventDisseminate.None);
			eventMgr.event_param.param = gameObject;
		}

		if( Main.instance != null && Main.stageType == E_StageEventType.PVE && UI_PVE_BattleScore.instance != null )
		{
			UI_PVE_BattleScore.instance.SetHP_PVE(unitData.unitId,isEnemy, unitData.hp, unitData.maxHp);
		}

		var data = E_PoolObjectType.UI_SKILLHPUP;

		var uiDamage = PoolManager.instance.Fetch (data, Vector3.zero, Quaternion.identity);
		if(null != uiDamage)
		{
			uiDamage.transform.position = UI_Camera.GetCurrentCamera(uiDamage.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(stateMgr.unit.targetMark.transform.position));
			if(null != UIManager.instance)
				uiDamage.transform.parent = UIManager.instance.parent_damage;
			
			EventManager.instance.CreateEventRegister( 
				(int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.ReleaseUIDamage, EventManager.instance.CreateEventParam().SetInfo(uiDamage), true, EventManager.eEventDisseminate.None);

			uiDamage.transform.localScale = Vector3.one;
			uiDamage.GetComponent<UI_Damage>().SetDamage(_value, data );
			uiDamage.GetComponentInChildren<Animation>().Play();
			StartCoroutine("UpdateDamageUI", uiDamage);
		}
	}

	/// <summary>
	/// Clears detected targets, disables the throw hit area and NavMeshAgent, and sets IsDie.
	/// </summary>
	public virtual void Die()
	{
	    detectArea.ClearTargets();
	    if (throwHitArea != null)
	        throwHitArea.enabled = false;
        nav.enabled = false;
		IsDie = true;
	}

	/// <summary>
	/// After 3 s, re-enables the throw hit area, keeps the agent off and returns to IDLE.
	/// </summary>
	IEnumerator _Die()
	{
		yield return new WaitForSeconds(3f);

		if (throwHitArea != null)
			throwHitArea.enabled = true;

		nav.enabled = false;
		stateMgr.SetState(E_PC_State.IDLE);
	}

	public bool CheckSpAction(E_PC_State state)
	{
		if( unitData.SpAction( state) == false) return false;
		return true;
	}

	public virtual void MessageForceIdleState()
	{
	}

	/// <summary>
	/// Auto characters always keep isInputMove false, whatever is passed.
	/// </summary>
	public void SetUserInputMove(bool _isMove)
	{
		if (isAutoChar) {
			isInputMove = false;
			return;
		}
		isInputMove = _isMove;
	}

	public void SetUserInputAction(bool _isAction)
	{
		if (isAutoChar) {
			isInputAction = false;
			return;
		}
		isInputAction = _isAction;
	}

	public void PlayAI()
	{
		IsControll_AI = true;
		if (null != ai_con) {
			ai_con.PlayAI ();
		}
	}

	/// <summary>
	/// Returns to IDLE unless the unit is dead, so stopping the AI never revives a DIE state.
	/// </summary>
	public void StopAI()
	{
		IsControll_AI = false;
		if (null != ai_con) {
			ai_con.StopAI ();
		}
		if (stateMgr.state != E_PC_State.DIE) {
			stateMgr.SetState (E_PC_State.IDLE);
		}
	}

	/// <summary>
	/// IsChangeState is set even when there is no PC_AI; the switch itself only happens when one
	/// exists.
	/// </summary>
	public void SetControll(bool _isAI)
	{
		IsChangeState = true;
		if (null != ai_con) {
			if (_isAI) {
				PlayAI ();
			} else {
				StopAI ();
			}
		}
	}

	public void ChangeControll()
	{
		SetControll (!IsControll_AI);
	}

	public void SetUseSkill_AI(bool _isUse)
	{
		if (null != ai_con) {
			ai_con.isUseSkill = _isUse;
		}
	}

	/// <summary>
	/// Sets the victory flag, which locks demon-form changes, and enters VICTORY. A camera rig is
	/// only loaded for the four unit IDs listed; any other unit just gets the state.
	/// </summary>
	public virtual void ShowVictoryAction() {
		
		isVictoryAction = true;
		stateMgr.SetState (E_PC_State.VICTORY);
		string strCharName = string.Empty;

		//	NOTE : 승리 직접연출 캐릭터 리소스 따로 사용.
		if (unitData.unitId == 10101001) {
			strCharName = "Warrior";
		} else if (unitData.unitId == 10102001) {
			strCharName = "Macho";
		} else if (unitData.unitId == 10103001) {
			strCharName = "Archer";
		} else if (unitData.unitId == 10104001) {
			strCharName = "Sorcerer";
		}

		if (strCharName == string.Empty) return;
		// Loads the rig from an asset bundle path built from the name, parents a copy to the unit
		// at zero offset, and starts its victory camera.
		GameObject tempObj = RENNOTIA.AssetBundleManager.instance.Load ("Model/DirectCamera/Player/" + strCharName + "_Victory_Ani/" + strCharName + "_VictoryCamera_Ani", false, false) as GameObject;
		if (null == tempObj) return;

		GameObject obj = GameObject.Instantiate (tempObj) as GameObject;
		if(null == obj) return;
			
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		SpacialDirectCamera spc = obj.GetComponent<SpacialDirectCamera>();
		if (spc != null) {
			spc.InitCamera (SpecialCameraType.VICTORY);
			spc.ShowCamera ();
		}
	
	}

	public void EndVictroyAction() {
	}

	#endregion

	#region AniEvent Delegate
	
	private delegate void AniEventVoid();
	private delegate void AniEventInt(int value);
	private delegate void AniEventFloat(float value);
	private delegate void AniEventEffectType(EffectType type);

	/// <summary>
	/// Awake calls this with true. The false branch swaps every handler to its _World counterpart,
	/// which reaches into WorldMap_PC_Controller.
	/// </summary>
	public void AniEventInitialize(bool isSingle) {
		if (isSingle == true) {
			
			oneAttack = AniEventSkill_OneAttack_Single;
			effectSetting = AniEventSkill_EffectSetting_Single;
			projectile = AniEventSkill_AttachProjectileAttack_Single;
			fetchSkillObject = AniEventSkill_FetchSkillObject_Single;
			continuousAttack = AniEventSkill_ContinuousAttack_Single;
			fxRelease = AniEventSkill_FxRelease_Single;
			followCharStart = AniEventSkill_FollowCharStart_Single;
			followCharEnd = AniEventSkill_FollowCharEnd_Single;
			skillStrike = AniEventSkillStrike_Single;
			slowTime = AniEventSlowTime_Single;
			ActiveSpecialSkillCamera = AniEventSkill_ActiveSpecialCamera_Single;
			archerNormalAttack = AniEvent_NormalAttack_Single;

			demonFormEffectStart = AniEventDemonForm_StartEffect_Single;
			demonFormEffectEnd = AniEventDemonForm_EndEffect_Single;
			demonFormRoar = AniEventDemonForm_Roar_Single;
			applyDemonForm = AniEventDemonForm_StartChangeParts_Single;
			releaseDemonForm = AniEventDemonForm_EndChangeParts_Single;

		} else {
			

			oneAttack = AniEventSkill_OneAttack_World;
			effectSetting = AniEventSkill_EffectSetting_World;
			projectile = AniEventSkill_AttachProjectileAttack_World;
			fetchSkillObject = AniEventSkill_FetchSkillObject_World;
			continuousAttack = AniEventSkill_ContinuousAttack_World;
			fxRelease = AniEventSkill_FxRelease_World;
			followCharStart = AniEventSkill_FollowCharStart_World;
			followCharEnd = AniEventSkill_FollowCharEnd_World;
			skillStrike = AniEventSkillStrike_World;
			slowTime = AniEventSlowTime_World;
			ActiveSpecialSkillCamera = AniEventSkill_ActiveSpecialCamera_World;
			archerNormalAttack = AniEvent_NormalAttack_World;

			demonFormEffectStart = AniEventDemonForm_StartEffect_World;
			demonFormEffectEnd = AniEventDemonForm_EndEffect_World;
			demonFormRoar = AniEventDemonForm_Roar_World;
			applyDemonForm = AniEventDemonForm_StartChangeParts_World;
			releaseDemonForm = AniEventDemonForm_EndChangeParts_World;
		}
	}

	#endregion

	#region AniEvent
	
	/// <summary>
	/// These entry points forward by SendMessage to every component on this GameObject with the
	/// named method. DontRequireReceiver keeps a missing receiver silent, and renaming a receiver
	/// breaks the link without a compile error.
	/// </summary>
	public void AniEventChargeAttack(){
		SendMessage("ChargeAttack", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSwapAttack(){
		SendMessage("SwapAttack", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSwapStart(){
		SendMessage("FxSwapStart", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSwapFxCharacterHide(){
		
		// The static tag flag chooses the tag-swap hide effect over the plain swap hide.
		if( CharacterManager.tagFlag ) SendMessage("FxTagSwapCharacterHide", SendMessageOptions.DontRequireReceiver);
		else SendMessage("FxSwapCharacterHide", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSwapFxCharacterShow(){
		SendMessage("FxSwapCharacterShow", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSoundAttack(int index = 0){
		SendMessage("SoundAttack", index, SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventNormalAttackk04(){
		SendMessage("NormalAttack04", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSillRainFire(){
		SendMessage("FxSkillRainFire", SendMessageOptions.DontRequireReceiver);
	}

	//2 Jump 공격.
	public void AniEventJumpAttack(){
		SendMessage("JumpAttack", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventJumpAttackEffect(){
		SendMessage("FXJumpAttackEffect", SendMessageOptions.DontRequireReceiver);
	}

	//Skill A
	public void AniEventSkillA_Attack(){
		SendMessage("SkillA_Attack", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSkillA_Effect(int index){
		SendMessage("SkillA_Effect", index, SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSkillB_Start_Effect(){
		SendMessage("SkillBEffectStart", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventSkillB_End_Effect(){
		SendMessage("SkillBEffectEnd", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Shakes whichever camera manager is in use, picked by the free-camera setting.
	/// </summary>
	public void AniEventCameraShake(float power)
	{
		if (GlobalUtil.GetUseFreeCamera())
		{
			MainCameraManager.instance.OnShake(10, power);
		}
		else
		{			
			CameraManager.instance.OnShake(10, power);
		}
	}

	public void AniEventSlowTime(float rate){

		slowTime (rate);
	}

	public void AniEventSkill_ActiveSpecialCamera(){
		ActiveSpecialSkillCamera ();
	}

	public void AniEventDemonForm_StartEffect(){
		demonFormEffectStart ();
	}
	/// <summary>
	/// The stage path sends a message that lands on the private AniEvent_DemonForm_StartEffect
	/// below, which turns on the DemonForm start effect. The world path asks WorldMap_PC_Controller
	/// instead.
	/// </summary>
	public void AniEventDemonForm_StartEffect_Single(){
		SendMessage("AniEvent_DemonForm_StartEffect", SendMessageOptions.DontRequireReceiver);
	}
	public void AniEventDemonForm_StartEffect_World(){
		WorldMap_PC_Controller wPC = GetComponent<WorldMap_PC_Controller>();
		if (wPC != null) {
			wPC.ApplyDemonForm_Effect(true);
		}
	}

	public void AniEventDemonForm_EndEffect(){
		demonFormEffectEnd ();
	}
	public void AniEventDemonForm_EndEffect_Single(){
		SendMessage("AniEvent_DemonForm_EndEffect", SendMessageOptions.DontRequireReceiver);
	}
	public void AniEventDemonForm_EndEffect_World(){
		WorldMap_PC_Controller wPC = GetComponent<WorldMap_PC_Controller>();
		if (wPC != null) {
			wPC.ReleaseDemonForm_Effect(true);
		}
	}

	public void AniEventDemonForm_Roar(){
		demonFormRoar ();
	}
	/// <summary>
	/// The stage path reaches the private AniEvent_DemonForm_Roar below, which knocks down every
	/// target in weaponArea.
	/// </summary>
	public void AniEventDemonForm_Roar_Single(){
		SendMessage("AniEvent_DemonForm_Roar", SendMessageOptions.DontRequireReceiver);
	}
	public void AniEventDemonForm_Roar_World(){
		WorldMap_PC_Controller wPC = GetComponent<WorldMap_PC_Controller>();
		if (wPC != null) {
			wPC.ApplyDemonForm_Roar();
		}
	}

	public void AniEventDemonForm_StartChangeParts(){
		applyDemonForm ();
	}
	public void AniEventDemonForm_StartChangeParts_Single(){
		SendMessage("ChangeDemonForm", SendMessageOptions.DontRequireReceiver);
	}
	public void AniEventDemonForm_StartChangeParts_World(){
	}

	public void AniEventDemonForm_EndChangeParts(){
		releaseDemonForm ();
	}
	public void AniEventDemonForm_EndChangeParts_Single(){
		SendMessage("ReleaseDemonForm", SendMessageOptions.DontRequireReceiver);
	}
	public void AniEventDemonForm_EndChangeParts_World(){
	}

	/// <summary>
	/// Zooms only off the world map. In STORY and PVE only a non-auto unit zooms; in other stage
	/// types any unit does. Free camera or fixed camera decides which manager zooms.
	/// </summary>
	public void AniEventDemonForm_ZoomIn() {
		if (GlobalUtil.GetCheckWorldmap () == false) {
			if (Main.stageType == E_StageEventType.STORY || Main.stageType == E_StageEventType.PVE) {	
				PlayerUnitController2 uc = GetComponent<PlayerUnitController2> ();
				if (null != uc && false == uc.isAutoChar) {
					if(GlobalUtil.GetUseFreeCamera()){
						MainCameraManager.instance.HighlightZoom(true);
					} else {
						CameraManager.instance.HighlightZoom(true);
					}
				}
			} else {
				if(GlobalUtil.GetUseFreeCamera()){
					MainCameraManager.instance.HighlightZoom(true);
				} else {
					CameraManager.instance.HighlightZoom(true);
				}	
			}
		}
	}

	public void AniEventDemonForm_ZoomOut() {
		if (GlobalUtil.GetCheckWorldmap () == false) {
			if (Main.stageType == E_StageEventType.STORY || Main.stageType == E_StageEventType.PVE) {	
				PlayerUnitController2 uc = GetComponent<PlayerUnitController2> ();
				if (null != uc && false == uc.isAutoChar) {
					if(GlobalUtil.GetUseFreeCamera()){
						MainCameraManager.instance.HighlightZoom(false);
					} else {
						CameraManager.instance.HighlightZoom(false);
					}
				}
			} else {
				if(GlobalUtil.GetUseFreeCamera()){
					MainCameraManager.instance.HighlightZoom(false);
				} else {
					CameraManager.instance.HighlightZoom(false);
				}	
			}
		}
	}
	#endregion


	public void AniEventRoar()
	{
		SendMessage("AniEventStartState", SendMessageOptions.DontRequireReceiver);

	}
	public void AniEventAttack1()
	{
		SendMessage("SinmuAttack1", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventAttack2()
	{
		SendMessage("SinmuAttack2", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventFxAttack1()
	{
		EffectManager.instance.Fetch(EffectType.SHINMU_ATTACK1, transform.position, transform.rotation);
	}

	public void AniEventFxAttack2()
	{
		EffectManager.instance.Fetch(EffectType.SHINMU_ATTACK2, transform.position, transform.rotation);
	}

	public void AniEventFxStart()
	{
		EffectManager.instance.Fetch(EffectType.SHINMU_START, transform.position, transform.rotation);
		SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.SHINMU1_SUMMON ), 0f );
	}

	public void AniEventSwapCameraUp(){
	}

	public void AniEventSwapCameraDown(){
	}

	public void AniEventSwapCameraRotation(){
	}

	public void AniEventSwapCameraFinish(){
	}

	public void AniEventAddEffect(int _combo){
		SendMessage("AddEffect", _combo, SendMessageOptions.DontRequireReceiver);
	}

	//다운상태에서 공격하는 이벤트.
	public void AniEventSkill_ProjectileAttack(){		
		SendMessage("ProjectileAttack", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventAttack_Enemy(){
		SendMessage("BTypeAttackEnemys", SendMessageOptions.DontRequireReceiver);
	}

	public void AniEventChargeAttack_Effect(){
		SendMessage("ChargeAttack_Effect", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Plays the named sound at the 0 passed as the second argument of PlaySFX.
	/// </summary>
	public void AniEventSkillSound(string soundName){
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
	}

    public void AniEventPlaySound(string soundName)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
    }

    public void AniEventPlaySoundGroup(string groupdName)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(groupdName), 0f);
    }

    /// <summary>
    /// Plays only for the local player's WorldMap_PC_Controller, so other players' units on the
    /// world map stay silent.
    /// </summary>
    public void AniEventLocalPlayerSound(string soundName)
    {
        WorldMap_PC_Controller worldPC = GetComponent<WorldMap_PC_Controller>();
        if(worldPC != null && worldPC.IsLocalPlayer())
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
        }
    }

	public void AniEventNormalAttack(){
		archerNormalAttack ();
	}

	#region Attack&Skill
	
	public void AniEventSkill_EffectSetting(int skillIndex){
		effectSetting (skillIndex);
	}

	public void AniEventSkill_OneAttack(float angle){
		oneAttack (angle);
	}

	public void AniEventSkill_FetchSkillObject (int index_) {
		fetchSkillObject (index_);
	}

	public void AniEventSkill_ContinuousAttack(int hitCount){
		continuousAttack (hitCount);
	}

	public void AniEventSkill_FxRelease(int childIndex){
		fxRelease (childIndex);
	}

	public void AniEventSkill_FollowCharStart(){
		followCharStart ();
	}

	public void AniEventSkill_FollowCharEnd(){
		followCharEnd ();
	}

	public void AniEventSkill_AttachProjectileAttack (EffectType type)
    {
		projectile (type);   
    }

	public void AniEventSkillStrike ()
	{
		skillStrike ();
	}

	/// <summary>
	/// Only the BOW character reacts to the normal-attack event on stages.
	/// </summary>
	public void AniEvent_NormalAttack_Single(){
		if (stateMgr.characterType == E_CHARACTER.BOW) {
			SendMessage("NormalAttack", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Maps SKILL_A, B or C to the skill held by that state's component. Any other state, or a
	/// skill that is not a PC_State_Skill_Character, gives null.
	/// </summary>
	public PC_State_Skill_Character GetSkillTypeComponent(E_PC_State state) {
		PC_State_Skill_Character skill = null;
		if (state == E_PC_State.SKILL_A) {
			skill = gameObject.GetComponent<PC_State_Skill_A>().skill as PC_State_Skill_Character;
		} else if (state == E_PC_State.SKILL_B) {
			skill = gameObject.GetComponent<PC_State_Skill_B>().skill as PC_State_Skill_Character;
		} else if (state == E_PC_State.SKILL_C) {
			skill = gameObject.GetComponent<PC_State_Skill_C>().skill as PC_State_Skill_Character;
		}

		return skill;
	}

	/// <summary>
	/// The _Single skill handlers look up the skill of the current state and do nothing outside the
	/// three skill states.
	/// </summary>
	public void AniEventSkill_EffectSetting_Single (int skillIndex) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_Effect_Setting (skillIndex);
		}
	}

	public void AniEventSkill_OneAttack_Single (float angle) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_OneAttack (angle);
		}
	}

	public void AniEventSkill_FetchSkillObject_Single (int index_) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.FetchSkillObject (index_);
		}
	}

	public void AniEventSkill_ContinuousAttack_Single (int hitCount) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_ContinuousAttack (hitCount);
		}
	}

	public void AniEventSkill_FxRelease_Single (int childIndex) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_FxRelease (childIndex);
		}
	}

	public void AniEventSkill_FollowCharStart_Single () {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_FollowChar_Start ();
		}
	}

	public void AniEventSkill_FollowCharEnd_Single () {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.Skill_FollowChar_End ();
		}
	}

	public void AniEventSkill_AttachProjectileAttack_Single (EffectType type) {
		PC_State_Skill_Character skill = GetSkillTypeComponent (stateMgr.state);

		if (skill != null) {
			skill.AttachProjectileAttack (type);
		}
	}

	public void AniEventSkillStrike_Single ()
    {
        
    }

	/// <summary>
	/// Sets the global time scale only when special-skill direction is enabled.
	/// </summary>
	public void AniEventSlowTime_Single (float rate) {
		if (isUseDirect_SpecialSkill) {
			Time.timeScale = rate;	
		}
	}

	/// <summary>
	/// Activates the special camera of whichever skill state is current; other states do nothing.
	/// </summary>
	public void AniEventSkill_ActiveSpecialCamera_Single () {
		if (stateMgr.state == E_PC_State.SKILL_A) {
			PC_State_Skill_A state = gameObject.GetComponent<PC_State_Skill_A>();

			if (state != null) {
				state.AcitveSpecialCamera ();
			}
		} else if (stateMgr.state == E_PC_State.SKILL_B) {
			PC_State_Skill_B state = gameObject.GetComponent<PC_State_Skill_B>();

			if (state != null) {
				state.AcitveSpecialCamera ();
			}
		} else if (stateMgr.state == E_PC_State.SKILL_C) {
			PC_State_Skill_C state = gameObject.GetComponent<PC_State_Skill_C>();

			if (state != null) {
				state.AcitveSpecialCamera ();
			}
		}
	}

	public void AniEvent_NormalAttack_World(){
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		if (pc != null) {
			pc.ArcherNormalAttack ();
		}
	}

	/// <summary>
	/// World-map handlers route each event to pcState.allSkill on the WorldMap_PC_Controller.
	/// </summary>
	public void AniEventSkill_EffectSetting_World (int skillIndex) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_Effect_Setting(skillIndex);
	}

	public void AniEventSkill_OneAttack_World (float angle) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_OneAttack(angle);
	}

	public void AniEventSkill_FetchSkillObject_World (int index_) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.FetchSkillObject(index_);
	}

	public void AniEventSkill_ContinuousAttack_World (int hitCount) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_ContinuousAttack(hitCount);
	}

	public void AniEventSkill_FxRelease_World (int childIndex) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_FxRelease(childIndex);
	}

	public void AniEventSkill_FollowCharStart_World () {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_FollowChar_Start();
	}

	public void AniEventSkill_FollowCharEnd_World () {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.Skill_FollowChar_End();
	}

	public void AniEventSkill_AttachProjectileAttack_World (EffectType type) {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();
		pc.pcState.allSkill.AttachProjectileAttack(type);
	}

	
    public void AniEventBackHoldHit()
    {
        SendMessage("BackHoldHit", SendMessageOptions.DontRequireReceiver);
    }

    public void AniEventBackHoldHitKick()
    {

    }
	
	/// <summary>
	/// Sends the skill-strike packet for the skill recorded in currentUseSkillID.
	/// </summary>
	public void AniEventSkillStrike_World(){
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();

		if (pc != null) {
			pc.pcState.SendSkillStrikePacket(unitData.currentUseSkillID);
		}
	}

	public void AniEventSlowTime_World (float rate) {
	}

	public void AniEventSkill_ActiveSpecialCamera_World () {
		WorldMap_PC_Controller pc = GetComponent<WorldMap_PC_Controller>();

		if (pc != null) {
			pc.pcState.allSkill.AcitveSpecialCamera ();
		}
	}
	#endregion
	
	
	/// <summary>
	/// Picks a random footstep sound from the current stage's event data. The int Random.Range
	/// excludes its upper bound, so an array of 3 gives index 0, 1 or 2. It returns string.Empty
	/// when the stage has no data.
	/// </summary>
	public virtual string GetStepSound()
	{
		int stageId = Main.stageId;
		var eventInfo = TableManager.instance.stageEventBaseData.GetStageEventData (stageId);
		if (null == eventInfo) {
			return string.Empty;
		}

		return eventInfo.setpSound[UnityEngine.Random.Range(0, eventInfo.setpSound.Length)];
	}


	public virtual void PlayFootStepSound()
	{
		string stepSound = GetStepSound();
		if (true == string.IsNullOrEmpty(stepSound)) {
			return;
		}

		// note : 발소리 크기는 0.6 배로 조절
		float sfxVolume = 1f;	
		if (null != GameOption.instance) {
			sfxVolume = GameOption.instance.GetSFXVolume() * 0.6f;
		}
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(stepSound), sfxVolume);
	}

	public void AniEvent_FootStepSound()
	{
		// Finds the first PlayerUnitController2 on this object, so an override of
		// PlayFootStepSound is what runs.
		PlayerUnitController2 unitCon = GetComponent<PlayerUnitController2> ();
		if (unitCon == null) {
			return;
		}

		unitCon.PlayFootStepSound();
	}

	public virtual void UpdateWing()
	{
		// note : 날개이펙트 붙이기.
		int _index = unitData.jobStep - 2;	// NOTE : 날개 이펙트를 EffectType enum에 추가 할때 주의!!
		if (0 > _index) {	// NOTE : 날개 이펙트 스텝 2, 3 (ID 490, 491)만 표시하기 위함.
			return;
		}
		var effObj = EffectManager.instance.Fetch( (EffectType)(490 + _index), false);
		if (null == effObj) {
			return;
		}

		// The effect is attached under the WingTransform bone at zero offset and renamed Wing. If
		// the bone is missing, the fetched effect is not attached.
		var trans = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		if (null == trans) {
			return;
		}

		trans.gameObject.SetActive(true);

		effObj.SetActive(true);
		effObj.transform.parent = trans;
		effObj.transform.localPosition = Vector3.zero;
		effObj.transform.localRotation = Quaternion.identity;
		effObj.transform.localScale = Vector3.one;
		effObj.name = "Wing";
	}

	#region Skill

	/// <summary>
	/// Refuses to be caught when dead. HP of 0 or below also clears all state attributes and
	/// refuses.
	/// </summary>
	public bool Catched()
	{
		if(stateMgr.state == E_PC_State.DIE) return false;
		if(unitData.hp <= 0) {
			unitData.AllDelStateAttribute();
			return false;
		}

		stateMgr.SetState (E_PC_State.CATCHED);
		return true;
	}

	/// <summary>
	/// Opens only when a gadget target exists and the animator's base layer agrees with the state:
	/// Idle or Move while in IDLE, Move while in MOVE. On success the box is sent Die and btnAction
	/// reverts to Normal.
	/// </summary>
	public void OpenTreaserBox(GameObject obj)
	{
		var info = animator.GetCurrentAnimatorStateInfo(0);
		var isCanOpen = false;
		if(stateMgr.gadgetObject.target != null)
		{
			if(stateMgr.state == E_PC_State.IDLE)
			{				
				if(info.IsName("Base Layer.Idle")||info.IsName("Base Layer.Move"))
					isCanOpen = true;
			}
			if(stateMgr.state == E_PC_State.MOVE)
			{
				if(info.IsName("Base Layer.Move"))isCanOpen = true;
			}
		}
		if(isCanOpen)
		{
			
			LogMgr.Log(LogEnum.Default, "BOX_OPEN start");
			stateMgr.SetState (E_PC_State.BOX_OPEN);
			stateMgr.gadgetObject.target.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( "Dorr_Open" ) );
			btnAction = Normal;
		}
	}
	public ButtonAttackAction GetGadgetAction(E_GadgetType type)
	{
		switch(type)
		{
		case E_GadgetType.TREASUREBOX :
			return OpenTreaserBox;
		case E_GadgetType.GUARDIANWAKEUP :
			return Normal;
		default:
			return Normal;
		}
	}

	/// <summary>
	/// A guardian gadget in range turns the attack into ACTIVATE_GADGET, and attacks are ignored
	/// during BOX_OPEN. Otherwise a back hold is tried before a normal attack.
	/// </summary>
	public void Normal(GameObject obj)
	{
		LogMgr.Log(LogEnum.Default, "Normal Function is Clicked in PlayerUnitController2.cs");

		if(stateMgr.gadgetObject.target != null && stateMgr.gadgetObject.type == E_GadgetType.GUARDIANWAKEUP)
		{
			stateMgr.SetState(E_PC_State.ACTIVATE_GADGET);
			return;
		}
		if(stateMgr.state == E_PC_State.BOX_OPEN)
			return;

		// NOTE : 백홀드 처리 순서 - 1) 기본공격 버튼 이벤트 체크  2) stateMgr 에서
		bool isTutorial = TutorialManager.instance.IsTutorial() == true && TutorialManager.instance.TutorialButtonCheck(TutorialManager.SubUIImg.Attack) == true;

		// A back hold is tried during the tutorial's attack step or when the battle-catch option
		// is on. A monster target needs attribute key 10000 and canBackHold; a PC target needs
		// only the key.
		if( (true == isTutorial || true == GameOption.instance.isBattleCatch) ) {
			if( null == backHoldTarget ) {
				backHoldTarget = GetBackHoldTarget();
				if(null != backHoldTarget) {
					// NOTE : 백홀드 할 수 있는 상태인지를 확인해줌. 현재는 Curse를 사용하여 처리.
					var _monState = backHoldTarget.GetComponentInParent<MonsterStateManager>();
					if( null != _monState ) {
						if( _monState.unit.unitData.m_SkillAttribute.ContainsKey(10000) && _monState.battleAttribute.canBackHold ) {
							if(true == stateMgr.SetState(E_PC_State.BACKHOLD)) {
								return;
							}
						}
					} else {
						var _pcState = backHoldTarget.GetComponentInParent<PC_StateManager>();
						if( null != _pcState ) { // NOTE : null 이 발생하는 이유.  AI 때문에 PC가 다른 PC에 공격해 들어가는 잘못된 행위가 관찰됨.
							if( _pcState.unit.unitData.m_SkillAttribute.ContainsKey(10000)) {
								if(true == stateMgr.SetState(E_PC_State.BACKHOLD)) {
									return;
								}
							}
						}
					}

					// Cleared when the back hold was not entered, so the next attack searches
					// again; on success it stays set for the BACKHOLD state.
					backHoldTarget = null;
				}			
			}
		}

		// A plain attack only starts once the attack cooldown set by SetAttackCoolTime has run
		// out.
		if (attack_cool_time <= 0f) {
			stateMgr.SetState(E_PC_State.ATTACK);
		}
	}

	public void SetAttackCoolTime(float cool_time_) {
		attack_cool_time = cool_time_;
	}

	/// <summary>
	/// Refreshes the weapon area's targets and returns the nearest one within 1.3 units; a target
	/// at 1.5 gives null.
	/// </summary>
	private Transform GetBackHoldTarget()
	{
		if (null == weaponArea) {
			return null;
		}

		weaponArea.UpdateTargets ();

		var t = weaponArea.GetShortDistanceTargetTransform(transform);
		if (t == null)
			return null;

		// NOTE : 거리 이내이면 백홀드 본체를 대상으로하여 돌격이 가능함 - 서버간 충돌체크 범위 적용
		float chkDist = Vector3.Distance(transform.position, t.position);
		if (chkDist > 1.3f) {
			return null;
		}
		return t;
	}

	/// <summary>
	/// Spawns the projectile effect at the SkillEffectParent child, facing the unit, and launches
	/// it along transform.forward with this unit's data.
	/// </summary>
	public void ProjectileAttack(EffectType type)
	{
		var effectParent = transform.Find("SkillEffectParent");
		var effectObj = EffectManager.instance.Fetch(type, effectParent.position, transform.rotation, false);
		var skillObj = effectObj.GetComponent<SkillObject>();
		skillObj.Activate(unitData);
		skillObj.SetData(transform.forward);
	}

	#endregion	

	/// <summary>
	/// Passing false makes this unit's controller ignore collisions with every active monster's
	/// body collider; true restores them.
	/// </summary>
	public void SetMonsterCollider(bool isActivate)
	{
		if (null == SpawnManager.instance) {
			return;
		}

		var objs = SpawnManager.instance.GetActivateMonster ();
		for(int i = 0, iCount = objs.Length; i < iCount; i++)
		{
			var monCon = objs[i].GetComponent<MonsterController>();
			Physics.IgnoreCollision(controller, monCon.bodyCol, !isActivate);
		}
	}

	public void SetButtonCoolTime(E_BUTTONS button_index_, float cool_time_, float max_cool){
		if( isAutoChar == true ) return;
		UI_Buttons.instance.SetCoolTime(button_index_, cool_time_, max_cool);
	}

	/// <summary>
	/// Maps slot 0, 1 or 2 to its skill button and saves the cooldown with the current time in
	/// UserInfo; any other index saves under SKILL1.
	/// </summary>
	public void SetSkillCooltimeToServerData(int btnIndex, int _skillId, float _coolTime)
	{
		E_BUTTONS index	 =  E_BUTTONS.SKILL1;
		if(btnIndex == 0)
		{
			index = E_BUTTONS.SKILL1;
		}
		else if(btnIndex == 1)
		{
			index = E_BUTTONS.SKILL2;	
		}
		else if(btnIndex==2)
		{
			index = E_BUTTONS.SKILL3;
		}

		UserInfo.instance.SaveButtonCoolTimeInfo (index, _coolTime, Time.time);
	}
		
	/// <summary>
	/// Runs only when the slot is enabled in isCool and holds a usable skill. The UI starts full,
	/// the remaining time is stored on unitData, and the countdown coroutine replaces any earlier
	/// one for that button.
	/// </summary>
	public void SetSkillCooltime(int btnIndex, int _skillId)
	{
		// 스킬 쿨타임 User Data Engaged
		if (true == isCool[btnIndex] ) {
			
			E_BUTTONS index	 =  E_BUTTONS.SKILL1;
			if (unitData.curPossibleSkill [btnIndex] == 0)
			{
				return;
			}
			if(btnIndex == 0)
			{				
				index = E_BUTTONS.SKILL1;
			}
			else if(btnIndex == 1)
			{
				index = E_BUTTONS.SKILL2;	
			}
			else if(btnIndex==2)
			{
				index = E_BUTTONS.SKILL3;
			}
				
			float cool_time = unitData.GetSkillCoolTime(_skillId.ToString());

			if( isAutoChar == false ) UI_Buttons.instance.SetCoolTime(index, cool_time, cool_time);
		
			if(unitData != null)
				unitData.SetRemainCoolTime(_skillId.ToString(), cool_time);

			ResisterCoolTimeCoroutine (index, _skillId);
		}
	}

	/// <summary>
	/// True once the stored remaining cooldown for the skill is 0 or below.
	/// </summary>
	public bool GetButtonCoolTimeEnd(int _skill_id) {
		float remain_cool = unitData.GetRemainCoolTime (_skill_id.ToString());
		if (remain_cool > 0f) {
			return false;
		}
		return true;
	}

	// 갑자기 죽었다가 살아나면
	public void RemainRestartCoolTime(E_BUTTONS e_button) {

		//skill _num으로 해당 skillData 불러움.

		int _num = 0;
		if (e_button == E_BUTTONS.SKILL1)
		{
			_num = 0;
		}
		else if (e_button == E_BUTTONS.SKILL2)
		{
			_num = 1;
		}
		else if (e_button == E_BUTTONS.SKILL3)
		{
			_num = 2;
		}

		if (unitData.curPossibleSkill [_num] == 0) {	// NOTE : 스킬 사용 불가 이면 UI에 처리하지 않는다 작동하지 않는다.
			return;
		}

		float remain_cool = unitData.GetRemainCoolTime(unitData.curPossibleSkill[_num].ToString());
		if (remain_cool > 0f) {
			
			// NOTE : 스킬사용 못하도록 버튼 사용불가 처리
			if (false == isAutoChar)
				UI_Buttons.instance.EnableUICoolTimeBtn( e_button, false );

			int skillId = unitData.curPossibleSkill [_num];
			ResisterCoolTimeCoroutine (e_button, skillId);
		}
	}

	/// <summary>
	/// Stops the button's countdown, zeroes the stored remaining time of the mapped slot's current
	/// skill and clears the button UI.
	/// </summary>
	public void ClearCoolTime(E_BUTTONS e_button) {
		UnResisterCoolTimeCoroutine (e_button);

		int _num = 0;
		if (e_button == E_BUTTONS.SKILL1)
		{
			_num = 0;
		}
		else if (e_button == E_BUTTONS.SKILL2)
		{
			_num = 1;
		}
		else if (e_button == E_BUTTONS.SKILL3)
		{
			_num = 2;
		}

		if (unitData != null)
			unitData.SetRemainCoolTime (unitData.curPossibleSkill[_num].ToString (), 0f);
		UI_Buttons.instance.ClearCoolTime (e_button);
	}
		
	public void ClearAllSkillCoolTime() {
		ClearCoolTime (E_BUTTONS.SKILL1);
		ClearCoolTime (E_BUTTONS.SKILL2);
		ClearCoolTime (E_BUTTONS.SKILL3);
		ClearCoolTime (E_BUTTONS.DODGE);
	}

	/// <summary>
	/// Passes the negated time as the remaining cooldown for each slot's current skill.
	/// </summary>
	public void AllSkillCoolTimeDown(float _time) {
		if (null == unitData) {
			return;
		}

		unitData.SetRemainCoolTime (unitData.curPossibleSkill [0].ToString(), _time * -1f);
		unitData.SetRemainCoolTime (unitData.curPossibleSkill [1].ToString(), _time * -1f);
		unitData.SetRemainCoolTime (unitData.curPossibleSkill [2].ToString(), _time * -1f);
	}

	/// <summary>
	/// Counts down from the stored remainder and writes it back every frame, so
	/// RemainRestartCoolTime can resume after an interruption. A remainder of 2.0 at 60 fps runs
	/// about 120 frames, and it ends at exactly 0. A skill_cool of 0 or below skips the loop.
	/// </summary>
	IEnumerator _SetCoolTime(E_BUTTONS e_button, int _skillId)
	{
		float skill_cool = unitData.GetSkillCoolTime(_skillId.ToString());
		float remain_cool = unitData.GetRemainCoolTime(_skillId.ToString());
		float curRemain_cool = remain_cool;

		if( isAutoChar == false ) UI_Buttons.instance.SetCoolTime(e_button, curRemain_cool, skill_cool);

		if (skill_cool > 0f)
		{
			while (curRemain_cool > 0f)
			{
				curRemain_cool -= Time.deltaTime;
				unitData.SetRemainCoolTime(_skillId.ToString(), curRemain_cool);

				if( isAutoChar == false ) UI_Buttons.instance.SetCoolTime(e_button, curRemain_cool, skill_cool);
				yield return null;
			}
		}
		unitData.SetRemainCoolTime (_skillId.ToString (), 0f);

		if( isAutoChar == false ) UI_Buttons.instance.SetCoolTime(e_button, 0f, skill_cool);
	}

	/// <summary>
	/// UI-only countdown from _maxCoolTime; nothing is stored on unitData, so RemainRestartCoolTime
	/// cannot resume it.
	/// </summary>
	IEnumerator SeButtonCoolTime(E_BUTTONS e_button, float _coolTime, float _maxCoolTime){
		float curRemainCool = _maxCoolTime;

		while (curRemainCool > 0f) {
			curRemainCool -= Time.deltaTime;
			UI_Buttons.instance.SetCoolTime (e_button, curRemainCool, _maxCoolTime);
			yield return null;
		}
		UI_Buttons.instance.SetCoolTime (e_button, 0f, _maxCoolTime);
	}

	private void ResisterCoolTimeCoroutine(E_BUTTONS e_button, int _skillId)
	{
		if (false == dicCorPlayingSkillCoolBtn.ContainsKey (e_button)) {
			dicCorPlayingSkillCoolBtn.Add (e_button, StartCoroutine (_SetCoolTime (e_button, _skillId)));
		} else {
			// The entry can be null after UnResisterCoolTimeCoroutine, so it is checked before
			// stopping.
			if (null != dicCorPlayingSkillCoolBtn [e_button]) {
				StopCoroutine (dicCorPlayingSkillCoolBtn[e_button]);
			}
			dicCorPlayingSkillCoolBtn [e_button] = StartCoroutine (_SetCoolTime (e_button, _skillId));
		}
	}

	private void UnResisterCoolTimeCoroutine( E_BUTTONS e_button ) {
		if (dicCorPlayingSkillCoolBtn.ContainsKey (e_button)) {
			StopCoroutine (dicCorPlayingSkillCoolBtn [e_button]);
			dicCorPlayingSkillCoolBtn [e_button] = null;
		}
	}

	/// <summary>
	/// Victory locks the change. During a tutorial it is also allowed only at the Shinmu step. The
	/// demon status bonus is enabled before UpdateUnitSpeed so the new speed includes it.
	/// </summary>
	public void ActivateDemonForm()
	{
		if ( true == isVictoryAction ) {
			return;
		}

		if ( TutorialManager.instance != null && TutorialManager.instance.IsTutorial () == true && TutorialManager.instance.TutorialButtonCheck (TutorialManager.SubUIImg.Shinmu) == false ) {
			return;
		}

		isDemonForm = true;
		if (null != stateMgr) {
			stateMgr.SetState (E_PC_State.DEMONFORM_START);
		}
	
		unitData.statusData.demonformStatus.EnableAddStatus (true);

		// Non-auto units switch the profile to the current character's demon portrait and post
		// IndicatorDemonForm with that character.
		E_CHARACTER eCharacter = CharacterManager.instance.GetCurrentCharacterInfo().e_character;
		if (!isAutoChar) {
			// UI_UserInfo 관련
			//	Macho 또는 Warrior
			if (null != UI_UserInfo.instance) {
				UI_UserInfo.instance.ChangeProfile_DemonForm (eCharacter);
			} 

			var eventManager = EventManager.instance.CreateEventRegister ((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.IndicatorDemonForm, EventManager.eEventDisseminate.None);
			eventManager.event_param.param = eCharacter;
		}

		unitData.UpdateUnitSpeed ();
	}

	/// <summary>
	/// Refused during any tutorial and after victory. It restores the normal profile for non-auto
	/// units, empties the demon gauge and recomputes speed without the bonus.
	/// </summary>
	public void DeactivateDemonForm()
	{
		if ( TutorialManager.instance != null && TutorialManager.instance.IsTutorial () == true ) {
			return;
		}
		if ( true == isVictoryAction ) {
			return;
		}

		if (null != stateMgr) {
			stateMgr.SetState (E_PC_State.DEMONFORM_END);
		}
		unitData.statusData.demonformStatus.EnableAddStatus (false);

		// UI_UserInfo 관련
		//	Macho 또는 Warrior
		E_CHARACTER eCharacter = CharacterManager.instance.GetCurrentCharacterInfo().e_character;
		if (!isAutoChar) {
			if (null != UI_UserInfo.instance) {
				UI_UserInfo.instance.ChangeProfile (eCharacter);
			} 

			var eventManager = EventManager.instance.CreateEventRegister ((int)EventManager.eCategory.clientLogic, (int)EventManager.eProtocol.IndicatorNormalForm, EventManager.eEventDisseminate.None);
			eventManager.event_param.param = eCharacter;
		}

		unitData.demonformGauge_amount = 0;
		unitData.UpdateUnitSpeed ();
	}

	/// <summary>
	/// The three Enable helpers do nothing when no DemonForm component was found in Start.
	/// </summary>
	public void EnableDemonFormAura( bool isEnabled ) {
		if (null != demonformSc) {
			demonformSc.EnableDemonAura (isEnabled);
		}
	}

	public void EnableChangeStartEffect( bool isEnabled ) {
		if (null != demonformSc) {
			demonformSc.EnableChangeStartEffect (isEnabled);
		}
	}

	public void EnableChangeEndEffect( bool isEnabled ) {
		if (null != demonformSc) {
			demonformSc.EnableChangeEndEffect (isEnabled);
		}
	}

	/// <summary>
	/// Reached by SendMessage from AniEventDemonForm_Roar_Single. Every target in a full circle
	/// gets a big knockdown through its parent; the same Hit_Data instance is passed to each one.
	/// </summary>
	private void AniEvent_DemonForm_Roar() {
		GameObject[] objs = weaponArea.GetTargets (360f);

		Hit_Data hit = new Hit_Data ();
		hit.unitData = unitData;
		hit.obj = gameObject;
		hit.isKnock = (int)UnitController.eKnockType.small;

		for (int i = 0, iCount = objs.Length; i < iCount; ++i) {
			hit.isKnock = (int)UnitController.eKnockType.big;
			if (null != objs [i].transform.parent) {
				objs [i].transform.parent.SendMessage ("KnockDownHit", hit, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Reached by SendMessage from AniEventDemonForm_StartEffect_Single and
	/// AniEventDemonForm_EndEffect_Single.
	/// </summary>
	private void AniEvent_DemonForm_StartEffect() {
		EnableChangeStartEffect (true);
	}

	private void AniEvent_DemonForm_EndEffect() {
		EnableChangeEndEffect (true);
	}
}
