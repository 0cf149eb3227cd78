/*
 * Drives one hero on the world-map lobby, either the local player or a remote one, chosen by the
 * flag passed to Initialize. Initialize fills identity, guild and vehicle data from a lobby hero
 * packet, adds unit-data and buff components, creates the floating nickname label, and picks which
 * per-frame movement routine Update runs. The local routine reads input or autopilot and sends
 * throttled move packets built from prePos and preNetDir. The remote routine walks toward
 * positions dequeued from que_Move, which PacketProcess fills. The remaining methods keep quick
 * slots, potions, vehicles, wings, buffs and the nickname UI in step with server packets;
 * Initialize must run before them because they use unitData, buffState and nickNameLabel.
 */
using UnityEngine;
using MMO;
using System.Collections;
using System.Collections.Generic;
using System;

public class WorldMap_PC_LobbyController : PC_LobbyController
{
	/// <summary>
	/// Server object id copied from the hero packet; also passed to the nickname label so it can
	/// identify this hero.
	/// </summary>
	public uint objectID;
	public string nickName;
	public int characterID;

	protected Transform nickNameT;
	protected GameObject nickNameLabel;

	/// <summary>
	/// Every received packet other than map moves is queued here by PacketProcess.
	/// </summary>
	private Queue<ReceivePacket> que_packet = new Queue<ReceivePacket>();
	/// <summary>
	/// Map-move packets for a remote hero; Network_Move takes at most one per frame through
	/// UpdateNetworkMoveInfo.
	/// </summary>
	private Queue<ReceivePacket> que_Move = new Queue<ReceivePacket>();

	/// <summary>
	/// Direction sent in the last move packet; a zero here plus a zero new direction suppresses
	/// further stop packets while idle.
	/// </summary>
	private Vector2 preNetDir = Vector2.zero;
	/// <summary>
	/// Position at the last send or warp; the local autopilot derives its reported heading from the
	/// travel since this point.
	/// </summary>
	private Vector3 prePos;

    /// <summary>
    /// Per-frame movement callback; Initialize binds it to MoveInput for the local player or
    /// Network_Move for remote heroes, and Update skips it while null.
    /// </summary>
    public delegate void UpdateMoveInput();
	private UpdateMoveInput updateInput;

	/// <summary>
	/// Target position and direction from the latest remote move packet; netPos keeps the hero's
	/// current height so only x and z steer it.
	/// </summary>
	private Vector3 netPos;
	private Vector2 netDir;

	public bool localUser;
	public int level;

	/// <summary>
	/// Guild name, grade and occupied castle id copied from the hero packet in Initialize.
	/// </summary>
	public string guildName { get; set; }
	public int guildGrade { get; private set; }
	public int guildOccupyCastleID { get; set; }

	/// <summary>
	/// Seconds since the last sent move packet; Update adds frame time and SendMovePacket sends
	/// nothing until it passes 0.2.
	/// </summary>
	private float sendMoveTime = 0f;

	/// <summary>
	/// Zero means no recovery is in progress; any other value counts seconds since an underground
	/// recovery request was sent.
	/// </summary>
	private float underGroundElapsedTime = 0f;	// 지하에 빠진 상태를 체크하기 위한 값

	/// <summary>
	/// While set, MoveInput keeps the hero idle, stops autopilot and sends nothing.
	/// </summary>
	protected bool isWarp = false;
	/// <summary>
	/// Protocol code of the pending warp request; ResetWarpFromPacketError compares error codes
	/// against it, and Initialize sets it to -1.
	/// </summary>
	private int warpPacketCode = 0;
	/// <summary>
	/// Static, so the camera found by GetCamera is cached once and shared by every instance of this
	/// class.
	/// </summary>
	private static Camera _camera = null;
	private Camera_Test myCamera;

	private WorldMap_BuffState buffState;
	private WorldMap_UnitData unitData;

	public Transform wingTransform;
	public EffectType wingType { get; private set; }

	/// <summary>
	/// True while mounted; MoveInput and Network_Move use it to add 2 to the animator MoveState,
	/// giving 0 idle, 1 run, 2 mounted idle, 3 mounted run.
	/// </summary>
	public bool isRide { get; private set; }
	public int vehicleID { get; private set; }

	// 자기가산템에 붙을 이팩트 Parent Node
	public Transform EnChantNode_Parent;
	public GameObject EnChantNode;


	public float _cameradis;
	public float _basedis;

	/// <summary>
	/// True when the loaded scene is the guild lobby; the nickname then uses a fixed viewport
	/// height plus guildposy instead of the FOV table.
	/// </summary>
	private bool isguildstate;
	private float guildposy;
	/// <summary>
	/// Points at one of the four six-entry class tables below; only the local player with one of
	/// those four character types gets it assigned.
	/// </summary>
	private float[] cameraposY;

	private const float pressSkillBtnDuration = 1;
	/// <summary>
	/// Long-press tooltip coroutine per skill slot index 0 to 2, kept so a button release can stop
	/// the matching one.
	/// </summary>
	private Dictionary<int, IEnumerator> listPressSkillCoroutine = new Dictionary<int, IEnumerator>(3);


	/// <summary>
	/// Key of the speech bubble held by this hero; -1 means none is assigned.
	/// </summary>
	private int speech_bubbleKey = -1;

    /// <summary>
    /// Nickname viewport heights per FOV step for each class, indexed by the value derived from the
    /// camera FOV in Update.
    /// </summary>
    float[] cameraWarriarY = new float[] { 0.87f, 0.72f, 0.65f, 0.63f, 0.62f, 0.60f };
    float[] cameraMachoY = new float[] { 0.91f, 0.73f, 0.68f, 0.64f, 0.62f, 0.61f };
    float[] cameraBowY = new float[] { 0.80f, 0.71f, 0.63f, 0.61f, 0.6f, 0.58f };
    float[] cameraSorcererY = new float[] { 0.78f, 0.7f, 0.62f, 0.6f, 0.59f, 0.58f };

    /// <summary>
    /// Quick slot index to item id; an id of 0 marks a slot that has an entry but holds no item.
    /// </summary>
    private Dictionary<uint, uint> dic_quickSlotItem = new Dictionary<uint, uint>();

	public override void Awake()
	{
		base.Awake();

		// Anchor bone the nickname label follows; it stays null when the model has no child named
		// NickName, and Update then skips placement.
		nickNameT = transform.Find("NickName");
		prePos = Vector3.zero;
		updateInput = null;

		// Bone that enchant effects attach to; SetEnchantEff hands it to the user info together
		// with the fetched effect.
		EnChantNode_Parent = transform.Find("root_bone/Bip001/Bip001 Prop1");
		EnChantNode = null;
	}

	public override void Start()
	{
		base.Start();

		// Starts the remote target at the spawn point so a remote hero stays put until its first
		// move packet arrives.
		netPos = transform.position;
		netDir = Vector2.zero;
		if (null == myCamera && null != Camera.main && null != Camera.main.gameObject)
		{
			myCamera = Camera.main.gameObject.GetComponent<Camera_Test>();
		}

		wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
	}

	public override void Update()
	{
		// Counted before the early returns so the move-send throttle keeps running even on frames
		// where the label is not placed.
		sendMoveTime += Time.deltaTime;

        if (Camera.main == null || nickNameLabel == null)
            return;
         
        if (UI_Camera.GetCurrentCamera(nickNameLabel.transform) == null)
            return;

        if (updateInput != null)
        {
            updateInput.Invoke();
        }

        if (UI_Camera.GetCurrentCamera(nickNameLabel.transform) != null && nickNameLabel != null && nickNameT != null)
        {
            // With the free camera, the anchor (raised by the mount offset) is projected to the
            // screen by the main camera and back into the world by the UI camera.
            if (GlobalUtil.GetUseFreeCamera() == true)
            {
                nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(new Vector3(nickNameT.position.x, nickNameT.position.y + GetVehicleNickName_Y_PosGab(),
                    nickNameT.position.z)));
            }
            else
            {
                // The local player's label sits at a fixed viewport point, since the camera
                // follows that player; remote labels track their anchor.
                if (localUser == true)
                {
                    if (GlobalUtil.GetUseFreeCamera() == true)
                    {
                        float campercent = GameOption.instance.GetCameraFOV();
                        if (isguildstate == false)
                        {
                            int arry = ((int)(Mathf.RoundToInt(campercent * 0.1f) * 10 - 20) / 10);
                            if (0 > arry)
                            { arry = 0; }

                            float nicknamey = cameraposY[arry];
                            if (MainCameraManager.instance.isOpenChat == true)
                            {
                                nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.67f, nicknamey, 4));
                            }
                            else
                            {
                                nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.5f, nicknamey, 4));
                            }
                        }
                        else
                        {
                            if (MainCameraManager.instance.isOpenChat == true)
                            {
                                nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.67f, 0.55f + guildposy, 4));
                            }
                            else
                            {
                                nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.5f, 0.55f + guildposy, 4));
                            }
                        }
                    }
                    else
                    {
                        // Retried here because the main camera may not carry Camera_Test yet when
                        // Start runs.
                        if (null == myCamera && null != Camera.main && null != Camera.main.gameObject)
                        {
                            myCamera = Camera.main.gameObject.GetComponent<Camera_Test>();
                        }

                        if (myCamera != null)
                        {
                            float campercent = GameOption.instance.GetCameraFOV();

                            if (isguildstate == false)
                            {
                                // Turns the FOV into a table index: FOV 47 gives round(4.7)=5,
                                // then 5*10-20=30, then 30/10=3, so entry 3; FOV 10 gives -1,
                                // which is raised to 0.
                                int arry = ((int)(Mathf.RoundToInt(campercent * 0.1f) * 10 - 20) / 10);
                                if (0 > arry)
                                { arry = 0; }

                                float nicknamey = cameraposY[arry];
                                // With the chat panel open, the label moves right to 0.67 of the
                                // viewport width instead of the 0.5 centre.
                                if (myCamera.isOpenChat == true)
                                {
                                    nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.67f, nicknamey, 4));
                                }
                                else
                                {
                                    nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.5f, nicknamey, 4));
                                }

                            }
                            else
                            {
                                if (myCamera.isOpenChat == true)
                                {
                                    nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.67f, 0.55f + guildposy, 4));
                                }
                                else
                                {
                                    nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.5f, 0.55f + guildposy, 4));

                                }

                            }
                        }
                        else
                        {
                            // Fallback fixed position when no Camera_Test is found.
                            nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(new Vector3(0.5f, 0.65f, 4));
                        }
                    }
                }
                else
                {
                    // Remote heroes: the anchor's viewport position under the main camera is
                    // reused as a viewport point on the UI camera.
                    nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(nickNameLabel.transform).ViewportToWorldPoint(Camera.main.WorldToViewportPoint(nickNameT.position));
                }
            }
        }
	}

	public Camera GetCamera()
	{
		// The first call walks up from the label to its root object and caches the first Camera
		// found beneath it.
		if(_camera != null) return _camera;

		Transform node = nickNameLabel.transform;
		while(node.parent != null){
			node = node.parent;
		}

		_camera = node.GetComponentInChildren<Camera>();
		return _camera;
	}

	public override void OnDestroy()
	{
		// Drops any packets still queued so none are handled after the hero is gone.
		que_packet.Clear();
		que_Move.Clear();
	}

	public void Initialize(CSPACKET_LOBBY_HEROINFO info, bool _localUser)
	{
		objectID = info.object_id;
		nickName = info.nickName;
		characterID = (int)info.character;
		level = info.level;
		guildName = info.guild_name;
		guildGrade = info.grade_in_guild;
		guildOccupyCastleID = (int)info.guildOccupyCastleID;


		// unitData and buffState are added here, so SetHP, SetJobStep, SetVehicle and the buff
		// methods need Initialize to have run first.
		unitData = gameObject.AddComponent<WorldMap_UnitData>();
		unitData.unitType = UnitDataType.PLAYER;
		unitData.unitId = (int)info.character;

		buffState = gameObject.AddComponent<WorldMap_BuffState>();
		buffState.Initialize(transform, _localUser);

		CharacterController charController = GetComponent<CharacterController>();
		// Sizes the navigation agent from the CharacterController's radius and height.
		navController.Initialize(charController.radius, charController.height);


		UI_Buttons.instance.SetActiveGameObject(E_BUTTONS.ITEM_QUICK_SLOT2, "lbl_AutoText", false);
		// Remote heroes replay server moves; the local player reads input and sends its own moves.
		if (_localUser == false)
		{
			updateInput = new UpdateMoveInput(Network_Move);
		}
		else
		{
			updateInput = new UpdateMoveInput(MoveInput);
		}

		localUser = _localUser;
		if (_localUser == true)
		{
			// A far-off point unequal to any spawn, so the first autopilot frame sees the hero as
			// having moved since prePos.
			prePos = new Vector3(9999, 0, 9999);

			// Character types other than these four leave cameraposY and guildposy unset.
			switch (info.character)
			{
				case TableDataBaseCharacter.KNIGHT_MALE:
					cameraposY = cameraWarriarY;
                    guildposy = 0.05f;
					break;
				case TableDataBaseCharacter.KNIGHT_FEMALE:
					cameraposY = cameraMachoY;
                    guildposy = 0.15f;
					break;
				case TableDataBaseCharacter.ARCHER:
					cameraposY = cameraBowY;
                    guildposy = 0.05f;
					break;
				case TableDataBaseCharacter.WIZARD:
					cameraposY = cameraSorcererY;
                    guildposy = 0f;
					break;
			}
		}
		underGroundElapsedTime = 0f;

		sendMoveTime = 0f;

		// Creates the label under the world-map nickname root and fills it from the packet; guild
		// display is on whenever the guild name is not empty.
		nickNameLabel = GlobalUtil.CreateNickName(UI_WorldMap.instance.GetTranNickName());
		nickNameLabel.transform.localScale = Vector3.one;
		nickNameLabel.transform.localPosition = Vector3.one;
		UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
		if(nick) {
			var nickInfo = new UI_WorldMapNickName.Info();
			nickInfo.objectID = objectID;
			nickInfo.nick_name = nickName;
			nickInfo.guild_name = info.guild_name;
			// Compared with string.Empty, so a null guild name also sets the guild flag.
			nickInfo.guild = (nickInfo.guild_name != string.Empty);

			TableDataGuildFlag guildInfo = TableManager.instance.tableDataGuildFlag.GetData((int)info.guild_icon_id);
			if (guildInfo != null)
			{
				nickInfo.guild_icon = guildInfo.sprite_name;
			}
			nickInfo.state = info.mode;
            nickInfo.grade_in_guild = info.grade_in_guild;
			nickInfo.title = GetName_NickTitle((int)info.title_id);
			nick.SetInfo(nickInfo);
			nick.SetPKState(info.pkState);
			nick.SetCastleInfo(info.grade_in_guild, (int)info.guildOccupyCastleID);
		}

		// Button handlers and the revival guide belong only to the locally controlled hero.
		if (localUser == true)
		{
			RegistButtonEvent();
			if (NetworkData.UserInfo.instance.revival)
			{
				ShowDeadGuid();
			}
		}


		// Enchant levels of 10 and above attach an effect; lower levels hide it.
		SetEnchantEff(info.EnchantEffectLevel);

        E_SceneType selectScene = GlobalUtil.GetApplicationLoaded_SceneType();
        if (selectScene == E_SceneType.GUILDLOBBY)
        {
            isguildstate = true;
        }
        else
        {
            isguildstate = false;
        }

        vehicleID = (int)info.vehicleID;

        // A packet with vehicleOn equal to 1 mounts at once, and the global ride flag is then
        // cleared.
        if(info.vehicleOn == 1)
        {
            SetVehicle((int)info.vehicleID);
            NetworkData.UserInfo.instance.isRide = false;
        }

        SetJobStep(info.jobStep);

        // Set last, so a warp error reported before any warp request does not match a code of 0.
        warpPacketCode = -1;

	}

	public void SetHP(int _hp, int _maxHP)
	{
		// Updates the unit data, then the user-info HP bar when that UI exists.
		unitData.SetUnitHP(_hp, _maxHP);

		if (UI_UserInfo_mmo.instance != null)
			UI_UserInfo_mmo.instance.SetHp(_hp, _maxHP);
	}

	public void SetMaxHP()
	{
		if (UI_UserInfo_mmo.instance != null)
			UI_UserInfo_mmo.instance.SetHp(unitData.maxHp, unitData.maxHp);
	}

	public void SetPkState(int _pkState)
	{
		if (nickNameLabel != null)
		{
			UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
			if (nick != null)
			{
				nick.SetPKState(_pkState);
			}
		}
	}

	public void SetNickName(string name)
	{
		this.nickName = name;
		if (nickNameLabel != null)
		{
			UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
			if (nick != null)
			{
				nick.SetNickName(name);
			}
		}
	}

	public void SetGuildInfo(string _guild_name, uint _guild_mark)
	{
		if (nickNameLabel != null)
		{
			UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
			if (nick != null)
			{
				nick.SetGuildInfo(_guild_name, _guild_mark);
			}
		}

		// This writes this hero's own guild name, so a remote hero's update leaves the local
		// player's name alone.
		guildName = _guild_name;
	}

	public void SetEnchantEff(int enachantnum)
	{
		// The effect is fetched once and kept: level 12 fetches it, a later 9 only deactivates it,
		// and a later 10 reuses the same object.
		if (10 <= enachantnum)
		{
			if (EnChantNode == null)
			{
				if (null != EffectManager.instance)
				{
					EnChantNode = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(this.characterID), new Vector3(0.0f,0.0f,0.0f), Quaternion.identity, false);
				}
			}
			// Attachment and level handling go through the user info, using the bone found in
			// Awake.
			if (null != EnChantNode)
			{
				NetworkData.UserInfo.instance.SetEnchantEff(this.EnChantNode_Parent, this.EnChantNode, enachantnum);
			}
		}
		else
		{
			if (EnChantNode != null)
			{
				EnChantNode.SetActive(false);
			}
		}
	}

	public string GetName_NickTitle(int _id)
	{
		TableDataBaseTitle data = TableManager.instance.tableDataBaseTitle.GetData(_id);
		if (data != null)
		{
			return CommonMethod.GetLocalText(data.name);
		}

		return string.Empty;
	}

	public void SetNickTitle(int _id)
	{
		UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
		if (nick != null)
		{
			nick.SetTitle(GetName_NickTitle(_id));
		}
	}

	public void Destroy()
	{
		GameObject.Destroy(nickNameLabel.gameObject);

		RemoveSpeechBubble();
	}

	public void RegistButtonEvent()
	{
		UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnEventActionButton;
		UI_Buttons.GetEventListener(E_BUTTONS.DODGE).onClick += BtnEventActionButton;
		UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT1).onClick += BtnEventUsePotion;
		UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT2).onClick += BtnEventUseTalisman;
		UI_Buttons.GetEventListener(E_BUTTONS.AUTO).onClick += BtnEventActionButton;

		UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onClick += BtnEventSkill1;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL2).onClick += BtnEventSkill2;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL3).onClick += BtnEventSkill3;

		UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onPress += BtnEventPressSkill1;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL2).onPress += BtnEventPressSkill2;
		UI_Buttons.GetEventListener(E_BUTTONS.SKILL3).onPress += BtnEventPressSkill3;

		UI_Buttons.GetEventListener(E_BUTTONS.VEHICLE).onClick += BtnEventVehicle;
		UI_Buttons.GetEventListener(E_BUTTONS.TARGET).onClick += BtnEventTarget;
	}

	string GetUseButtonMessage(string _lobbyMessage, string _guildMessage)
	{
		E_SceneType selectScene = GlobalUtil.GetApplicationLoaded_SceneType();

		// Lobby and base scenes use the lobby text key, guild lobby and guild scenes the guild
		// key; any other scene returns an empty string.
		if (selectScene == E_SceneType.LOBBY || selectScene == E_SceneType.BASE)
			return CommonMethod.GetLocalText(_lobbyMessage);
		else if (selectScene == E_SceneType.GUILDLOBBY || selectScene == E_SceneType.GUILD)
			return CommonMethod.GetLocalText(_guildMessage);

		// Empty result for scenes outside the four handled ones.
		return string.Empty;
	}

	void BtnEventActionButton(GameObject _obj)
	{
		CommonMethod.CreateEventOpenSystemNotice(GetUseButtonMessage("IDS_Lobby_Msg_NotAttack", "IDS_Guild_Msg_NotAttack"));
	}

	/// <summary>
	/// Slot 0 counts as set whenever it has a dictionary entry, even one holding item id 0; then
	/// only a notice is shown, otherwise the consumables window opens.
	/// </summary>
	void BtnEventUsePotion(GameObject _btn)
	{
		// 슬롯에 설정된 아이템이 존재할때
        if(dic_quickSlotItem.ContainsKey(0))
		{
			// 아이템 창이 뜨지 않는 메시지 출력
			CommonMethod.CreateEventOpenSystemNotice(GetUseButtonMessage("IDS_System_Msg_LobbyItem", "IDS_Guild_Msg_LobbyItem"));
		}
		else
		{
            SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
		}
	}

	/// <summary>
	/// Slot 1 opens the consumables window when it has no entry or its item is no longer in the
	/// inventory; otherwise it shows the notice.
	/// </summary>
	void BtnEventUseTalisman(GameObject _btn)
	{
		// 슬롯에 설정된 아이템이 존재하지 않을때
		if(!dic_quickSlotItem.ContainsKey(1))
		{
            SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
			return;
		}
		CommonClass.ItemInfo checkItem = GameItem.instance.GetInventoryItem((long)(dic_quickSlotItem[1]));
		if (checkItem == null)
		{
            SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
			return;
		}
		else
		{
			// 아이템 창이 뜨지 않는 메시지 출력
			CommonMethod.CreateEventOpenSystemNotice(GetUseButtonMessage("IDS_System_Msg_LobbyItem", "IDS_Guild_Msg_LobbyItem"));
		}
	}

	void BtnEventSkill1(GameObject _btn)
	{
        //일반 공격일때는 스킬창 오픈
        int nSkillID = 0;

        // Selected skills are keyed by the slot index as a string; a missing key counts as skill
        // 0.
        if (NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey("0"))
        {
            nSkillID = NetworkData.UserInfo.instance.Character.SelectSkills["0"];
        }

        // An empty slot opens the active-skill window; a slot with a skill only shows the
        // cannot-attack notice.
        if (nSkillID == 0)
        {
            UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
        }
        else
        {
            BtnEventActionButton(null);
        }
	}

	void BtnEventSkill2(GameObject _btn)
	{
		//일반 공격일때는 스킬창 오픈
		int nSkillID = 0;

        if (NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey("1"))
        {
            nSkillID = NetworkData.UserInfo.instance.Character.SelectSkills["1"];
        }

		if (nSkillID == 0)
		{
			UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
		}
		else
		{
			BtnEventActionButton(null);
		}
	}

	void BtnEventSkill3(GameObject _btn)
	{
		//일반 공격일때는 스킬창 오픈
		int nSkillID = 0;

        if (NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey("2"))
        {
            nSkillID = NetworkData.UserInfo.instance.Character.SelectSkills["2"];
        }

		if (nSkillID == 0)
		{
			UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
		}
		else
		{
			BtnEventActionButton(null);
		}
	}

	public void BtnEventPressSkill1(GameObject btn, bool isPress)
	{
		PressSkills(isPress, 0);
	}

	public void BtnEventPressSkill2(GameObject btn, bool isPress)
	{
		PressSkills(isPress, 1);
	}

	public void BtnEventPressSkill3(GameObject btn, bool isPress)
	{
		PressSkills(isPress, 2);

	}

	/// <summary>
	/// A press starts a delayed tooltip for the slot, replacing any earlier coroutine stored for
	/// it; a release stops the stored one, so a release within a second shows nothing.
	/// </summary>
	private void PressSkills(bool isStart, int skillIdx)
	{
		if(isStart)
        {
            // Real time is used, so the delay does not depend on Time.timeScale.
            IEnumerator crt = PressSkill(Time.realtimeSinceStartup, skillIdx);
            if (!listPressSkillCoroutine.ContainsKey(skillIdx))
            {
                listPressSkillCoroutine.Add(skillIdx, crt);
            }
            else
            {
                listPressSkillCoroutine[skillIdx] = crt;
            }

            StartCoroutine(listPressSkillCoroutine[skillIdx]);
        }        
		else
        {
            StopCoroutine(listPressSkillCoroutine[skillIdx]);
        }
	}

	private IEnumerator PressSkill(float firstPressTime, int skillIdx)
	{
		// Waits until more than pressSkillBtnDuration (1 second) has passed since the press.
		yield return new WaitUntil(() => {return Time.realtimeSinceStartup - firstPressTime > pressSkillBtnDuration; });

        int skillid = 0;

        if (NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey(skillIdx.ToString()))
        {
            skillid = NetworkData.UserInfo.instance.Character.SelectSkills[skillIdx.ToString()];
        }

		// No tooltip for an inactive hero or an empty slot.
		if(!this.gameObject.activeSelf || skillid == (int)SkillDefine.ID.NONE)
			yield break;

		// The button is found by offset from SKILL1, so slot index 2 targets SKILL1 + 2.
		UI_Buttons.instance.SetTooltipBalloon((E_BUTTONS)((int)E_BUTTONS.SKILL1 + skillIdx), FindSkillDesc(skillid));
	}


	private string FindSkillDesc(int skillId)
	{
		string result = string.Empty;
		if(skillId != 0)
		{
			TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(skillId);
			if (data != null)
			{
				result = data.desc;
			}
		}
		

		return result;
	}

	public void BtnEventTarget(GameObject _btn)
	{
	}

	public void BtnEventVehicle(GameObject _btn)
	{

        // Without an owned vehicle, a tooltip is shown and the vehicle window opens instead of a
        // request.
        if(vehicleID == 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Vehicle_Notic_01"));
            SupportManager.instance.OpenVehicle();
            return;
        }

		// Only a get-on or get-off request is sent here; isRide changes later through SetVehicle
		// or ReleaseVehicle.
		RequestPacket packet = null;
		if (isRide == false)
		{
			packet = new Request_Vehicle_GetOn(WorldMap_CM_Protocol.CM_VEHICLE_GETON);
		}
		else
		{
			packet = new Request_Vehicle_GetOff(WorldMap_CM_Protocol.CM_VEHICLE_GETOFF);
		}
		WorldMap_PacketManager.instance.SendPacket(packet);
	}

	void SendMovePacket(Vector3 _pos, Vector2 _dir)
	{
		// Moves are sent only while the world map is loaded.
		if (GlobalUtil.GetCheckWorldmap() == false)
			return;

		// When not on autopilot, an idle hero sends one stop packet (zero direction after a
		// nonzero one) and then stays silent.
		if (navController != null && navController.isMoving == false)
		{
			if (preNetDir == Vector2.zero && _dir == Vector2.zero)
				return;
		}

		// At most one packet per 0.2 seconds; moves inside that window are dropped, not queued.
		if (sendMoveTime <= 0.2f)
		{
			return;
		}

		// While underground recovery is running no packet goes out, yet prePos, preNetDir and the
		// timer are still updated as if it had.
		if (IsUnderground() == false)
		{
            WorldMap_PacketManager.instance.SendPacket(new Request_Move(WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE, _pos.x, _pos.z, _dir.x, _dir.y));          
        }

        preNetDir = _dir;
		prePos = _pos;
		sendMoveTime = 0f;
	}

	public void Received_HeroWarpPacket(ReceivePacket _packet)
	{
		if (GlobalUtil.GetCheckWorldmap() == false)
			return;

		// A warp reuses the move packet layout; both prePos and preNetDir are reset so the next
		// autopilot heading starts from the warp point.
		Receive_Move packet = _packet as Receive_Move;
		prePos = new Vector3(packet.pos.x, transform.position.y, packet.pos.z);
		preNetDir = new Vector2(packet.dir.x, packet.dir.z);
		transform.position = GlobalUtil.GetWorldPosition(prePos);
	}

	public void PacketProcess(ReceivePacket _packet)
	{
		// Map moves go to their own queue so Network_Move can consume them one per frame.
		switch (_packet.protocol)
		{
			case WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE:
				{
					que_Move.Enqueue(_packet);
				}
				break;
			default:
				que_packet.Enqueue(_packet);
				break;
		}
	}


	public void SetSpeechBubble(ChatMessage _data)
	{
		if (UI_Chatting.instance == null)
			return;

		// The bubble key is assigned on first use and reused for later messages until
		// RemoveSpeechBubble frees it.
		if (speech_bubbleKey == -1)
		{
			speech_bubbleKey = UI_SpeechBubbleManager.instance.AssignSpeechBubble();
		}

		Color bubble_color = Color.white;
		if (UI_Chatting.instance != null)
		{
			bubble_color = CommonMethod.GetChatTextColor(_data.m_chat_type);
		}
		UI_SpeechBubbleManager.instance.RegistUseBubble(speech_bubbleKey, this.gameObject, this.nickNameLabel.transform, _data.m_message, bubble_color, false);
	}

	private void RemoveSpeechBubble()
	{
		if (UI_Chatting.instance == null)
			return;

		// Releasing the key and resetting it to -1 lets a later SetSpeechBubble request a new one.
		if (speech_bubbleKey != -1)
		{
			UI_SpeechBubbleManager.instance.UnRegistUseBubble(speech_bubbleKey);
			speech_bubbleKey = -1;
		}
	}

	public bool IsLocalPlayer()
	{
		return localUser;
	}

	/// <summary>
	/// Skipped in the PVP sub-scene; otherwise the guide is shown once, the revival flag is cleared
	/// and the death UI is closed.
	/// </summary>
	private void ShowDeadGuid()
	{
		// 원정대 입장에서 부활 연출을 제거한다.
		if (GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP))
			return;

		// Loads the guide prefab through the asset bundle manager and parents it under the
		// world-map UI node.
		var guid = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/DeadGuide", true, false)) as GameObject;
		if (guid == null)
			return;

		guid.transform.parent = UI_WorldMap.instance.transform.Find("UI");
		guid.transform.position = Vector3.zero;
		guid.transform.localScale = Vector3.one;
		UI_DeadGuide deadGuid = guid.GetComponent<UI_DeadGuide>();
		deadGuid.Initialize();
		NetworkData.UserInfo.instance.revival = false;
		if (UI_WorldDie.instance != null)
		{
			UI_WorldDie.instance.Deactivate();
		}
	}

	public void UpdateMoveSpeed(float _moveSpeed)
	{
		// Keeps the base class speed and the navigation controller's speed in step.
		moveSpeed = _moveSpeed;

		navController.ChangeMoveSpeed(_moveSpeed);
	}

	override protected void MoveInput()
	{
		if (IsLocalPlayer())
		{
			AdjustAboveGround();
		}

		// Mounted offsets the animator MoveState by 2.
		int innerState = 0;
		if (isRide == true)
		{
			innerState = 2;
		}

		// During a warp the hero is held idle, its mount animation is stopped and autopilot is
		// cancelled with the field-warp reason.
		if (isWarp == true)
		{
			animator.SetInteger("MoveState", innerState);
			if (innerState > 0)
			{
				UpdateVehicleAnimation(false);
			}

			if (IsNavigation() == true)
			{
				Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP);
			}

			return;
		}

		// A zero-length current animator state means the animator is not ready, so the whole frame
		// is skipped.
		Vector2 moveDir = GetDirection();
		AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
		if (animationState.length <= 0)
		{
			return;
		}

		// 캐릭터 컨버세이션일 때 입력무시
		if (null != WorldMapLobby.instance && localUser && WorldMapLobby.instance.IsConversation())
			moveDir = Vector2.zero;

		#region Navigation
		// On autopilot, any manual input cancels it; otherwise the current position and a heading
		// taken from movement since prePos are reported.
		if (navController != null && navController.isMoving == true)
		{
			// Input of any direction takes priority over the autopilot path.
			if (moveDir != Vector2.zero)
			{
				Navigation_Stop();

			}
			else
			{
				if (prePos != gameObject.transform.position)
				{
					// Takes x and z from the normalized direction of travel since the last sent
					// position, and sends them as the heading.
					Vector3 pre_dest = (gameObject.transform.position - prePos).normalized;
					moveDir.x = pre_dest.x;
					moveDir.y = pre_dest.z;
				}



				// prePos is updated only when the throttle lets a packet through, so the heading
				// covers all travel since the last sent packet.
				SendMovePacket(gameObject.transform.position, moveDir);
				// Switches the idle animation to running, plus the mount's run animation when
				// riding.
				if (animationState.IsName("lobbyidle") == true ||
					animationState.IsName("Vehicle_Idle") == true)
				{
					animator.SetInteger("MoveState", (1 + innerState));
					if (innerState > 0)
					{
						UpdateVehicleAnimation(true);
					}
				}

			}
			return;
		}

		#endregion

		#region Moving State
		// No input: the stop is reported and the running animation drops back to idle.
		if (moveDir == Vector2.zero)
		{
			SendMovePacket(gameObject.transform.position, moveDir);
			if (animationState.IsName("lobbyrun") == true ||
				animationState.IsName("Vehicle_Move") == true)
			{
				animator.SetInteger("MoveState", innerState);
				if (innerState > 0)
				{
					UpdateVehicleAnimation(false);
				}
			}
		}
		else
		{
			if (navController != null && navController.isMoving == true)
			{
				if (prePos != gameObject.transform.position)
				{
					Quaternion pre_dest = UnityEngine.Quaternion.LookRotation(gameObject.transform.position - prePos, Vector3.up);
					moveDir.x = pre_dest.x;
					moveDir.y = pre_dest.z;
				}

				SendMovePacket(gameObject.transform.position, moveDir);
				if (animationState.IsName("lobbyidle") == true ||
					animationState.IsName("Vehicle_Idle") == true)
				{
					animator.SetInteger("MoveState", (1 + innerState));
					if (innerState > 0)
					{
						UpdateVehicleAnimation(true);
					}
				}
				return;
			}

			// Manual movement: the position is reported, the hero moves, turns toward the input,
			// and autopilot is stopped.
			SendMovePacket(gameObject.transform.position, moveDir);
			if (animationState.IsName("lobbyidle") == true ||
				animationState.IsName("Vehicle_Idle") == true)
			{
				animator.SetInteger("MoveState", (1 + innerState));
				if (innerState > 0)
				{
					UpdateVehicleAnimation(true);
				}
				// Collision walls are made visible only on the frame movement starts from idle.
				WorldMapLobby.instance.Visible_CollisionWall(true);
			}
			Move(moveDir);

			// You have to rotate to the forwardDirection
			Quaternion destination = LookDirection(moveDir);
			// Turns gradually; rotationSpeed times frame time is the fraction of the remaining
			// angle covered this frame.
			transform.rotation = UnityEngine.Quaternion.Lerp(transform.rotation, destination, rotationSpeed * Time.deltaTime);
			Navigation_Stop();
		}
		#endregion
	}

	bool CheckMoveStart()
	{
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName("lobbyidle") == true ||
			state.IsName("Vehicle_Idle") == true)
		{
			return true;
		}
		return false;
	}

	bool CheckMoveEnd()
	{
		// Within 0.1 units of the remote target counts as arrived.
		float dist = GetDistance(netPos, this.transform.position);
		if (dist < 0.1f)
		{
			return true;
		}
		return false;
	}

	public void AdjustPosition()
	{
		// Places the hero at the region's default x and z, then drops it onto the map collider
		// with a ray cast down 100 units from a height of 5.
		int code = GlobalUtil.GetApplicationLoaded_Region(string.Empty);

		TableDataWorldRegion data = TableManager.instance.tableDataWorldRegion.GetData(code);
		if (data != null)
		{
			Vector3 pos = new Vector3(data.defaultPosX, 5.0f, data.defaultPosZ);

			Ray ray = new Ray(pos, Vector3.down);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, 100.0f, LayerMask.GetMask("MMO_Map_Collider")))
			{
				this.transform.position = hit.point;
			}
		}

		// The underground timer is reset even when no ground was hit.
		ResetUndergroundElapsedTime();
	}

	public void ResetUndergroundElapsedTime()
	{
		underGroundElapsedTime = 0.0f;
	}

	public bool IsUnderground()
	{
		// Any nonzero timer value means a recovery request is in progress.
		return underGroundElapsedTime != 0.0f;
	}

	void AdjustAboveGround()
	{
		// Checks only when no recovery is running: if the controller is not grounded, a ray from 2
		// units above decides before a request is sent.
		if (underGroundElapsedTime == 0.0f)
		{
			bool isGround = controller.isGrounded;
			if (isGround == false)
			{
				Vector3 pos = this.transform.position;
				pos.y += 2.0f; // 지면하고 높이차이가 있을 수 있으니 하늘대로 올려서 체크
				Ray ray = new Ray(pos, Vector3.down);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 100.0f, LayerMask.GetMask("MMO_Map_Collider")))
				{
					isGround = true;
				}
			}

			// Starting the timer makes IsUnderground true, which suppresses move packets until the
			// timer is reset.
			if (isGround == false)
			{
				underGroundElapsedTime += Time.deltaTime;
				Request_AdjustStartPosition req = new Request_AdjustStartPosition(WorldMap_CM_Protocol.CM_ADJUST_START_POSITION);
				WorldMap_PacketManager.instance.SendPacket(req);
			}
		}
		else
		{
			// After more than 5 seconds the timer resets, so the ground check and the request can
			// run again; for example 5.02 seconds of frames triggers the reset.
			underGroundElapsedTime += Time.deltaTime;
			if (underGroundElapsedTime > 5.0f)
			{
				ResetUndergroundElapsedTime();
			}
		}
	}

	float GetDistance(Vector3 _prePos, Vector3 _nextPos)
	{
		return Vector3.Distance(_prePos, _nextPos);
	}

	void Network_Move()
	{

		int innerState = 0;
		if (isRide == true)
		{
			innerState = 2;
		}

		// From idle, movement starts only when a queued packet exists; that packet also sets the
		// target.
		if (CheckMoveStart())
		{
			if (UpdateNetworkMoveInfo() == true)
			{
				animator.SetInteger("MoveState", 1 + innerState);
				if (innerState > 0)
				{
					UpdateVehicleAnimation(true);
				}
			}
		}
		else
		{
			// While moving, at most one queued packet is taken each frame; an empty queue keeps
			// the current target.
			UpdateNetworkMoveInfo();

			netPos.y = transform.position.y;
			// A nonzero direction means the remote hero is still walking: face it and step toward
			// the target.
			if (netDir != Vector2.zero)
			{
				Vector3 newDir = new Vector3(netDir.x, 0, netDir.y);
				Quaternion QdestFinal = Quaternion.LookRotation(newDir.normalized, Vector3.up);
				Quaternion Qdest = Quaternion.Lerp(transform.rotation, QdestFinal, rotationSpeed * Time.deltaTime);

				transform.rotation = Qdest;

				var targetForward = netPos - transform.position;
				// Within 0.3 units, the hero keeps moving along its facing instead of steering at
				// a point it has nearly reached.
				if (GetDistance(netPos, this.transform.position) < 0.3f)
				{
					targetForward = transform.forward;
				}

				var normalizedOnlyXZForward = targetForward.normalized;
				// The step is moveSpeed times frame time; y is zeroed after gravity is added, so
				// the motion is horizontal only.
				var newPosition = normalizedOnlyXZForward.normalized * moveSpeed * Time.deltaTime;
				newPosition += Physics.gravity * Time.deltaTime;
				newPosition.y = 0;
				controller.Move(newPosition);
			}
			else
			{
				// A zero direction marks the final stop position: walk there, then switch to idle
				// within 0.1 units.
				bool isMoveEnd = CheckMoveEnd();
				if (isMoveEnd == true)
				{
					animator.SetInteger("MoveState", innerState);
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("Vehicle_Move"))
					{
						UpdateVehicleAnimation(false);
					}
					return;
				}

				// Faces the stop point while approaching it.
				Vector3 targetForward = (netPos - transform.position).normalized;
				Quaternion newRot = Quaternion.LookRotation(targetForward, Vector3.up);
				transform.rotation = Quaternion.Lerp(transform.rotation, newRot, rotationSpeed * Time.deltaTime);

				var newPosition = targetForward.normalized * moveSpeed * Time.deltaTime;
				newPosition += Physics.gravity * Time.deltaTime;
				newPosition.y = 0;
				controller.Move(newPosition);
			}
		}
	}

	bool UpdateNetworkMoveInfo()
	{
		// Returns false when no move has arrived since the last call.
		if (que_Move.Count == 0)
		{
			return false;
		}

		Receive_Move packet = que_Move.Dequeue() as Receive_Move;
		// The packet's z direction fills the 2D y component, matching how moves are sent.
		netPos = new Vector3(packet.pos.x, transform.position.y, packet.pos.z);
		netDir = new Vector2(packet.dir.x, packet.dir.z);
		return true;
	}

	void Move_Network()
	{
		int innerState = 0;
		// Mounted speed is forced to 2 here; innerState stays 0, so this routine only sets
		// MoveState 0 or 1.
		if (isRide == true)
		{
			moveSpeed = 2.0f;
		}

		// Takes at most one queued move; netPos is set with y 0 and corrected to the hero's height
		// only in the stop branch.
		if (que_Move.Count != 0)
		{
			Receive_Move packet = (Receive_Move)que_Move.Dequeue();
			netPos = new Vector3(packet.pos.x, 0, packet.pos.z);
			netDir = new Vector2(packet.dir.x, packet.dir.z);
		}

		// A nonzero direction drives the base Move and turns toward it; a zero direction
		// approaches netPos and snaps onto it within 0.1 units.
		if (netDir != Vector2.zero)
		{
			Move(netDir);

			Quaternion destination = LookDirection(netDir);
			transform.rotation = UnityEngine.Quaternion.Lerp(transform.rotation, destination, rotationSpeed * Time.deltaTime);

			animator.SetInteger("MoveState", 1 + innerState);
		}
		else
		{
			netPos.y = transform.position.y;
			float distance = Vector3.Distance(transform.position, netPos);
			if (distance < 0.1f)
			{
				transform.position = netPos;
				netDir = Vector2.zero;
				animator.SetInteger("MoveState", innerState);
				return;
			}

			var newPosition = ((netPos - transform.position).normalized) * moveSpeed * Time.deltaTime;
			newPosition += Physics.gravity * Time.deltaTime;
			newPosition.y = 0;
			controller.Move(newPosition);
		}
	}

	public bool GetIsWarp()
	{
		return isWarp;
	}

	public void SetIsWarp(bool _isWarp, int packetCode)
	{
		// Stores the request code so a later error for the same protocol clears the warp.
		isWarp = _isWarp;

		warpPacketCode = packetCode;
        // Copies this hero's ride state into the global user info.
        NetworkData.UserInfo.instance.isRide = isRide;
	}

	public void ResetWarpFromPacketError(int protocolId)
    {
        // Clears the warp on an error for the stored request, for any listed move or warp
        // protocol, or when no request code was stored (0).
        if (protocolId == warpPacketCode ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_HERO_MAPMOVE ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_NPC_WARP ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_WARP_FROM_TOWN ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_WARP ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_GUILD_FIELD_SHORTCUT ||
			protocolId == (int)RECEIVE_PACKET.LOBBY_CM_GUILD_HALL_SHORTCUT ||
			warpPacketCode == 0
			)
        {
            SetIsWarp(false, -1);
        }
    }

	public void SetWarpEffectState(bool isWarpEffect)
	{
		// The warp effect is fetched on every call; only a true argument places it and hides the
		// hero.
		GameObject warpEffect = EffectManager.instance.Fetch(EffectType.WARP_IN, Vector3.zero, Quaternion.identity, true);
		SkinnedMeshRenderer renderer = GetComponentInChildren<SkinnedMeshRenderer>();
		if (isWarpEffect == true)
		{
			if (null != warpEffect)
			{
				warpEffect.transform.position = transform.position;
			}
			if (renderer != null)
			{
				renderer.enabled = false;
			}
			if (nickNameLabel != null)
			{
				nickNameLabel.SetActive(false);
			}
			// Hiding also removes the talisman effect, the wing and any mount; only the local
			// player hears the warp sound.
			buffState.SetTarlismanEffect(false);
			ReleaseWing(wingType);
			if (isRide == true)
			{
				ReleaseVehicle();
			}

			if (IsLocalPlayer() == true)
			{
				var clip = SoundManager.instance.Load(SoundDefine.FX.WAYPOINT_WARP);
				SoundManager.instance.PlaySFX(clip, 0f);
			}
		}
	}

	public void SetConsumItemInfo(Receive_ItemCountChanged _changed)
	{
		// A count of 0 removes a known item; other counts overwrite its amount.
		CommonClass.ItemInfo itemInfo = GameItem.instance.GetInventoryItem(_changed.itemID);
		if (itemInfo != null)
		{
			// 아이템의갯수가 0으로 무조건 감소만하여 0개를 가질경우
			if (_changed.itemCount == 0)
			{
				// 이때에는 인벤토리의 아이템을 삭제한다.
				GameItem.instance.RemoveInventoryItemData(_changed.itemID);
			}
			else
			{
				var isIncrease = false;
				// Reports whether the amount rose, for example 3 held and 5 received gives true.
				if (_changed.itemCount > itemInfo.item_amount)
					isIncrease = true;

				itemInfo.item_amount = (int)_changed.itemCount;
				GameItem.instance.AddInventoryItemData(itemInfo, isIncrease);
			}
		}
		else
		{
			// Unknown items are created only when their id maps to a product type other than MAX.
			ProductType select = GameItem.instance.GetItemType_ProductType((int)_changed.itemID);
			if (select != ProductType.MAX)
			{
				itemInfo = new CommonClass.ItemInfo((int)select, (long)_changed.itemID, (int)_changed.itemID, (int)_changed.itemCount);
				if (itemInfo != null)
					GameItem.instance.AddInventoryItemData(itemInfo, true);
			}
		}

        // 소모품이 0개 라면 장착중 이라면 해제한다.
        if (_changed.itemCount <= 0)
        {
            // When a count of 0 or less arrives for an equipped potion, it is unequipped and the
            // inventory UI told.
            int useType = NetworkData.UserInfo.instance.GetEquipPotion_UseType((int)_changed.itemID);
            if (useType != -1)
            {
                NetworkData.UserInfo.instance.UnEquipPotion((short)useType);

                if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
                {
                    UI_CharManagement.instance.Complete_UnEquipPotion();
                }
            }
        }
        else
        {
            // 인벤토리가 보이는중이라면 아이템정보 가 변한것을 알려준다.
            if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
            {
                UI_CharManagement.instance.invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
            }
		}

		// 창고가 열려있을때 아이템이 추가,변경 됐을때 창고를 갱신해줘야 한다
		if(SupportManager.instance.IsStorage)
			EventManager.instance.CreateEventRegister<EventManager.EventParam>(25, 174, EventManager.eEventDisseminate.None);

		// 로비 퀵슬롯에 해당 아이템이 있을때 개수를 갱신해줌
		if(dic_quickSlotItem.ContainsValue(_changed.itemID))
		{
			// Every quick slot holding this item is refreshed, cleared on 0, with each button
			// found by offset from ITEM_QUICK_SLOT1.
			var quickSlotList = dic_quickSlotItem.GetEnumerator();
			while(quickSlotList.MoveNext())
			{
				// 아이템 id가 일치하는것을 찾음
				if(quickSlotList.Current.Value == _changed.itemID)
				{
					// 아이템 개수가 0이면 퀵슬롯창에 빈칸으로
					if (_changed.itemCount == 0)
					{
						UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + (int)quickSlotList.Current.Key));
					}
					else
					{
						UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + (int)quickSlotList.Current.Key), (int)_changed.itemID, (int)_changed.itemCount);
					}
				}
			}
		}
	}

	public void SetQuickSlot(Receive_Hero_Quickslot_Infos _quickInfos)
	{
		for (int i = 0; i < _quickInfos.lst_quickInfo.Count; i++)
		{
			SetQuickSlot(_quickInfos.lst_quickInfo[i]);
		}
	}

	public void SetQuickSlot(CSPACKET_QUICKSLOT_INFO _quickInfo)
	{
		// An existing slot entry is overwritten, so each slot holds one item id.
		uint slotIdx = _quickInfo.slotIndex;
		uint item_id = _quickInfo.itemID;

		if (!dic_quickSlotItem.ContainsKey(slotIdx))
		{
			dic_quickSlotItem.Add(slotIdx, item_id);
		}
		else
		{
			dic_quickSlotItem[slotIdx] = item_id;
		}

		// The button shows the inventory amount, or is cleared when the item is not in the
		// inventory.
		CommonClass.ItemInfo itemInfo = GameItem.instance.GetInventoryItem((long)item_id);
		if (itemInfo != null)
		{
			UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + (int)slotIdx), (int)item_id, (int)(itemInfo.item_amount));
		}
		else
		{
			UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + (int)slotIdx));
		}

		// Item id 0 unequips the potion for this slot; any other id equips it.
		if (item_id.Equals(0))
		{
			NetworkData.UserInfo.instance.UnEquipPotion((short)slotIdx);
		}
		else
		{
			NetworkData.UserInfo.instance.EquipPotion((short)slotIdx, (int)item_id);
		}

		if (null != UI_CharManagement.instance
			&& UI_CharManagement.instance.IsInventory == true)
		{
			if (item_id.Equals(0))
			{
				UI_CharManagement.instance.Complete_UnEquipPotion();
			}
			else
			{
				UI_CharManagement.instance.Complete_EquipPotion((int)item_id);
			}
		}

		// Stores the slot's cooldown together with the current game time.
		NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.ITEM_QUICK_SLOT1 + (int)slotIdx, _quickInfo.coolTime, Time.time);
	}

	public void SetQuickSlot(Receive_QuickSlotInfo _slotInfo)
	{
		uint slotIdx = 0;
		uint item_id = 0;

		// Clears all equipped potions first, so slots missing from this packet end up unequipped.
		NetworkData.UserInfo.instance.ClearEquipPotion();

		// slotID and itemID are read as parallel arrays up to count entries.
		for (int i = 0; i < _slotInfo.count; i++)
		{
			slotIdx = _slotInfo.slotID[i];
			item_id = _slotInfo.itemID[i];

			if (!dic_quickSlotItem.ContainsKey(slotIdx))
			{
				dic_quickSlotItem.Add(slotIdx, item_id);
			}
			else
			{
				dic_quickSlotItem[slotIdx] = item_id;
			}

			CommonClass.ItemInfo itemInfo = GameItem.instance.GetInventoryItem((long)item_id);
			if (itemInfo != null)
			{
				UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)(E_BUTTONS.ITEM_QUICK_SLOT1 + (int)slotIdx), (int)item_id, (int)(itemInfo.item_amount));
			}
			else
			{
				UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)(E_BUTTONS.ITEM_QUICK_SLOT1 + (int)slotIdx));
			}

			// Every equipped potion is cleared before the loop, and each slot in the packet is
			// equipped or unequipped from its own values.
			if (item_id.Equals(0))
			{
				NetworkData.UserInfo.instance.UnEquipPotion((short)slotIdx);
			}
			else
			{
				NetworkData.UserInfo.instance.EquipPotion((short)slotIdx, (int)item_id);
			}
		}

		// The inventory UI is notified once, from the last slot in the packet; a packet with no
		// slots leaves item_id 0, which reports an unequip.
		if (null != UI_CharManagement.instance
			&& UI_CharManagement.instance.IsInventory == true)
		{
			if (item_id.Equals(0))
			{
				UI_CharManagement.instance.Complete_UnEquipPotion();
			}
			else
			{
				UI_CharManagement.instance.Complete_EquipPotion((int)item_id);
			}
		}
	}

	public bool GetQuickSlotCheck(int _slotNum)
	{
        // True only when the slot has an entry and a nonzero item id.
        if (dic_quickSlotItem.ContainsKey((uint)_slotNum))
        {
            if (dic_quickSlotItem[(uint)_slotNum].Equals(0) == false)
            {
                return true;
            }
        }
        return false;
	}

    public void ChangeConsumItemSlot(Receive_QuickSlot_Change _slotChange)
    {
		// Same update as the single-slot SetQuickSlot, without the cooldown, and it closes the
		// item popup when the inventory is shown.
		if (!dic_quickSlotItem.ContainsKey((uint)_slotChange.slotID))
		{
			dic_quickSlotItem.Add((uint)_slotChange.slotID, _slotChange.itemID);
		}
		else
		{
			dic_quickSlotItem[(uint)_slotChange.slotID] = _slotChange.itemID;
		}

		int item_idx = _slotChange.slotID;
		CommonClass.ItemInfo itemInfo = GameItem.instance.GetInventoryItem((long)_slotChange.itemID);
		if (itemInfo != null)
		{			
			UI_Buttons.instance.SetQuickSlotItem((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + item_idx), (int)_slotChange.itemID, (int)(itemInfo.item_amount));
		}
		else
		{
            UI_Buttons.instance.ClearQuickSlot((E_BUTTONS)((int)E_BUTTONS.ITEM_QUICK_SLOT1 + item_idx));
		}

        if (_slotChange.itemID.Equals(0))
        {
            NetworkData.UserInfo.instance.UnEquipPotion((short)item_idx);
        }
        else
        {
            NetworkData.UserInfo.instance.EquipPotion((short)item_idx, (int)_slotChange.itemID);
        }

		if (null != UI_CharManagement.instance
			&& UI_CharManagement.instance.IsInventory == true)
		{
			if (_slotChange.itemID.Equals(0))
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

    public int GetItemCount(uint _itemID)
    {
		CommonClass.ItemInfo itemInfo = GameItem.instance.GetInventoryItem((long)_itemID);
		// -1 marks an item not in the inventory, distinct from an amount of 0.
		if (itemInfo == null)
		{
			return -1;
		}
		return itemInfo.item_amount;
    }

	public void NavReset_EnterPortal()
	{
		if (navController != null)
		{
			navController.ResetReturnAutoPilot();
		}
	}

	public bool CheckBuff(StateAttribute _state)
	{
		return buffState.CheckBuff(_state);
	}

	public bool CheckGroupBuffID(int _buffID, int _groupID)
	{
		return buffState.CheckGroupBuffID(_buffID, _groupID);
	}

    /// <summary>
    /// Each buff in the list is added with false, a single buff with true; every buff wrapper
    /// returns early before buffState exists.
    /// </summary>
    public void AddBuff(List<CSPACKET_BUFFINFO> _infoList)
    {
		if (null == buffState)
            return;

        for (int i = 0; i < _infoList.Count; i++)
        {
            buffState.AddBuff(_infoList[i], false);
        }
    }

    public void AddBuff(CSPACKET_BUFFINFO _info)
    {
		if (null == buffState)
            return;

        buffState.AddBuff(_info, true);
    }

	public void EndBuff(ushort _buffID)
	{
		if (null == buffState)
            return;

        buffState.LobbyEndBuff(_buffID);
	}

	public void AllClearBuff()
	{
		if (null == buffState)
			return;

		buffState.AllBuffClear();
	}
	
	public override void AniEvent_PlayFootStepSound()
	{
		// Footsteps play only for the local player, and only inside a known field area of the
		// saved region.
		if (!this.localUser)
			return;

		var fieldArea = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), this.transform.position);
		if (fieldArea == null)
			return;
		
		var soundPath = string.Empty;
		// Mounted steps come from the vehicle for the area's ground type; on foot one of the
		// area's step sounds is picked at random.
		if(this.isRide)
		{
			var vehicleManager = GlobalUtil.GetVehicleManager();
			if(vehicleManager != null)
				soundPath = vehicleManager.GetStepSound(this.vehicleID, fieldArea.groundType);
		}
		else
		{
			// The int Random.Range excludes its upper bound, so the index runs from 0 to
			// MAX_STEP_SOUND minus 1.
			soundPath = fieldArea.stepSound[UnityEngine.Random.Range(0, (int)eFOOTSTEP.MAX_STEP_SOUND)];
		}

		if(string.IsNullOrEmpty(soundPath))
			return;

		// Played at 60 percent of the SFX volume option, or at 1 when no options exist.
		float volume = 1f;
		if(GameOption.instance != null)
			volume = GameOption.instance.GetSFXVolume() * 0.6f;

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundPath), volume);
	}

	public void ClearSpecialSkillGauge(uint[] _skill)
	{
		int[] skill_ids = NetworkData.UserInfo.instance.GetCurrentCharacterSkill();

		// Ends the special charge on SKILL1 + i for each index where the current skill differs
		// from the given one.
		for (int i = 0; i < _skill.Length; ++i)
		{
			if (skill_ids[i] == _skill[i])
				continue;

			UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL1 + i);
		}
	}

	public void SetVehicle()
	{
		SetVehicle(vehicleID);
	}
	
	public void SetVehicleID(int _id)
	{
		vehicleID = _id;
	}

	public void SetVehicle(int _id)
	{
		// isRide is set before the manager check, so the height branch below always runs when a
		// manager exists.
		isRide = true;
		VehicleManager vehicleManager = GlobalUtil.GetVehicleManager();
		if (vehicleManager != null)
		{
			Transform vehicleObj = vehicleManager.LoadVehicle(transform, _id, unitData.unitId);

			// position
			if (isRide)
			{
				// The controller takes the mount's center, raised by 0.005, and height so the hero
				// collides as the mounted shape.
				controller.center = vehicleManager.GetPlayerCenter(_id) + new Vector3(0,0.005f,0);
				controller.height = vehicleManager.GetCharacterControllerHeight(_id);
			}

			vehicleObj.localPosition = vehicleManager.GetVechielPosition(_id);
			vehicleObj.localRotation = vehicleManager.GetVehicleRotation(_id);

			// ani
			animator.SetFloat("Vehicle", (float)vehicleManager.GetGroupID(_id));
			// MoveState 2 is mounted idle; the Vehicle float selects the animation group.
			animator.SetInteger("MoveState", 2);

			vehicleObj.gameObject.SetActive(true);

			vehicleID = _id;

			navController.SetRideSetting(vehicleID, true);

			// Lifts the hero by half the new controller height.
			Vector3 pos = transform.position;
			pos.y += controller.height * 0.5f;
			transform.position = pos;

			// Starts the emission fade by name with the vehicle transform as its argument.
			StartCoroutine("_ShowVehicleEffect", vehicleObj);
		}
	}

	public void ReleaseVehicle()
	{
		// The mount is returned to the manager, the controller shape is set from the manager for
		// this vehicle id, and the hero snaps to a world position.
		isRide = false;
		VehicleManager vehicleManager = GlobalUtil.GetVehicleManager();
		if (vehicleManager == null)
			return;

		vehicleManager.ReleaseVehicle(vehicleManager.FindVehicle(transform), vehicleID);

		controller.center = vehicleManager.GetPlayerCenter(vehicleID);
		controller.height = vehicleManager.GetCharacterControllerHeight(vehicleID);

		animator.SetInteger("MoveState", 0);

		navController.SetRideSetting(vehicleID, false);

		// 내리는 연출
		Vector3 pos = transform.position;
		pos = GlobalUtil.GetWorldPosition(pos);
		transform.position = pos;

		GameObject offEffect = EffectManager.instance.Fetch(EffectType.VEHICLE_OFF, true);
		if(offEffect != null) {
			offEffect.transform.position = transform.position;
		}
	}

	public void UpdateVehicleAnimation(bool _move)
	{
		VehicleManager vehicleManager = GlobalUtil.GetVehicleManager();
		Transform vehicleObj = vehicleManager.FindVehicle(transform);
		if (vehicleObj == null)
		{
			return;
		}

		Animator ani = vehicleObj.GetComponent<Animator>();
		if (ani == null)
		{
			return;
		}

		// The mount animator uses State 1 for moving and 0 for idle.
		int state = _move ? 1 : 0;
		ani.SetInteger("State", state);
	}

	IEnumerator _ShowVehicleEffect(Transform _trans)
	{
		// The first material's _Emit colour starts white and fades to black over one second of
		// frame time, about 60 frames at 60 fps.
		SkinnedMeshRenderer ren = _trans.GetComponentInChildren<SkinnedMeshRenderer>();
		if (ren != null)
		{
			ren.materials[0].SetColor("_Emit", Color.white);
		}

		GameObject obj = EffectManager.instance.Fetch(EffectType.VEHICLE_ON, true);
		if (obj != null)
		{
			obj.transform.parent = ren.transform;
			obj.transform.localPosition = Vector3.zero;
		}

		float offset = 0.0f;
		Color color = Color.white;
		while (1.0f > offset)
		{
			color = Color.Lerp(Color.white, Color.black, offset);
			ren.materials[0].SetColor("_Emit", color);
			offset += Time.deltaTime;
			yield return null;
		}

		// Ends on exact black and returns the on-effect to the effect pool.
		ren.materials[0].SetColor("_Emit", Color.black);
		EffectManager.instance.Release(EffectType.VEHICLE_ON, obj);

		yield return null;
	}

	public void UpdateVehicleState()
	{
		// Re-requests mounting when the user info says riding and a vehicle is owned, except in
		// dungeons and sub-scenes.
		if (NetworkData.UserInfo.instance.isRide == true && vehicleID > 0)
		{
			E_SceneType selectScene = GlobalUtil.GetApplicationLoaded_SceneType();
			if (selectScene == E_SceneType.DUNGEON)
				return;

			var subType = GlobalUtil.GetApplicationLoaded_SubSceneType();
			if(subType == E_FIELDSCENE_SUBTYPE.NONE)
				WorldMap_PacketManager.instance.SendPacket(new Request_Vehicle_GetOn(WorldMap_CM_Protocol.CM_VEHICLE_GETON));
		}
	}

	private float GetVehicleNickName_Y_PosGab()
	{
		var offset = 0f;
		// Only the four listed mount types raise the free-camera label; other types and riding on
		// foot give 0.
		if (isRide == true && GlobalUtil.GetVehicleManager() != null)
		{
			int vehicleGroupId = GlobalUtil.GetVehicleManager().GetGroupID(vehicleID);
			switch ((VehicleType)vehicleGroupId)
			{
				case VehicleType.HORSE:
					offset = 0.5f;
					break;
				case VehicleType.WOLF:
					offset = 0.4f;
					break;
				case VehicleType.TIGER:
					offset = 0.4f;
					break;
				case VehicleType.FOX:
					offset = 0.4f;
					break;
			}
		}

		return offset;
	}

	public int GetJobStep()
	{
		return unitData.jobStep;
	}

	/// <summary>
	/// A job step with no table row for this unit is ignored, leaving the step and wings unchanged.
	/// </summary>
	public void SetJobStep(int _jobStep)
	{
		// UI 구성을 위해 체크함.
		TableDataJobStep<int> data = TableManager.instance.tableDataJobStep.GetData(unitData.unitId, _jobStep);
		if (data == null)
			return;
		
		unitData.SetJobStep(_jobStep);

		UpdateWing();
	}

	public void SetHeroJobUpgradeUI(int _jobStep)
	{
		// Applies the step, then refreshes the upgrade window if it is open.
		SetJobStep(_jobStep);

		if (null == UI_UpgradeClass.instance)
            return;
            
		// 각성 결과창이 열려있다면, 데이터 갱신은 필요함.
        UI_UpgradeClass.instance.UpdateAllUI();

	}

	private GameObject AddWingObject(int _jobStep)
	{
		EffectType oldType = this.wingType;
		// The wing type is the step's offset from WARRIOR_2 added to WING_01, so WARRIOR_2 gives
		// WING_01 and the next step gives the next wing.
		this.wingType = (EffectType)(EffectType.WING_01 + (_jobStep - (int)JobStepType.WARRIOR_2));
		GameObject target = EffectManager.instance.Fetch(this.wingType, false);
		if (target == null) return null;

		// The wing bone is looked up here as well, since this can run before Start has found it.
		if (wingTransform == null)
		{
			// 포물거리는 소스로 파인드 과정 소속된 함수 진입시 예외 처리 추가. 캐릭터 생성시 애니메이션 세팅으로 날개 각성 단계 체크 진입 될시 파인드 실패...
			wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		}

		// A wing already attached is released under the previous type so it goes back to its own
		// pool.
		Transform existWing = wingTransform.Find("Wing");
		if (existWing != null)
		{
			ReleaseWing(oldType);
		}

		wingTransform.gameObject.SetActive(true);
		target.SetActive(true);
		target.transform.parent = wingTransform;
		target.transform.localPosition = Vector3.zero;
		target.transform.localRotation = Quaternion.identity;
		// Named Wing so later lookups under the wing bone find it.
		target.name = "Wing";

		return target;
	}

	private void ReleaseWing(EffectType _wingType)
	{
		// Nothing is released when the current job step has no table row.
		TableDataJobStep<int> data = TableManager.instance.tableDataJobStep.GetData(unitData.unitId, unitData.jobStep);
		if (data == null)
			return;

		if (wingTransform == null)
		{
			// 포물거리는 소스로 파인드 과정 소속된 함수 진입시 예외 처리 추가. 캐릭터 생성시 애니메이션 세팅으로 날개 각성 단계 체크 진입 될시 파인드 실패...
			wingTransform = transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
		}

		Transform existWing = wingTransform.Find("Wing");
		if (existWing == null) return;

		// Moved back under the effect manager before being returned to the pool.
		existWing.parent = EffectManager.instance.transform;
		EffectManager.instance.Release(_wingType, existWing.gameObject);
	}

	public void UpdateWing()
	{		
		// The wing option None hides all wings; InParty hides them on every hero except the local
		// player.
		int visibleWing = GameOption.instance.visibleWing;
		if (visibleWing == (int)OptionVisibleWing.None)
		{
			ReleaseWing(wingType);
			return;
		}
		else if (visibleWing == (int)OptionVisibleWing.InParty && !localUser)
		{
			ReleaseWing(wingType);
			return;
        }

		// Steps up to WARRIOR_1 have no wing; higher steps attach the matching one.
		if (unitData.jobStep <= (int)JobStepType.WARRIOR_1)
		{
			// 무날개 단계에서는 이펙트를 표시 하지 않는다.
			ReleaseWing(wingType);
		}
		else
		{
			// 날개 각성 단계에 따른 날개 타입과 날개 레벨 세팅
			AddWingObject(unitData.jobStep);
		}
	}



	public void SetTitleCastleInfo(int _guildGrade, int _castleID)
	{
		// Forwards the guild grade and castle id to the nickname label.
		UI_WorldMapNickName nick = nickNameLabel.GetComponent<UI_WorldMapNickName>();
		if (nick != null)
		{
			nick.SetCastleInfo(_guildGrade, _castleID);
		}
	}
}
