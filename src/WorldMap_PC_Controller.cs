/*
 * Drives one player character on the field map, either the local hero or a remote player (decided
 * in Initialize), by turning server packets and UI button events into state changes on
 * Worldmap_PC_State. Packets that change state wait in que_State, and Update applies at most one
 * per frame; attack, hit and archer results wait in their own queues until animation events or
 * forced flushes use them. Button handlers pass a chain of guards, send a request and raise a
 * pending flag such as sendChargePacket or sendQuickSlotPacket, which blocks repeats until a
 * server reply or a reset clears it. Warping sets isWarp, which stops Update after the state queue
 * and cooldown step, while coroutines run portals, auto potion and talisman use, PK zone checks
 * and cooldown displays. Auto hunting and navigation are handed to WorldMap_PC_AutoHunting and
 * NavController, and manual input pauses or stops them.
 */
#define ENABLE_LOGS2

using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MMO;

/// <summary>
/// Each instance sits on one player object and is set up by Initialize from a hero info packet;
/// members such as controller, animator, unitData, backHoldTarget, isCharge and IsDie are used here
/// without being declared, so they come from PlayerUnitController2.
/// </summary>
public class WorldMap_PC_Controller : PlayerUnitController2
{
	#region Variables

	/// <summary>
	/// UI 닉네임 접근용.
	/// </summary>
	public UI_WorldMapNickName nickCom;

    /// <summary>
    /// Move sets this to true on frames where joystick input moved the character and to false
    /// otherwise; SendContinuousMovePacket calls RetureAutoPilot only while it is false.
    /// </summary>
    public bool userInput;

    /// <summary>
    /// SetIsWarp copies isWarp into this flag, and the parameterless SendEndMovePacket also sets
    /// it; while it is true, SendMovePacket, SendContinuousMovePacket and the two-argument
    /// SendEndMovePacket return without sending, and only SetIsWarp clears it again.
    /// </summary>
    private bool moveStop = false;
    /// <summary>
	/// 이동 패킷의 절대 보장이 되지 않기때문에.
	/// 연속 3세컨드 이상 x, z가 같이 않을 경우 일정 시간 이후 재 시도.
	/// </summary>
	public float sendMoveTime = 0;

	/// <summary>
	/// Zero means the character counts as standing on ground. AdjustAboveGround starts counting
	/// seconds when no ground is found below, and IsUnderground reports true for any non-zero
	/// value, which stops continuous move packets until the count is reset.
	/// </summary>
	private float underGroundElapsedTime = 0f;

	/// <summary>
	/// Decided once in Initialize by asking the field manager whether objectID is the local hero;
	/// it gates input, UI updates, packet sending and the auto-hunting helpers, which return early
	/// for remote players.
	/// </summary>
	private bool isLocalPlayer = false;

	/// <summary>
	/// Picking or ScanArea Targeting 대상.
	/// </summary>
	public Transform target;

	/// <summary>
	/// Local Character 마우스 Click Targeting 대상.
	/// </summary>
	public Transform pickingTarget;

	/// <summary>
	/// 초기화 할 때 캐시를 위해 임시로 저장 해 놓는다~~
	/// </summary>
	public Transform wingTransform;

    /// <summary>
    /// Seconds without a new SetBattleState call before UpdateBattleState drops the battle state.
    /// For example, a hit at Time.time 10 keeps IsBattleState true until the first Update after 14.
    /// </summary>
    private const float BATTLE_STATE_END_TIME = 4f;

    #region Warp Parameter

    /// <summary>
    /// -1 means no warp is pending; 0 marks a warp started on this client through SetIsWarp's
    /// default or the portal, revival and _Warp paths; any other value is the packet code passed to
    /// SetIsWarp, which ResetWarpFromPacketError compares with a failing protocol id.
    /// </summary>
    private int warpPacketCode = -1;

	/// <summary>
	/// Warp State Check
	/// </summary>
	protected bool isWarp = false;

	// Current Character Effect Position
	protected Transform arrowStartPos;

	/// <summary>
	/// Index of the box area the character is in, written by InBox and set back to -1 by OutBox and
	/// Start.
	/// </summary>
	protected int boxIndex = -1;

	/// <summary>
	/// AddCashRevivalCount raises this flag; PlayerRevival then shows the dead guide and clears the
	/// warp flag instead of setting the revival flag, and ShowDeadGuid lowers it again.
	/// </summary>
	public bool immedetlyDeadGuide = false;
	// 가디언 강화 스킬
	public bool isGuard = false;

    /// <summary>
    /// When true, SpecialActionHit passes the attacker's game object to allSkill.CounterAttackHit
    /// before the normal hit handling goes on.
    /// </summary>
    public bool isCounterGuard = false;
	// 넉다운 관련
	private Vector3 knockOutPos;
	#endregion

	/// <summary>
	/// Per-dungeon open state keyed by dungeon id, created empty in Awake; Add_DungeonInfo only
	/// inserts missing keys, so Set_DungeonInfo and Reset_DungeonInfo always update the single
	/// existing entry.
	/// </summary>
	protected Dictionary<int, WorldMap_DungeonInfo> partyDungeonInfo;

	/// <summary>
	/// Interaction 관련.
	/// </summary>
	public WorldMap_Gaget_Controller gadgetController;

    #region Skill Button State

    /// <summary>
    /// Pending-request flags. In this class BtnEventCharge sets sendChargePacket and the battle
    /// catch paths set sendBackholdPacket; ResetPackets clears all four together. Any one of them
    /// blocks joystick movement in Move, holds back _Navgation_Add through CheckSendPacket and
    /// blocks the matching buttons.
    /// </summary>
    public bool sendSkillPacket = false; // 스킬만을 위한 상태체크
	public bool sendNormalAttackPacket = false;
	public bool sendChargePacket = false;
	public bool sendBackholdPacket = false;

	#endregion

	#region AutoHunting, Navigation(HaloBot)

	/// <summary>
	/// Taken from the same object in Awake and may be null; most navigation helpers below return a
	/// neutral value in that case, while ChangeAbility, SetVehicle and ReleaseVehicle call it
	/// directly.
	/// </summary>
	protected NavController navController = null;

	/// <summary>
	/// Awake creates this for every player, and Initialize binds it to this controller and
	/// navController; the Auto* wrappers forward to it only for the local player.
	/// </summary>
	protected WorldMap_PC_AutoHunting hunting = null;

	// 네비게이션 Effect
	protected Transform navigationFX = null;
    // 장비 변경 Effect
    protected Transform changeEquipFX = null;


    /// <summary>
    /// Position at the start of each Move call that allows movement; SendContinuousMovePacket turns
    /// the displacement from it into a facing and a sent direction while navigation drives the
    /// character. A zero value means no movement has been recorded yet.
    /// </summary>
    protected Vector3 prePos = Vector3.zero;
	#endregion

	#region Auto Talisman
	/// <summary>
	/// Copied from GameOption in Initialize and PlayerRevival and toggled by
	/// AutoUseTalismanSetting; the _AutoUseTalisman loop ends as soon as it turns false.
	/// </summary>
	private bool autoTalisman = false;
	#endregion

    #region Battle State Check & PK State
    /// <summary>
    /// Time.time of the last SetBattleState call; UpdateBattleState measures BATTLE_STATE_END_TIME
    /// from here.
    /// </summary>
    private float battleStateTime = 0f;

    /// <summary>
    /// Time.time when PKShortCut last offered to switch PK mode. With a start value of 30 and a 30
    /// second window, no prompt can appear before Time.time passes 60; after a prompt at 100 the
    /// next one can appear after 130.
    /// </summary>
    private float pkStateAutoChangeTime = 30f;

	private const float PKSTATE_AUTO_CHANGE = 30f;

	/// <summary>
	/// Accumulates frame time while in battle and wraps to zero each second in UpdateBattleState;
	/// SetBattleState also zeroes it.
	/// </summary>
	private float battleStateTestTime = 0f;
    #endregion

    /// <summary>
	/// AutoHunting 중 다른 사람이 플레이어 키보드 조작시 AutoHunting 체크 여부.
	/// </summary>
	public bool isCkicked_AutoHunting = false;

	/// <summary>
	/// SafetyZone에 있는지 체크.
	/// </summary>
	public bool isInSafeZone = false;

	/// <summary>
	/// Awake finds the parent under the weapon prop bone; SetEnchantEff fetches the effect object
	/// once, when the enchant level first reaches 10, and reuses it afterwards.
	/// </summary>
	public Transform EnChantNode_Parent = null;
	public GameObject EnChantNode = null;

	public float _cameradis = 0f;

	/// <summary>
	/// This player's relation to the local one: NONE after Initialize, then set by SetGroup;
	/// IsEffectVisible compares it with the effect draw option for remote players.
	/// </summary>
	private E_Player_Group playerGroup;

	/// <summary>
	/// DateTime ticks of the last accepted continuous move send; SendContinuousMovePacket uses the
	/// gap to throttle sends.
	/// </summary>
	private long tick;

	public int testCount;

	/// <summary>
	/// Pooled target marker shown under the picked unit; UpdateTargetEffect creates it lazily, and
	/// ClearPickingTarget or UpdateTargetEffect(null) return it to the pool.
	/// </summary>
	private GameObject effectTarget;

	/// <summary>
	/// Key of the speech bubble slot held by this player, or -1 when none is assigned.
	/// </summary>
	private int speech_bubbleKey = -1;

	/// <summary>
	/// State changes built from server packets by SetPacket; Update applies at most one per frame
	/// and only when the current state allows it, and knockback hits in BaseHit clear the queue.
	/// </summary>
	public Queue<WorldMap_PlayerState> que_State = new Queue<WorldMap_PlayerState>();
	/// <summary>
	/// Normal attack results waiting to be applied; NormalAttackStrike_Force peeks at the head and
	/// dequeues it once its hits are counted, and ClearPacketQueue and ResetUnit empty the queue.
	/// </summary>
	public Queue<Receive_NormalStruck> que_normalAttack = new Queue<Receive_NormalStruck>();
	public Queue<Receive_SkillStrike> que_skillHitMonster = new Queue<Receive_SkillStrike>();
	/// <summary>
	/// Archer attack packets in arrival order. SetAttack_Long enqueues them, and
	/// ArcherNormalAttack, SetAttack_Long_Strike_Force and ObjectHitForce consume them; several
	/// getters only peek at the head.
	/// </summary>
	public Queue<Receive_Archer_NormalAttack> que_longAttackNormal = new Queue<Receive_Archer_NormalAttack>();
	/// <summary>
	/// Holds one entry per expected hit, each entry being the list of target ids that hit strikes;
	/// SaveHitTarget fills it and each ObjectHit call removes one entry.
	/// </summary>
	private Queue<List<uint>> que_HitTargetList = new Queue<List<uint>>();

	/// <summary>
	/// Hits the guard can still absorb; SpecialActionHit counts it down, and it returns to 5 when
	/// the guard ends.
	/// </summary>
	public int guardHitCount = 5;

	/// <summary>
	/// Index 0 is the potion slot and index 1 the talisman slot; a true entry means a use request
	/// for that slot is waiting for a reply, which blocks both the buttons and the auto-use loops
	/// from sending again.
	/// </summary>
	private bool[] sendQuickSlotPacket = new bool[2];

	/// <summary>
	/// Hits aimed at this player, added by AddHit and applied one per HitEvent call; ResetUnit
	/// empties it.
	/// </summary>
	private Queue<WorldMap_MonsterManager.WorldMap_HitInfo_Detail> que_Hit = new Queue<WorldMap_MonsterManager.WorldMap_HitInfo_Detail>();
	#endregion
	/// <summary>
	/// Server object id from the hero info packet; ResetUnit sets it back to 0 for remote players.
	/// </summary>
	public uint objectID { get; private set; }

    public string nickName { get; set; }

    public Worldmap_PC_State pcState { get; protected set; }

	public GameObject ui_nickName { get; protected set; }

	/// <summary>
	/// 플레이어의 damage ui Transform.
	/// </summary>
	public Transform damageUITransform { get; protected set; }

	public Transform nickNameUITransform { get; protected set; }

	// Check Collider -----------------------------------------------
	public CheckCollider checkCol { get; protected set; }

	/// <summary>
	/// SkillStrike stores the demonform skill's strike packet here, and ApplyDemonForm_Roar applies
	/// its knockdowns and sets it back to null.
	/// </summary>
	public Receive_SkillStrike demonformRoar { get; set; }

	#region Grab Attack

	/// <summary>
	/// Last grab packet, stored by GrabAttack together with backHoldTarget.
	/// </summary>
	public Receive_GrabStruck grabInfo { get; set; }

	#endregion

	// --------------------------------------------------------------
	// Normal Attack Packet Process -----------------------------------------
	public CSPACKET_ATTACK normalAttack { get; set; }
	/// <summary>
	/// Vehicle owned by this player; 0 means none, and BtnEventVehicle then opens the vehicle UI
	/// instead of sending a request.
	/// </summary>
	public int vehicleID { get; private set; }

	public int level { get; private set; }

	/// <summary>
	/// True while _Navgation_Add is waiting to start a route, so SendContinuousMovePacket does not
	/// stop the navigation that is about to begin.
	/// </summary>
	private bool navgationAdding = false;

	#region My Skill Bar
	/// <summary>
	/// Maps a quick slot index to an item id, where item id 0 means the slot is empty. Slot 0
	/// serves the potion button and slot 1 the talisman button, and the matching UI button is
	/// always addressed as (E_BUTTONS)(9 + slot).
	/// </summary>
	private Dictionary<uint, uint> dic_quickSlotItem = new Dictionary<uint, uint>();

	/// <summary>
	/// Points at one of the per-character tables below, chosen by character id in Initialize;
	/// Update indexes it by field-of-view bucket to place the local player's nickname.
	/// </summary>
	private float[] cameraposY;

	/// <summary>
	/// Six viewport heights per table, one per field-of-view bucket; Update maps a FOV of 60 to
	/// index 4, which is 0.59 in this table.
	/// </summary>
	private float[] cameraWarriarY = new float[] { 0.73f, 0.68f, 0.62f, 0.6f, 0.59f, 0.58f };
	private float[] cameraMachoY = new float[] { 0.91f, 0.73f, 0.68f, 0.64f, 0.62f, 0.61f };
	private float[] cameraBowY = new float[] { 0.76f, 0.68f, 0.62f, 0.6f, 0.59f, 0.58f };
	private float[] cameraSorcererY = new float[] { 0.73f, 0.67f, 0.6f, 0.59f, 0.58f, 0.57f };

	#endregion My Skill Bar
	// UI Field 관련 ----------------------------------------------------------------------------------------
	#region Button EventMsg

	const float pressSkillBtnDuration = 1f;
	/// <summary>
	/// Keeps the press coroutine for each skill button index, so releasing a button stops exactly
	/// the iterator its press started; a new press replaces the stored one.
	/// </summary>
	Dictionary<int, IEnumerator> listPressSkillCoroutine = new Dictionary<int, IEnumerator>(3);
	#endregion Button EventMsg

	#region Bead Effect
	/// <summary>
	/// The last bead array received. GetNewBeadType compares the next packet against it,
	/// UpdateBeadInfo replaces it with the packet's array and LastGetBead zeroes it.
	/// </summary>
	private byte[] beadInfo = new byte[5];
	#endregion
	/// <summary>
	/// Clears the warp flag when a failed packet belongs to a warp: the protocol matches the code
	/// stored by SetIsWarp, matches one of a fixed list of protocol ids, or the warp was started
	/// locally with code 0, in which case any failure clears it.
	/// </summary>
	public void ResetWarpFromPacketError(int protocolId) 
	{
		if(protocolId == warpPacketCode
			|| protocolId == 172236
			|| protocolId == 172932
			|| protocolId == 172942
			|| protocolId == 172272 
			|| protocolId == 182574 
			|| protocolId == 182575
			|| warpPacketCode == 0
			) 
		{
			SetIsWarp(false,-1);
		}
	}
	
	/// <summary>
	/// AddCashRevivalCount adds to this count and caps it at 10.
	/// </summary>
	public int cashRevivalCount { get; private set; }

    /// <summary>
    /// 장착된 버프, 디버프 관리.
    /// </summary>
    public WorldMap_BuffState buffState { get; protected set; }

	/// <summary>
	/// 화현석 Position.
	/// </summary>
	public Transform beadPos { get; protected set; }

    /// <summary>
	/// Target 자동 추적 상태.
	/// HP Potion 있는데 다 먹었을 경우 체크
	/// </summary>
	public bool isAutoHunting { get; private set; }

    /// <summary>
	/// Wing 종류 저장. Job Level에 따라 바뀔 수 있게끔..
	/// </summary>
	public EffectType wingType { get; private set; }

    /// <summary>
    /// A pkMode above 0 lets this player target other players; modes 2 and 4 also drop party
    /// members as targets in UpdateWeaponArea and UpdatePicking.
    /// </summary>
    public int pkState { get; private set; }
    public int pkMode { get; private set; }
    public int pkPoint { get; private set; }

    public string guildName { get; set; }

    public bool IsBattleState { get; private set; }

    public WorldMap_UnitDetectArea targetDetectArea { get; set; }

	#region Unity CallBack Function

	/// <summary>
	/// Caches the components and child transforms the rest of the class relies on.
	/// AniEventInitialize runs first; then the hit-effect waits, navigation, buff state, demonform
	/// effect and the BeadPos anchor are prepared. Initialize must still run later with a hero
	/// packet before the controller can be used.
	/// </summary>
	protected override void Awake()
	{
		AniEventInitialize(false);

		controller = gameObject.GetComponent<CharacterController>();
		animator = gameObject.GetComponent<Animator>();

		magnification = gameObject.GetComponent<UnitMagnification>();

		// The joystick is looked up by path, so the scene must contain _UMJmanager/UMJStatic with
		// a UMJ_Joystick component before Awake runs.
		moveStick = GameObject.Find("_UMJmanager/UMJStatic").GetComponent<UniversalMobileJoystick.UMJ_Joystick>();

		targetCon = gameObject.GetComponent<UnitTarget>();

		// 데미지 표시
		damageUITransform = transform.Find("TargetMark");
		// Stays hidden; only its position serves as the anchor for damage and heal numbers.
		damageUITransform.gameObject.SetActive(false);

		// Monster Nick
		nickNameUITransform = transform.Find("NickNameUIPosition");

		unitData = gameObject.GetComponent<WorldMap_UnitData>();

		Transform t = transform.Find("DetectArea");
		t.gameObject.SetActive(true);

		t = transform.Find("WeaponArea");
		t.gameObject.SetActive(true);
		// Sorts every weapon area child: one that is also a detect area becomes targetDetectArea,
		// the others become weaponArea, and if several match, the last one found wins.
		WorldMap_UnitweaponArea[] areas = GetComponentsInChildren<WorldMap_UnitweaponArea>();
		for(int i = 0; i < areas.Length; i ++) 
		{
			WorldMap_UnitDetectArea detectArea = areas[i] as WorldMap_UnitDetectArea;
			if(detectArea != null) 
			{
				targetDetectArea = detectArea;
            }
            else 
			{
				weaponArea = areas[i];
			}
		}

		arrowStartPos = transform.Find("EffectPos/AttackArrow");
		// 이펙트 포지션 
		effectPos = transform.Find("Bip001/EffectPos");
		if(effectPos == null)
		{
			effectPos = transform.Find("EffectPos");
		}

		// Cached waits, so hit effect coroutines do not allocate a new WaitForSeconds each time;
		// _HitEffect uses the one-second wait.
		m_Hit03fSecond = new WaitForSeconds(0.2f);
		m_Hit05fSecond = new WaitForSeconds(0.5f);
		m_Hit10fSecond = new WaitForSeconds(1f);

		navMeshAgent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		_rigidbody = gameObject.GetComponent<Rigidbody>();

		checkCol = gameObject.GetComponent<CheckCollider>();

		buffState = gameObject.GetComponent<WorldMap_BuffState>();
		// Adds the component when the prefab lacks it, so buffState is never null after Awake.
		if(buffState == null)
		{
			buffState = gameObject.AddComponent<WorldMap_BuffState>();
		}

		partyDungeonInfo = new Dictionary<int, WorldMap_DungeonInfo>();
		partyDungeonInfo.Clear();

		gadgetController = null;

		// Looks up the demonform script only when none was assigned, and initialises its effects
		// only if it was found.
		if(demonformSc == null) 
		{
			Transform trans = transform.Find("Demonform");
			if(trans != null)
			{
				demonformSc = trans.GetComponent<DemonForm>();
			}

			if(demonformSc != null)
			{
				demonformSc.InitDemonFormEffect();
			}
		}

		unitData.demonformGauge_amount = 0;

		Transform t1 = transform.Find("root_bone/Bip001");
		// Creates an empty BeadPos anchor under root_bone/Bip001, 0.2 units along the bone's local
		// Z, with identity rotation and unit scale.
		GameObject go = new GameObject();
		beadPos = go.transform;
		beadPos.parent = t1;
		beadPos.name = "BeadPos";
		beadPos.localPosition = new Vector3(0f, 0f, 0.2f);
		beadPos.localRotation = Quaternion.identity;
		beadPos.localScale = Vector3.one;

		navController = GetComponent<NavController>();
		prePos = Vector3.zero;
		hunting = new WorldMap_PC_AutoHunting();

		// The ultimate skill shortcut is on by default and follows the game option when GameOption
		// exists.
		isUseDirect_SpecialSkill = true;
		if(null != GameOption.instance)
		{
			isUseDirect_SpecialSkill = GameOption.instance.isShowUltimateSkill;
		}

		EnChantNode_Parent = transform.Find("root_bone/Bip001/Bip001 Prop1");
		EnChantNode = null;

		underGroundElapsedTime = 0f;

		// No warp is pending at start.
		warpPacketCode = -1;
	}

	/// <summary>
	/// Returns false until Initialize has identified this object as the local hero.
	/// </summary>
	public bool IsLocalPlayer()
	{
		return isLocalPlayer;
	}

	/// <summary>
	/// Replaces the base OnEnable with an empty body, so enabling the object does no setup;
	/// Initialize does that work instead.
	/// </summary>
	protected override void OnEnable() { }

	/// <summary>
	/// Stops every coroutine on this behaviour, including the auto potion, talisman and PK zone
	/// loops, so SetAutoQuickSlot or Initialize must start them again after the object is
	/// re-enabled.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Finishes setup that needs scene singletons: the hash data object, the pooled hit effect
	/// under effectPos, the hidden navigation and equip FX, and the wing anchor.
	/// </summary>
	protected override void Start()
	{
		hashData = GameObject.Find("HashData").GetComponent<PlayerHashData>();

		boxIndex = -1;

		// Hides any MeshRenderer placed directly on root_bone.
		Transform t = transform.Find("root_bone");
		if(t != null)
		{
			MeshRenderer ren = t.GetComponent<MeshRenderer>();
			if(ren != null)
			{
				ren.enabled = false;
			}
		}

		// Needs effectPos from Awake; the hit effect is created once, parented to effectPos and
		// kept inactive until _HitEffect shows it.
		m_EffectHitObj = GameObject.Instantiate(EffectManager.instance.GetEffect(EffectType.MONSTER_HIT), effectPos.position, Quaternion.identity);
		m_EffectHitObj.transform.parent = effectPos;
		m_EffectHitObj.SetActive(false);

		// Navigation FX
		navigationFX = transform.Find("NavigationFX/FX_CH_GuideMarkBlue");
		if(navigationFX != null)
		{
			navigationFX.gameObject.SetActive(false);
		}

        // Change Equip FX
        changeEquipFX = transform.Find("ChangeEquipFX/FX_CH_PowerUp");
        if(changeEquipFX != null) 
		{
			changeEquipFX.gameObject.SetActive(false);
        }

		// Searches the spine path only when no wing anchor was assigned; AddWingObject and
		// ReleaseWing repeat the search if it is still null.
		if(wingTransform == null) 
		{
			wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		}
	}

	/// <summary>
	/// Runs each frame for every player. The state queue and attack cooldown are processed even
	/// during a warp, while battle state, auto hunting, movement, nickname placement and charging
	/// are skipped until isWarp is false.
	/// </summary>
	protected override void Update()
	{
		if(isLocalPlayer)
		{
			// Local player only: touch picking, the ground check and the gadget action button.
			UpdatePicking();

            if(UI_Gadget_ActionButton.instance != null)
            {
                UI_Gadget_ActionButton.instance.UpdateGadgetAction();
            }
		}

		// Applies at most one queued state per frame. In IDLE or MOVE the head becomes the new
		// state; in any other state the head is applied only if it targets the state already
		// running, as an update. A queued MOVE that arrives during an ATTACK therefore waits until
		// the attack returns to IDLE or MOVE.
		if(que_State.Count > 0 && (pcState.curState == E_PC_State.IDLE || pcState.curState == E_PC_State.MOVE))
		{
			pcState.ChangeState(que_State.Dequeue());
		}
		else if(que_State.Count > 0 && que_State.Peek().nextState == pcState.curState)
		{
			pcState.UpdatePlayerState(que_State.Dequeue());
		}

        // Counts the attack cooldown down by frame time and clamps it at zero.
        if(attack_cool_time > 0f) 
		{
            attack_cool_time -= Time.deltaTime;
            attack_cool_time = attack_cool_time < 0 ? 0f : attack_cool_time;
        }

		// A warp freezes everything below, including move sends, so no position is reported while
		// the character is being moved.
		if(isWarp != false)
			return;

		UpdateBattleState();
		hunting.Update();

		Move();

		// Grows every frame; each successful move send sets it back to zero.
		sendMoveTime += Time.deltaTime;

		if(ui_nickName == null)
			return;

		// Places the nickname UI each frame in one of three ways: the free camera projects the
		// head anchor, the local player under the fixed camera uses a fixed viewport spot, and
		// remote players map their anchor through viewport space.
		if(UI_Camera.GetCurrentCamera(ui_nickName.transform) != null && Camera.main != null)
		{
			if(ui_nickName != null)
			{
				if(GlobalUtil.GetUseFreeCamera()) 
				{
					// Raises the anchor by GetVehicleNickName_Y_PosGab so the name clears a mount.
					ui_nickName.transform.position = UI_Camera.GetCurrentCamera(ui_nickName.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(new Vector3(nickNameUITransform.position.x, nickNameUITransform.position.y + GetVehicleNickName_Y_PosGab(), nickNameUITransform.position.z)));
				}
				else if(isLocalPlayer)
				{
					// Turns the camera FOV into a table index by rounding to the nearest ten and
					// subtracting 20. For FOV 60: RoundToInt(6.0) = 6, 6 * 10 - 20 = 40, and index
					// 40 / 10 = 4. A FOV of 10 gives -10, which the next check raises to index 0.
					float _curCameraFOV = GameOption.instance.GetCameraFOV();
					//정수형 변환 후 구간 검색 용이하게 십자리 아래로 버림.

					int cameraVal_tmp = (int)((Mathf.RoundToInt(_curCameraFOV * 0.1f) * 10f - 20));

					if(0 > cameraVal_tmp)
						cameraVal_tmp = 0;
					//카메라의 Y 위치 구하기
					float cameraValue = cameraposY[cameraVal_tmp / 10];

					// Reads the chat flag from whichever camera manager is active.
					bool _isOpenChat = false;
					if(GlobalUtil.GetUseFreeCamera()) 
					{
						_isOpenChat = MainCameraManager.instance.isOpenChat;
					}
					else 
					{
						_isOpenChat = CameraManager.instance.isOpenChat;
					}

					// With chat open the name sits at 67% of the screen width instead of the
					// centre, 4 units in front of the UI camera.
					if(_isOpenChat)
					{
						ui_nickName.transform.position = UI_Camera.GetCurrentCamera(ui_nickName.transform).ViewportToWorldPoint(new Vector3(0.67f, cameraValue, 4.0f));
					}
					else
					{
						ui_nickName.transform.position = UI_Camera.GetCurrentCamera(ui_nickName.transform).ViewportToWorldPoint(new Vector3(0.5f, cameraValue, 4.0f));
					}
				}
				else
				{
					// Remote players keep their name over their head: the world anchor goes to
					// main-camera viewport coordinates and back out through the UI camera.
					ui_nickName.transform.position = UI_Camera.GetCurrentCamera(ui_nickName.transform).ViewportToWorldPoint(Camera.main.WorldToViewportPoint(nickNameUITransform.position));
				}
			}
		}

		/** 캐릭터 차징 체크. */
		if(isCharge == true)
		{
			// While charging, Charging(Time.time) is sent to every script on this object each
			// frame; DontRequireReceiver keeps it silent when no script handles it.
			SendMessage("Charging", Time.time, SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion Unity CallBack Function

	/// <summary>
	/// Applies a death reported for this player. HP becomes 0 in the data and in whichever HP bar
	/// shows this player, the state is forced to DIE so no state check can refuse it, and any
	/// charge is cancelled.
	/// </summary>
	public override void Die()
	{
		// HP UI Update.
		unitData.SetHP(0);

		if(IsLocalPlayer() == true)
		{
			if(UI_UserInfo_mmo.instance != null)
			{
				UI_UserInfo_mmo.instance.SetHp(unitData.hp, unitData.maxHp, true);
			}
		}
		else if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			if(UI_Party_mmo.instance != null)
			{
				UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
			}
		}

		#region Local Player & Other Player.
		if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			nickCom.SetHP(unitData.hp, unitData.maxHp);
		}
		#endregion

		// Change State To Die
		pcState.ChangeStateForce(E_PC_State.DIE);
		ResetCharge();
		SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Local player only. Adds paid revivals and caps the total at 10, so 8 plus 5 gives 10. It
	/// also clears the revival flag and raises immedetlyDeadGuide, which makes PlayerRevival show
	/// the dead guide.
	/// </summary>
	public void AddCashRevivalCount(int _value)
	{
		if(isLocalPlayer == false)
			return;

		immedetlyDeadGuide = true;

		NetworkData.UserInfo.instance.revival = false;

		cashRevivalCount += _value;

		if(cashRevivalCount >= 10)
		{
			cashRevivalCount = 10;
		}
	}

	/// <summary>
	/// Sets the player up from a hero info packet. Order matters: objectID must be set before the
	/// local check, unitData before SetJobStep because the job table is keyed by unitId, and
	/// pcState before the forced IDLE or DIE at the end. Local players also get button bindings, PK
	/// zone tracking and auto quick slots.
	/// </summary>
	public virtual void Initialize(CSPACKET_HEROINFO heroInfo, UI_WorldMapNickName _nickName)
	{
		// 기본적 정보 셋팅.
		objectID = heroInfo.object_id;
		nickName = heroInfo.nickName;
		level = heroInfo.level;
		// ----------------------------------

		isLocalPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer(objectID);

		if(isLocalPlayer)
		{
			// Moves the local hero's collider to the LocalPlayer layer.
			controller.gameObject.layer = LayerMask.NameToLayer("LocalPlayer");
		}

		IsBattleState = false;

		if(unitData == null)
		{
			Debug.LogWarning("unitData == null");
		}

		// Unit Data Initialize.
		unitData.Initialize((int)heroInfo.character, heroInfo.moveSpeed, heroInfo.attackSpeed, heroInfo.selectSkills, isLocalPlayer);
		unitData.InitializeHP((int)heroInfo.hp, (int)heroInfo.maxHp);
		// --------------------------------------------------

		SetJobStep(heroInfo.jobStep);

		// 타깃 태그 설정.
		unitData.targetTag = E_TagDefine.PLAYER;

		// Picks the nickname height table by character id; any other id leaves cameraposY
		// unchanged.
		switch((int)heroInfo.character)
		{
			case 10101001:
				cameraposY = cameraWarriarY;
				break;
			case 10102001:
				cameraposY = cameraMachoY;
				break;
			case 10103001:
				cameraposY = cameraBowY;
				break;
			case 10104001:
				cameraposY = cameraSorcererY;
				break;
		}

		if(pcState == null)
		{
			// pcState is fetched only once and kept across reinitialisation.
			pcState = GetComponent<Worldmap_PC_State>();
		}

		// Unit State Initalize!!!
		pcState.Initialize();

		// The NavMeshAgent stays off until KnockOut turns it on for knockback movement.
		navMeshAgent.enabled = false;

		// Buff State Initalize!!!
		buffState.Initialize(transform, isLocalPlayer);
		// --------------------------------------------------

		autoTalisman = GameOption.instance.autoTalisman;
		// Auto Button Setting
		SetAutoQuickSlot();
		// --------------------------------------------------

		pkMode = heroInfo.pkMode;
		pkState = heroInfo.pkState;

		vehicleID = (int)heroInfo.vehicleID;

		// Every weapon area learns the PK mode; for the local player, the detect area's radius
		// also follows the auto-battle range option.
		WorldMap_UnitweaponArea[] areas = GetComponentsInChildren<WorldMap_UnitweaponArea>();
		for(int i = 0; i < areas.Length; i++)
		{
			areas[i].Initialize(pkMode, isLocalPlayer);
			WorldMap_UnitDetectArea detectArea = areas[i] as WorldMap_UnitDetectArea;
			if(detectArea != null && isLocalPlayer == true)
			{
				detectArea.SetTriggerRadius(GameOption.instance.autobattle_range);
			}
		}

		if(hashData == null)
		{
			hashData = GameObject.Find("HashData").GetComponent<PlayerHashData>();
		}

		playerGroup = E_Player_Group.NONE;

		// Local-only setup: the PK zone loop, the charge button icon, the vehicle lock and the PK
		// mode display.
		if(isLocalPlayer)
		{
			StartCoroutine("UpdatePKZone");
			UI_ButtonIcons.SetButtonIcon(E_BUTTONS.CHARGE, unitData.chargetAttackID);
			UI_Buttons.instance.SetVehicleLock();

            if(UI_UserInfo_mmo.instance != null)
            {
                UI_UserInfo_mmo.instance.ChangePKMode(pkMode);
            }
        }


        // Builds equipment and costume parts from the packet, then the demonform parts.
        PlayerParts parts = GetComponent<PlayerParts>();
		if(parts != null)
		{
			parts.InitCharacterParts(CommonMethod.GetCurrentCharEquipInfo(heroInfo.equip, heroInfo.costume, heroInfo.nCostumeShow), (int)heroInfo.character);
			parts.InitCharacterDemonform();
		}

		if(hunting != null)
		{
			hunting.Initialize(this, navController);
		}

		SetSkinnedMeshRenderer();

		guildName = heroInfo.guild_name;

		// The nickname widget is kept both as a game object and as its component; it is activated
		// here and hidden again by Deactivate.
		this.ui_nickName = _nickName.gameObject;
		this.ui_nickName.SetActive(true);
		nickCom = _nickName;

		#region Nick Name
		if((bool)_nickName)
		{
			UI_WorldMapNickName.Info info = new UI_WorldMapNickName.Info();
			info.objectID = objectID;
			info.nick_name = nickName;
			info.guild_name = heroInfo.guild_name;
			// The guild marker shows only for a non-empty guild name, and the icon sprite only
			// when the flag table has a row for the icon id.
			info.guild = info.guild_name != string.Empty ? true : false;
			var data = TableManager.instance.tableDataGuildFlag.GetData((int)heroInfo.guild_icon_id);

			if(data != null)
			{
				info.guild_icon = data.sprite_name;
			}

			info.state = pkState;
			info.grade_in_guild = heroInfo.grade_in_guild;
			info.title = GetName_NickTitle((int)heroInfo.title_id);
			_nickName.SetInfo(info);

			_nickName.SetPKMode(pkMode);

			_nickName.SetCastleInfo(heroInfo.grade_in_guild, (int)heroInfo.guildOccupyCastleID);
		}
		#endregion Nick Name.

		// 로컬 캐릭터 버튼 이벤트 등록.
		if(WorldMap_FieldManager.instance.CheckLocalPlayer(objectID))
		{
			// Binds button delegates for the local hero only; each binding replaces the previous
			// listener.
			RegisterBtnEvent();
		}

        // In dungeons, the party frame and the nickname bar show this player's HP.
        if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
        {
            if(UI_Party_mmo.instance != null)
            {
                UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
            }
            nickCom.SetHP(unitData.hp, unitData.maxHp);
        }

		// A forced state change, so a hero who joins with 0 HP starts in DIE even if the current
		// state would refuse it.
		if(heroInfo.hp <= 0)
		{
			pcState.ChangeStateForce(E_PC_State.DIE);
		}
		// IDLE
		else
		{
			pcState.ChangeStateForce(E_PC_State.IDLE);
		}

		// A pending revival flag on the local player opens the dead guide at once.
		if(NetworkData.UserInfo.instance.revival == true && isLocalPlayer == true)
		{
			ShowDeadGuid();
		}

		SetEnchantEff(heroInfo.EnchantEffectLevel);

        // A hero who is already mounted is put on the vehicle, and the local ride flag is cleared
        // afterwards.
        if(heroInfo.vehicleOn == 1) 
		{
			SetVehicle(true);
			NetworkData.UserInfo.instance.isRide = false;
		}
    }

	/// <summary>
	/// Enchant levels of 10 and above show the weapon enchant effect, fetched once and then reused;
	/// below 10 any existing effect is hidden but kept. For example, 12 shows it through
	/// UserInfo.SetEnchantEff, and a later 9 hides it.
	/// </summary>
	public void SetEnchantEff(int enachantnum)
	{
		if(enachantnum >= 10)
		{
			if(EnChantNode == null)
			{
				EnChantNode = FetchEffect(CommonMethod.GetEnchantType(this.unitData.unitId), new Vector3(0f, 0f, 0f), Quaternion.identity, false);
			}

			if(null != EnChantNode)
			{
				NetworkData.UserInfo.instance.SetEnchantEff(EnChantNode_Parent, EnChantNode, enachantnum);
			}
		}
		else
		{
			if(EnChantNode != null)
			{
				EnChantNode.SetActive(false);
			}
		}
	}

	public void SetBodyCol(bool _active)
	{
		bodyCol.gameObject.SetActive(_active);
	}

	public void SetCheckCol(bool _active)
	{
		checkCol.gameObject.SetActive(_active);
	}

	/// <summary>
	/// Local player only. Always starts the auto potion loop, and the auto talisman loop when that
	/// option is on; both start by name, so StopQuickSlotAuto and AutoUseTalismanSetting can stop
	/// them by name. The potion loop ends by itself once IsDie is true, and PlayerRevival calls
	/// this method again.
	/// </summary>
	public void SetAutoQuickSlot()
	{
		if(isLocalPlayer == false)
			return;

		// HP Potion Auto Set
		StartCoroutine("_AutoUsePotion");
		// Hides the auto label on the talisman quick slot button.
		UI_Buttons.instance.SetActiveGameObject(E_BUTTONS.ITEM_QUICK_SLOT2, "lbl_AutoText", false);

		// Talisman Auto Set
		if(autoTalisman == true)
		{
			StartCoroutine("_AutoUseTalisman");
		}
	}

	/// <summary>
	/// Acts only when the value changes, so a repeated true does not start a second talisman loop
	/// and a repeated false does nothing.
	/// </summary>
	public void AutoUseTalismanSetting(bool value)
	{
		Debug.LogWarning("Auto Use Talisman = " + value);

		if(value == true)
		{
			if(autoTalisman != true)
			{
				autoTalisman = value;
				StartCoroutine("_AutoUseTalisman");
			}
		}
		else
		{
			if(autoTalisman == true)
			{
				autoTalisman = value;
				StopCoroutine("_AutoUseTalisman");
			}
		}
	}

	/// <summary>
	/// Applies a server item count change. The inventory entry is updated, removed at 0 or created
	/// when the item was unknown. At 0, a potion bound to the item is unequipped. The inventory
	/// panel and storage are refreshed, and every quick slot holding the item is updated or
	/// cleared.
	/// </summary>
	public void SetConsumItemInfo(Receive_ItemCountChanged _changed)
	{
		// 서버에서 내려준 인벤토리 정보에 해당 아이템이 있는지 확인.
		CommonClass.ItemInfo resultItemInfo = GameItem.instance.GetInventoryItem(_changed.itemID);

        if(resultItemInfo != null)
        {
            if(_changed.itemCount == 0) 
			{
                GameItem.instance.RemoveInventoryItemData(_changed.itemID);
            }
            else 
			{
                bool _isGain = false;
                // A rising count is reported as a gain, so 3 becoming 5 passes true and 5 becoming
                // 3 passes false.
                if(resultItemInfo.item_amount < _changed.itemCount) 
				{
                    _isGain = true;
                }

                resultItemInfo.item_amount = (int)_changed.itemCount;
                // 변경된 아이템 수량 갱신.
                GameItem.instance.AddInventoryItemData(resultItemInfo, _isGain);
            }                     
        }
        else
        {
			// 아이템 타입 판별.
			ProductType _productType = GameItem.instance.GetItemType_ProductType((int)_changed.itemID);

			// 타입이 구해졌다면.
			if(_productType != ProductType.MAX)
			{
				// ProductType.MAX means the item type could not be found, and such an item is not
				// added.
				resultItemInfo = new CommonClass.ItemInfo((int)_productType, _changed.itemID, (int)_changed.itemID, (int)_changed.itemCount);

                if(resultItemInfo != null) 
				{
                    GameItem.instance.AddInventoryItemData(resultItemInfo, true);
                }
            }
        }

		// 아이템을 전부 사용한 경우 장착 상태 해제.
		if(_changed.itemCount <= 0)
		{
			// -1 means no equipped potion slot uses this item.
			int useType = NetworkData.UserInfo.instance.GetEquipPotion_UseType((int)_changed.itemID);

			if(useType != -1)
			{
				NetworkData.UserInfo.instance.UnEquipPotion((short)useType);
				if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
				{
					UI_CharManagement.instance.Complete_UnEquipPotion();
				}
			}
		}
		else
		{
			if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
			{
				UI_CharManagement.instance.invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
			}
		}

		// When the storage view is open, an event is raised so it refreshes.
		if(SupportManager.instance.IsStorage) 
		{
			EventManager.instance.CreateEventRegister<EventManager.EventParam>(25, 174, EventManager.eEventDisseminate.None);

		}

		// 퀵슬롯에 변경된 아이템 정보를 갱신해 줘야 한다.
		if(dic_quickSlotItem.ContainsValue(_changed.itemID))
		{
			// A slot that drops to 0 is cleared and its cooldown coroutine stopped: key 0 uses the
			// potion cooldown and any other key the talisman cooldown. A slot that still has items
			// only gets the new count.
			uint resetSlotNum = 0;
			foreach(var item in dic_quickSlotItem)
			{
				if(item.Value == _changed.itemID)
				{
					if(_changed.itemCount == 0)
					{
						resetSlotNum = item.Key;

						if(item.Key == 0)
						{
							StopCoroutine("_EtcActionCoolTime_Potion");
						}
						else
						{
							StopCoroutine("_EtcActionCoolTime_Tarisman");
						}

						UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)(9 + item.Key));
					}
					else
					{
						UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)(9 + item.Key), (int)_changed.itemID, (int)_changed.itemCount);
					}
				}
			}

			if(_changed.itemCount == 0)
			{
				// The dictionary entry is removed after the loop, because removing it inside the
				// foreach would invalidate the enumeration.
				dic_quickSlotItem.Remove(resetSlotNum);
			}
		}
	}

	/// <summary>
	/// An empty list means the server has no slots set, so both slots are reset through item id 0.
	/// </summary>
	public void SetQuickSlot(Receive_Hero_Quickslot_Infos _quickInfos)
	{
		// Reset
		if(_quickInfos.lst_quickInfo.Count == 0)
		{
			SetQuickSlot(new CSPACKET_QUICKSLOT_INFO(0, 0));
			SetQuickSlot(new CSPACKET_QUICKSLOT_INFO(1, 0));
			return;
		}

		for(int i = 0; i < _quickInfos.lst_quickInfo.Count; i++)
		{
			SetQuickSlot(_quickInfos.lst_quickInfo[i]);
		}
	}

	/// <summary>
	/// Applies one slot from the server. The dictionary, the button, the equipped potion state and
	/// the inventory panel are brought in line, with item id 0 meaning an empty slot. The cooldown
	/// saved for the button is the server value plus one second, stamped with Time.time.
	/// </summary>
	public void SetQuickSlot(CSPACKET_QUICKSLOT_INFO _quickInfo)
	{
		uint slotNum = _quickInfo.slotIndex;
		uint itemID = _quickInfo.itemID;

		if(!dic_quickSlotItem.ContainsKey(slotNum))
		{
			dic_quickSlotItem.Add(slotNum, itemID);
		}
		else
		{
			dic_quickSlotItem[slotNum] = itemID;
		}

		CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(itemID);
		if(consumItem_ != null)
		{
			UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)(9 + slotNum), (int)itemID, consumItem_.item_amount);
		}
		else
		{
			UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)(9 + slotNum));
		}

		if(itemID.Equals(0))
		{
			NetworkData.UserInfo.instance.UnEquipPotion((short)slotNum);
		}
		else
		{
			NetworkData.UserInfo.instance.EquipPotion((short)slotNum, (int)itemID);
		}

		if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
		{
			if(itemID.Equals(0))
			{
				UI_CharManagement.instance.Complete_UnEquipPotion();
			}
			else
			{
				UI_CharManagement.instance.Complete_EquipPotion((int)itemID);
			}
		}

		// Save Cooltime
		NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo((E_BUTTONS)(9 + slotNum), _quickInfo.coolTime + 1, Time.time);

		// This reply ends a pending use: clearing the flag lets the button and the auto loops send
		// for this slot again.
		sendQuickSlotPacket[slotNum] = false;
	}

	/// <summary>
	/// Applies a full slot list. Equipped potions are cleared first and rebuilt from the entries;
	/// the inventory panel then learns only the item id of the last entry, which is 0 when the list
	/// is empty.
	/// </summary>
	public void SetQuickSlot(Receive_QuickSlotInfo _slotInfo)
	{
		uint slotID = 0;
		uint itemID = 0;

		NetworkData.UserInfo.instance.ClearEquipPotion();

		for(int i = 0; i < _slotInfo.count; i++)
		{
			slotID = _slotInfo.slotID[i];
			itemID = _slotInfo.itemID[i];

			if(!dic_quickSlotItem.ContainsKey(slotID))
			{
				dic_quickSlotItem.Add(slotID, itemID);
			}
			else
			{
				dic_quickSlotItem[slotID] = itemID;
			}

			CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(itemID);
			if(consumItem_ != null)
			{
				UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)(9 + slotID), (int)itemID, consumItem_.item_amount);
			}
			else
			{
				UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)(9 + slotID));
			}

			if(itemID.Equals(0))
			{
				NetworkData.UserInfo.instance.UnEquipPotion((short)slotID);
			}
			else
			{
				NetworkData.UserInfo.instance.EquipPotion((short)slotID, (int)itemID);
			}
		}

		if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
		{
			if(itemID.Equals(0))
			{
				UI_CharManagement.instance.Complete_UnEquipPotion();
			}
			else
			{
				UI_CharManagement.instance.Complete_EquipPotion((int)itemID);
			}
		}
	}

	/// <summary>
	/// Returns true only for a slot that exists and holds a non-zero item id.
	/// </summary>
	public bool GetQuickSlotCheck(int _slotNum)
	{
		if(dic_quickSlotItem.ContainsKey((uint)_slotNum))
		{
			if(dic_quickSlotItem[(uint)_slotNum].Equals(0))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Moves an item into a slot at the server's request. Unlike SetQuickSlot, it leaves the
	/// pending flags and saved cooldowns alone, and it closes the item popup when the inventory is
	/// open.
	/// </summary>
	public void ChangeConsumItemSlot(Receive_QuickSlot_Change _slotChange)
	{
		if(!dic_quickSlotItem.ContainsKey((uint)_slotChange.slotID))
		{
			dic_quickSlotItem.Add((uint)_slotChange.slotID, _slotChange.itemID);
		}
		else
		{
			dic_quickSlotItem[(uint)_slotChange.slotID] = _slotChange.itemID;
		}

		int slotNum = _slotChange.slotID;
		CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(_slotChange.itemID);
		if(consumItem_ != null) 
		{
			UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)(9 + slotNum), (int)_slotChange.itemID, consumItem_.item_amount);
		}
		else 
		{
			UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)(9 + slotNum));
		}

		if(_slotChange.itemID.Equals(0))
		{
			NetworkData.UserInfo.instance.UnEquipPotion((short)slotNum);
		}
		else
		{
			NetworkData.UserInfo.instance.EquipPotion((short)slotNum, (int)_slotChange.itemID);
		}

		// 변경 되었다. UI에 적용 해야할 것이다.
		if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
		{
			if(_slotChange.itemID.Equals(0))
			{
				UI_CharManagement.instance.Complete_UnEquipPotion();
			}
			else
			{
				UI_CharManagement.instance.Complete_EquipPotion((int)_slotChange.itemID);
			}

			UI_CharManagement.instance.CloseEtcItemPopup();
		}
	}

	/// <summary>
	/// Returns -1 for an item that is not in the inventory, so callers can tell a missing item from
	/// a count of 0.
	/// </summary>
	public int GetItemCount(uint _itemID)
	{
		CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(_itemID);
		if(consumItem_ == null) return -1;
		return consumItem_.item_amount;
	}

	#region Potion & Talisman

	/// <summary>
	/// 정멘 유저가 아이템을 사용 하였으나, 서버에서 응답을 받기까지 시간이 소  되므로.
	/// 클라이언트 상에서 임시로 아이템 사용 시간만큼 유저가 아이템을 사용 하지 못 하게 막아준다.
	/// 아이템에 따라 쿨타임은 차등 부여 변경 예정.
	/// </summary>
	/// <param name="_maxCoolTime"></param>
	/// <returns></returns>
	public IEnumerator _EtcActionCoolTime(E_BUTTONS _button, float _maxCoolTime)
	{
		// Counts down from the given time by frame time and reports the remainder to the button
		// every frame. The last report is slightly below zero; for 1 second at 60 frames per
		// second the loop runs about 61 frames.
		float coolTime = _maxCoolTime;

		while(coolTime >= 0)
		{
			coolTime -= Time.deltaTime;

			UI_Buttons.instance.SetCoolTime(_button, coolTime, _maxCoolTime);
			yield return null;
		}
	}

	/// <summary>
	/// The same countdown, fixed to the first quick slot button.
	/// </summary>
	public IEnumerator _EtcActionCoolTime_Potion(float _maxCoolTime)
	{
		float coolTime = _maxCoolTime;

		while(coolTime >= 0)
		{
			coolTime -= Time.deltaTime;

			UI_Buttons.instance.SetCoolTime(E_BUTTONS.ITEM_QUICK_SLOT1, coolTime, _maxCoolTime);
			yield return null;
		}
	}

	/// <summary>
	/// The same countdown, fixed to the second quick slot button.
	/// </summary>
	public IEnumerator _EtcActionCoolTime_Tarisman(float _maxCoolTime)
	{
		float coolTime = _maxCoolTime;

		while(coolTime >= 0)
		{
			coolTime -= Time.deltaTime;

			UI_Buttons.instance.SetCoolTime(E_BUTTONS.ITEM_QUICK_SLOT2, coolTime, _maxCoolTime);
			yield return null;
		}
	}
	#endregion

	/// <summary>
	/// The same countdown for the target button; BtnEventTarget runs it for one second.
	/// </summary>
	private IEnumerator EtcActionCoolTime_TargeChange(float maxCoolTime)
	{
		float coolTime = maxCoolTime;

		while(coolTime >= 0)
		{
			coolTime -= Time.deltaTime;

			UI_Buttons.instance.SetCoolTime(E_BUTTONS.TARGET, coolTime, maxCoolTime);
			yield return null;
		}
	}


	public void SetLevel(int _level)
	{
        level = _level;
    }

	public void SetNickNameActive(bool _isActive)
	{
		nickCom.gameObject.SetActive(_isActive);
	}

	/// <summary>
	/// Returns an empty string when the title table has no row for the id, which also covers id 0.
	/// </summary>
	public string GetName_NickTitle(int _id)
	{
		TableDataBaseTitle get = TableManager.instance.tableDataBaseTitle.GetData(_id);

		if(get != null)
		{
			return CommonMethod.GetLocalText(get.name);
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Needs ui_nickName from Initialize.
	/// </summary>
	public void SetNickTitle(int _id)
	{
		UI_WorldMapNickName nickNameScript = ui_nickName.GetComponent<UI_WorldMapNickName>();
		if(nickNameScript != null)
		{
			nickNameScript.SetTitle(GetName_NickTitle(_id));
		}
	}

	/// <summary>
	/// 캐릭터 color 관리, 현재는 하나지만 하나 이상 일 수 있기에 List로 관리.
	/// </summary>
	public void SetSkinnedMeshRenderer()
	{
		// Only the first skinned renderer is tracked; its first material's _Emit colour becomes
		// both the normal colour and the starting condition colour.
		SkinnedMeshRenderer[] renderer = GetComponentsInChildren<SkinnedMeshRenderer>();
		if(renderer.Length > 0)
		{
			skinnedRender = renderer[0];
		}

		if(skinnedRender != null)
		{
			normalColor = skinnedRender.materials[0].GetColor("_Emit");
			conditionColor = normalColor;
		}
	}

	/// <summary>
	/// An empty name on either side counts as a different guild.
	/// </summary>
	public bool CheckMyGuild(string _guildName)
	{
		if(_guildName == string.Empty || guildName == string.Empty)
		{
			return false;
		}
		else if(guildName.Equals(_guildName) == false)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 패킷 체크 용도로 사용.
	/// </summary>
	/// <returns></returns>
	public bool IsIdleOrMoveState()
	{
		if(pcState.curState == E_PC_State.IDLE || pcState.curState == E_PC_State.MOVE)
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// Returns NONE before pcState exists, so it can be called before Initialize.
	/// </summary>
	public E_PC_State GetState()
	{
		if(pcState == null)
			return E_PC_State.NONE;

		return pcState.curState;
	}

	/// <summary>
	/// Detaches this player from its UI and data when it leaves view. If the local player's target
	/// marker, which UpdateTargetEffect names FX_Marker001, sits under this player, the local
	/// player's picking target is cleared so it does not follow a removed unit.
	/// </summary>
	public void Deactivate()
	{
		if(ui_nickName != null && nickCom != null)
		{
			ui_nickName.SetActive(false);
			ui_nickName = null;
			nickCom = null;
		}
		else
		{
			Debug.LogWarning("NickName Is Null");
		}

		unitData.Clear();
		buffState.AllBuffClear();

		RemoveSpeechBubble();

		if(IsLocalPlayer() == false)
		{
			Transform trans = transform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
			if(trans != null)
			{
				WorldMap_PC_Controller localCon = WorldMap_FieldManager.instance.GetLocalPlayerController();
				localCon.ClearPickingTarget();
			}
		}
	}

	public bool GetDieState()
	{
		if(pcState.curState == E_PC_State.DIE)
			return true;

		return false;
	}

	/// <summary>
	/// Brings the player back to IDLE at full HP. For the local hero the warp flag is raised first,
	/// so Update stops moving it; the dead guide path clears the flag again, while the other path
	/// leaves it set here. Remote players only get their HP bars refilled.
	/// </summary>
	public void PlayerRevival(uint _objectID, vector2 _pos)
	{
		if(isLocalPlayer == true)
		{
			SetIsWarp(true, 0);
		}

		IsDie = false;
		pcState.ChangeStateForce(E_PC_State.IDLE);
		if(animator == null)
		{
			animator = GetComponent<Animator>();
		}

		if(hashData == null)
		{
			hashData = GameObject.Find("HashData").GetComponent<PlayerHashData>();
		}

		// Restarts the idle animation from its first frame on layer 0.
		animator.Play(hashData.stateIdle, 0, 0);


		// 생존 이펙트
		FetchEffect(EffectType.PLAYER_REVIVAL, transform.position, Quaternion.identity, true);

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHA_REVIVE), 0);

		// Any target held before death is dropped.
		ClearPickingTarget();

		autoTalisman = GameOption.instance.autoTalisman;
		pcState.ResetAttack();
		// Pending quick slot uses from before death are dropped, so both buttons work again.
		sendQuickSlotPacket[0] = false;
		sendQuickSlotPacket[1] = false;

		if(isLocalPlayer == true)
		{
			// Killed Effect Close
			UI_BlackScreen.enabled = false;

			UI_WorldDie.instance.Deactivate();

			// Local revival: the black screen and death panel close, HP is refilled and the auto
			// quick slot loops start again.
			unitData.Revival_World();       // 부활---
			UI_UserInfo_mmo.instance.SetHp(unitData.maxHp, unitData.maxHp, false);
			unitData.SetHP(unitData.maxHp);

			SetAutoQuickSlot();
			// A paid revival guide takes precedence over the normal revival flag.
			if(immedetlyDeadGuide == true)
			{
				// 원 위치 부활 유도창
				ShowDeadGuid();
				SetIsWarp(false,-1);
			}
			else
			{
				// UI 활성화
				if(GlobalUtil.GetApplicationLoaded_SubSceneType() != E_FIELDSCENE_SUBTYPE.PVP)
				{
					// Outside PVP the revival flag is raised; Initialize and _Warp read it to open
					// the dead guide.
					NetworkData.UserInfo.instance.revival = true;
				}
			}
		}
		else
		{
			// Remote players just get full HP, and in dungeons their party frame is refilled too.
			if(WorldMap_FieldManager.instance != null)
			{
				if(WorldMap_FieldManager.instance.IsDungeon == true)
				{
					unitData.SetHP(unitData.maxHp);

					if(UI_Party_mmo.instance != null)
					{
						UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.maxHp, unitData.maxHp);
					}
				}
				else
				{
					unitData.SetHP(unitData.maxHp);
				}
			}
		}

		#region Nick Name Process.
		if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			nickCom.SetHP(unitData.maxHp, unitData.maxHp);
		}
		#endregion
	}

	/// <summary>
	/// Shows the cooldown only for a button index whose isCool entry is set, rounded to whole
	/// seconds.
	/// </summary>
	public void SetSkillCooltime(E_BUTTONS _btn, int _btnIndex, float _coolTime)
	{
		if(isCool[_btnIndex] == true)
		{
			UI_Buttons.instance.SetCoolTimeForce(_btn, Mathf.Round(_coolTime), true);
		}
	}

	public bool CoolTimeException(int _skillID)
	{
		return false;
	}
	/// <summary>
	/// 평타는 패킷 받았을 때 공격 타격 해야할 횟수.
	/// 스킬은 매니주얼 정보를 바탕으로 공격 타격 해야할 횟수.
	/// </summary>
	/// <returns></returns>
	public int GetRemainAttackCount()
	{
		// The remaining hit count is the sum of all sections of the current skill minus the hits
		// already dealt. For section counts 2 and 3 with one hit done it returns 4; 0 means no
		// skill is running.
		if(unitData.currentUseSkillID == 0)
		{
			return 0;
		}

		int totalHitCount = GetSkillHitCountAllSum(unitData.currentUseSkillID);
		return totalHitCount - unitData.currentHitCount;
	}

	public bool GetIsWarp()
	{
		return isWarp;
	}

	/// <summary>
	/// The default code 0 means a locally started warp, which ResetWarpFromPacketError clears on
	/// any failure; moveStop follows the flag so no moves are sent during a warp.
	/// </summary>
	public void SetIsWarp(bool _isWarp,int packetCode = 0)
	{
		isWarp = _isWarp;
		moveStop = _isWarp;
		warpPacketCode = packetCode;
	}

	/// <summary>
	/// Chooses the attack target in priority order: a living, non-allied picked target (in range,
	/// or at any range while auto hunting), then a living, non-allied scan target, then the auto
	/// hunting target, and finally the nearest unit found by GetTarget. Dead or allied picks are
	/// cleared along the way.
	/// </summary>
	public Transform GetTargetMonster()
	{
		// 유저 클릭 용 타겟 존재하는지.
		if(pickingTarget != null)
		{
			// 클릭한 유저 클릭 용 타겟이 아군도 적도 아니면.
			if(WorldMap_FieldManager.instance.TargetObjectDie(pickingTarget) == false)
			{
				// Without auto hunting, a picked target outside the detect area is not returned
				// but also not cleared, so the next call tries it again.
				if(WorldMap_FieldManager.instance.TargetObjectAlliance(pickingTarget) == false)
				{
					bool _isAuto = IsAuto();

					// 오토 사냥 상대.
					if(_isAuto == false && targetDetectArea != null && targetDetectArea.FindTarget(pickingTarget) == true)
					{
						return pickingTarget;
					}
					else if(_isAuto == true)
					{
						return pickingTarget;
					}
				}
				else
				{
					pickingTarget = null;
				}
			}
			else
			{
				pickingTarget = null;
			}
		}

		if(target != null)
		{
			// 유저 or Scan Area Targeting 중 아군이거나 Die면 Target 그냥 초기화.
			if(WorldMap_FieldManager.instance.TargetObjectDie(target) == true || WorldMap_FieldManager.instance.TargetObjectAlliance(target) == true) 
			{
				// Clearing target here skips the auto hunting lookup, so GetTarget(null) falls
				// back to the nearest unit.
				target = null;
			}
			else
			{
				// 유저 or Scan Area Targeting.
				return target;
			}
		}
		else
		{
			// Picking and ScanningArea 도 없고.
			// 외부 변수로 새로운 Target 잡아준다.
			if(hunting != null)
			{
				target = hunting.GetTarget();
			}
		}


		// target may still be null here, and GetTarget answers that with the nearest unit.
		return GetTarget(target);
	}
	/// <summary>
	/// Checks a candidate target. A null candidate, or one outside the detect area, gives the
	/// nearest unit instead. Player targets come back unchanged, and any other candidate in range
	/// is returned unless it is a dead or inactive monster, which is replaced by the nearest unit.
	/// </summary>
	public Transform GetTarget(Transform _target)
	{
		Transform t = _target;
		// User가 조작하는 Target이 존재하지 않을 경우.
		if(_target == null)
		{
			// Weapon Area를 통해 가까운 거리의 newTarget을 잡아준다.
			if(targetDetectArea)
			{
				t = targetDetectArea.GetShortDistanceTargetTransform_World(transform, WorldMap_PC_AutoHunting.AutoHuntingFindTarget.NEAR);
			}
		}
		else
		{
			// 찾는 영역에 들어온 target인지 확인.
			if(targetDetectArea.FindTarget(_target) == false)
			{
				t = null;
				// Weapon Area를 통해 오토 사냥용 (State 여부와 상관없이..)
				return targetDetectArea.GetShortDistanceTargetTransform_World(transform, WorldMap_PC_AutoHunting.AutoHuntingFindTarget.NEAR);
			}
			else
			{
				WorldMap_PC_Controller pcTarget = _target.GetComponent<WorldMap_PC_Controller>();

				if(pcTarget == null)
				{
					pcTarget = _target.GetComponentInParent<WorldMap_PC_Controller>();
				}

				if(pkMode > 0 && pcTarget != null)
				{
					if(GlobalUtil.IsSafeZone(PlayerPrefs.GetInt("RegionCode"), pcTarget.transform.position) == true)
					{
						pcTarget = null;
					}
					else
					{
						t = pcTarget.transform;
					}
				}

				if(pcTarget == null)
				{
					WorldMap_Monster_Controller monsterTarget = _target.GetComponentInParent<WorldMap_Monster_Controller>();
					if(monsterTarget == null)
					{
						monsterTarget = _target.GetComponent<WorldMap_Monster_Controller>();
					}

					if(monsterTarget != null)
					{
						// 몬스터가 죽은 상태이거나 비활성화 되어 있는 경우 target의 state를 체크 하여 newTarget을 가져온다.
						if(monsterTarget.IsDie == true || monsterTarget.gameObject.activeSelf == false)
						{
							t = targetDetectArea.GetShortDistanceTargetTransform_World(transform, WorldMap_PC_AutoHunting.AutoHuntingFindTarget.NEAR);
						}
						else
						{
							t = _target;
						}
					}
					else
					{
						t = _target;
					}
				}
			}
		}

		return t;
	}

	/// <summary>
	/// Returns the auto hunting target, or null when auto hunting is not set up.
	/// </summary>
	public Transform GetAutoTarget()
	{
		if(hunting != null)
		{
			return hunting.GetTarget();
		}

		return null;
	}

	public void AttackReset()
	{
		pcState.ResetAttack();
	}

	/// <summary>
	/// Converts a state packet into a WorldMap_PlayerState. Move start, update and end all become
	/// MOVE with the packet's x and z and the current height; using an object becomes BOX_OPEN only
	/// for a soul box gadget; a death becomes DIE at the current position; anything else becomes
	/// IDLE and is logged.
	/// </summary>
	public WorldMap_PlayerState PacketToPlayerInfo(ReceivePacket _packet)
	{
		WorldMap_PlayerState _info = new WorldMap_PlayerState();
		switch(_packet.protocol)
		{
			case WorldMap_SM_Protocol.FIELD_SM_MOVE_START:
			case WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION:
			case WorldMap_SM_Protocol.FIELD_SM_MOVE_END:
				Receive_MoveStart _moveStart = _packet as Receive_MoveStart;

				if(_moveStart != null)
				{
					_info.nextState = E_PC_State.MOVE;
					_info.objectID = _moveStart.move.objectID;
					_info.targetObject = null;
					_info.curPos = new Vector3(_moveStart.move.pos.x, transform.position.y, _moveStart.move.pos.z);
					_info.dir = new Vector2(_moveStart.move.dir.x, _moveStart.move.dir.z);
				}
				break;
			case WorldMap_SM_Protocol.FIELD_SM_USEOBJECT:
				Receive_Use_Object _package = _packet as Receive_Use_Object;

				if(_package != null)
				{
					// When no gadget is triggered for the user yet, the gadget is triggered first
					// and looked up again.
					WorldMap_Gadget _target = WorldMap_FieldManager.instance.GetTriggerOnGadget(_package.userObjectID);

					if(_target == null)
					{
						WorldMap_PC_Controller pcCon = WorldMap_FieldManager.instance.GetPlayerController(_package.userObjectID);
						WorldMap_FieldManager.instance.GadgetTriggerOn(_package.useObjectID, pcCon.objectID);
						_target = WorldMap_FieldManager.instance.GetTriggerOnGadget(_package.userObjectID);
					}

					WorldMap_Gaget_Controller _gadget = _target.GetComponent<WorldMap_Gaget_Controller>();

                    // Any other gadget leaves the state at its default values.
                    if(_gadget != null && _gadget.gimmickType == E_GimmickType.SOULBOX)
                    {
                        _info.nextState = E_PC_State.BOX_OPEN;
                        _info.objectID = _package.useObjectID;
                        _info.curPos = Vector3.zero;
                        LogMgr.LogWarning(LogEnum.Default, "Network Character Box Open");
                    }
				}
				break;
			case WorldMap_SM_Protocol.FIELD_SM_DIE:
				Receive_ObjectDie _ObjectDie = _packet as Receive_ObjectDie;

				if(_ObjectDie != null)
				{
					_info.nextState = E_PC_State.DIE;
					_info.objectID = _ObjectDie.objectID;
					_info.targetObject = null;
					_info.curPos = transform.position;
				}
				break;
			default:
				_info.nextState = E_PC_State.IDLE;
				_info.targetObject = null;
				_info.curPos = Vector3.zero;
				_info.dir = Vector2.zero;
				LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : PacketProcess] No Match Protocol_{0}", _packet.protocol.ToString());
				break;
		}

		return _info;
	}

	/// <summary>
	/// Queues the state instead of applying it, so Update can wait until the current action allows
	/// the change.
	/// </summary>
	public virtual void SetPacket(ReceivePacket _packet)
	{
		WorldMap_PlayerState _info = PacketToPlayerInfo(_packet);
		que_State.Enqueue(_info);
	}

	/// <summary>
	/// Guard and roll states take the move themselves; in any other state it is handled as counter
	/// attack movement.
	/// </summary>
	public void GuardMove(ReceivePacket _packet)
	{
		if(pcState.curState == E_PC_State.GUARD || pcState.curState == E_PC_State.ROLL)
		{
			pcState.GuardMoveUpdate(_packet);
		}
		else
		{
            pcState.allSkill.CounterAttackMoveUpdate(_packet);
		}
	}

	public virtual void MoveStart(Receive_MoveStart _move)
	{

	}

	/// <summary>
	/// Snaps x and z to the server's end position and keeps the current height.
	/// </summary>
	public virtual void SetMoveEndPacket(CSPACKET_HEROMOVE _move)
	{
		transform.position = new Vector3(_move.pos.x, transform.position.y, _move.pos.z);
	}

	#region Grab Attack

	/// <summary>
	/// Applies a grab at once instead of through the state queue. The grabbed monster is moved to
	/// the server's target position, and the packet and target are kept for the BACKHOLD state.
	/// </summary>
	public virtual void GrabAttack(Receive_GrabStruck grab)
	{
		WorldMap_PlayerState _info = new WorldMap_PlayerState();
		_info.curPos = new Vector3(grab.mainInfo.oldPos.x, transform.position.y, grab.mainInfo.oldPos.z);
		_info.nextState = E_PC_State.BACKHOLD;
		_info.skillID = grab.mainInfo.skillID;
		_info.targetObject = WorldMap_FieldManager.instance.GetMonster(grab.mainInfo.targetID);
		_info.targetObject.transform.position = new Vector3(grab.mainInfo.targetPos.x, _info.targetObject.transform.position.y, grab.mainInfo.targetPos.z);

		grabInfo = grab;
		backHoldTarget = _info.targetObject;
		pcState.ChangeState(_info);
	}
	#endregion


	/// <summary>
	/// Local player only, and skipped while moveStop is set; sends the current x and z with the
	/// input direction and restarts the move timer.
	/// </summary>
	public void SendMovePacket(WorldMap_CM_Protocol _protocol)
	{
		if(WorldMap_PacketManager.instance == null)
			return;

		if(WorldMap_FieldManager.instance.CheckLocalPlayer(objectID) == false)
			return;

		if(moveStop == true)
			return;

		Vector2 dir = GetInputDirection();
		Vector3 pos = transform.position;

		WorldMap_PacketManager.instance.SendPacket(new Request_Move(_protocol, pos.x, pos.z, dir.x, dir.y));
		sendMoveTime = 0.0f;
	}

	/// <summary>
	/// Called every frame while moving. Joystick input pauses auto hunting and stops navigation;
	/// without input, navigation movement supplies the direction and paused auto hunting resumes.
	/// Sends are throttled to one per 0.1 s in dungeons and one per 0.2 s elsewhere, and are
	/// skipped when there is no direction or the character is underground.
	/// </summary>
	public void SendContinuousMovePacket()
	{
		if(WorldMap_PacketManager.instance == null)
			return;

		if(WorldMap_FieldManager.instance.CheckLocalPlayer(objectID) == false)
			return;

		if(moveStop == true)
			return;

		Vector2 dir = GetInputDirection();

		// Manual input takes over from automation. Navigation is not stopped while _Navgation_Add
		// is still waiting, so the queued route can start.
		if(dir.magnitude != 0f)
		{
			if(navController != null)
			{
				if(IsAuto())
				{
					AutoPause();
				}

				if(!navgationAdding)
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE, true);
				}
			}
		}
		else
		{
			if(navController != null && navController.isMoving)
			{
				if(prePos != Vector3.zero)
				{
					// While navigating, the facing and the sent direction come from the
					// displacement since prePos. For a move from (0,0,0) to (0.3,0,0.4) the sent
					// direction is (0.3, 0.4), and the character turns toward it at rotationSpeed.
					Vector3 dir1 = transform.position - prePos;
					dir1.y = 0;
					if(dir1 != Vector3.zero)
					{
						Quaternion dirQ = Quaternion.LookRotation(dir1, Vector3.up);
						// dir briefly holds quaternion components and is then replaced by the
						// displacement.
						dir.x = dirQ.x;
						dir.y = dirQ.z;

						transform.rotation = Quaternion.Lerp(transform.rotation, dirQ, unitData.rotationSpeed * Time.deltaTime);

						dir.x = dir1.x;
						dir.y = dir1.z;
					}

				}
			}
			else
			{
				// With no input and no navigation, paused auto hunting resumes.
				if(!IsAuto() && IsAutoPause())
				{
					AutoRestart();
				}

				if(userInput == false)
				{
					RetureAutoPilot();
				}
			}
		}

		// 보내는 세팅
		System.TimeSpan delayTime = new System.TimeSpan(System.DateTime.Now.Ticks - tick);

		// For example, a send 0.15 s after the previous one goes through in a dungeon but waits in
		// the field. A throttled frame returns before tick changes, so the gap keeps growing until
		// a send passes.
		if(WorldMap_FieldManager.instance != null)
		{
			if(WorldMap_FieldManager.instance.IsDungeon == true)
			{
				if(delayTime.TotalSeconds <= 0.100f)
					return;
			}
			else 
			{
				if(delayTime.TotalSeconds <= 0.200f)
					return;
			}
		} else 
		{
			if(delayTime.TotalSeconds <= 0.200f)
				return;
		}

		// Idle 일 때 느리게.
		if(dir == Vector2.zero)
		{
			// With no direction there is nothing to report; the timer is reset and tick is left
			// unchanged.
			sendMoveTime = 0.0f;
			return;
		}

		{
			Vector3 pos = transform.position;

			// An underground character sends nothing, but tick is still updated below.
			if(IsUnderground() == false) 
			{
                WorldMap_PacketManager.instance.SendPacket(new Request_Move(WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, pos.x, pos.z, dir.x, dir.y));
                sendMoveTime = 0.0f;
            }
		}

		tick = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Sends the current x and z with a zero direction under the given protocol, with the same
	/// local-player, moveStop and packet manager guards as SendMovePacket.
	/// </summary>
	public void SendEndMovePacket(WorldMap_CM_Protocol _protocol, Vector3 Dir)
	{
		if(WorldMap_PacketManager.instance == null)
			return;

		if(WorldMap_FieldManager.instance.CheckLocalPlayer(objectID) == false)
			return;

		if(moveStop == true)
			return;

		WorldMap_PacketManager.instance.SendPacket(new Request_Move(_protocol, transform.position.x, transform.position.z, 0f, 0f));
		sendMoveTime = 0.0f;
	}

	/// <summary>
	/// Local player only. Stops movement hard: moveStop stays set until SetIsWarp clears it, the
	/// joystick is recentred, a move end is sent and the state returns to IDLE.
	/// </summary>
	public void SendEndMovePacket()
	{
		if(WorldMap_FieldManager.instance.CheckLocalPlayer(objectID) == false)
			return;

		moveStop = true;
		moveStick.ResetJoystickPosition();

		WorldMap_PacketManager.instance.SendPacket(new Request_Move(WorldMap_CM_Protocol.FIELD_CM_MOVE_END, transform.position.x, transform.position.z, 0f, 0f));
		pcState.ChangeState(E_PC_State.IDLE);
	}

	/// <summary>
	/// Empties the attack, skill and state queues; the archer and hit queues are left as they are.
	/// </summary>
	public void ClearPacketQueue()
	{
		if(que_normalAttack != null)
			que_normalAttack.Clear();

		if(que_skillHitMonster != null)
			que_skillHitMonster.Clear();

		if(que_State != null) 
			que_State.Clear();

	}
	#region UI Events

	/// <summary>
	/// Binds the local hero's combat buttons, replacing any earlier listeners. Unit id 10102001
	/// gets a press-and-release guard on the dodge button, and every other unit a click dodge.
	/// </summary>
	public void RegisterBtnEvent()
	{
		UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick = BtnEventAttack;
		UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onPress = BtnEventAttackPress;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onClick = BtnEventSkill1;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL2).onClick = BtnEventSkill2;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL3).onClick = BtnEventSkill3;
		UI_Buttons.GetEventListener(E_BUTTONS.AUTO).onClick = BtnEventAutoHunting;
		UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT1).onClick = BtnEventUsePotion;
		UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT2).onClick = BtnEventUseTalisman;

		if(unitData.unitId == 10102001)
		{
			UI_Buttons.GetEventListener(E_BUTTONS.DODGE).onPress = BtnEventGuard;
		}
		else
		{
			UI_Buttons.GetEventListener(E_BUTTONS.DODGE).onClick = BtnEventDodge;
		}
		UI_Buttons.GetEventListener(E_BUTTONS.VEHICLE).onClick = BtnEventVehicle;
		UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick = BtnEventCharge;
		UI_Buttons.GetEventListener(E_BUTTONS.TARGET).onClick = BtnEventTarget;

		UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onPress = BtnEventPressSkill1;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL2).onPress = BtnEventPressSkill2;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL3).onPress = BtnEventPressSkill3;
	}

	/// <summary>
	/// Runs a normal attack from the button. It returns while the object is inactive, warping,
	/// dead, charging, or waiting on a grab or charge reply. It then stops navigation, lets battle
	/// catch take the press, pauses auto hunting and shows a tip when the state cannot be
	/// cancelled. A new attack starts only when no combo is in progress.
	/// </summary>
	public override void BtnEventAttack(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(sendBackholdPacket == true || sendChargePacket == true)
		{
			return;
		}

		if(unitData.isChargeOn == true)
		{
			return;
		}

		if(sendChargePacket == true)
		{
			return;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

		// 배틀 캐치 관련.
		if(BattleCatch() == true)
		{
			// When a stunned monster in range can be grabbed, the press becomes a grab and no
			// attack is made.
			return;
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}

		if(pcState.CanCancel(E_PC_State.ATTACK) == false)
		{
			// Tip1 is shown during the three skill states, and Tip2 for any other state that
			// blocks the attack.
			if(pcState.curState == E_PC_State.SKILL_A || pcState.curState == E_PC_State.SKILL_B || pcState.curState == E_PC_State.SKILL_C)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}

			return;
		}

		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.ATTACK) == true)
		{
			if(pcState != null)
			{
				// A press during a running combo sends nothing here; unit 10103001 uses the long
				// attack and others the melee attack.
				if(pcState.nextCombo == 0)
				{
					if(unitData.unitId == 10103001)
					{
						pcState.BtnLongAttack();
					}
					else
					{
						pcState.BtnAttack();
					}

					SetBattleState();
				}
			}
		}
	}

	/// <summary>
	/// Holding the attack button repeats an auto-hunting attack every 0.2 s, until release stops
	/// the coroutine by name.
	/// </summary>
	public void BtnEventAttackPress(GameObject obj, bool _isPress)
	{
		if(_isPress)
		{
			StartCoroutine("_BtnAttackPress");
		}
		else
		{
			StopCoroutine("_BtnAttackPress");
		}
	}

	IEnumerator _BtnAttackPress()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.2f);

			if(hunting != null)
			{
				if(unitData.unitId == 10103001)
				{
					hunting.LongAttack();
				}
				else
				{
					hunting.ShortAttack();
				}
			}
		}
	}

	/// <summary>
	/// Rolls in the input direction. After the usual guards it turns the character toward the
	/// stick, stops navigation and auto hunting, starts the dodge button cooldown from the skill
	/// level table and sends the roll with the current and predicted positions.
	/// </summary>
	public override void BtnEventDodge(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(pcState.CanCancel(E_PC_State.ROLL) == false)
		{
			if(pcState.curState == E_PC_State.SKILL_A || pcState.curState == E_PC_State.SKILL_B || pcState.curState == E_PC_State.SKILL_C)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}

			return;
		}

		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.ROLL) == false)
		{
			return;
		}

        Vector2 dir = GetInputDirection();
		if(dir != Vector2.zero)
		{
			transform.rotation = LookDirection(dir);
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

        // 오토 사냥 중지.
        if (IsAuto() == true)
        {
            AutoPause();
        }

        // Level 1 data is tried first and level 0 as a fallback; without either, no cooldown is
        // shown but the roll is still sent.
        TableDataSkillLevelUp<int> skillLevelupData = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 1);
        if (skillLevelupData == null)
        {
            skillLevelupData = TableManager.instance.tableSkillLevelUp.GetData(unitData.specialActionID, 0);
            if (skillLevelupData == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("[WorldMap_PC_Controller : BtnEventDodge] Not Found Skill Data. ID {0}", unitData.specialActionID));
            }
        }

        if (skillLevelupData != null)
        {
			StartCoroutine(_EtcActionCoolTime(E_BUTTONS.DODGE, skillLevelupData.coolTime));
        }

        // 보낼 정보 생성.
        ushort skillID = (ushort)unitData.GetSpecialActionSkillID();
        vector2 curPos = new vector2(transform.position.x, transform.position.z);
        // The landing point comes from the state component's skill movement data for section 0.
        vector2 newPos = pcState.GetSkillNextPosition(unitData.specialActionID, 0);
        vector2 forward = new vector2(transform.forward.x, transform.forward.z);

        Request_ActionRoll pkRoll = new Request_ActionRoll(
               WorldMap_CM_Protocol.FIELD_CM_SKILL_ROLLING,
               skillID,
               curPos,
               newPos,
               forward
            );

        WorldMap_PacketManager.instance.SendPacket(pkRoll);
		SetBattleState();
	}

	/// <summary>
	/// Guard. Press enters the guard, which this unit holds in the ROLL state's slot (ActiveGuard);
	/// release goes back to IDLE. Nothing is sent when the local state change is refused.
	/// </summary>
	public override void BtnEventGuard(GameObject obj, bool press)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		// Unlike dodge, the packet state check runs before the cancel check here, so a refused
		// send gives no tip.
		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.ROLL) == false)
		{
			return;
		}

		if(pcState.CanCancel(E_PC_State.ROLL) == false)
		{
			if(pcState.curState == E_PC_State.SKILL_A || pcState.curState == E_PC_State.SKILL_B || pcState.curState == E_PC_State.SKILL_C)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}

			return;
		}

		// A press enters ROLL and a release returns to IDLE; if the state machine refuses, nothing
		// is sent, so client and server stay in step.
		if(pcState.ChangeState(press == true ? E_PC_State.ROLL : E_PC_State.IDLE) == false)
		{
			return;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}

		// 보낼 정보 생성.
		ushort skillID = (ushort)unitData.specialActionID;
		vector2 curPos = new vector2(transform.position.x, transform.position.z);
		vector2 forward = new vector2(transform.forward.x, transform.forward.z);
		// 1 for a press, 0 for a release.
		byte pressType = (byte)(press == true ? 1 : 0);

		Request_Defence pkGuard = new Request_Defence(
			WorldMap_CM_Protocol.FIELD_CM_SKILL_DEFENCE,
			skillID,
			curPos,
			forward,
			pressType
		);

		WorldMap_PacketManager.instance.SendPacket(pkGuard);
		SetBattleState();
	}

	/// <summary>
	/// Only runs the activity and warp checks; no swap happens here.
	/// </summary>
	public override void BtnEventSwap(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}
	}

	/// <summary>
	/// Casts the first equipped skill. When the state cannot be cancelled, Tip2 shows while
	/// guarding or rolling and Tip1 otherwise. An empty slot opens skill management outside
	/// dungeons, and a pending skill request blocks a second one.
	/// </summary>
	public override void BtnEventSkill1(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(pcState.CanCancel(E_PC_State.SKILL_A) == false)
		{
			if(pcState.curState == E_PC_State.GUARD || pcState.curState == E_PC_State.ROLL)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}

			return;
		}

		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.SKILL_A) == true)
		{
			if(sendSkillPacket == false)
			{
				int skillID_1 = unitData.GetUserSkillID(0); 

				if(skillID_1 == 0)
				{
					if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == false)
					{
						UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
					}

					return;
				}

				// 네비게이션 종료.
				if(IsNavigation() == true)
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
				}

				// 오토 사냥 중지.
				if(IsAuto() == true)
				{
					AutoPause();
				}

				pcState.allSkill.SendSkillPacket(unitData.GetUserSkillID(0));
				SetBattleState();
			}
		}
	}

	/// <summary>
	/// Same flow as BtnEventSkill1, for the second equipped skill.
	/// </summary>
	public override void BtnEventSkill2(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(pcState.CanCancel(E_PC_State.SKILL_B) == false)
		{
			if(pcState.curState == E_PC_State.GUARD || pcState.curState == E_PC_State.ROLL)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}

			return;
		}

		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.SKILL_B) == true)
		{
			if(sendSkillPacket == false)
			{
				int skillID_1 = unitData.GetUserSkillID(1);

				if(skillID_1 == 0)
				{
					if(WorldMap_FieldManager.instance.IsDungeon == false)
					{
						UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
					}

					return;
				}

				// 네비게이션 종료.
				if(IsNavigation() == true)
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
				}

				// 오토 사냥 중지.
				if(IsAuto() == true)
				{
					AutoPause();
				}

				pcState.allSkill.SendSkillPacket(unitData.GetUserSkillID(1));
				SetBattleState();
			}
		}
	}

	/// <summary>
	/// Same flow as BtnEventSkill1, for the third equipped skill.
	/// </summary>
	public override void BtnEventSkill3(GameObject obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(pcState.CanCancel(E_PC_State.SKILL_C) == false)
		{
			if(pcState.curState == E_PC_State.GUARD || pcState.curState == E_PC_State.ROLL)
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
			}
			else
			{
				UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			}

			return;
		}

		if(WorldMap_PacketManager.instance.CheckSendPacketState(pcState.curState, E_PC_State.SKILL_C) == true)
		{
			if(sendSkillPacket == false)
			{
				int skillID_1 = unitData.GetUserSkillID(2);

				if(skillID_1 == 0)
				{
					if(WorldMap_FieldManager.instance.IsDungeon == false)
					{
						UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
					}

					return;
				}

				// 네비게이션 종료.
				if(IsNavigation() == true)
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
				}

				// 오토 사냥 중지.
				if(IsAuto() == true)
				{
					AutoPause();
				}

				pcState.allSkill.SendSkillPacket(unitData.GetUserSkillID(2));
				SetBattleState();
			}
		}
	}

	/// <summary>
	/// Press handlers for the skill buttons pass the index 0, 1 or 2 to PressSkills.
	/// </summary>
	public override void BtnEventPressSkill1(GameObject btn, bool isPress) { PressSkills(isPress, 0); }
	public override void BtnEventPressSkill2(GameObject btn, bool isPress) { PressSkills(isPress, 1); }
	public override void BtnEventPressSkill3(GameObject btn, bool isPress) { PressSkills(isPress, 2); }

	/// <summary>
	/// A press stores and starts a new tooltip coroutine for the button; a release stops the stored
	/// one.
	/// </summary>
	void PressSkills(bool isStart, int skillIdx)
	{
		if(isStart == true)
		{
			IEnumerator iter = PressSkill(Time.realtimeSinceStartup, skillIdx);

			if(listPressSkillCoroutine.ContainsKey(skillIdx) == false) listPressSkillCoroutine.Add(skillIdx, iter);
			else listPressSkillCoroutine[skillIdx] = iter;

			StartCoroutine(listPressSkillCoroutine[skillIdx]);
		}
		else
		{
			StopCoroutine(listPressSkillCoroutine[skillIdx]);
		}
	}

	/// <summary>
	/// Waits until the button has been held for pressSkillBtnDuration in real time, then shows the
	/// skill's description balloon. A release after 0.4 s stops it before anything shows; if the
	/// button is held for 1.2 s, the tooltip appears. Nothing shows for an empty skill slot or
	/// while input is locked.
	/// </summary>
	IEnumerator PressSkill(float firstPressTime, int skillIdx)
	{
		yield return new WaitUntil(() =>
		{
			return Time.realtimeSinceStartup - firstPressTime > pressSkillBtnDuration;
		});

		if(gameObject.activeSelf == false || unitData.skill_ID[skillIdx] == 0)
		{
			yield break;
		}
		if(IsLockInput) 
		{
			yield break;
		}

		UI_Buttons.instance.SetTooltipBalloon(E_BUTTONS.SKILL1 + skillIdx, FindSkillDesc(unitData.skill_ID[skillIdx]));
	}

	/// <summary>
	/// Starts a charge attack or its follow-up. Pending grab or skill requests show a tip and
	/// return, and navigation and auto hunting stop. A possible B-type follow-up is used first;
	/// otherwise a fresh charge is sent, unless the player is already charging, the state cannot be
	/// cancelled, or a normal attack animation is less than half played.
	/// </summary>
	public override void BtnEventCharge(GameObject _obj)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(sendBackholdPacket == true || sendSkillPacket == true)
		{
			// 아직 다른 패킷을 보낸 상태입니다.
			if(null != UI_Buttons.instance)
			{
				if(pcState.curState == E_PC_State.SKILL_A || pcState.curState == E_PC_State.SKILL_B || pcState.curState == E_PC_State.SKILL_C)
				{
					UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
				}
				else
				{
					UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip2"));
				}

			}
			return;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}

		// A pending charge request blocks a new one; this check runs after automation has already
		// been stopped.
		if(sendChargePacket == true)
		{
			// 아직 다른 패킷을 보낸 상태입니다.
			return;
		}

		// 차지 공격시.
		if(pcState.PossibleBTypeAttack() == true)
		{
			pcState.BtnBTypeAttack();
		}
		else
		{
			if(pcState.curState == E_PC_State.CHARGE_ATTACK)
			{
				return;
			}

			if(pcState.CanCancel(E_PC_State.CHARGE_ATTACK) == false)
			{
				return;
			}

			var state = animator.GetCurrentAnimatorStateInfo(0);

			// For example, at normalizedTime 0.4 of an ATTACK the press is logged and ignored; at
			// 0.6 the charge is sent.
			if(state.normalizedTime <= 0.5f && pcState.curState == E_PC_State.ATTACK)
			{
				Debug.LogWarning(string.Format("Normalize Time = {0}, Current State = {1}", state.normalizedTime, pcState.curState));
				return;
			}

			pcState.SendAttackPacket(unitData.chargetAttackID);
			// Stays set until ResetCharge or ResetPackets clears it, and blocks further attacks
			// and charges until then.
			sendChargePacket = true;

			// 화현석 소모형은 패킷 대기중에 재사용 방지. 
			if(unitData.GetBTypeComboMaxCount() == 1)
			{
				// When the follow-up combo has only one step, the button cooldown is saved at
				// once, so the button cannot be reused while the reply is pending.
				NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), unitData.GetChargeCoolTime());
			}
		}

		SetBattleState();
		// Hides the quest guide hint tied to the charge button.
		QuestGuideManager.instance.Exception_ShowGuideUI(false, 30507);
	}

	/// <summary>
	/// Only records the press and release times; the guards still stop navigation and auto hunting
	/// first.
	/// </summary>
	public override void BtnEventDash(GameObject obj, bool press)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}

		//Dash btn 
		if(press == true)
		{
			btnPressStartTime = Time.time;
		}
		else
		{
			btnPressEndTime = Time.time;
		}
	}

	/// <summary>
	/// Stops navigation with status NONE and without the keep-auto flag, which also stops auto
	/// hunting inside Navigation_Stop.
	/// </summary>
	public override void BtnEventDodgeForMacho(GameObject obj, bool press)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.NONE, false);
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}
	}

	/// <summary>
	/// Returns true when the nearest gadget was triggered and is an inactive guardian object; only
	/// then are navigation and auto hunting stopped.
	/// </summary>
	public bool BtnEventGadget()
	{
		if(pcState.curState == E_PC_State.DIE)
		{
			return false;
		}

		if(WorldMap_FieldManager.instance == null && WorldMap_FieldManager.instance.IsDungeon == false)
		{
			return false;
		}

		WorldMap_Gaget_Controller _targetObj = WorldMap_FieldManager.instance.ActivateGadgetAdnTriggerOn(true);
		if(_targetObj == null)
		{
			return false;
		}

		WorldMap_ActivateGuardianObject _targetGadget = _targetObj.gameObject.GetComponent<WorldMap_ActivateGuardianObject>();

		if(_targetGadget == null)
		{
			return false;
		}

		if(_targetGadget.IsActive == true)
		{
			return false;
		}

		// 네비게이션 종료.
		if(IsNavigation() == true)
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK, true);
		}

		// 오토 사냥 중지.
		if(IsAuto() == true)
		{
			AutoPause();
		}

		return true;
	}

	/// <summary>
	/// Switches to another target. The current auto target is excluded, a new search runs with the
	/// target mode from the options, then the mode returns to NEAR and the exclusion is lifted. The
	/// button shows a one-second cooldown.
	/// </summary>
	public void BtnEventTarget(GameObject go)
	{
		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(IsDie == true)
		{
			return;
		}


        if (hunting != null)
		{
			hunting.SetExcludedTarget(hunting.GetTarget());
			hunting.ChangeTarget(null);
			hunting.SetFindTargetMode((WorldMap_PC_AutoHunting.AutoHuntingFindTarget)GameOption.instance.findTargetType);
			hunting.HuntingStart();
			hunting.SetFindTargetMode(WorldMap_PC_AutoHunting.AutoHuntingFindTarget.NEAR);
			hunting.SetExcludedTarget(null);

			StartCoroutine(EtcActionCoolTime_TargeChange(1f));
		}
	}

	/// <summary>
	/// Toggles the mount by request. Without a vehicle it shows a notice and opens the vehicle UI;
	/// otherwise it sends get-on or get-off depending on the current ride state and stops auto
	/// hunting.
	/// </summary>
	public void BtnEventVehicle(GameObject _obj)
	{
		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(IsDie == true)
		{
			return;
		}

		if(vehicleID == 0) 
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Vehicle_Notic_01"));
			SupportManager.instance.OpenVehicle();
			return;
		}

		RequestPacket packet = null;
		if(pcState.IsRide == false)
		{
			packet = new Request_Vehicle_GetOn(WorldMap_CM_Protocol.CM_VEHICLE_GETON);
		}
		else
		{
			packet = new Request_Vehicle_GetOff(WorldMap_CM_Protocol.CM_VEHICLE_GETOFF);
		}

		WorldMap_PacketManager.instance.SendPacket(packet);

		if(IsAuto() == true)
		{
			AutoStop();
		}
	}

	/// <summary>
	/// Uses the potion slot. It refuses while dead, warping, in cooldown, under buff 106 or with a
	/// use still pending. Outside dungeons, an empty slot opens the shop when no potions are owned
	/// and the inventory otherwise. A missing or used-up item opens the inventory, and full HP
	/// gives a notice instead of a request.
	/// </summary>
	public void BtnEventUsePotion(GameObject _obj)
	{
		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(IsDie == true)
		{
			return;
		}

		// 연속적으로 소모품 패킷을 보낼 수 없다.
		if(UI_Buttons.instance.CheckCoolTime(E_BUTTONS.ITEM_QUICK_SLOT1) == true)
		{
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Item_CoolTime"));
			return;
		}

		if(buffState != null)
		{
			// A positive remaining time of buff 106 blocks the potion and also clears the pending
			// flag.
			float bleedingTime = buffState.GetBuffTime(106);

			if(bleedingTime > 0f)
			{
				CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Condition_HealErr"));

				sendQuickSlotPacket[0] = false;
				return;
			}
		}

		// 패킷을 보낸 수량이 있다. 패킷 결과가 도착 해야 만 보낼 수 있다.
		if(sendQuickSlotPacket[0] == true)
		{
			return;
		}

		// 아이템 ID.
		int itemID = 0;

		if(WorldMap_FieldManager.instance.IsDungeon == false)
		{
			// 슬롯에 아이템이 설정 되어 있는지 여부 확인.
			bool _isSlotItemCheck = true;

			// 아이템이 설정 되지 않았다.
			if(dic_quickSlotItem.ContainsKey(0) == true)
			{
				if(dic_quickSlotItem[0] == 0)
				{
					_isSlotItemCheck = false;
				}
			}
			// 설정된 정보가 아예 없음.
			else
			{
				_isSlotItemCheck = false;
			}

			if(_isSlotItemCheck == false)
			{
				List<CommonClass.ItemInfo> _itemList_Dot = GameItem.instance.GetFindItems_Kind(6, ItemKind.POTION_DOT);
				List<CommonClass.ItemInfo> _itemList_Instant = GameItem.instance.GetFindItems_Kind(6, ItemKind.POTION_INSTANT);

				// Both potion kinds are checked, and the shop opens on its potion category only
				// when neither list has any.
				if((_itemList_Dot == null && _itemList_Instant == null) || (_itemList_Dot.Count == 0 && _itemList_Instant.Count == 0))
				{
                    // 포션이 하나도 없을 경우 상점으로.
                    CommonMethod.showshopcategory = 4;
                    SupportManager.instance.OpenShop();
                }
                else
                {
					// 설정되지 않았다면 인벤토리를 연다.
					SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
				}

				return;
			}
		}
		// 아이템 ID 구하기.
		if(dic_quickSlotItem.ContainsKey(0) == false) return;
		// In dungeons the empty-slot checks above are skipped, so an unset slot just returns here.
		itemID = (int)dic_quickSlotItem[0];

		// 보유중인 아이템의 정보가 없다면.
		CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(itemID);
		if(consumItem_ == null) 
		{
			// 인벤토리 정보도 없다면 소모품 인벤토리를 열어준다.
			if(WorldMap_FieldManager.instance.IsDungeon == false)
			{
				SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
			}
			return;
		}

		int itemCount = consumItem_.item_amount;
		// 아이템 정보가 보유중이나, 수량 확인.
		if(itemCount <= 0)
		{
			// 수량은 0개 이하 포션이 하나도 없음.
			if(WorldMap_FieldManager.instance.IsDungeon == false)
			{
				SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
			}

			return;
		}

		// 몬스터 도감 데이터 정보가 없으면 불가.
		TableDataMaterialItem itemMonBookData = TableManager.instance.tableMaterialItem.GetData(itemID);
		if(itemMonBookData == null)
		{
			// 그런 아이템이 없음.
			return;
		}

		// 체력이 모두 채워져 있는지 체크.
		if(unitData.hp >= unitData.maxHp)
		{
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Notice2_HPFull"));
		}
		else
		{
			// The server reply in SetQuickSlot, revival or the reset helpers clear the pending
			// flag again.
			WorldMap_PacketManager.instance.SendPacket(new Request_Use_QuickSlot(WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT, 0));
			sendQuickSlotPacket[0] = true;
		}
	}

	/// <summary>
	/// Uses the talisman slot. It first advances a running tutorial step, then applies the same
	/// cooldown, pending and empty-slot rules as the potion button. An empty count shows a notice,
	/// a BLEEDING buff shows an empty notice, and a sent request marks slot 1 as pending.
	/// </summary>
	public void BtnEventUseTalisman(GameObject _obj)
	{
		if(pcState.curState == E_PC_State.DIE)
		{
			return;
		}

		if(isWarp == true)
		{
			return;
		}

		if(IsDie == true)
		{
			return;
		}

		if(TutorialManager.instance != null)
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}

		// 연속적으로 소모품 패킷을 보낼 수 없다.
		if(UI_Buttons.instance.CheckCoolTime(E_BUTTONS.ITEM_QUICK_SLOT2) == true)
		{
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Item_CoolTime"));
			return;
		}

		// 패킷을 보낸 수량이 있다. 패킷 결과가 도착 해야 만 보낼 수 있다.
		if(sendQuickSlotPacket[1] == true)
		{
			return;
		}

		if(WorldMap_FieldManager.instance.IsDungeon == false)
		{
			// 슬롯에 아이템이 설정 되어 있는지 여부 확인.
			bool _isSlotItemCheck = true;

			// 아이템이 설정 되지 않았다.
			if(dic_quickSlotItem.ContainsKey(1) == true)
			{
				if(dic_quickSlotItem[1] == 0)
				{
					_isSlotItemCheck = false;
				}
			}
			// 설정된 정보가 아예 없음.
			else
			{
				_isSlotItemCheck = false;
			}

			if(_isSlotItemCheck == false)
			{
				List<CommonClass.ItemInfo> _itemList = GameItem.instance.GetFindItems_Kind(6, ItemKind.TALISMAN);

				if(_itemList == null || _itemList.Count == 0)
				{
                    // 부적이 하나도 없을 경우 상점으로.
                    CommonMethod.showshopcategory = 6;
                    SupportManager.instance.OpenShop();
                }
                else
                {
					// 설정되지 않았다면 인벤토리를 연다.
					SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
				}

				return;
			}
		}
		// 보유중인 아이템의 정보가 없다면.
		if(dic_quickSlotItem.ContainsKey(1) == false) return;
		CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(dic_quickSlotItem[1]);
		if(consumItem_ == null) 
		{
			// 인벤토리 정보도 없다면 소모품 인벤토리를 열어준다.
			if(WorldMap_FieldManager.instance.IsDungeon == false)
			{
				SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
			}
			return;
		}

		if(dic_quickSlotItem.ContainsKey(1) == false) return;
		int itemID = (int)dic_quickSlotItem[1];

		if(consumItem_ == null)
		{
			// 보유중인 소모품이 하나도 없다.
			return;
		}

		int itemCount = consumItem_.item_amount;

		// 아이템 정보가 보유중이나, 수량 확인.
		if(itemCount <= 0)
		{
			// 수량은 0개 이하 부활 부적이 하나도 없음.
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Notice2_TalismanEmpty"));
			return;
		}

		if(buffState != null && buffState.CheckBuff(StateAttribute.BLEEDING) == true)
		{
			CommonMethod.CreateEventOpenSystemNotice(string.Empty);
			return;
		}

		// 몬스터 도감 데이터 정보가 없으면 불가.
		TableDataMaterialItem itemMonBookData = TableManager.instance.tableMaterialItem.GetData(itemID);
		if(itemMonBookData == null)
		{
			// 그런 아이템이 없음.
			return;
		}

		WorldMap_PacketManager.instance.SendPacket(new Request_Use_QuickSlot(WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT, 1));
		sendQuickSlotPacket[1] = true;
	}
	#endregion UI Btn Events
	/// <summary>
	/// Auto talisman loop. Each pass sends a use request when the talisman button is out of
	/// cooldown, no request is pending, the slot holds an owned item with table data, no talisman
	/// buff is active and no tutorial runs. A failed check retries on the next frame; otherwise the
	/// loop waits one second. It ends when autoTalisman turns false or the player dies.
	/// </summary>
	IEnumerator _AutoUseTalisman()
	{
		while(autoTalisman == true && IsDie == false)
		{
			if(UI_Buttons.instance.CheckCoolTime(E_BUTTONS.ITEM_QUICK_SLOT2) == false)
			{
				// Packet 작업 중이라면 진행 불가.
				if(sendQuickSlotPacket[1] == true)
				{
					yield return null;
					continue;
				}

				// 슬롯에 아이템 미설정시 설정수행 불가.
				int itemID = 0;
				if(dic_quickSlotItem.ContainsKey(1) == false)
				{
					yield return null;
					continue;
				}

				itemID = (int)dic_quickSlotItem[1];
				// 소모품 아이템 보유 상태 체크
				CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(itemID);
				if(consumItem_ == null)
				{
					yield return null;
					continue;
				}

				int itemCount = consumItem_.item_amount;
				if(itemCount <= 0)
				{
					CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Notice2_TalismanEmpty"));
					yield return null;
					continue;
				}

				// 몬스터 도감 데이터 정보가 없으면 불가.
				TableDataMaterialItem itemMonBookData = TableManager.instance.tableMaterialItem.GetData(itemID);
				if(itemMonBookData == null)
				{
					yield return null;
					continue;
				}

				if(buffState.CheckTarlismanBuff())
				{
					yield return null;
					continue;
				}

				//튜토리얼이라면 check 없이
				if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
				{
					yield return null;
					continue;
				}
				
				
				WorldMap_PacketManager.instance.SendPacket(new Request_Use_QuickSlot(WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT, 1));
				sendQuickSlotPacket[1] = true;
			}

			// 패킷의 절대 보장없음. 1초 텀이라도 준다.
			yield return new WaitForSeconds(1);
		}
		yield return null;
	}

	/// <summary>
	/// Auto potion loop. When the potion button is out of cooldown and HP percent is at or below
	/// the option threshold (50 without options), it sends a use request if nothing is pending and
	/// the slot holds an owned potion with table data. It waits one second between passes and ends
	/// when the player dies.
	/// </summary>
	IEnumerator _AutoUsePotion()
	{
		float usePoint = 100;
		float percent = 100;
		while(IsDie == false)
		{
			if(UI_Buttons.instance.CheckCoolTime(E_BUTTONS.ITEM_QUICK_SLOT1) == false)
			{
				if(GameOption.instance != null)
				{
					usePoint = GameOption.instance.autoPotionUse;
				}
				else
				{
					usePoint = 50;
				}

				// For 300 of 1000 HP the percent is 30, so with the option at 50 a potion is used;
				// at 600 HP (60 percent) it is not.
				percent = ((float)unitData.hp) / ((float)unitData.maxHp) * 100f;

				if(usePoint >= percent)
				{
					if(buffState != null)
					{
						float bleedingTime = buffState.GetBuffTime(106);

						if(bleedingTime > 0f)
						{
							CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Condition_HealErr"));

							sendQuickSlotPacket[0] = false;
							// Under buff 106 the loop sleeps for the buff's remaining time plus
							// one second before checking again.
							yield return new WaitForSeconds(bleedingTime + 1f);
							continue;
						}
					}

					// Packet 작업 중이라면 진행 불가.
					if(sendQuickSlotPacket[0] == true)
					{
						yield return null;
						continue;
					}

					// 슬롯에 아이템 미설정시 설정수행 불가.
					int itemID = 0;
					if(dic_quickSlotItem.ContainsKey(0) == false)
					{
						yield return null;
						continue;
					}

					itemID = (int)dic_quickSlotItem[0];
					// 소모품 아이템 보유 상태 체크
					CommonClass.ItemInfo consumItem_ = GameItem.instance.GetInventoryItem(itemID);
					if(consumItem_ == null)
					{
						yield return null;
						continue;
					}

					int itemCount = consumItem_.item_amount;
					if(itemCount <= 0)
					{
						yield return null;
						continue;
					}

					// 몬스터 도감 데이터 정보가 없으면 불가.
					TableDataMaterialItem itemMonBookData = TableManager.instance.tableMaterialItem.GetData(itemID);
					if(itemMonBookData == null)
					{
						yield return null;
						continue;
					}

					WorldMap_PacketManager.instance.SendPacket(new Request_Use_QuickSlot(WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT, 0));
					sendQuickSlotPacket[0] = true;
				}
			}

			//패킷의 절대 보장이 되지 않는다.
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Stops both loops by name without touching autoTalisman, so AutoUseTalismanSetting(true) will
	/// not restart a loop while the flag is still true.
	/// </summary>
	public void StopQuickSlotAuto() 
	{
		StopCoroutine("_AutoUsePotion");
		StopCoroutine("_AutoUseTalisman");
	}

	/// <summary>
	/// Ends a pending potion use only.
	/// </summary>
	public void ResetPotionQuickSlotPacket()
	{
		sendQuickSlotPacket[0] = false;
	}

	/// <summary>
	/// Ends pending uses on both slots.
	/// </summary>
	public void ResetQuickSlotPacket()
	{
		sendQuickSlotPacket[0] = false;
		sendQuickSlotPacket[1] = false;
	}
	#region Speed, Def, Attack
	/// <summary>
	/// Applies new stats and passes the new move speed to navigation when it is moving or the
	/// player is riding.
	/// </summary>
	public void ChangeAbility(CSPACKET_OBJ_ABILITY _ability)
	{
		WorldMap_UnitData _unitData = unitData as WorldMap_UnitData;
		if(_unitData != null) 
		{
			_unitData.SetAbility(_ability);
		}

		// Update Nav Speed
		if(navController.isMoving == true)
		{
			navController.ChangeMoveSpeed(_ability.moveSpeed);
		}

		if(NetworkData.UserInfo.instance.isRide == true)
		{
			navController.ChangeMoveSpeed(_ability.moveSpeed);
		}
	}
	#endregion

	/// <summary>
	/// Tries to turn an attack press into a grab. It needs the option on, no grab, charge or grab
	/// request in flight, an IDLE or MOVE state, and a nearby stunned monster that can be held. On
	/// success it sends the grab request, sets sendBackholdPacket and returns true.
	/// </summary>
	public bool BattleCatch()
	{
		if(GameOption.instance.isBattleCatch == false)
		{
			return false;
		}

		// 그랩 커맨드 수행 중.
		if(backHoldTarget != null)
		{
			return false;
		}

		// 차지 공격 중.
		if(sendChargePacket == true)
		{
			return false;
		}

		// 배틀 캐치 공격 중.
		if(sendBackholdPacket == true)
		{
			return false;
		}

		// 스킬 공격 중.
		if(pcState.curState != E_PC_State.IDLE && pcState.curState != E_PC_State.MOVE)
		{
			return false;
		}

		// 배틀 캐치 대상 가져오기.
		backHoldTarget = GetBackHoldTarget();
		// backHoldTarget keeps the candidate even when a later check fails.
		if(backHoldTarget == null)
		{
			return false;
		}

		// 속박 시킬 몬스터를 찾는다.
		WorldMap_Monster_Controller backHoldMonster = backHoldTarget.GetComponentInParent<WorldMap_Monster_Controller>();
		if(backHoldMonster == null)
		{
			// 속박 몬스터를 찾지 못했다.
			return false;
		}

		// 스턴 상태가 아니다.
		if(backHoldMonster.buffState.CheckBuff(StateAttribute.STUN) == false)
		{
			return false;
		}

		// 배틀 캐치가 가능한 몬스터가 아니다.
		if(backHoldMonster.battleAttribute.canBackHold == false)
		{
			return false;
		}

		// 배틀 캐치 가능.
		pcState.SendGrabAttackPacket(backHoldMonster.objectID);
		sendBackholdPacket = true;

		return true;
	}

	/// <summary>
	/// Clears every pending request flag and the grab target, then resets the attack state, so
	/// attacks and movement are allowed again.
	/// </summary>
	public void ResetPackets()
	{
		sendBackholdPacket = false;
		backHoldTarget = null;
		sendSkillPacket = false;
		sendNormalAttackPacket = false;
		sendChargePacket = false;

		pcState.ResetAttack();
	}

	/// <summary>
	/// Ends charging locally and sets both press times to now, so the next press duration starts
	/// from zero.
	/// </summary>
	public void ResetCharge()
	{
		isCharge = false;
		IsBTypeAttack = false;
		sendChargePacket = false;
		btnPressStartTime = Time.time;
		btnPressEndTime = Time.time;
	}

	#region Normal Attack

	/// <summary>
	/// 궁수만 사용하는 특수한 공격모션.
	/// </summary>
	/// <returns></returns>
	public void ArcherNormalAttack()
	{
		// Looks up the arrow origin again if Awake did not find it.
		if(arrowStartPos == null)
		{
			arrowStartPos = transform.Find("EffectPos/AttackArrow");
		}

		GameObject o = FetchEffectOptionIgnore(EffectType.ARCHER_NORMAL_ARROW_LAUNCHER, arrowStartPos.position, transform.rotation, true);

		if(o != null)
		{
			ArrowLauncher launcher = o.GetComponent<ArrowLauncher>();

			if(launcher != null)
			{
				// Parameters
				int num = 0;
				int attacktype = 0;
				int missiletype = 0;

				uint targetID = 0;
				int endEffectType = 0;

				List<int> elementDamage = new List<int>();
				Vector3 startPos = Vector3.zero;

				// set parameter
				if(que_longAttackNormal.Count > 0)
				{
					// Turns the next archer packet into queued hits on its target and removes it;
					// with an empty queue the arrow flies with target id 0.
					Receive_Archer_NormalAttack archer = que_longAttackNormal.Dequeue();

					targetID = archer.info.targetID;

					WorldMap_MonsterManager.WorldMap_HitInfo _info = new WorldMap_MonsterManager.WorldMap_HitInfo(archer, 1, WorldMap_FieldManager.instance.GetTargetObjectID(GetTargetMonster()));
					TargetStrike(_info);
				}

				// Only the target id comes from the packet; the other launcher parameters stay at
				// zero or empty.
				launcher.SetTargetInfo(targetID, num, missiletype, attacktype, endEffectType, startPos, elementDamage);
				launcher.SetPower(unitData);
				launcher.Fire();
			}
		}
	}
	#endregion

	#region portal ======================================================

	/// <summary>
	/// Warps to a position in a region: all field areas are activated, auto hunting stops, and
	/// _Warp does the rest.
	/// </summary>
	public void InPortal(int _regionCode, vector2 _pos)
	{
		WorldMap_FieldManager.instance.ActiveAllField();

		Vector3 appeerPos = GlobalUtil.GetWorldPosition(_pos);

		AutoStop();
		StartCoroutine(_Warp(_regionCode, appeerPos));
	}

	/// <summary>
	/// Moves the player through a warp. The warp flag blocks input, and both the current and the
	/// target field area must resolve or the warp is cancelled. A different scene number loads the
	/// new scene with packet processing locked; within the same scene, zone monsters and gimmicks
	/// are reset, and the player and camera move after 1.5 seconds.
	/// </summary>
	private IEnumerator _Warp(int _regionCode, Vector3 _pos)
	{
		SetIsWarp(true,0);

		if(NetworkData.UserInfo.instance.IsAutoPilot())
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP,false);
		}

		// 현재 어느 Area에 있는지 알려준다.
		TableDataFieldArea curArea = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), transform.position);
		if(curArea == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PC_Controller : InPortal] Not Found Current Area Data Info");
		}

		// 이동 될 위치를 알려 줘야 한다.
		TableDataFieldArea targetArea = WorldMap_Area.GetFieldAreaInfo(_regionCode, _pos);
		if(targetArea == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PC_Controller : InPortal] Not Found Target Area Data Info");
		}

		// Missing area data on either side ends the warp at once and clears the flag with code -1.
		if(curArea == null || targetArea == null)
		{
			SetIsWarp(false, -1);
			yield break;
		}

		// Hides the character, name, wing and mount while the warp runs.
		SetWarpEffectState(true);

		ResetCharge();
		SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);

		// 이동될 Field가 다른 Scene인지 파악한다.
		TableDataSceneInfo sceneInfo = TableManager.instance.tableDataSceneInfo.GetData(targetArea.sceneNumber);
		// The destination is saved before leaving, so the next scene can place the player.
		if(sceneInfo != null)
		{
			WorldMap_Area.SaveWorldMapAreaIndex(sceneInfo.regionCode, _pos);
			WorldMap_Area.SaveWorldMapSceneNumber(sceneInfo.reference_id);
		}

		// curArea and targetArea are checked above, so both resolve here.
		if(curArea.sceneNumber != targetArea.sceneNumber)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Scene_Move"));
		}
		else
		{
			//몬스터 리셋 패킷 보내기.
			WorldMap_FieldManager.instance.monsterMgr.ResetZoneMonsters(targetArea.areaNumber);
			//가디언, 케릭터 감지 리셋
			WorldMap_FieldManager.instance.AllClearGimmick();
		}

		// The delay lets the warp effect play before the move.
		yield return new WaitForSeconds(1.5f);

		bool changeScene = curArea.sceneNumber != targetArea.sceneNumber;

		if(changeScene == true)
		{
			AutoInit();

			// 잠시 patchProcess을 막아놨다가 씬 로딩후 알아서 풀어줌.
			WorldMap_PacketManager.instance.SetPacketProcess(null);
			// Packet processing stays locked until the new scene releases it, so no packet is
			// applied to this scene while it unloads.
			WorldMap_PacketManager.instance.PacketProcessLock(true);
			CommonMethod.LoadLevel(sceneInfo.sceneName, true);
		}
		else
		{
			CommonMethod.CreateEventOpenPopupAreaName(_regionCode, _pos, EventParamPopupAreaName2.NameType.MOVE_AREA);

			// Warp !!!
			// 이동될 Field가 같은 Scene 이면 Warp 해준다.-----------
			WorldMap_FieldManager.instance.WarpFieldArea(_pos);
			Transform playerTrans = transform;
			playerTrans.position = _pos;

			if(GlobalUtil.GetUseFreeCamera() == false)
			{
				// The fixed camera is placed 3 units above and 2 units behind the new position, so
				// it does not lag across the jump.
				Transform camTrans = CameraManager.instance.transform;
				Vector3 camPos = playerTrans.position;
				camPos.y += 3;
				camPos.z -= 2;
				camTrans.position = camPos;
			}

			if(UI_WorldMiniMap.instance != null)
			{
				UI_WorldMiniMap.instance.SetZoneNumber(WorldMap_FieldManager.instance.currentActiveFieldArea);
			}

			// 이동 후 사망상태이면 UI 활성화
			if(NetworkData.UserInfo.instance.revival == true && IsLocalPlayer() == true)
			{
				// A player who died and then warped gets the dead guide on arrival.
				ShowDeadGuid();
			}
		}

		SetWarpEffectState(false);

		// 타겟을 잡아주세요.
		WorldMap_PC_Controller conLocal = WorldMap_FieldManager.instance.GetLocalPlayerController();
		if(conLocal != null)
		{
			// The local controller resumes its navigation path if one was interrupted.
			conLocal.RetureAutoPilot();

		}

		QuestGuideManager.instance.FuncQuestWarpAfter_AutoStart(true);

		// The warp ends with code -1, which means nothing is pending.
		SetIsWarp(false, -1);
	}

	#region ------------------- 포탈 인덱스 이동 방식 --------------
	/// <summary>
	/// 포탈을 시스템으로 들어감.
	/// </summary>
	/// <param name="_portalIndex"></param>
	public void InPortal(int _portalIndex)
	{
		// The direct reset followed by SetIsWarp also records code 0 and sets moveStop.
		isWarp = false;
		SetIsWarp(true, 0);

		// Warp 할 포탈의 정보 알아오기.
		TableDataPortal tablePortal = TableManager.instance.tableDataPortal.GetData(_portalIndex);
		if(tablePortal == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Table Data Portal Is Null. Warp Fail");
			return;
		}

		// Pending skill and normal attack flags are dropped, so they do not block anything after
		// arrival.
		sendSkillPacket = false;
		sendNormalAttackPacket = false;

		if(NetworkData.UserInfo.instance.IsAutoPilot())
		{
			Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP,false);
		}

		// 목표 지점 Area를 활성시킨다.
		WorldMap_FieldManager.instance.ActivateWarpTargetArea(tablePortal.portalArea - 1);


		SetWarpEffectState(true);
		// 다른 Scene으로 이동한다면 SceneManagement에게 맡긴다.----------
		bool changeScene = WorldMap_PortalManager.instance.ChangeScene(_portalIndex);
		// For a scene change, packet processing is locked until the new scene takes over.
		if(changeScene == true)
		{
			// 잠시 patchProcess을 막아놨다가 씬 로딩후 알아서 풀어줌.
			WorldMap_PacketManager.instance.SetPacketProcess(null);
			WorldMap_PacketManager.instance.PacketProcessLock(true);
		}

		// The arrival region and position are saved whether or not the scene changes.
		WorldMap_Area.SaveWorldMapAreaIndex(tablePortal.arrival_region, tablePortal.endPos);
		StartCoroutine(OutPortal(_portalIndex, changeScene));
	}

	/// <summary>
	/// 들어갔던 포탈에서 반대의 포탈로 이동된다.
	/// </summary>
	private IEnumerator OutPortal(int _portalIndex, bool _changeScene)
	{
		// Field Area가 같은 Scene에서 이동 하는 경우 코루틴에서 포탈 Pos로 이동 시킨다.
		int targetArea = 0;
		// A move within the same scene prepares the target area's monsters before the one-second
		// wait.
		if(_changeScene == false)
		{
			// Target 될 Area를 체크 한다.
			targetArea = WorldMap_PortalManager.GetOutPortalArea(_portalIndex, false);
			WorldMap_FieldManager.instance.monsterMgr.Initialize(0, targetArea);
		}

		yield return new WaitForSeconds(1);

		// A scene change is handed to the portal manager; the player is not moved here.
		if(_changeScene == true)
		{
			// 아무 작업도 필요 없다. 이동 될 Scen이 Loading 될 것이다.
			WorldMap_PortalManager.instance.Warp(_portalIndex);
		}
		else
		{
			// Warp !!!
			// 이동될 Field가 같은 Scene 이면 Warp 해준다.-----------
			if(_changeScene == false)
			{
				WorldMap_FieldManager.instance.ActivateFieldArea(targetArea);
			}

			Transform playerTrans = transform;
			Vector3 pos = WorldMap_PortalManager.GetOutPortalPosition(_portalIndex);
			// Arrival in the same scene: the player is placed at the exit portal and the fixed
			// camera 3 units up and 2 back, as in _Warp.
			playerTrans.position = pos;

			if(GlobalUtil.GetUseFreeCamera() == false)
			{
				Transform camTrans = CameraManager.instance.transform;
				Vector3 camPos = playerTrans.position;
				camPos.y += 3;
				camPos.z -= 2;
				camTrans.position = camPos;
			}

			if(UI_WorldMiniMap.instance != null)
			{
				UI_WorldMiniMap.instance.SetZoneNumber(WorldMap_FieldManager.instance.currentActiveFieldArea);
			}
		}
		SetWarpEffectState(false);

		// 타겟을 잡아주세요.
		WorldMap_PC_Controller conLocal = WorldMap_FieldManager.instance.GetLocalPlayerController();
		if(conLocal != null)
		{
			conLocal.RetureAutoPilot();
		}

		// Both paths clear the warp flag after the effect ends.
		SetIsWarp(false, -1);
	}
#endregion ------------------- 포탈 인덱스 이동 방식 --------------

	public void SetWarpAreaIndex(int _warpAreaIndex)
	{

	}

	/// <summary>
	/// Network = > NetworkPlayerController 해당 함수 재정의.
	/// </summary>
	/// <param name="_warpPos"></param>
	public virtual void SendWarp(vector2 _warpPos)
	{ }

	public virtual void SetWarp(vector2 _warpPos)
	{ }

	/// <summary>
	/// Shows or hides the player around a warp. Going in hides the mesh, name, talisman effect and
	/// wing, plays the warp sound for the local player, and dismounts while keeping IsRide true.
	/// Coming out restores them, remounts when IsRide is still true and releases the warp effect.
	/// </summary>
	public void SetWarpEffectState(bool isWarpEffect)
	{
		GameObject effect = FetchEffect(EffectType.WARP_IN);

		SkinnedMeshRenderer _meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();

		// 워프 하기 전 탈것 탑승 자 체크.
		bool _isRide = pcState.IsRide;

		if(isWarpEffect)
		{
			if(null != effect)
			{
				effect.transform.position = this.transform.position;
			}

			if(_meshRenderer != null) _meshRenderer.enabled = false;
			if(ui_nickName != null) ui_nickName.SetActive(false);

			buffState.SetTarlismanEffect(false);

			// 날개 제거.
			ReleaseWing(wingType);

			// 텔레포트 이전에 탈것 에서 상태 제거 했었다...
			if(_isRide == true)
			{
				// ReleaseVehicle clears IsRide, so the flag is set back afterwards to let the
				// closing call remount the player.
				ReleaseVehicle();

				// 강제로 State 유지.
				pcState.IsRide = true;
			}

			if(IsLocalPlayer())
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.WAYPOINT_WARP), 0);
			}
		}
		else
		{
			UpdateWing();

			if(_isRide == true)
			{
				SetVehicle(true);
			}

			if(_meshRenderer != null) _meshRenderer.enabled = true;
			if(ui_nickName != null) ui_nickName.SetActive(true);

			if(buffState.CheckTarlismanBuff() == true)
			{
				buffState.SetTarlismanEffect(true);
			}

			if(null != effect)
			{
				EffectManager.instance.Release(EffectType.WARP_IN, effect);
			}
		}
	}
	#endregion

	/// <summary>
	/// 필드에서 이동 처리.
	/// </summary>
	public void Move()
	{
		// Local player only; remote players move through state packets.
		if(isLocalPlayer == false)
			return;

		if(pcState.CanMove())
		{
			prePos = this.transform.position;

			// Joystick input counts only when no attack, skill, charge or grab request is pending;
			// MoveInput moves the character and reports whether input was applied.
			if(!sendSkillPacket && !sendNormalAttackPacket && !sendChargePacket && !sendBackholdPacket && MoveInput(unitData.moveSpeed, unitData.rotationSpeed))
			{
				userInput = true;
				// Manual movement stops navigation, and the status says whether it interrupted
				// auto hunting. Both calls keep auto hunting itself running.
				if(hunting != null && hunting.isAuto)
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE, true);
				}
				else
				{
					Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.NONE, true);
				}

				pcState.ChangeState(E_PC_State.MOVE);
				// 현재 값에서 키 입력 상태에 따른 목표 값으로 Lerp 수행
				float paramSpeedValue = Mathf.Lerp(animator.GetFloat(hashData.paramSpeed), (isBtnPress) ? 1.0f : 0.0f, Time.deltaTime);

				//멈춤이 아니라면
				if(paramSpeedValue != 0 && isBtnPress)
				{
					//걷기, 달리기 상태 보간
					paramSpeedValue = GetSpeed(paramSpeedValue);
				}
				//Animator Parameter Speed를 실시간으로 셋팅해준다.
				animator.SetFloat(hashData.paramSpeed, paramSpeedValue);
			}
			else
			{
				userInput = false;
				// Without input, moving navigation keeps the MOVE state; otherwise the state falls
				// back to IDLE unless a gadget interaction or a vehicle move is running.
				if(navController != null && navController.isMoving)
				{
					pcState.ChangeState(E_PC_State.MOVE);
				}
				else
				{
					if(pcState.curState != E_PC_State.ACTIVATE_GADGET
						&& pcState.curState != E_PC_State.VEHICLE_MOVE)
					{
						pcState.ChangeState(E_PC_State.IDLE);
					}
				}
				
			}
		}
	}

	public bool IsCanMove()
	{
		return pcState.CanMove();
	}

	public void RemoveMovePacket()
	{
	}

	#region Normal Attack
	/// <summary>
	/// Applies a normal attack result for this player, using the position and direction stored by
	/// SetAttackPacket, so that call must come first. In a knock state the queued hits are forced
	/// at once; during a gadget action only the state changes. Otherwise hits for the current
	/// section are queued and the attack state starts, unless it maps to ROLL.
	/// </summary>
	public virtual void SetAttackStrike(Receive_NormalStruck _attack)
	{
		WorldMap_PlayerState _info = new WorldMap_PlayerState();

		_info.nextState = pcState.GetAttackState(_attack.skillID);
		_info.curPos = new Vector3(normalAttack.pos.x, this.transform.position.y, normalAttack.pos.z);
		_info.dir = new Vector2(normalAttack.dir.x, normalAttack.dir.z);
		_info.skillID = normalAttack.skillID;

		// 현재 공격 상태에서.
		if(pcState.curState == E_PC_State.KNOCKOUT || pcState.curState == E_PC_State.KNOCKDOWN || pcState.curState == E_PC_State.KNOCKFLOATAIR)
		{
			// 타격 처리!!!~~
			NormalAttackStrike_Force();
			return;
		}

		if(pcState.curState == E_PC_State.ACTIVATE_GADGET)
		{
			pcState.ChangeState(_info);
			return;
		}

		// 몬스터 타격 처리!!~~
		int _customCount = TableManager.instance.GetCurSectionHitCount(_attack.skillID, unitData.currentSkillSection);
		TargetStrike(new WorldMap_MonsterManager.WorldMap_HitInfo(_attack, _customCount, WorldMap_FieldManager.instance.GetTargetObjectID(GetTargetMonster())));

		if(_info.nextState != E_PC_State.ROLL)
			pcState.ChangeState(_info);
	}

	/// <summary>
	/// Stores the attack request and restarts hit and section counting for it.
	/// </summary>
	public virtual void SetAttackPacket(CSPACKET_ATTACK attack)
	{
		normalAttack = attack;
		unitData.currentSkillHitCount = 0;

		unitData.currentSkillSection = 0;
	}

	/// <summary>
	/// Called on an animation hit frame; applies one queued hit.
	/// </summary>
	public void NormalAttackStrike()
	{
		ObjectHit();
	}

	/// <summary>
	/// Applies queued normal attacks without waiting for animation events, for when a knock state
	/// interrupts the attack. For the head packet it deals the first section's hits minus those
	/// already dealt. A packet with no hit targets is dropped once counted, and one with targets
	/// when the running count reaches the total of all sections. With section counts 2 and 1, two
	/// hits are dealt here and the count stops at 2 of 3.
	/// </summary>
	public void NormalAttackStrike_Force()
	{
		// dequeue로 수행 하기 때문에 count값이 유동적임.
		int queCount = que_normalAttack.Count;
		for(int i = 0; i < queCount; i++)
		{
			Receive_NormalStruck strike = que_normalAttack.Peek();
			// 스킬의 hit count는 한 섹션만을 말한다.
			int skillID = strike.skillID;
			int[] hitCounts = GetSkillHitCount(skillID);
			if(hitCounts == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PC_Controller : NormalAttackStrike] Not Found Skill Hit Information");
				// Without skill data the flush stops, and the rest of the queue stays.
				break;
			}

			int total = 0;
			for(int j = 0; j < hitCounts.Length; j++)
			{
				total += hitCounts[j];
			}

			int strikeCount = hitCounts[0] - unitData.currentHitCount;
			// 대상을 집계한다.
			for(int j = 0; j < strikeCount; j++)
			{
				unitData.currentHitCount++;
				if(strike.lst_Hit.Count == 0) 
				{
					if(total >= unitData.currentHitCount)
					{
						que_normalAttack.Dequeue();
						unitData.currentHitCount = 0;

						// 스킬이 멀티 타격이고 현재 타격이 유효 타격 카운트 보다 많으면 피해의 시간을 기다리지 못함.
						break;
					}
				}
				else 
				{
					WorldMap_FieldManager.instance.MonsterNormalAttackHits(strike, skillID, unitData.currentHitCount, total, IsLocalPlayer());

					WorldMap_FieldManager.instance.PlayerNormalHit_PK(strike, skillID, unitData.currentHitCount, total, IsLocalPlayer());

					if(unitData.currentHitCount == total)
					{
						que_normalAttack.Dequeue();
						unitData.currentHitCount = 0;
					}
				}
			}
		}
	}
	#endregion

	#region Grab Attack

	/// <summary>
	/// Returns a monster that can be grabbed: the current target, or else the nearest unit, but
	/// only if it is a monster within range. A distance of 0 means the monster's own grabDistance;
	/// with a grabDistance of 2, a monster 2.5 units away gives null.
	/// </summary>
	public Transform GetBackHoldTarget(float _distacne = 0)
	{
		if(targetDetectArea == null)
		{
			return null;
		}

		Transform newTarget = target;
		// User가 조작하는 Target이 존재하지 않을 경우.
		if(target == null)
		{
			// Weapon Area를 통해 가까운 거리의 target을 잡아준다.
			newTarget = targetDetectArea.GetShortDistanceTargetTransform_World(transform, WorldMap_PC_AutoHunting.AutoHuntingFindTarget.NEAR);

			if(newTarget == null)
			{
				return null;
			}
		}

		WorldMap_Monster_Controller mon = newTarget.GetComponent<WorldMap_Monster_Controller>();
		if(mon == null)
		{
			mon = newTarget.GetComponentInParent<WorldMap_Monster_Controller>();
		}

		if(mon == null)
		{
			return null;
		}

		if(_distacne == 0)
		{
			_distacne = mon.grabDistance;
		}

		float dis = Vector3.Distance(transform.position, newTarget.position);
		if(dis > _distacne)
		{
			return null;
		}

		return newTarget;
	}
	#endregion

	#region Archer Attak

	/// <summary>
	/// Resolves the head archer packet's target id to a monster, or to a player when no monster
	/// matches, and stores it in target.
	/// </summary>
	public Transform GetLongAttackTarget()
	{
		if(que_longAttackNormal.Count == 0)
			return null;

		Receive_Archer_NormalAttack archer = que_longAttackNormal.Peek();
		target = WorldMap_FieldManager.instance.GetMonster(archer.info.targetID);
		if(target == null)
		{
			target = WorldMap_FieldManager.instance.GetPlayer(archer.info.targetID);
		}

		return target;
	}

	/// <summary>
	/// Skipped during auto hunting; otherwise the head packet's target monster becomes target.
	/// </summary>
	public void UpdateLongAttackTarget()
	{
		if(isAutoHunting)
			return;

		if(que_longAttackNormal.Count == 0)
			return;

		Receive_Archer_NormalAttack archer = que_longAttackNormal.Peek();
		target = WorldMap_FieldManager.instance.GetMonster(archer.info.targetID);
	}

	/// <summary>
	/// Reads the head archer packet only when _isLong is true; returns 0 otherwise or when the
	/// queue is empty.
	/// </summary>
	public uint GetTargetObjectID(bool _isLong = false)
	{
		if(que_longAttackNormal.Count == 0)
			return 0;

		uint _targetObjectID = 0U;
		if(true == _isLong)
		{
			_targetObjectID = que_longAttackNormal.Peek().info.targetID;
		}

		return _targetObjectID;
	}

	/// <summary>
	/// Queues an archer attack and builds its state from the packet's position and direction. In a
	/// knock state the queued attacks are forced at once; otherwise the attack state starts,
	/// including during gadget use.
	/// </summary>
	public virtual void SetAttack_Long(Receive_Archer_NormalAttack _longAttack)
	{
		que_longAttackNormal.Enqueue(_longAttack);
		unitData.currentSkillSection = 0;

		CSPACKET_ARCHER_ATTACK _info = _longAttack.info;
		WorldMap_PlayerState _worldPlayerState = new WorldMap_PlayerState();
		_worldPlayerState.skillID = _longAttack.info.skillID;
		_worldPlayerState.curPos = new Vector3(_info.curPos.x, this.transform.position.y, _info.curPos.z);
		_worldPlayerState.dir = new Vector2(_info.curDir.x, _info.curDir.z);
		_worldPlayerState.objectID = _info.objectID;
		_worldPlayerState.nextState = pcState.GetAttackState(_info.skillID);
		_worldPlayerState.targetObject = null;

		// 현재 공격 상태에서.
		if(pcState.curState == E_PC_State.KNOCKOUT || pcState.curState == E_PC_State.KNOCKDOWN || pcState.curState == E_PC_State.KNOCKFLOATAIR)
		{
			// 타격 처리!!!~~
			SetAttack_Long_Strike_Force();
			return;
		}

		if(pcState.curState == E_PC_State.ACTIVATE_GADGET)
		{
			pcState.ChangeState(_worldPlayerState);
			return;
		}

		pcState.ChangeState(_worldPlayerState);
	}

	/// <summary>
	/// Forces queued archer attacks the same way as NormalAttackStrike_Force: the head packet's
	/// first-section hits are counted, a packet with no target is dropped once counted, and one
	/// with a target is dropped when the field manager reports it finished. currentUseSkillID is
	/// set during the count so GetRemainAttackCount sees it.
	/// </summary>
	public void SetAttack_Long_Strike_Force()
	{
		// dequeue로 수행 하기 때문에 count값이 유동적임.
		int queCount = que_longAttackNormal.Count;
		Receive_Archer_NormalAttack archer = null;

		for(int i = 0; i < queCount; i++)
		{
			if(que_longAttackNormal.Count == 0)
			{
				continue;
			}
			archer = que_longAttackNormal.Peek();
			// 스킬의 hit count는 한 섹션만을 말한다.
			int skillID = archer.info.skillID;
			int[] hitCounts = GetSkillHitCount(skillID);

			if(hitCounts == null)
			{
				break;
			}

			int total = 0;
			for(int j = 0; j < hitCounts.Length; j ++)
			{
				total += hitCounts[j];
			}

			unitData.currentUseSkillID = skillID;
			int strikeCount = hitCounts[0] - unitData.currentHitCount;
			// 대상을 집계한다.
			for(int j = 0; j < strikeCount; j ++)
			{
				// The queue can empty during the count; the counters are then reset and the flush
				// ends.
				if(que_longAttackNormal.Count <= 0)
				{
					unitData.currentHitCount = 0;
					unitData.currentUseSkillID = 0;
					return;
				}

				unitData.currentHitCount ++;
				// 기존 패킷에서는 검색해서 없으면 내 타겟.
				// 현재 패킷에는 내 타겟이 없으면 패킷에 없음.
				if(archer.info.targetID == 0)
				{
					if(total >= unitData.currentHitCount)
					{
						que_longAttackNormal.Dequeue();
						unitData.currentHitCount = 0;
						unitData.currentUseSkillID = 0;
					}
				}
				else
				{
					if(WorldMap_FieldManager.instance.MonsterNormalAttackLong(archer, skillID, unitData.currentHitCount, total, IsLocalPlayer()) == true)
					{
						que_longAttackNormal.Dequeue();
						unitData.currentHitCount = 0;
						unitData.currentUseSkillID = 0;
					}
				}
			}
		}
	}
	#endregion

	#region 장정자평 스킬 =====================

	/// <summary>
	/// Starts a skill for this player; the demonform skill is skipped because it only takes effect
	/// through its roar.
	/// </summary>
	public virtual void SetSkill(ReceivePacket _skillAttack, int _skillID)
	{
		// Player 검증 필요 해 보임~~
		TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(unitData.unitId);
		if(data == null)
		{
			return;
		}

		if(data.demonformID == _skillID)
		{
			// 변신 몬스터 사용은 Roar 뿐.
		}
		else
		{
			pcState.allSkill.SkillAttack(_skillAttack, _skillID);
		}
	}

	/// <summary>
	/// Object Strike.
	/// </summary>
	public virtual void SkillStrike(ReceivePacket _skillStrike, int _skillID)
	{
		// Player 검증 필요 해 보임~~
		TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(unitData.unitId);
		
		if(data == null)
		{
			return;
		}

		// The demonform strike is kept for ApplyDemonForm_Roar instead of being applied now.
		if(data.demonformID == _skillID)
		{
			demonformRoar = _skillStrike as Receive_SkillStrike;
		}
		else
		{
			pcState.allSkill.SkillStrike(_skillStrike, _skillID);
		}
	}

	/// <summary>
	/// Handles only projectile skills 3115, 3116 and 3117. For them it dequeues the head strike
	/// and, when the skill has another section with hits, requests the next strike and moves the
	/// counters to that section. With section counts 1 and 2 in section 0, section 1 becomes
	/// current with a maximum of 2 hits. Any other head packet stays queued and null is returned.
	/// </summary>
	public Receive_SkillStrike GetSkillProjectileSkill()
	{
		if(que_skillHitMonster.Count == 0)
		{
			return null;
		}

		var package = que_skillHitMonster.Peek();
		// 웨펀 수정이 필요.
		if(package.skillID == 3115 || package.skillID == 3116 || package.skillID == 3117)
		{
			int[] hitData = GetSkillHitCount(package.skillID);

			int nextSection = unitData.currentSkillSection + 1;
			// 다음 섹션이 있음.
			if(nextSection < hitData.Length && hitData[nextSection] > 0)
			{
				// 스킬 투사체.. 이것만 그런식으로 한다.
				pcState.SendSkillStrikePacket(package.skillID);
				LogMgr.LogWarning(LogEnum.Default, "Skill Hit Count Reset");
				unitData.maxHitCount = hitData[nextSection];
				unitData.currentSkillSection = nextSection;
				unitData.currentHitCount = 0;
			}

			return que_skillHitMonster.Dequeue();
		}

		return null;
	}

	/// <summary>
	/// 스킬 별 히트 카운트 구하기.
	/// </summary>
	private int[] GetSkillHitCount(int _skillID)
	{
		// Tries skill level keys 1, 6 and 0 in that order and returns the first hit-count array
		// found, or null.
		TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 1);
		if(data == null)
		{
			// 차지 공격
			data = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 6);
			if(data == null)
			{
				// 회피 공격 없다..
				data = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 0);
				if(data == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PC_State_Attack : AttackEnemys] Not Found Skill Attack Data. ID {0}", _skillID);
					return null;
				}
			}
		}

		return data.hitCount;
	}

	/// <summary>
	/// 스킬 총 횟수 구하기.
	/// </summary>
	private int GetSkillHitCountAllSum(int _skillID)
	{
		// Adds up all sections; with counts 2, 3 and 1 it returns 6.
		int[] counts = GetSkillHitCount(_skillID);

		int total = 0;
		for(int i = 0; i < counts.Length; i++)
		{
			total += counts[i];
		}

		return total;
	}


	#endregion 장정자평 스킬 =====================

	#region Guard & Roll ==========================================================
	/// <summary>
	/// Starts a roll from server positions; the height comes from the current position because the
	/// packet carries only x and z.
	/// </summary>
	public void SetSpecialActionRoll(vector2 _pos, vector2 _newPos, vector2 _dir)
	{
		WorldMap_PlayerState _info = new WorldMap_PlayerState();
		_info.nextState = E_PC_State.ROLL;
		_info.curPos = new Vector3(_pos.x, this.transform.position.y, _pos.z);
		_info.newPos = new Vector3(_newPos.x, this.transform.position.y, _newPos.z);
		_info.dir = new Vector2(_dir.x, _dir.z);

		pcState.ChangeState(_info);
	}

	/// <summary>
	/// Remote players only. A guard packet while already in ROLL ends the guard; otherwise the
	/// player enters ROLL at the given position and direction, so each packet toggles the guard.
	/// </summary>
	public void SetSpecialActionGuard(Vector3 _pos, Vector2 _dir)
	{
		if(isLocalPlayer == true)
			return;

		if(pcState.curState == E_PC_State.ROLL)
		{
			pcState.ChangeState(E_PC_State.IDLE);
			return;
		}

		WorldMap_PlayerState _info = new WorldMap_PlayerState();
		_info.nextState = E_PC_State.ROLL;
		_info.curPos = _pos;
		_info.dir = _dir;

		pcState.ChangeState(_info);
	}

	public void SetSpecialActionGuard(vector2 _pos, vector2 _dir)
	{
		SetSpecialActionGuard(new Vector3(_pos.x, this.transform.position.y, _pos.z), new Vector2(_dir.x, _dir.z));
	}

	/// <summary>
	/// Ends the guard: absorption stops, the hit budget returns to 5, and a guard still in ROLL
	/// returns to IDLE.
	/// </summary>
	public void SetSpecialActionGuardEnd()
	{
		isGuard = false;
		guardHitCount = 5;

		if(pcState.curState == E_PC_State.ROLL)
		{
			pcState.ChangeState(E_PC_State.IDLE);
		}
	}
	#endregion Guard ==========================================================

	/// <summary>
	/// 장착 버프 셋팅.
	/// </summary>
	public void SetBuff(CSPACKET_BUFFINFO _buffInfo)
	{
		buffState.AddBuff(_buffInfo, true);
	}

	public void EndBuff(CSPACKET_BUFFENDINFO _endBuffInfo)
	{
		buffState.EndBuff(_endBuffInfo);
	}

	/// <summary>
	/// Applies damage over time. An hpType of 1 skips the damage and the HP updates but still plays
	/// the hit and shows the number. The number is placed from the damage marker through the main
	/// and UI cameras; without either camera the method returns early, and it returns true in every
	/// case.
	/// </summary>
	public override bool DotDamage(int hpType, int damage, E_PoolObjectType _type, E_DAMAGE_TPYE _damtpye)
	{
		Hit();

		if(hpType != 1)
		{
			// Dot Damage.
			unitData.HitDamage(damage);
		}

		#region Local Player Update.
		if(IsLocalPlayer() == true)
		{
			// Force Heal때문에 HealHp 가 음수가 들어 올때도 있음. 0 이상일때만 적용.
			if(hpType != 1 && unitData.hp > 0)
			{
				if(UI_UserInfo_mmo.instance != null)
				{
					UI_UserInfo_mmo.instance.SetHp(unitData.hp, unitData.maxHp, true);
				}
			}
		}
		else if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			if(hpType != 1)
			{
				if(UI_Party_mmo.instance != null)
				{
					UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
				}
			}
		}
		#endregion	// Player Update

		#region Nick Name Process.
		if(WorldMap_FieldManager.instance != null && hpType != 1 && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			nickCom.SetHP(unitData.hp, unitData.maxHp);
		}
		#endregion
		#region UI
		Camera currentCamera = UI_Camera.GetCurrentCamera();
		if(currentCamera == null)
		{
			return true;
		}

		Camera main = Camera.main;
		if(main == null)
		{
			return true;
		}

		// 유닛의 Effect Pos 좌표.
		Vector3 uiPos = currentCamera.ScreenToWorldPoint(main.WorldToScreenPoint(damageUITransform.transform.position));
		UI_UnitPointVariation_Dot(damage, _type, uiPos, Quaternion.identity);
		#endregion

		return true;
	}

	/// <summary>
	/// 본인 및 타인 hp 회복.
	/// </summary>
	/// <param name="_healValue"></param>
	public void Heal(int _healValue)
	{
		// Heal Value
		unitData.AddHP(_healValue);

		// After the HP is added, every place this player's HP is shown is refreshed: the player's
		// own bar for the local player, the dungeon party frame for others, the party member
		// entry, and the nickname bar in dungeons. The heal number shows only when a main camera
		// exists.
		if(IsLocalPlayer())
		{
			if(UI_UserInfo_mmo.instance != null)
			{
				UI_UserInfo_mmo.instance.SetHp(unitData.hp, unitData.maxHp, false);
			}
		}
		else if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			if(UI_Party_mmo.instance != null)
			{
				UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
			}
		}

		if(UI_Party_mmo.instance != null)
		{
			PartyMemberInfo info = UI_Party_mmo.instance.GetPartyMemberInfo(objectID);
			if(info != null)
			{
				info.SetHP(unitData.hp, unitData.maxHp);
				UI_Party_mmo.instance.Update_PartyMemberInfo(info);
				UI_Party_mmo.instance.UpdatePartyMemberHP();
			}
		}

		#region Nick Name Process.
		if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
		{
			nickCom.SetHP(unitData.hp, unitData.maxHp);
		}
		#endregion

		E_PoolObjectType _type = E_PoolObjectType.UI_SKILLHPUP;

		// UI Debug.
		if(Camera.main != null)
		{
			Vector3 uiPos = UI_Camera.GetCurrentCamera().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(damageUITransform.transform.position));
			UI_UnitPointVariation_Dot(_healValue, _type, uiPos, Quaternion.identity);
		}
	}
	#region Test 
	/// <summary>
	/// Shows a race damage number 0.25 s after the hit, slightly offset from the player, and
	/// returns it to the pool when its animation stops; nothing shows when effects for this player
	/// are hidden.
	/// </summary>
	IEnumerator RaceDamage(int damage)
	{
		yield return new WaitForSeconds(0.25f);
		GameObject uiDamage = null;
        if (IsEffectVisible() == true) 
		{
            float fUIYValue = -0.2f;
            Vector3 _posAdd = new Vector3(0.1f, fUIYValue, 0.0f);
            uiDamage = PoolManager.instance.Fetch(E_PoolObjectType.UI_RACE, UI_Camera.GetCurrentCamera().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position + _posAdd)), Quaternion.identity);
        }

		if(uiDamage != null)
		{
			uiDamage.transform.parent = UIManager.instance.parent_damage;
			uiDamage.transform.localScale = Vector3.one;

			uiDamage.GetComponent<UI_Damage>().SetDamage(damage, E_PoolObjectType.UI_RACE);
			Animation ani = uiDamage.GetComponentInChildren<Animation>();
			ani.Play();
			while(ani.isPlaying)
			{
				yield return null;
			}

			if(uiDamage != null)
			{
				E_PoolObjectType temp = uiDamage.GetComponent<UI_Damage>()._temptype;
				PoolManager.instance.Release(temp, uiDamage);
			}
		}

		yield return true;
	}
	/// <summary>
	/// Ignores zero or negative damage and inactive objects.
	/// </summary>
	public void UIRaceDamageMMO(int damage)
	{
		if(!gameObject.activeSelf)
			return;

		if(damage > 0)
		{
			StartCoroutine("RaceDamage", damage);
		}
	}

	/// <summary>
	/// Picks the pooled number type: guard when blocked, critical for positive critical damage and
	/// plain otherwise, with an immune marking passed on. isCri is truncated to an int before the
	/// damage type checks.
	/// </summary>
	public void UpdateUIDamage_Temp(int damage, float isCri, bool _isBlock = false)
	{
		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(Camera.main == null)
		{
			return;
		}

		E_PoolObjectType _type = E_PoolObjectType.UI_DAMAGE;
		bool _isImmune = false;

		if(_isBlock == true)
		{
			_type = E_PoolObjectType.UI_GUARD;
		}
		else if(damage > 0)
		{
			if(ChangeDamageType((int)isCri, HpType.CRITICAL) == HpType.CRITICAL)
			{
				_type = E_PoolObjectType.UI_CRITICALDAMAGE;
			}
			else if(ChangeDamageType((int)isCri, HpType.IMMUNE) == HpType.IMMUNE || ChangeDamageType((int)isCri, HpType.IMMUNE_DAMAGE) == HpType.IMMUNE_DAMAGE)
			{
				_isImmune = true;
			}
		}

		GameObject uiDamage = null;
        if (IsEffectVisible() == true)
        {
            uiDamage = PoolManager.instance.Fetch(_type, UI_Camera.GetCurrentCamera().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position)), Quaternion.identity);
        }

        if(uiDamage != null)
		{
			uiDamage.transform.parent = UIManager.instance.parent_damage;
			uiDamage.transform.localScale = Vector3.one;

			UI_Damage script = uiDamage.GetComponent<UI_Damage>();
			script.SetDamage(damage, _type, _isImmune, isLocalPlayer);


			uiDamage.GetComponentInChildren<Animation>().Play();

			StartCoroutine("_UpdateDamageUI", uiDamage);
		}
	}

	/// <summary>
	/// Waits until the number's animation stops or the object is gone, then returns the object to
	/// the pool under the type the number recorded.
	/// </summary>
	private IEnumerator _UpdateDamageUI(GameObject obj)
	{
		while(true)
		{
			if(obj == null || obj.GetComponentInChildren<Animation>() == null || obj.GetComponentInChildren<Animation>().isPlaying == false)
			{
				break;
			}

			yield return null;
		}

		if(obj != null && null != obj.GetComponentInChildren<UI_Damage>() && null != PoolManager.instance)
		{
			E_PoolObjectType temp = obj.GetComponentInChildren<UI_Damage>()._temptype;
			PoolManager.instance.Release(temp, obj);
		}
	}
	#endregion

	#region Bead

	/// <summary>
	/// 현재 Bead 정보와 달라져있는 bead type을 구한다.
	/// </summary>
	/// <param name="_bead"></param>
	/// <returns></returns>
	public int GetNewBeadType(Receive_BeadInfo _bead)
	{
		// Returns the first non-zero bead that differs from the stored array. A stored 0,0,0,0,0
		// and a received 0,3,0,0,0 give 3; identical arrays give 0.
		int type = 0;

		for(int i = 0; i < _bead.Bead.Length; i++)
		{
			if(_bead.Bead[i] != beadInfo[i] && _bead.Bead[i] != 0)
			{
				type = _bead.Bead[i];
				break;
			}
		}

		return type;
	}

	/// <summary>
	/// Shows a new bead from a monster's death. If the monster is gone, dead or at 0 HP, the bead
	/// effect and sound play at the packet position; otherwise the bead type is queued on the
	/// monster to show later. Type 0 shows nothing in the first case.
	/// </summary>
	public void UpdateBeadInfo(Receive_BeadInfo _bead)
	{
		// check monster
		uint monID = _bead.objectID;
		WorldMap_Monster_Controller mon = WorldMap_FieldManager.instance.GetMonsterController(monID);
		int beadType = GetNewBeadType(_bead);
		//몬스터가 비활성화에 있으면 : 필드에서 비활성화 상태의 몬스터라면 바로 이펙트를 생성한다.
		if(mon == null || mon.state.curState == E_MonsterState.DIE || mon.state.curState == E_MonsterState.DIE2 || mon.unitData.hp == 0)
		{
			if(beadType > 0)
			{
				// Bead types index a run of consecutive effect types, starting at type 1.
				FetchEffect((EffectType)(388 + beadType - 1), new Vector3(_bead.pos.x, this.transform.position.y, _bead.pos.z), Quaternion.identity, true);
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_BEAD_DROP), 0f);
			}
		}
		else
		{
			mon.que_newBead.Enqueue(beadType);
		}

		// The stored array becomes the packet's own array, not a copy.
		beadInfo = _bead.Bead;
	}

	/// <summary>
	/// 잔존요정 마지막 타격 이벤트 발동
	/// </summary>
	public void LastGetBead(int grade, Vector2 _vec, uint _targetObjectID)
	{
		// Same routing as UpdateBeadInfo for the final hit's bead, using the grade directly; the
		// stored bead state is zeroed afterwards, so the next packet is compared against an empty
		// array.
		WorldMap_Monster_Controller mon = WorldMap_FieldManager.instance.GetMonsterController(_targetObjectID);

		if(mon == null || mon.state.curState == E_MonsterState.DIE || mon.state.curState == E_MonsterState.DIE2 || mon.unitData.hp == 0)
		{
			if(grade > 0)
			{
				FetchEffect((EffectType)(388 + grade - 1), new Vector3(_vec.x, this.transform.position.y, _vec.y), Quaternion.identity, true);
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_BEAD_DROP), 0f);
			}
		}
		else
		{
			mon.que_newBead.Enqueue(grade);
		}

		//gradeCheck
		for(int i = 0; i < beadInfo.Length; i++)
		{
			beadInfo[i] = 0;
		}
	}
	#endregion

	/// <summary>
	/// Shows the hit effect for one second, then hides it and any barrier hit effect.
	/// </summary>
	IEnumerator _HitEffect()
	{
		m_EffectHitObj.SetActive(true);
		yield return m_Hit10fSecond;
		m_EffectHitObj.SetActive(false);

		if(m_EffectBarrierHitObj != null)
		{
			m_EffectBarrierHitObj.SetActive(false);
		}
	}

	/// <summary>
	/// 박스 들어옴.
	/// </summary>
	/// <param name="_boxIndex"></param>
	public void InBox(int _boxIndex)
	{
		boxIndex = _boxIndex;
	}

	/// <summary>
	/// 박스 나감.
	/// </summary>
	public void OutBox()
	{
		boxIndex = -1;
	}

	#region Damage Test
	/// <summary>
	/// Builds debug text of a normal attack's targets with their HP and damage.
	/// </summary>
	private string NormalAttack_DamageLog(Receive_NormalStruck st)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(string.Format("Attacker ID = {0}, Skill ID = {1}, hit Monster Count = {2} \n Monster List (", st.attackerID, st.skillID, st.lst_Hit.Count));
		for(int i = 0; i < st.lst_Hit.Count; i++)
		{
			sb.Append(string.Format("[----Object ID = {0}, HP = {1}, Damage = {2}----]", st.lst_Hit[i].objectID, st.lst_Hit[i].hp, st.lst_Hit[i].damage));
		}
		sb.Append(")");

		return sb.ToString();
	}

	/// <summary>
	/// Builds the same debug text for a skill strike.
	/// </summary>
	private string SkillAttack_DamageLog(Receive_SkillStrike st)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(string.Format("Attacker ID = {0}, Skill ID = {1}, hit Monster Count = {2} \n Monster List (", st.attackerID, st.skillID, st.lst_info.Count));
		for(int i = 0; i < st.lst_info.Count; i++)
		{
			sb.Append(string.Format("[----Object ID = {0}, HP = {1}, Damage = {2}----]", st.lst_info[i].objectID, st.lst_info[i].hp, st.lst_info[i].damage));
		}
		sb.Append(")");

		return sb.ToString();
	}

	/// <summary>
	/// Only writes a log line.
	/// </summary>
	public void NormalAttackPlayerHit(int damage, int hp)
	{
		LogMgr.Log(LogEnum.Default, "[MMO PC Controll] Normal Attack 상태변화 코드 필요~~");
	}
	#endregion
	/// <summary>
	/// 넉다운 처리.
	/// </summary>
	public void BaseHit(Transform _attacker, int _damageType, int _damage, int _hp, List<int> _elementDamage)
	{
		// Forwards with knock type 0 and the current position, so no knockback is applied.
		BaseHit(_attacker, _damageType, _damage, _hp, 0, transform.position, _elementDamage);
	}
	/// <summary>
	/// In PK mode, a player who hits this character becomes the picked target, and auto hunting
	/// either switches to them or starts.
	/// </summary>
	private void SetRevengeTarget(Transform attacker)
	{
		bool pkModeOn = (pkMode == 0) ? false : true;

		if(pkModeOn)
		{
			uint objID = WorldMap_FieldManager.instance.GetTargetObjectID(attacker);
			if(WorldMap_FieldManager.instance.CheckPlayer(objID))
			{
				//피격자
				pickingTarget = attacker;
				UpdateTargetEffect(pickingTarget);

				if(IsAuto())
				{
					AutuHuntingChangeTarget(pickingTarget);
				}
				else
				{
					BtnEventAutoHunting(null);
				}
			}
		}
	}

	/// <summary>
	/// Applies one hit from an attacker. In order: revenge targeting, the hit effect, the PK
	/// prompt, the hit coroutine, guard absorption, damage numbers, the HP update unless the hit
	/// only struck a shield, and then the reaction state when no skill is pending. Knock types 1, 2
	/// and 3 clear the state queue and force queued attacks; type 4 pulls the player to the given
	/// point; a hit while already knocked down only plays HIT.
	/// </summary>
	public void BaseHit(Transform _attacker, int _damageType, int _damage, int _hp, int _knockType, Vector3 _destPos, List<int> _elementDamage)
	{
		SetRevengeTarget(_attacker);

		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(m_EffectHitObj != null && m_EffectHitObj.activeSelf == false && gameObject.activeInHierarchy == true && IsEffectVisible() == true)
		{
			StartCoroutine(_HitEffect());
		}

		PKShortCut(_attacker);
		StartCoroutine(_Hit2());

		if(SpecialActionHit(_attacker, _damageType, _damage, _hp, _elementDamage) == true)
		{
			return;
		}

		UIRaceDamageMMO(_elementDamage);
		UpdateUIDamage_Temp(GetNormalDamage(_damage, _elementDamage), _damageType, false);

		// A shield hit skips the HP change; after a normal hit that leaves 0 HP the method ends
		// without a reaction state.
		if(ChangeDamageType(_damageType, HpType.SHIELD) != HpType.SHIELD)
		{
			// HP is written only while the player is alive, so a later hit cannot change HP after
			// death.
			if(unitData.hp > 0)
			{
				unitData.SetHP(_hp);
			}

			if(IsLocalPlayer())
			{
				SetBattleState();
				if(UI_UserInfo_mmo.instance != null)
				{
					UI_UserInfo_mmo.instance.SetHp(unitData.hp, unitData.maxHp, true);
				}
			}
			else if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
			{
				if(UI_Party_mmo.instance != null)
				{
					UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
				}
			}

			#region Nick Name Process.
			if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
			{
				nickCom.SetHP(unitData.hp, unitData.maxHp);
			}
			#endregion
			ShowPvpUserInfo(_attacker, _damage, _damageType, unitData.hp, nickName);

			// HP가 있을때만 팅기도록 한다. 
			if(_hp <= 0)
			{
				return;
			}
		}

		if(sendSkillPacket == false)
		{
			E_PC_State nextState = E_PC_State.NONE;

			if(pcState.curState != E_PC_State.KNOCKOUT && pcState.curState != E_PC_State.KNOCKDOWN && pcState.curState != E_PC_State.KNOCKFLOATAIR)
			{
				// A knockback cancels charging.
				if(_knockType > 0 && isCharge == true)
				{
					SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
				}

				if(_knockType == 1)
				{
					nextState = E_PC_State.KNOCKDOWN;
					que_State.Clear();

					// 강제 피격.
					if(que_normalAttack.Count > 0)
					{
						NormalAttackStrike_Force();
					}
				}
				else if(_knockType == 2)
				{
					nextState = E_PC_State.KNOCKOUT;

					knockOutPos = _destPos;
					if(_attacker != null && _knockType > 0)
					{
						// Turns the player to face the attacker before the knockout, zeroing the
						// quaternion's x and z to keep only the turn around the vertical axis.
						Quaternion dirQ = Quaternion.LookRotation(_attacker.position - this.transform.position);
						dirQ.x = 0;
						dirQ.z = 0;
						this.transform.rotation = dirQ;
					}

					que_State.Clear();

					// 강제 피격.
					if(que_normalAttack.Count > 0)
					{
						NormalAttackStrike_Force();
					}
				}
				else if(_knockType == 3)
				{
					nextState = E_PC_State.KNOCKFLOATAIR;
					que_State.Clear();

					// 강제 피격.
					if(que_normalAttack.Count > 0)
					{
						NormalAttackStrike_Force();
					}
				}
				else if(_knockType == 4)
				{
					nextState = E_PC_State.PULLED;

					// A pull moves the player to the destination at once.
					transform.position = _destPos;
				}
				else
				{
					nextState = E_PC_State.HIT;
				}
			}
			else
			{
				// 다운 피격 자세가 아니면 맞는 모션으로 바꿔준다~
				nextState = E_PC_State.HIT;
			}

			pcState.ChangeState(nextState);
		}

		// The local player hears a hit voice, and critical hits trigger the effect on whichever
		// camera is active.
		if(IsLocalPlayer() == true)
		{
			PlayHitSound();

			if(ChangeDamageType(_damageType, HpType.CRITICAL) == HpType.CRITICAL)
			{
                if (GlobalUtil.GetUseFreeCamera())
                {
                    MainCameraManager.instance.CriticalCamera();
                }
                else
                {
                    CameraManager.instance.CriticalCamera();
                }
			}
		}
	}

	/// <summary>
	/// Variant used for guard actions. It skips the PK prompt and the hit coroutine. With
	/// _actionPass false it reacts like BaseHit when no skill is pending; with _actionPass true it
	/// always plays HIT.
	/// </summary>
	public void BaseHit(Transform _attacker, int _damageType, int _damage, int _hp, int _knockType, Vector3 _destPos, bool _actionPass, List<int> _elementDamage)
	{
		SetRevengeTarget(_attacker);

		if(gameObject.activeSelf == false)
		{
			return;
		}

		if(m_EffectHitObj.activeSelf == false && IsEffectVisible() == true)
		{
			StartCoroutine(_HitEffect());
		}

		if(SpecialActionHit(_attacker, _damageType, _damage, _hp, _elementDamage) == true)
		{
			return;
		}

		UIRaceDamageMMO(_elementDamage);
		UpdateUIDamage_Temp(GetNormalDamage(_damage, _elementDamage), _damageType, false);

		if(ChangeDamageType(_damageType, HpType.SHIELD) != HpType.SHIELD)
		{
			if(unitData.hp > 0)
			{
				unitData.SetHP(_hp);
			}

			if(IsLocalPlayer())
			{
				SetBattleState();
				if(UI_UserInfo_mmo.instance != null)
				{
					UI_UserInfo_mmo.instance.SetHp(unitData.hp, unitData.maxHp, true);
				}
			}
			else if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
			{
				if(UI_Party_mmo.instance != null)
				{
					UI_Party_mmo.instance.SetDungeonUI_PartyHP(objectID, unitData.hp, unitData.maxHp);
				}
			}

			#region Nick Name Process.
			if(WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon == true)
			{
				nickCom.SetHP(unitData.hp, unitData.maxHp);
			}
			#endregion


			// HP가 있을때만 팅기도록 한다. 
			if(_hp <= 0)
			{
				return;
			}
		}

		if(_actionPass == false)
		{
			E_PC_State nextState = E_PC_State.NONE;

			// Skill Attack 중에는 넉 다운 처리 하지 않음.
			if(sendSkillPacket == false)
			{
				if(pcState.curState != E_PC_State.KNOCKOUT && pcState.curState != E_PC_State.KNOCKDOWN && pcState.curState != E_PC_State.KNOCKFLOATAIR)
				{
					if(_knockType > 0 && isCharge == true)
					{
						SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
					}

					if(_knockType == 1)
					{
						nextState = E_PC_State.KNOCKDOWN;
						que_State.Clear();

						// 강제 피격.
						if(que_normalAttack.Count > 0)
						{
							NormalAttackStrike_Force();
						}
					}
					else if(_knockType == 2)
					{
						nextState = E_PC_State.KNOCKOUT;

						knockOutPos = _destPos;
						if(_attacker != null && _knockType > 0)
						{
							Quaternion dirQ = Quaternion.LookRotation(_attacker.position - this.transform.position);
							dirQ.x = 0;
							dirQ.z = 0;
							this.transform.rotation = dirQ;
						}

						que_State.Clear();

						// 강제 피격.
						if(que_normalAttack.Count > 0)
						{
							NormalAttackStrike_Force();
						}
					}
					else if(_knockType == 3)
					{
						nextState = E_PC_State.KNOCKFLOATAIR;
						que_State.Clear();

						// 강제 피격.
						if(que_normalAttack.Count > 0)
						{
							NormalAttackStrike_Force();
						}
					}
					else
					{
						nextState = E_PC_State.HIT;
					}
				}
				else
				{
					// 다운 피격 자세가 아니면 맞는 모션으로 바꿔준다~
					nextState = E_PC_State.HIT;
				}

				pcState.ChangeState(nextState);
			}
		}
		else
		{
			//방어 액션에서 방어 못할 때
			pcState.ChangeState(E_PC_State.HIT);
		}

		if(IsLocalPlayer() == true)
		{
			PlayHitSound();
		}
	}

	/// <summary>
	/// Local player only; picks the voice group by unit id, and other ids play nothing.
	/// </summary>
	private void PlayHitSound()
	{
		if(IsLocalPlayer() == false)
			return;

		switch(unitData.unitId)
		{
			case 10101001:
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.WARRIOR_HIT_VOICE), 0f);
				break;
			case 10102001:
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.MACHO_HIT_VOICE), 0f);
				break;
			case 10103001:
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.BOW_HIT_VOICE), 0f);
				break;
			case 10104001:
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.SORCERER_HIT_VOICE), 0f);
				break;
		}
	}

	/// <summary>
	/// Returns true when the guard absorbed the hit. The damage number shows as a block, and for
	/// non-shield hits the local HP bar takes the server HP. The guard ends after its last
	/// absorbable hit: with guardHitCount at 5, the fifth hit sets it to 0, ends the guard and
	/// restores 5. A counter guard only notifies the skill and returns false.
	/// </summary>
	public bool SpecialActionHit(Transform _attacker, int _damagetype, int _damage, int _hp, List<int> _elementDamage)
	{
		SetRevengeTarget(_attacker);

		if(isGuard == true)
		{
			UIRaceDamageMMO(_elementDamage);
			UpdateUIDamage_Temp(GetNormalDamage(_damage, _elementDamage), _damagetype, isGuard);

			if(ChangeDamageType(_damagetype, HpType.SHIELD) != HpType.SHIELD)
			{
				// Force Heal때문에 HealHp 가 음수가 들어 올때도 있음. 0 이상일때만 적용.
				if(IsLocalPlayer() && unitData.hp > 0)
				{
					if(UI_UserInfo_mmo.instance != null)
					{
						UI_UserInfo_mmo.instance.SetHp(_hp, unitData.maxHp, true);
					}
				}
			}

			guardHitCount--;
			pcState.GuardHitEffect(guardHitCount);

			if(guardHitCount == 0)
			{
				isGuard = false;
				guardHitCount = 5;
			}
			return true;
		}

		if(isCounterGuard == true)
		{
			pcState.allSkill.CounterAttackHit(_attacker.gameObject);
		}


		return false;
	}

	/// <summary>
	/// Player Move.
	/// </summary>
	public void KnockOut(Vector3 _startPos, Vector3 _endPos, float _aniTime)
	{
		// Enables the agent so its destination can follow the knockback; angular speed stays 0
		// until the animation ends.
		navMeshAgent.enabled = true;

		if(_aniTime >= 1f)
		{
			_aniTime = 1f;
			navMeshAgent.angularSpeed = 120;
		}
		else
		{
			navMeshAgent.angularSpeed = 0;
		}

		// The move runs twice as fast as the animation, so the player reaches knockOutPos halfway
		// through: at aniTime 0.25 it is halfway there, and from 0.5 on it stays at knockOutPos.
		// The height is kept from the start position.
		Vector3 nextPos = Vector3.Lerp(_startPos, knockOutPos, _aniTime * 2f);
		nextPos.y = _startPos.y;
		transform.position = nextPos;
		navMeshAgent.destination = this.transform.position;
	}

	/// <summary>
	/// Shows this remote player's HP in the target info panel when the local player hits them. When
	/// the local player's target is another unit, the panel is updated only if
	/// UI_MonsterInfo_MMO.CheckObjectID(0) is true. A shield hit shows the shield HP in the dungeon
	/// UI instead.
	/// </summary>
	public void ShowPvpUserInfo(Transform _attacker, int _damage, int _damageType, int _hp, string _name)
	{
		if(IsLocalPlayer())
			return;

		if(_attacker == null)
		{
			return;
		}

		if(UI_MonsterInfo_MMO.instance != null)
		{
			WorldMap_PC_Controller con = _attacker.GetComponent<WorldMap_PC_Controller>();
			if(con == null)
			{
				return;
			}

			if(con.isLocalPlayer == false)
			{
				return;
			}

			uint objectID = 0;
			Transform tr = con.GetTargetMonster();
			if(tr == null || tr == transform)
			{
				objectID = this.objectID;
			}
			else
			{
				objectID = WorldMap_FieldManager.instance.GetTargetObjectID(tr);
			}

			if(this.objectID != objectID)
			{
				if(UI_MonsterInfo_MMO.instance.CheckObjectID(0) == false)
				{
					return;
				}
			}

			int _curHP = 0;
			#region UI Parent On.
			if(ui_nickName != null)
			{
				UI_MonsterInfo_MMO.instance.ActivateUserInfo(_name, objectID);
			}
			#endregion
			#region UI Refresh.
			if(ChangeDamageType(_damageType, HpType.SHIELD) == HpType.SHIELD)
			{
				_curHP = unitData.rechargeShieldHp;

				if(UI_DungeonManager.instance != null)
				{
					UI_DungeonManager.instance.SetUI_ShieldHp(_curHP, unitData.rechargeShieldMaxHp);
				}
			}
			else
			{
				_curHP = unitData.hp;
				if(UI_MonsterInfo_MMO.instance != null)
				{
					// The bar runs from the HP before the hit (_hp + _damage) down to _hp.
					UI_MonsterInfo_MMO.instance.SetHp(_hp + _damage, _hp, unitData.maxHp, 0, this.objectID, true, true);
				}
			}
			#endregion
		}
	}


	/// <summary>
	///net work 에서 몬스터가 플레이어를 공격 했는지 여부.
	/// </summary>
	/// <returns></returns>
	public bool IsDieState()
	{
		if(pcState.curState == E_PC_State.DIE)
			return true;

		return false;
	}

	/// <summary>
	/// 오브젝트가 죽었는지 체크.
	/// </summary>
	/// <returns></returns>
	public override bool IsObjectDie()
	{
		// 체력이 0 이하일 때.
		if(unitData.hp <= 0)
			return true;

		//죽었을 때.
		if(pcState.curState == E_PC_State.DIE)
			return true;

		return false;
	}

	/// <summary>
	/// idle 동작 강제 변신.
	/// </summary>
	public void ChangeStateForceIdle()
	{
		if(pcState == null)
			return;

		pcState.ChangeStateForce(E_PC_State.IDLE);
	}

	/// <summary>
	/// 즉시 적용되는 버프인지 체크.
	/// </summary>
	private bool CheckImmediatelyBuff(uint _buffID)
	{
		// These buff attributes take effect immediately; every other id returns false.
		switch((StateAttribute)_buffID)
		{
			case StateAttribute.HEAL:
			case StateAttribute.HEAL_DOT:
			case StateAttribute.STAMINA_BARRIER:
			case StateAttribute.INCREASE_DEF:
			case StateAttribute.INCREASE_ATTACK_SPD:
			case StateAttribute.MACHO_GUARD_ACTION:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// 응답 대기중인 공격 패킷이 있는지 체크.
	/// </summary>
	private bool CheckSendPacket()
	{
		// True while any attack-type request is waiting for a reply.
		if(sendChargePacket == true)
		{
			return true;
		}

		if(sendBackholdPacket == true)
		{
			return true;
		}

		if(sendNormalAttackPacket == true)
		{
			return true;
		}

		if(sendSkillPacket == true)
		{
			return true;
		}

		return false;
	}

	#region Daily Dungeon

	/// <summary>
	/// Registers a dungeon once; the type comes from the raid table and stays 0 when the table has
	/// no row.
	/// </summary>
	public void Add_DungeonInfo(int _dungeonID)
	{
		int _dungeonType = 0;

		// Get Dungeon Info ----------
		TableDataWorld_BossRaid _tableData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeonID);
		if(_tableData != null)
		{
			_dungeonType = _tableData.dungeon_type;
		}
		// ---------------------------

		WorldMap_DungeonInfo _info = new WorldMap_DungeonInfo(_dungeonID, _dungeonType, false);

		if(!partyDungeonInfo.ContainsKey(_dungeonID))
		{
			partyDungeonInfo.Add(_dungeonID, _info);
		}
	}

	public WorldMap_DungeonInfo Get_DungeonInfo(int _dungeonID)
	{
		if(partyDungeonInfo.ContainsKey(_dungeonID))
		{
			return partyDungeonInfo[_dungeonID];
		}

		return null;
	}

	/// <summary>
	/// Applies a party dungeon update. Opening marks the entry open and, for type 1, starts the
	/// seal timer for the current region. Closing resets the entry and, for type 1, copies the four
	/// seal conditions and marks terminated seals on the UI. An unknown region is logged and stops
	/// the update.
	/// </summary>
	public void Set_DungeonInfo(Receive_Party_IndunInfo _info)
	{
		if(!partyDungeonInfo.ContainsKey(_info.partyIndunInfo.indunID))
		{
			Add_DungeonInfo(_info.partyIndunInfo.indunID);
		}

		if(_info.partyIndunInfo.isOpen == true)
		{
			WorldMap_DungeonInfo copy = Get_DungeonInfo(_info.partyIndunInfo.indunID);
			copy.isOpen = true;

			if(_info.partyIndunInfo.indunType == 1)
			{
				int regionCode = GlobalUtil.GetApplicationLoaded_Region();
				if(regionCode == -1)
				{
					LogMgr.LogWarning(LogEnum.Default, "[Error] 현재 지역의 Region번호가 없습니다.");
					return;
				}

				TableDataWorld_BossRaidOpenCondition data = TableManager.instance.GetRaidOpenCondition(regionCode);
				if(data != null) 
				{
					UI_WorldMap_SealStone.instance.SetTimer(_info.partyIndunInfo.remainTime, data.openTime);
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.INDUN_SEAL_OPEN), 0f);
				}
			}
		}
		else
		{
			WorldMap_DungeonInfo copy = Get_DungeonInfo(_info.partyIndunInfo.indunID);
			copy.Reset();

			copy.dungeonID = _info.partyIndunInfo.indunID;
			copy.isOpen = _info.partyIndunInfo.isOpen;
			copy.dungeonType = _info.partyIndunInfo.indunType;

			if(_info.partyIndunInfo.indunType == 1)
			{
				// Type 1 updates read exactly four conditions from the packet.
				for(int i = 0; i < 4; i++)
				{
					copy.Bonginseok[i].zenID = _info.partyIndunInfo.lst_condition[i].monZenID;
					copy.Bonginseok[i].terminated = _info.partyIndunInfo.lst_condition[i].terminated;

					if(copy.Bonginseok[i].terminated == true)
					{
						UI_WorldMap_SealStone.instance.KillSealStone(copy.dungeonID, i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the entry and, for type 1 dungeons, the seal stone UI; unknown ids do nothing.
	/// </summary>
	public void Reset_DungeonInfo(int _dungeonID)
	{
		WorldMap_DungeonInfo copy = Get_DungeonInfo(_dungeonID);

		if(copy != null && copy.dungeonType == 1)
		{
			if(UI_WorldMap_SealStone.instance != null)
			{
				UI_WorldMap_SealStone.instance.ResetKillSealStone();
			}
		}

		if(copy != null)
		{
			copy.Reset();
		}
	}

	/// <summary>
	/// An open dungeon counts as active; a closed one counts as active only when all four seals are
	/// terminated, and unknown ids count as inactive.
	/// </summary>
	public bool IsActiveDungeon(int _dungeonID)
	{
		WorldMap_DungeonInfo _info = Get_DungeonInfo(_dungeonID);
		if(_info == null)
			return false;

		if(_info.dungeonID == _dungeonID)
		{
			if(_info.isOpen == true)
			{
				return true;
			}

			for(int i = 0; i < 4; i++)
			{
				if(_info.Bonginseok[i].terminated == false)
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}
	#endregion

	/// <summary>
	/// Only on-and-off gadgets change the state; for the local player, the gadget action button
	/// must also hold a gimmick id.
	/// </summary>
	public void StateChange_Gadget(WorldMap_Gaget_Controller gadgetController, E_PC_State _state)
	{
		// 호출 분기..
		if(gadgetController.gagetWorldType == e_GagetWorldType.ONANDOFF)
		{
			bool operate = true;

			if(IsLocalPlayer() && UI_Gadget_ActionButton.instance.gimmickID == 0)
			{
				// ON 관련 State 체크용.
				operate = false;
			}

			if(operate)
			{
				// ON AND OFF 처리
				pcState.ChangeState(_state);
			}
		}
	}

	/// <summary>
	/// Wait and loop interactions return to IDLE and drop the gadget; the others go back to
	/// ACTIVATE_GADGET.
	/// </summary>
	public void GadgetComplete()
	{
		if(pcState.gadgetInteractType == E_GADGET_INTERACT_TYPE.WAIT || pcState.gadgetInteractType == E_GADGET_INTERACT_TYPE.LOOP)
		{
			pcState.ChangeState(E_PC_State.IDLE);
			gadgetController = null;
		}
		else
		{
			pcState.ChangeState(E_PC_State.ACTIVATE_GADGET);
		}
	}

	#region Transform

	/// <summary>
	/// Sends the transform request with position and facing, but only when the state allows it.
	/// </summary>
	public void SendHeroTransform()
	{
		// 변신 패킷 보내기.
		if(pcState.CheckPossibleDemonform() == true)
		{
			vector2 curPos = new vector2(this.transform.position.x, this.transform.position.z);
			vector2 forward = new vector2(this.transform.forward.x, this.transform.forward.z);

			WorldMap_PacketManager.instance.SendPacket(new Request_HeroTransform(WorldMap_CM_Protocol.FIELD_CM_HERO_TRANSFORM, curPos, forward));
		}
	}

	/// <summary>
	/// Enters demonform: the state, the bonus stats and, when that tab is open, the status panel.
	/// </summary>
	public void ApplyDemonForm()
	{
		isDemonForm = true;

		pcState.ChangeState(E_PC_State.DEMONFORM_START);

		// 데몬폼 스탯 추가.
		NetworkData.UserInfo.instance.GetCurrentCharacterStatusData().demonformStatus.EnableAddStatus(true);

		if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
		{
			if(UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO)
			{
				UI_CharManagement.instance.statusPanel.EnableDemonform(true);
			}
		}

		pcState.ChangeDemonForm();
	}

	/// <summary>
	/// Leaves demonform and empties its gauge, undoing the same three changes.
	/// </summary>
	public void ReleaseDemonForm()
	{
		isDemonForm = false;
		unitData.demonformGauge_amount = 0;
		pcState.ChangeState(E_PC_State.DEMONFORM_END);

		// 캐릭터 스탯창 셋팅
		NetworkData.UserInfo.instance.GetCurrentCharacterStatusData().demonformStatus.EnableAddStatus(false);

		if(UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
		{
			if(UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO)
			{
				UI_CharManagement.instance.statusPanel.EnableDemonform(false);
			}
		}

		pcState.ReleaseDemonForm();
	}

	/// <summary>
	/// 변신 후 마력 부여 또는 해제시 Effect SetActive(false).
	/// </summary>
	public void ApplyDemonForm_Aura(bool _isEnable)
	{
		if(demonformSc != null)
		{
			demonformSc.EnableDemonAura(_isEnable);
		}
	}

	/// <summary>
	/// effect contents state controll
	/// </summary>
	public void ApplyDemonForm_Effect(bool _isEnable)
	{
		if(demonformSc != null)
		{
			demonformSc.EnableChangeStartEffect(_isEnable);
		}
	}

	/// <summary>
	/// effect contents state controll
	/// </summary>
	public void ReleaseDemonForm_Effect(bool _isEnable)
	{
		if(demonformSc != null)
		{
			demonformSc.EnableChangeEndEffect(_isEnable);
		}
	}

	/// <summary>
	/// Monster Knock Down.
	/// </summary>
	public void ApplyDemonForm_Roar()
	{
		// Knocks down every monster listed in the stored demonform strike that still exists, then
		// drops the strike so it runs only once.
		if(demonformRoar == null)
		{
			return;
		}

		List<CSPACKET_SKILLSTRUCK> knockDownList = demonformRoar.lst_info;
		WorldMap_Monster_Controller monsterCon = null;

		for(int i=0;i< knockDownList.Count;i++)
		{
			monsterCon = WorldMap_FieldManager.instance.GetMonsterController(knockDownList[i].objectID);

			if(monsterCon == null)
			{
				continue;
			}

			monsterCon.KnockDownHit(this.transform, this.objectID, knockDownList[i].newPos, knockDownList[i].damageType, knockDownList[i].damage,
				knockDownList[i].hp, 1, knockDownList[i].actionType, knockDownList[i].lstElementDamage);
		}

		demonformRoar = null;
	}
	#endregion

	#region Speech Bubble

	/// <summary>
	/// Needs the chat UI. The bubble slot is requested once and reused for later messages, coloured
	/// by chat type.
	/// </summary>
	public void SetSpeechBubble(ChatMessage _data)
	{
		if(UI_Chatting.instance == null)
		{
			return;
		}

		if(speech_bubbleKey == -1)
		{
			speech_bubbleKey = UI_SpeechBubbleManager.instance.AssignSpeechBubble();
		}

		Color _chatColor = Color.white;
		if(UI_Chatting.instance != null)
		{
			_chatColor = CommonMethod.GetChatTextColor(_data.m_chat_type);
		}
		
		UI_SpeechBubbleManager.instance.RegistUseBubble(speech_bubbleKey, this.gameObject, ui_nickName.transform, _data.m_message, _chatColor);
	}

	/// <summary>
	/// Frees the bubble slot, so a later message requests a new one.
	/// </summary>
	private void RemoveSpeechBubble()
	{
		if(UI_Chatting.instance == null)
		{
			return;
		}

		if(speech_bubbleKey != -1)
		{
			UI_SpeechBubbleManager.instance.UnRegistUseBubble(speech_bubbleKey);
			speech_bubbleKey = -1;
		}
	}

	#endregion

	#region Auto Hunting, Navigation
	/// <summary>
	/// Starts a navigation route: auto hunting stops, the route waits in _Navgation_Add, and the
	/// remaining-distance UI appears.
	/// </summary>
	public void Navgation_Add(PointInfo _nextPoint)
	{
		if(navController == null)
			return;

		if(IsAuto())
		{
			AutoStop();
		}

		StartCoroutine("_Navgation_Add", _nextPoint);

		UI_AutoHunting.instance.Display(true, UI_AutoHunting.eUIAutoHunting.REMAINDISTANCE, navController, _nextPoint.quest_id, _nextPoint._dest_sub_type);
	}

	private IEnumerator _Navgation_Add(PointInfo _nextPoint)
	{
		navgationAdding = true;

		// Waits until the player is IDLE and no attack request is pending, so the route does not
		// interrupt an action.
		while(pcState.curState != E_PC_State.IDLE || CheckSendPacket())
		{
			yield return null;
		}

		NavPlayer_Speed(unitData.moveSpeed);

		navController.NavRelease();
		navController.AddPoint(_nextPoint);
		Display_NavigationFX(true);

		navgationAdding = false;
	}

	/// <summary>
	/// Stops a pending route start and the navigation; status 0 also resets the quest slot effects.
	/// Unless _autoHunting is true, auto hunting stops as well. Returns false when there is no
	/// navigation.
	/// </summary>
	public bool Navigation_Stop(eSTATUSPLAYER_AUTOPILOT _eStatus = eSTATUSPLAYER_AUTOPILOT.NONE, bool _autoHunting = false)
	{
		StopCoroutine("_Navgation_Add");

		if(navController == null)
			return false;

		StopCoroutine("_Navgation_Add");

		navController.NavStop(_eStatus);
		Display_NavigationFX(false);

		if(UI_WorldQuest_Manager.instance != null && _eStatus == 0)
		{
			UI_WorldQuest_Manager.instance.Reset_SlotFX();
		}

		if(_autoHunting == false)
			AutoStop();

		return true;
	}

	public bool IsNavigation()
	{
		if(navController == null)
			return false;

		return navController.isMoving;
	}

	public void NavPlayer_Speed(float speed)
	{
		if(navController == null)
			return;

		navController.SetMoveSpeed(speed);
	}

	public void SetPrePosition(Vector3 _prePos)
	{
		prePos = _prePos;
	}

	public void Display_NavigationFX(bool bVisible)
	{
		if(navigationFX != null)
		{
			navigationFX.gameObject.SetActive(bVisible);
		}
	}

	public void Display_ChangeEquipFX(bool bVisible)
	{
		if(changeEquipFX != null) 
		{
			changeEquipFX.gameObject.SetActive(bVisible);
		}
	}

	public bool IsActive_WarpGate(Vector3 _pos)
	{
		if(navController == null)
			return false;

		return navController.IsActive_FieldArea(_pos);
	}

	public Vector3 GetCurrentNavMeshDestination()
	{
		if(navController != null)
		{
			return navController.GetCurrentNavMeshDestination();
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Resumes quest auto-pilot in two cases: navigation flagged a return after stopping, or the
	/// quest guide asked for a restart after a warp. Each case clears its own flag.
	/// </summary>
	public void RetureAutoPilot()
	{
		if(navController != null && navController.isMoving == false && navController.IsReturnAutoPilot())
		{
			if(NetworkData.UserInfo.instance != null && NetworkData.UserInfo.instance.IsAutoPilot() && QuestGuideManager.instance != null)
			{
				StartCoroutine(Call_Navigation_Auto());
				// 마지막 AutoPilot 플래그 초기화..
				navController.ResetReturnAutoPilot();
			}
		}
		else if(NetworkData.UserInfo.instance != null && NetworkData.UserInfo.instance.IsAutoPilot() && QuestGuideManager.instance.GetWarpEnterAfter_AutoStart() == true)
		{
			StartCoroutine(Call_Navigation_Auto());
			QuestGuideManager.instance.SetWarpEnterAfter_AutoStart(false);
		}
	}

	/// <summary>
	/// Starts path finding for the current quest.
	/// </summary>
	protected IEnumerator Call_Navigation_Auto()
	{
		QuestGuideManager.instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());
		yield return null;
	}

	public void NavReset_EnterPortal()
	{
		if(navController != null)
		{
			navController.ResetReturnAutoPilot();
		}
	}

	/// <summary>
	/// True only for the current quest's types 1 and 2.
	/// </summary>
	public bool Decision_Restart_AutoHunting()
	{
		bool a_bReturn = false;

		if(navController != null)
		{
			// 현재 퀘스트 정보로 체크
			QuestNodeInfo currQuestInfo = QuestGuideManager.instance.FindQuest_ID(NetworkData.UserInfo.instance.GetCurrentQuestID());
			if(currQuestInfo != null)
			{
				switch(currQuestInfo._qinfo.QuestMMO.questType)
				{
					case 1:
					case 2:
						a_bReturn = true;
						break;
				}
			}
		}

		return a_bReturn;
	}

	/// <summary>
	/// Toggles auto hunting for the local player. Quest slot effects reset when hunting ends up
	/// off; a start marks the manual click and clears forced quest movement; a mounted player is
	/// sent a dismount.
	/// </summary>
	private void BtnEventAutoHunting(GameObject _obj)
	{
		if(hunting == null)
		{
			return;
		}

		// 로컬 유저에 대해서만 Run
		if(!IsLocalPlayer())
			return;

		if(hunting.isAuto == false && hunting.IsAutoHuntingMode() == false)
		{
			UI_WorldQuest_Manager.instance.Reset_SlotFX();
		}

		hunting.UpdateAutoHuntingMode();

		if(hunting.isAuto == true)
		{
			isCkicked_AutoHunting = true;
			QuestGuideManager.instance.ResetUserForceGoto();
		}

		if(hunting.isAuto == false && hunting.IsAutoHuntingMode() == false)
		{
			UI_WorldQuest_Manager.instance.Reset_SlotFX();
		}

		// 현재 탈 것 탑승 중이라면 내려준다.
		if(pcState.IsRide == true)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Vehicle_GetOff(WorldMap_CM_Protocol.CM_VEHICLE_GETOFF));
		}
	}

	/// <summary>
	/// Always false for remote players.
	/// </summary>
	public bool IsAuto()
	{
		if(hunting == null)
		{
			return false;
		}

		if(!IsLocalPlayer())
			return false;

		return hunting.isAuto;
	}

	public bool IsAutoPause()
	{
		if(hunting == null)
		{
			return false;
		}

		if(!IsLocalPlayer())
			return false;

		return hunting.isPause;
	}

	/// <summary>
	/// Starts auto hunting for a quest; a mounted player is paused and dismounted first, so hunting
	/// resumes after ReleaseVehicle.
	/// </summary>
	public void AutoStart(QuestTitleType _questType = QuestTitleType.NONE, int _questTargetID = 0)
	{
		if(hunting == null || !IsLocalPlayer())
		{
			return;
		}

		hunting.Start(_questType, _questTargetID);

		// 현재 탈 것 탑승 중이라면 내려준다.
		if(pcState.IsRide == true)
		{
			AutoPause();

			WorldMap_PacketManager.instance.SendPacket(new Request_Vehicle_GetOff(WorldMap_CM_Protocol.CM_VEHICLE_GETOFF));
			Debug.LogWarning("Send Vehicle Get Off Packet");
		}
	}

	public void AutoPause()
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.Pause();
	}

	public void AutoRestart()
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.AutoRestart();
	}

	public void AutoStop()
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.Stop();
	}

	public void AutuHuntingChangeTarget(Transform _target)
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.ChangeTarget(_target);
	}

	public void SetAutoHuntingMode(int _battleType)
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.SetHuntingMode(_battleType);
	}

	/// <summary>
	/// 일반 몬스터 리스트 or 퀘스트 대상 몬스터 리스트 ON/OFF
	/// </summary>
	/// <param name="_mode"></param>
	public void SetQuestMonsterFind(bool _mode)
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		hunting.UpdateFindMode(_mode);
	}

	public bool IsAutoMode()
	{
		if(hunting == null)
		{
			return false;
		}

		if(!IsLocalPlayer())
			return false;

		return hunting.IsAutoMode();
	}

	/// <summary>
	/// Stops auto hunting and removes its effects; _Warp calls it before a scene change.
	/// </summary>
	public void AutoInit()
	{
		if(hunting == null)
		{
			return;
		}

		if(!IsLocalPlayer())
			return;

		AutoStop();
		hunting.DestroyEffect();
	}
	#endregion

	/// <summary>
	/// Needs ui_nickName; updates the marker shown on the name.
	/// </summary>
	public void SetPKState(int _pkState)
	{
		pkState = _pkState;

		UI_WorldMapNickName _nickScript = ui_nickName.GetComponent<UI_WorldMapNickName>();
		if(_nickScript == null)
		{
			return;
		}

		_nickScript.SetPKState(_pkState);
	}

	/// <summary>
	/// Updates the name marker and the weapon areas' attack mode; the local player's PK UI is
	/// refreshed too.
	/// </summary>
	public void SetPKMode(int _pkMode)
	{
		//Set
		pkMode = _pkMode;

		//UI Refresh
		UI_WorldMapNickName userUI_Emblem = ui_nickName.GetComponent<UI_WorldMapNickName>();
		if(userUI_Emblem != null)
		{
			userUI_Emblem.SetPKMode(_pkMode);
		}

		UpdateWeaponArea();          //스킬 대상 갱신

		if(isLocalPlayer == false)
			return;

		if(UI_UserInfo_mmo.instance != null)
		{
			UI_UserInfo_mmo.instance.ReceivePKModeChange(_pkMode);
		}
	}

	public void SetPkPoint(int _point)
	{
		pkPoint = _point;
	}

	/// <summary>
	/// Offers the local player to turn PK on when another player hits them while PK is off, at most
	/// once every 30 seconds. Confirming sends PK mode 1.
	/// </summary>
	public void PKShortCut(Transform _attacker)
	{
		if(IsLocalPlayer() == false)
		{
			return;
		}

		if(_attacker == null)
		{
			return;
		}

		// 실제 적용 시간이 되지 않으면 리턴
		if(Time.time - pkStateAutoChangeTime < PKSTATE_AUTO_CHANGE)
		{
			return;
		}

		// 공격자가 캐릭터인지
		if(!WorldMap_FieldManager.instance.CheckPlayer(_attacker))
			return;

		// pk Mode 가 없는 데

		if(pkMode > 0)
		{
			return;
		}

		WorldMap_PC_Controller attacker = _attacker.GetComponent<WorldMap_PC_Controller>();
		if(attacker == null)
		{
			return;
		}

		if(attacker.IsLocalPlayer() == true)
		{
			LogMgr.LogWarning(LogEnum.Default, "내가 내자신을 때렸다 왜??");
			return;
		}

		CommonMethod.CreateEventOpenTooltip_TwoBtn(CommonMethod.GetLocalText("IDS_Pk_WarningDesc", attacker.nickName),
			() => { ChangePkState(); }, null);

		pkStateAutoChangeTime = Time.time;
	}

	private void ChangePkState()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_Hero_PKMode(WorldMap_CM_Protocol.FIELD_CM_HERO_PKMODE, 1));
	}

	/// <summary>
	/// Pushes the PK mode to every weapon area; in modes 2 and 4, a picked party member is dropped
	/// as target and the marker is cleared.
	/// </summary>
	public void UpdateWeaponArea()
	{
		WorldMap_UnitweaponArea[] areas = GetComponentsInChildren<WorldMap_UnitweaponArea>();
		for(int i = 0; i < areas.Length; i++)
		{
			areas[i].SetAttackMode(pkMode);
		}

		if(pkMode == 2 || pkMode == 4)
		{
			if(pickingTarget != null)
			{
				uint objID = WorldMap_FieldManager.instance.GetTargetObjectID(pickingTarget);
				if(WorldMap_FieldManager.instance.CheckPlayer(objID))
				{
					WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetPlayerController(objID);
					if(player != null)
					{
						if(UI_Party_mmo.instance.CheckMyParty(player.objectID,player.nickName))
						{
							pickingTarget = null;
							UpdateTargetEffect(null);
						}
					}
				}
			}
		}

		if(pkMode == 2 || pkMode == 4)
		{
			if(pickingTarget != null)
			{
				uint objID = WorldMap_FieldManager.instance.GetTargetObjectID(pickingTarget);
				if(WorldMap_FieldManager.instance.CheckPlayer(objID))
				{
					WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetPlayerController(objID);
					if(player != null)
					{
						if(UI_Party_mmo.instance.CheckMyParty(player.objectID, player.nickName))
						{
							pickingTarget = null;
							UpdateTargetEffect(null);
						}
					}
				}
			}
		}
	}

	public override void ShowVictoryAction()
	{
		if(pcState != null)
		{
			pcState.ChangeState(E_PC_State.VICTORY);
		}
	}

	/// <summary>
	/// Attaches the level up effect to this player.
	/// </summary>
	public void LevelUp()
	{
		CommonMethod.AttachEffect(gameObject, "FX_CH_LevelUp");
	}

	public void AddHit(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _hitInfo)
	{
		que_Hit.Enqueue(_hitInfo);
	}

	/// <summary>
	/// Applies one queued hit. The attacker is looked up among players, and the steps that need an
	/// attacker skip themselves when none is found.
	/// </summary>
	public void HitEvent()
	{
		if(que_Hit.Count == 0)
		{
			return;
		}

		WorldMap_MonsterManager.WorldMap_HitInfo_Detail _info = que_Hit.Dequeue();

		// 어택커 구성..
		Transform attacker = WorldMap_FieldManager.instance.GetPlayer(_info.attackerID);
		BaseHit(attacker, _info.damageType, _info.damage, (int)_info.hp, _info.actionType, _info.newPos, _info.lst_ElementDamage);
	}

	/// <summary>
	/// 캐릭터 피격처리는 Animation Event 에 의존하기 때문에 agrument 로는 수행 x 
	/// </summary>
	/// <param name="_hitInfo"></param>
	public void SaveHitTarget(WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo)
	{
		// Keeps only ids that belong to monsters or players; other objects are skipped.
		List<uint> _saveTarget = new List<uint>();
		for(int i = 0; i < _hitInfo.lst_HitDetail.Count; i++)
		{
			// 90%가 스킬. 스킬도 새로운 처리 방식으로 변경 해가고 있음.
			if(WorldMap_FieldManager.instance.monsterMgr.CheckMonster(_hitInfo.lst_HitDetail[i].objectID) == false)
			{
				// 아이디가 플레이어 일 때.
				if(WorldMap_FieldManager.instance.CheckPlayer(_hitInfo.lst_HitDetail[i].objectID) == false)
				{
					// 몬스터 객체도 아니고 플레이어 객체도 아니다. 허수아비, 게이트, 기타 등등 오류.
					continue;
				}
			}

			// Monster Controller or Player Controller임이 확인 됨.
			_saveTarget.Add(_hitInfo.lst_HitDetail[i].objectID);
		}

		// 타격 대상이 1명 이상일 때
		if(_saveTarget.Count > 0)
		{
			// Queues the same list once per hit of the current section, so a three-hit section
			// with two targets adds three entries, each striking both targets when ObjectHit runs.
			int hitCount = TableManager.instance.GetCurSectionHitCount(_hitInfo.skillID, unitData.currentSkillSection);

			for(int j = 0; j < hitCount; j++)
			{
				que_HitTargetList.Enqueue(_saveTarget);
			}
		}
	}

	/// <summary>
	/// Queues the damage of one attack. Each target gets one detail per hit of the current section,
	/// with its HP stepped by UpdateHP for that hit, and the target lists are saved for ObjectHit.
	/// A section with 0 hits queues nothing.
	/// </summary>
	public void TargetStrike(WorldMap_MonsterManager.WorldMap_HitInfo _info)
	{
		int hitCount = TableManager.instance.GetCurSectionHitCount(_info.skillID, unitData.currentSkillSection);
		if(hitCount == 0)
		{
			return;
		}

		for(int i = 0; i < _info.lst_HitDetail.Count; i ++)
		{
			// 공격 패킷 넘버링으로 가져와야됨.
			// Info.cs 에 넘버링을 하는 생성자 선언.
			// 1인 상태로 오기 때문에 별 무리 없을 수 있는데...

			for(int j = 0; j < hitCount; j ++)
			{
				WorldMap_MonsterManager.WorldMap_HitInfo_Detail detail = _info.lst_HitDetail[i];
				detail.UpdateHP(j, hitCount);
				WorldMap_FieldManager.instance.AddHit(detail);
			}
		}

		SaveHitTarget(_info);
	}

	/// <summary>
	/// Strikes every target of the next queued hit and adds one combo per target.
	/// </summary>
	public void ObjectHit(bool _isSkill = false)
	{
		if(que_HitTargetList.Count == 0)
		{
			return;
		}

		List<uint> lst = que_HitTargetList.Dequeue();
		for(int i = 0; i < lst.Count; i++)
		{
			WorldMap_FieldManager.instance.Strike(lst[i]);

			// 시인성 문제로 콤보 추가. 필요 없을 때 삭제.
			UI_Combo.instance.AddCombo(objectID);
		}
	}

	public int GetObjectHitCount()
	{
		return que_HitTargetList.Count;
	}

	/// <summary>
	/// Flushes everything at once: all archer packets become queued hits, then every queued hit is
	/// struck. ResetUnit and SetVehicle call it.
	/// </summary>
	public void ObjectHitForce()
	{
		if(que_longAttackNormal != null && que_longAttackNormal.Count > 0)
		{
			// dequeue로 수행 하기 때문에 count값이 유동적임.
			int queCount = que_longAttackNormal.Count;
			for(int i = 0; i < queCount; i++)
			{
				Receive_Archer_NormalAttack archer = que_longAttackNormal.Dequeue();

				if(archer != null)
				{
					// 몬스터 타격 처리!!~~
					WorldMap_MonsterManager.WorldMap_HitInfo _info = new WorldMap_MonsterManager.WorldMap_HitInfo(archer, 1, WorldMap_FieldManager.instance.GetTargetObjectID(GetTargetMonster()));
					TargetStrike(_info);
				}
			}
		}

		if(que_HitTargetList != null)
		{
			// dequeue로 수행 하기 때문에 count값이 유동적임.
			int queCount = que_HitTargetList.Count;
			for(int i = 0; i < queCount; i++)
			{
				ObjectHit();
			}
		}
	}

	#region ############################
	#region Update Local Player

	/// <summary>
	/// picking & target, ray.
	/// GetMouseButtonDown.
	/// </summary>
	public void UpdatePicking()
	{
		// The ground check runs for the local player before touch handling.
		if(isLocalPlayer == true)
		{
			// Ray Pos AboveGround.
			AdjustAboveGround();
		}

		// Picking handles one to three touches; no touches or more than three are ignored.
		if(Input.touchCount == 0 || Input.touchCount > 3)
		{
			return;
		}

		if(SupportManager.instance != null && SupportManager.instance.IsSupport() == true)
			return;

		int selectIndex = -1;

		// Among touches that began this frame, the last one that is not over a UI layer is used.
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				UICamera.MouseOrTouch _touch = UICamera.GetTouch(i);
				if(_touch != null)
				{
					if(_touch.current != null)
					{
						if(CheckUI(_touch.current.layer))
						{
							continue;
						}
						else
						{
							selectIndex = i;
						}
					}
					else
					{
						selectIndex = i;
					}
				}
			}
		}

		if(selectIndex == -1)
			return;

		Touch touch = Input.GetTouch(selectIndex);
		Ray ray = Camera.main.ScreenPointToRay(touch.position);

		// Touches in the lower right corner are ignored; see CheckPickingArea.
		if(CheckPickingArea(touch.position) == false)
		{
			return;
		}

		RaycastHit hit;
		Transform preTarget = pickingTarget;

		// Casts 100 units against the Enemy and Player layers; a miss clears the target.
		if(Physics.Raycast(ray, out hit, 100, LayerMask.GetMask("Enemy") | LayerMask.GetMask("Player")))
		{
			WorldMap_Monster_Controller monster = hit.collider.gameObject.GetComponent<WorldMap_Monster_Controller>();
			if(monster == null)
			{
				monster = hit.collider.gameObject.GetComponentInParent<WorldMap_Monster_Controller>();
			}

			if(monster != null)
			{
				// Immune traps cannot be picked and clear the target instead.
				if(monster.isTrap == true && monster.immune == true)
				{
					monster = null;
					pickingTarget = null;

					// 피킹 타겟 갱신..
					UpdateTargetEffect(null);
				}
				else
				{
					pickingTarget = monster.transform;

					// 피킹 타겟 갱신..
					UpdateTargetEffect(pickingTarget);
				}

				// While hunting, the new pick becomes the hunt target; tapping the same monster
				// twice starts auto hunting.
				if(IsAuto())
				{
					AutuHuntingChangeTarget(pickingTarget);
				}
				else if(preTarget == pickingTarget)
				{
					BtnEventAutoHunting(null);
				}
			}

			// Players can be picked only in PK mode, never while the local player stands in a safe
			// zone, never the local player itself, and not party members in modes 2 and 4.
			if(pkMode > 0)
			{
				WorldMap_PC_Controller playerCon = hit.collider.gameObject.GetComponent<WorldMap_PC_Controller>();
				if(playerCon == null)
				{
					playerCon = hit.collider.gameObject.GetComponentInParent<WorldMap_PC_Controller>();
				}

				if(playerCon != null)
				{
					if(GlobalUtil.IsSafeZone(PlayerPrefs.GetInt("RegionCode"), this.transform.position) == true)
					{
						return;
					}

					// 로컬은 넘어가주자....
					if(playerCon.isLocalPlayer)
					{
						return;
					}

					if(pkMode == 2 || pkMode == 4)
					{
						if(UI_Party_mmo.instance.CheckMyParty(playerCon.objectID, playerCon.nickName))
						{
							pickingTarget = null;

							// 피킹 타겟 갱신..
							UpdateTargetEffect(null);

							return;
						}
					}

					pickingTarget = playerCon.transform;

					// 피킹 타겟 갱신..
					UpdateTargetEffect(pickingTarget);

					if(IsAuto())
					{
						AutuHuntingChangeTarget(pickingTarget);
					}
					else if(preTarget == pickingTarget)
					{
						BtnEventAutoHunting(null);
					}
				}
			}
		}
		else
		{
			// Clear Picking Target.
			ClearPickingTarget();

			// 피킹 타겟 갱신..
			UpdateTargetEffect(null);
		}
	}

	/// <summary>
	/// Puts the player on the ground at the region's default spawn by casting down from height 5
	/// onto the map collider, up to 100 units, then clears the underground timer.
	/// </summary>
	public void AdjustPosition() 
	{
		// Position 초기화.
		int regionCode = GlobalUtil.GetApplicationLoaded_Region();

		TableDataWorldRegion data = TableManager.instance.tableDataWorldRegion.GetData(regionCode);
		if(data != null) 
		{
			Vector3 defaultSpawnPos = new Vector3(data.defaultPosX, 5f, data.defaultPosZ);
			Ray ray = new Ray(defaultSpawnPos, Vector3.down);
			RaycastHit hit;
			// depth 제한 넣음 ( 100 ) 
			if(Physics.Raycast(ray, out hit, 100, LayerMask.GetMask("MMO_Map_Collider")) == true)
			{
				this.transform.position = hit.point;
			}
		}

		ResetUndergroundElapsedTime();
	}

	public void ResetUndergroundElapsedTime()
	{
		underGroundElapsedTime = 0f;
	}

	/// <summary>
	/// True while the underground timer is counting.
	/// </summary>
	public bool IsUnderground()
	{
		if(underGroundElapsedTime == 0f)
			return false;

		return true;
	}

	/// <summary>
	/// While the timer is zero, an ungrounded controller casts from 2 units above itself down to 98
	/// units below for the map collider; finding none starts the timer and asks the server for a
	/// start position. While counting, the timer runs for 5 seconds and then resets so the check
	/// can run again, so a character that stays underground sends about one request every 5
	/// seconds.
	/// </summary>
	private void AdjustAboveGround()
	{
		if(underGroundElapsedTime == 0f)
		{
			bool _isGround = controller.isGrounded;
			if(_isGround == false)
			{
				Vector3 rayPos = this.transform.position;
				rayPos.y += 2;

				Ray ray = new Ray(rayPos, Vector3.down);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100, LayerMask.GetMask("MMO_Map_Collider")) == true)
				{
					_isGround = true;
				}
			}

			// 내가 땅 밑으로 꺼지면..
			if(_isGround == false)
			{
				underGroundElapsedTime += Time.deltaTime;

				Request_AdjustStartPosition packet = new Request_AdjustStartPosition(WorldMap_CM_Protocol.CM_ADJUST_START_POSITION);
				WorldMap_PacketManager.instance.SendPacket(packet);
			}
		}
		else
		{
			// 5초 이하로 내려가면 땅이 너무 깊은 곳에 있던지, 잘못 나타나서 올라가지 못 하는 것.
			underGroundElapsedTime += Time.deltaTime;

			if(underGroundElapsedTime > 5f)
			{
				ResetUndergroundElapsedTime();
			}
		}
	}

	/// <summary>
	/// Rejects touches in the lower right area. On a 1920 by 1080 screen a touch with x above 1440
	/// and y below 432 is ignored, since touch y grows upward from the bottom.
	/// </summary>
	private bool CheckPickingArea(Vector3 _position)
	{
		float x = Screen.width * 0.75f;
		float y = Screen.height * 0.4f;

		// 제한구역.
		if(_position.x > x && _position.y < y)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Drops both targets, releases the marker and clears the hunting target.
	/// </summary>
	public void ClearPickingTarget()
	{
		target = null;
		pickingTarget = null;

		if(EffectManager.instance != null)
		{
			EffectManager.instance.Release(EffectType.MONSTER_TARGET, effectTarget);
			effectTarget = null;
		}

		if(hunting != null)
		{
			hunting.ChangeTarget(null);
		}
	}
	#endregion

	/// <summary>
	/// 마우스 Right picking or Target Change.
	/// 현재는 몬스터에 한해서만.
	/// </summary>
	/// <param name="_target"></param>
	/// 
	public void UpdateTargetEffect(Transform _target)
	{
		// 타겟 마크 생성.
		if(effectTarget == null)
		{
			EffectType effectType = EffectType.MONSTER_TARGET;
			if(WorldMap_FieldManager.instance.IsDungeon)
			{
				effectType = EffectType.MONSTER_TARGET;
			}

			// The marker is fetched lazily; if the pool returns nothing, the call ends.
			effectTarget = FetchEffect(effectType,false);
			
			if(effectTarget == null)
			{
				return;
			}
		}

		// 타겟 기존 선택 해제 시킴.
		if(_target == null)
		{
			// Null removes the marker and returns it to the pool, so the next target fetches a new
			// one.
			effectTarget.SetActive(false);
			EffectManager.instance.Release(EffectType.MONSTER_TARGET, effectTarget);
			effectTarget = null;
		}
		// Monster 타겟 전환.
		else
		{
			effectTarget.SetActive(true);

			Transform trans = _target.Find("SkillEffectParent/ButtEffect");
			if(trans == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "Not Found Path = SkillEffectParent/ButtEffect");
				return;
			}

			// Deactivate and ResetUnit search for the name FX_Marker001 to tell whether this unit
			// is the local player's target.
			effectTarget.name = "FX_Marker001";
			effectTarget.transform.parent = trans;
			effectTarget.transform.localPosition = new Vector3(0, 0.1f, 0);
			effectTarget.transform.localRotation = Quaternion.identity;

			Vector3 Scale = new Vector3(1.33f, 1.33f, 1.33f);
			effectTarget.transform.localScale = Scale;
		}
	}

	private bool CheckUI(int _layer)
	{
		// Touches over these layers belong to the UI and are not used for picking.
		if(_layer == LayerMask.NameToLayer("UI") || _layer == LayerMask.NameToLayer("Notify")
			|| _layer == LayerMask.NameToLayer("Chatting") || _layer == LayerMask.NameToLayer("CurtainUI"))
		{
			return true;
		}

		return false;
	}
	#endregion Update Local Player

	#region UI_Effect_Draw

	/// <summary>
	/// The local player's effects always show. For others the draw option decides: 1 shows party
	/// members, 2 guild members, 3 everyone, and any other value nobody.
	/// </summary>
	public override bool IsEffectVisible()
	{
		// 로컬 유저인 경우 항상 켜줌..
		if(IsLocalPlayer())
			return true;

		switch(GameOption.instance.GetEffectDrawType())
		{
            default: break;

            // On_Party = 1,
            case 1: if (playerGroup == E_Player_Group.PARTY) return true; break;

			// On_Guild = 2,
			case 2: if(playerGroup == E_Player_Group.GUILD) return true; break;

			// On_All = 3
			case 3: return true;
		}

		return false;
	}

	public void SetGroup(E_Player_Group group)
	{
		playerGroup = group;
	}
	#endregion

	#region Battle State

	/// <summary>
	/// battle 상태일 때  일정 시간 이후 평화 상태로 변화시킨다.
	/// </summary>
	private void UpdateBattleState()
	{
		// Battle ends BATTLE_STATE_END_TIME seconds after the last SetBattleState.
		if(IsBattleState)
		{
			float curTime = Time.time;

			if((curTime - battleStateTime) > BATTLE_STATE_END_TIME) 
			{
				SetBattleState(false);
			}

			battleStateTestTime += Time.deltaTime;
			if(battleStateTestTime > 1.0f) 
			{
				battleStateTestTime = 0;
			}
		}
	}
	/// <summary>
	/// 캐릭터의 battle state 설정.
	/// </summary>
	/// <param name="_battleState"></param>
	public void SetBattleState(bool _battleState = true)
	{
		// The timestamp is refreshed even when leaving battle.
		IsBattleState = _battleState;
		battleStateTime = Time.time;
		battleStateTestTime = 0;
	}

	/// <summary>
	/// 1 and 2 pick their message; any other index shows an empty key.
	/// </summary>
	public void BattleStateMessage(int _index)
	{
		string _message = string.Empty;
		switch(_index)
		{
			case 1:
				_message = "IDS_PK_BattleIng_CantMove";
				break;

			case 2:
				_message = "IDS_PK_BattleIng_CantUse";
				break;
		}
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText(_message));
	}
	#endregion Battle State

	/// <summary>
	/// Outside known field areas there is no step sound. Mounted players use the vehicle's sound
	/// for the ground type, and others pick one of the first three area sounds at random.
	/// </summary>
	public override string GetStepSound()
	{
		TableDataFieldArea fieldArea = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), transform.position);
		if(fieldArea == null)
		{
			return string.Empty;
		}

		// check mount 
		if(pcState.IsRide == true)
		{
			VehicleManager vm = GlobalUtil.GetVehicleManager();
			if(vm == null)
			{
				return string.Empty;
			}

			return vm.GetStepSound(this.vehicleID, fieldArea.groundType);
		}

		// Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2.
		return fieldArea.stepSound[UnityEngine.Random.Range(0, 3)]; 
	}

	/// <summary>
	/// Local player only, at 60 percent of the SFX volume when options exist.
	/// </summary>
	public override void PlayFootStepSound()
	{
		if(IsLocalPlayer() == false)
			return;

		string soundPath = GetStepSound();
		if(string.IsNullOrEmpty(soundPath))
		{
			return;
		}

		float volume = 1f;
		if(GameOption.instance != null) volume = GameOption.instance.GetSFXVolume() * 0.6f; //호출부에서 볼륨 체크 0.6

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundPath), volume);
	}

	#region == 오토 마이닝 ===
	// @brief : 오토 마이닝
	public void BtnEventAutoMine(GameObject _obj)
	{
		// Toggles auto collecting through the hunting helper.
		if(hunting == null)
		{
			return;
		}

		hunting.UpdateAutoCollect();
	}
	#endregion

	public void SetGuildInfo(string _guild_name, uint _guild_mark)
	{
		if(ui_nickName != null)
		{
			UI_WorldMapNickName _nickComponent = ui_nickName.GetComponent<UI_WorldMapNickName>();

			if(_nickComponent != null)
			{
				_nickComponent.SetGuildInfo(_guild_name, _guild_mark);
			}
		}
	}

	/// <summary>
	/// 부활 안내 UI를 띄운다.
	/// </summary>
	public void ShowDeadGuid()
	{
		// Never shown in PVP scenes.
		if(GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP))
		{
			return;
		}

		// The guide prefab is loaded, placed under the world map UI and initialised; the revival
		// flags are then cleared so it shows only once, and the death panel closes.
		GameObject go = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/DeadGuide", true, false)) as GameObject;
		if(go == null)
		{
			return;
		}

		go.transform.parent = UI_WorldMap.instance.transform.Find("UI");
		go.transform.position = Vector3.zero;
		go.transform.localScale = Vector3.one;

		UI_DeadGuide uiDeadGuide = go.GetComponent<UI_DeadGuide>();
		uiDeadGuide.Initialize();

		NetworkData.UserInfo.instance.revival = false;
		immedetlyDeadGuide = false;

		if(UI_WorldDie.instance != null)
		{
			UI_WorldDie.instance.Deactivate();
		}
	}

	#region PK Safety

	/// <summary>
	/// SafeZone 진입 체크.
	/// </summary>
	/// <returns></returns>
	IEnumerator UpdatePKZone()
	{
		// Gathers the current region's safe zones once, from table ids 1 to count; the loop then
		// checks the position every 0.5 seconds and, on a change, updates the mini map and shows a
		// tooltip.
		int regionCode = PlayerPrefs.GetInt("RegionCode");
		List<TableDataSafeZone> lstCurrentSafetyInfo = new List<TableDataSafeZone>();

		int safetyZoneCount = TableManager.instance.tableDataSafeZone.GetCount();
		TableDataSafeZone temp = null;
		for(int i = 0; i < safetyZoneCount; i++)
		{
			temp = TableManager.instance.tableDataSafeZone.GetData(i + 1);
			
			if(regionCode == temp.regionCode)
			{
				lstCurrentSafetyInfo.Add(temp);
			}
		}

		bool prePosSafeZone = GlobalUtil.IsSafeZone(lstCurrentSafetyInfo, transform.position);
		bool currentPosSafeZone = prePosSafeZone;

		ChangeSafetyZone(currentPosSafeZone);

		WaitForSeconds delay = new WaitForSeconds(0.5f);
		while(true)
		{
			currentPosSafeZone = GlobalUtil.IsSafeZone(lstCurrentSafetyInfo, transform.position);

			if(prePosSafeZone != currentPosSafeZone)
			{
				ChangeSafetyZone(currentPosSafeZone);

				string _message = (isInSafeZone) ? ("IDS_Map_MsgSafe") : ("IDS_Map_MsgPK");
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText(_message));
			}

			yield return delay;
			prePosSafeZone = currentPosSafeZone;
		}
	}

	/// <summary>
	/// Updates the mini map marker and isInSafeZone together.
	/// </summary>
	private void ChangeSafetyZone(bool _safeZone)
	{
		UI_WorldMiniMap.instance.UpdateSafeZone(_safeZone);

		isInSafeZone = _safeZone;
	}

	#endregion PK Safety

	/// <summary>
	/// 상태 및 오브젝트 리셋 (타캐릭터일 경우.)
	/// </summary>
	public void ResetUnit()
	{
		// Pending hits are flushed before the queues are cleared, so damage already received still
		// shows.
		ObjectHitForce();
		
		if(que_State != null)
		{
			que_State.Clear();
		}
		
		// long 화살 발사.
		if(que_longAttackNormal != null)
		{
			que_longAttackNormal.Clear();
		}

		if(que_normalAttack != null)
		{
			que_normalAttack.Clear();
		}

		if(que_skillHitMonster != null)
		{
			que_skillHitMonster.Clear();
		}

		if(que_Hit != null)
		{
			que_Hit.Clear();
		}

		if(ui_nickName != null)
		{
			ui_nickName = null;
		}

		if(nickCom != null)
		{
			nickCom = null;
		}

		if(unitData != null)
		{
			unitData.Clear();
		}

		if(buffState != null)
		{
			buffState.AllBuffClear();
		}

		if(pcState != null)
		{
			pcState.ChangeStateForce(E_PC_State.IDLE);
		}

		RemoveSpeechBubble();

		// Remote players lose their id and, if they carry the local player's marker, the local
		// target is cleared.
		if(IsLocalPlayer() == false)
		{
			objectID = 0;
			Transform trans = transform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
			if(trans != null)
			{
				WorldMap_PC_Controller localCon = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if(localCon != null)
				{
					localCon.ClearPickingTarget();
				}
			}
		}

		if(controller != null)
		{
			controller.enabled = false;
		}

		// The unit is parked far outside the map with its controller off until it is reused.
		gameObject.transform.position = new Vector3(-1000,0,-1000);
	}

	#region == Vehicle System ===

	public void SetVehicleID(int _id)
	{
		vehicleID = _id;
	}

	/// <summary>
	/// Mounts or dismounts visually and forces IDLE. For the local player it also updates the
	/// button icon and the navigation ride settings, stops any gadget action, sets the animator's
	/// Vehicle blend from the vehicle group and flushes pending hits.
	/// </summary>
	public void SetVehicle(bool _active)
	{
		pcState.IsRide = _active;
		UpdateVehicle();
		pcState.ChangeStateForce(E_PC_State.IDLE);

		string iconName = (_active == true ? "btn_riding_02" : "btn_riding_01");

		if(isLocalPlayer == true)
		{
			UI_ButtonIcons.SetButtonIcon(E_BUTTONS.VEHICLE, iconName);
			navController.SetRideSetting(vehicleID, pcState.IsRide);

			if(UI_Gadget_ActionButton.instance.gadgetActionStart == true)
			{
				UI_Gadget_ActionButton.instance.GadgetInteractionStop();
			}

			if(GlobalUtil.GetVehicleManager() != null)
			{
				int _selectBlend = GlobalUtil.GetVehicleManager().GetGroupID(vehicleID);
				animator.SetFloat("Vehicle", _selectBlend);
			}

			pcState.ResetAttack();
			ObjectHitForce();
		}
	}

	/// <summary>
	/// Dismounts: the mount goes back to the vehicle manager, the player snaps to the ground
	/// position, the off effect plays and paused auto hunting resumes.
	/// </summary>
	public void ReleaseVehicle()
	{
		pcState.IsRide = false;
		UpdateVehicle();
		if(GlobalUtil.GetVehicleManager() != null)
		{
			GlobalUtil.GetVehicleManager().ReleaseVehicle(transform.Find("Vehicle"), vehicleID);
		}
		
		pcState.ChangeStateForce(E_PC_State.IDLE);

		// 탈것에서 내릴 때 NavMesh위치로 캐릭터 위치 보정 ( 외부 이동, 포탈에서 스폰 등으로 Collider Setting이 밑에 있을 경우 바닥 위를 걷지 못하는 상황 보정하는 데 도움이 되지만, 상황에 따른 체크가 필요함 )
		Vector3 _position = transform.position;
		_position = GlobalUtil.GetWorldPosition(_position);
		transform.position = _position;

		GameObject _offEffect = EffectManager.instance.Fetch(EffectType.VEHICLE_OFF, true);
		if(_offEffect != null)
		{
			_offEffect.transform.position = transform.position;
		}

		navController.SetRideSetting(vehicleID, pcState.IsRide);

		if(IsAutoPause() == true)
		{
			AutoRestart();
		}
	}

	/// <summary>
	/// Dismounts only when riding.
	/// </summary>
	public void ChangeVehicle()
	{
		if(pcState.IsRide == true)
		{
			ReleaseVehicle();
		}
	}

	/// <summary>
	/// 탈 것 Transform 가져 오기.
	/// </summary>
	/// <returns></returns>
	private Transform GetVehicle()
	{
		// Loads the mount on first use and shows it with its appear effect; later calls reuse the
		// child named Vehicle.
		Transform vehicleTrasform = transform.Find("Vehicle");
		if(vehicleTrasform == null)
		{
			if(GlobalUtil.GetVehicleManager() != null)
			{
				vehicleTrasform = GlobalUtil.GetVehicleManager().LoadVehicle(transform, vehicleID, unitData.unitId);

				if(vehicleTrasform != null)
				{
					vehicleTrasform.gameObject.SetActive(true);
					ShowVehicleEffect(vehicleTrasform);
				}
			}

			return vehicleTrasform;
		}

		return vehicleTrasform;
	}

	/// <summary>
	/// Uses the given mount, or loads one when none is given.
	/// </summary>
	private Animator GetVehicleAnimator(Transform _vehicle = null)
	{
		if(_vehicle != null)
		{
			return _vehicle.GetComponent<Animator>();
		}

		_vehicle = GetVehicle();
		if(_vehicle == null)
		{
			return null;
		}

		return _vehicle.GetComponent<Animator>();
	}

	/// <summary>
	/// 탈 것 스펙에 따른 캐릭터 사이즈 변경 + 탈 것 포지션 설정
	/// </summary>
	public bool UpdateVehicle()
	{
		// Returns false without a mount or a vehicle manager.
		Transform vehicle = GetVehicle();

		if(vehicle == null)
		{
			return false;
		}

		VehicleManager VM = GlobalUtil.GetVehicleManager();

		if(VM == null)
		{
			return false;
		}

		// 캐릭터 컨트롤러 설정
		if(pcState.IsRide == true)
		{
			// Riding uses the vehicle's controller size; on foot the controller has a center at
			// 0.5 and a height of 1.0.
			controller.center = VM.GetPlayerCenter(vehicleID);
			controller.height = VM.GetCharacterControllerHeight(vehicleID);
		}
		else
		{
			controller.center = new Vector3(0, 0.5f, 0);
			controller.height = 1.0f;
		}

		// 탈것에 따른 플레이어 Postion
		switch(VM.GetVehicleType(vehicleID))
		{
			// Horse and wolf types lift the player by half the controller height, whether mounting
			// or dismounting; a height of 2 lifts the player by 1.
			case VehicleType.HORSE:
			case VehicleType.WOLF:
				{
					Vector3 pos = transform.position;
					pos.y += controller.height * 0.5f;
					transform.position = pos;
				}
				break;

			default:
				break;
		}

		// 탈 것 위치.
		vehicle.localPosition = VM.GetVechielPosition(vehicleID);
		vehicle.localRotation = VM.GetVehicleRotation(vehicleID);
		
		return true;
	}

	/// <summary>
	/// Sets the mount's State parameter to 1 for moving and 0 for standing.
	/// </summary>
	public void UpdateVehicleAnimation(bool _isMove)
	{
		Transform vehicle = GetVehicle();
		Animator vehicleAni = GetVehicleAnimator(vehicle);

		if(vehicle == null || vehicleAni == null)
		{
			return;
		}

		int _state = _isMove == true ? 1 : 0;
		vehicleAni.SetInteger("State", _state);
	}

	/// <summary>
	/// The mount starts white and fades to its normal emission.
	/// </summary>
	private void ShowVehicleEffect(Transform _transform)
	{
		SkinnedMeshRenderer ren = _transform.GetComponentInChildren<SkinnedMeshRenderer>();

		if(ren == null)
		{
			return;
		}

		// 하나만 있을 거?? 라는 생각에 0값으로 가져옴.
		ren.materials[0].SetColor("_Emit", Color.white);
		StartCoroutine("_ShowVehicleEffect", ren);
	}

	private IEnumerator _ShowVehicleEffect(SkinnedMeshRenderer _ren)
	{
		GameObject obj = EffectManager.instance.Fetch(EffectType.VEHICLE_ON, true);
		if(obj != null)
		{
			obj.transform.parent = _ren.transform;
			obj.transform.localPosition = Vector3.zero;
		}

		yield return new WaitForSeconds(0.1f);

		float offset = 0;
		Color color = Color.white;

		// Fades from white to black over one second of frame time.
		while(1 > offset)
		{
			color = Color.Lerp(Color.white, Color.black, offset);
			_ren.materials[0].SetColor("_Emit", color);

			offset += Time.deltaTime;
			yield return null;
		}

		_ren.materials[0].SetColor("_Emit", Color.black);
		EffectManager.instance.Release(EffectType.VEHICLE_ON, obj);
	}

	/// <summary>
	/// Sends get-on again when the local ride flag is set, the player owns a vehicle and the scene
	/// is a plain field.
	/// </summary>
	public void UpdateVehicleState()
	{
		// Packet 전송.
		if(NetworkData.UserInfo.instance.isRide == true && vehicleID > 0)
		{
			E_SceneType _loadedScene_Type = GlobalUtil.GetApplicationLoaded_SceneType();

			if(_loadedScene_Type == E_SceneType.DUNGEON)
			{
				return;
			}

			E_FIELDSCENE_SUBTYPE _loadedScene_Subtype = GlobalUtil.GetApplicationLoaded_SubSceneType();
			if(_loadedScene_Subtype != 0)
			{
				return;
			}

			WorldMap_PacketManager.instance.SendPacket(new Request_Vehicle_GetOn(WorldMap_CM_Protocol.CM_VEHICLE_GETON));
		}
	}

	// 탈것에 따른 ViewPos 설정
	private float GetVehicleNickName_Y_PosGab()
	{
		float addYpos = 0f;
		// Raises the name by 0.5 on horses and 0.4 on wolves, tigers and foxes; otherwise by 0.
		if(pcState.IsRide == true && GlobalUtil.GetVehicleManager() != null)
		{
			int _selectBlend = GlobalUtil.GetVehicleManager().GetGroupID(vehicleID);
			switch((VehicleType)_selectBlend)
			{
				case VehicleType.HORSE:
						addYpos = 0.5f;
						break;

				case VehicleType.WOLF:
						addYpos = 0.4f;
						break;

				case VehicleType.TIGER:
						addYpos = 0.4f;
						break;

				case VehicleType.FOX:
						addYpos = 0.4f;
						break;
			}
		}

		return addYpos;
	}
	#endregion	// Vehicle System

	#region Job Step

	/// <summary>
	/// Unknown job steps are ignored.
	/// </summary>
	public void SetJobStep(int _jobStep)
	{
		TableDataJobStep<int> TableData = TableManager.instance.tableDataJobStep.GetData(unitData.unitId, _jobStep);
		if(TableData == null)
		{
			return;
		}

		// 직업 단계를 저장해 준다.
		unitData.SetJobStep(_jobStep);

		UpdateWing();
	}

	/// <summary>
	/// 캐릭터 전직 상태 보여준다.
	/// </summary>
	public void SetHeroJobUpgradeUI(int _jobStep)
	{
		// Also refreshes the class upgrade UI when it is open.
		SetJobStep(_jobStep);

		// Update Character UI.
		if(UI_UpgradeClass.instance != null)
		{
			UI_UpgradeClass.instance.UpdateAllUI();
		}
	}

	/// <summary>
	/// 직업 승급에 사용될 날개
	/// </summary>
	/// <returns></returns>
	private GameObject AddWingObject(int _jobStep)
	{
		// 이전 날개 모습을 기억해 둔다.
		EffectType preWingType = wingType;

		// The wing type is a fixed effect offset plus jobStep - 2, so job step 2 maps to the first
		// wing effect. The previous type is kept so the old wing can be released.
		wingType = (EffectType)(490 + _jobStep - 2);
		GameObject wing = EffectManager.instance.Fetch(wingType, false);

		if(wing == null)
		{
			return null;
		}

		if(wingTransform == null)
		{
			wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		}

		// An existing wing is released under its old type before the new one is attached.
		Transform currWing = wingTransform.Find("Wing");
		if(currWing != null)
		{
			ReleaseWing(preWingType);
		}

		wingTransform.gameObject.SetActive(true);

		wing.SetActive(true);
		wing.transform.parent = wingTransform;
		wing.transform.localPosition = Vector3.zero;
		wing.transform.localRotation = Quaternion.identity;
		wing.transform.localScale = Vector3.one;

		// ReleaseWing finds the wing by the name Wing.
		wing.name = "Wing";

		return wing;
	}

	private void ReleaseWing(EffectType _effectType)
	{
		// Nothing is released when the job table has no row for the current step.
		TableDataJobStep<int> TableData = TableManager.instance.tableDataJobStep.GetData(unitData.unitId, unitData.jobStep);
		if(TableData == null)
		{
			return;
		}

		if(wingTransform == null)
		{
			wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		}

		Transform currWing = wingTransform.Find("Wing");
		if(currWing == null)
		{
			return;
		}

		// The wing is reparented to the effect manager before release.
		currWing.parent = EffectManager.instance.transform;
		EffectManager.instance.Release(_effectType, currWing.gameObject);
	}
	/// <summary>
	/// The visibleWing option decides: 0 shows no wings, 1 shows only the local player's, and any
	/// other value shows all; players at job step 1 or below never show one.
	/// </summary>
	public override void UpdateWing()
	{
		// 0 : No
		// 1 : Other
		// 2 : Always.
		int _iWingType = GameOption.instance.visibleWing;

		if(_iWingType == 0)
		{
			ReleaseWing(wingType);
			return;
		}
		else if(_iWingType == 1)
		{
			if(!isLocalPlayer)
			{
				ReleaseWing(wingType);
				return;
			}
		}

		if(unitData.jobStep <= 1)
		{
			ReleaseWing(wingType);
			return;
		}

		AddWingObject(unitData.jobStep);
	}

	#endregion

	#region Battle Catch

	/// <summary>
	/// Polls every 0.2 seconds while no grab request is pending. A battle catch button appears when
	/// a stunned, holdable monster is within its collider radius plus 0.5. The button is destroyed
	/// when the target is lost, not stunned or not holdable; a target out of range keeps the
	/// current button.
	/// </summary>
	IEnumerator _EventBattleCatch()
	{
		GameObject button = null;

		while(true)
		{
			yield return new WaitForSeconds(0.2f);

			if(sendBackholdPacket == true)
			{
				continue;
			}

			backHoldTarget = GetBackHoldTarget();
			if(backHoldTarget == null)
			{
				if(button != null)
				{
					Destroy(button);
					button = null;
				}

				continue;
			}

			WorldMap_Monster_Controller mon = backHoldTarget.GetComponentInParent<WorldMap_Monster_Controller>();
			if(mon == null)
			{
				continue;
			}

			float dist = Vector3.Distance(transform.position, backHoldTarget.position);
			if(dist > mon.CHECKCOLLIDERRADIUS + 0.5f)
			{
				continue;
			}

			// 스턴 상태가 아니면 Activity 해제.
			if(mon.buffState.CheckBuff(StateAttribute.STUN) == false)
			{
				if(button != null)
				{
					Destroy(button);
					button = null;
				}

				continue;
			}

			// 캡처가 불가능이면 Activity 해제.
			if(mon.battleAttribute.canBackHold == false)
			{
				if(button != null)
				{
					Destroy(button);
					button = null;
				}

				continue;
			}

		
			if(button == null)
			{
				// Creates the button once, places it at a fixed UI position and wires it to
				// EventBattleCatch.
				button = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Util/BattleCatchButton", false, false)) as GameObject;
				Transform t = button.transform;
				t.name = "btn_BattleCatch";
				t.parent = UI_WorldMap.instance.GetFieldParent();
				t.localPosition = new Vector3(115, 55, 0);
				t.localScale = Vector3.one;

				// 이벤트 처리.
				UIEventTrigger uiTrigger = t.GetComponentInChildren<UIEventTrigger>();
				uiTrigger.onClick.Add(new EventDelegate(this, "EventBattleCatch"));
			}
		}
	}

	/// <summary>
	/// Sends the grab from the battle catch button. A pending skill or any state other than IDLE,
	/// MOVE or ATTACK blocks it; otherwise the button is destroyed and, if the monster is still
	/// stunned, the grab request goes out.
	/// </summary>
	private void EventBattleCatch()
	{
		if(backHoldTarget == null)
		{
			return;
		}

		if(sendSkillPacket == true)
		{
			UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			return;
		}

		// 스킬 공격 중.
		if(pcState.curState != E_PC_State.IDLE && pcState.curState != E_PC_State.MOVE && pcState.curState != E_PC_State.ATTACK)
		{
			UI_Buttons.instance.SetButtonMessage(CommonMethod.GetLocalText("IDS_BattleSkill_Tip1"));
			return;
		}

		Destroy(UI_WorldMap.instance.GetFieldParent().Find("btn_BattleCatch").gameObject);

		WorldMap_Monster_Controller mon = backHoldTarget.GetComponent<WorldMap_Monster_Controller>();
		// 스턴 상태가 아니면 패킷 보내지 않기.
		if(mon.buffState.CheckBuff(StateAttribute.STUN) == false)
		{
			return;
		}

		pcState.SendGrabAttackPacket(mon.objectID);
		sendBackholdPacket = true;

		return;
	}
	#endregion
}
