/*
 * Spawns and tracks the player's party and, in PVE and guild battles, the opposing team, keying
 * every character by nickname concatenated with unit ID. When the network is in use, Awake builds
 * the roster from SingleDungeonData status. It then branches on Main.stageType: PVE and guild
 * stages load enemy status and run their battle setup, and every other stage instantiates each
 * roster prefab at the StartPoint and picks the current and swap keys. Later calls look up the
 * current_character, swap_character, shinmu and shinmu_before keys in the static dictionaries to
 * swap characters, run the timed shinmu form, toggle demon form, revive units and switch AI
 * control. Battle statistics per character type build up in the log dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;

using System;
using RENNOTIA;


/// <summary>
/// Scene singleton. Awake publishes it through instance and OnDestroy clears it, so other scripts
/// can reach it only while this component exists.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	/// <summary>
	/// A roster entry. The key used by every dictionary and lookup in this class is nick_name
	/// followed by id, so nickname "abc" with id 42 becomes "abc42".
	/// </summary>
	[System.Serializable]
	public class CharacterInfo
	{
		/// <summary>
		/// Unique unit ID from the status data. It is not the table unit ID, which InitCharacter
		/// uses only to pick the prefab and e_character.
		/// </summary>
		public int id;
		public string nick_name;
		/// <summary>
		/// Character type. It drives button icons, profile pictures and the base-character table
		/// lookup in Start.
		/// </summary>
		public E_CHARACTER e_character;
		/// <summary>
		/// Prefab reference, not a scene instance. The instances created from it are stored in
		/// dic_characters or dic_enemyCharacters.
		/// </summary>
		public GameObject obj_character;
	}

	// 캐릭터 교체 가능 쿨타임
	public float swapCoolTime;

	/// <summary>
	/// Set in Awake and reset to null in OnDestroy.
	/// </summary>
	public static CharacterManager instance { get; set; }
    /// <summary>
    /// Roster of the player's units. InitCharacter rebuilds it when the network is in use;
    /// otherwise the entries assigned in the inspector are used as they are.
    /// </summary>
    public List<CharacterInfo> lst_character;

    /// <summary>
    /// Key of the character the player controls right now. Swap, ActivateShinmu and
    /// DeactivateShinmu change it.
    /// </summary>
    public string current_character;
    /// <summary>
    /// Key of the standby character. In story mode it fights alongside the current one under AI
    /// control.
    /// </summary>
    public string swap_character;
	/// <summary>
	/// Key of the character that was active before the shinmu form started. DeactivateShinmu reads
	/// it to restore that character, so it is only meaningful after ActivateShinmu has run.
	/// </summary>
	public string shinmu_before;
	/// <summary>
	/// Key of the shinmu form: the user's nickname followed by the fixed ID 10105001. Loops over
	/// the dictionaries skip this key, and party creation skips roster entries with that ID.
	/// </summary>
	public string shinmu;
	/// <summary>
	/// Key of the leader character at stage start. SetShinumUnitData copies stats from this unit,
	/// and PVE setup treats it as the input-locked, manually controlled unit.
	/// </summary>
	public string start_character;

    /// <summary>
    /// Static, so it is shared by every instance and outlives the scene. Each setup path clears it
    /// before filling it, and OnDestroy nulls the values for the current roster keys.
    /// </summary>
    private static Dictionary<string, GameObject> dic_characters = new Dictionary<string, GameObject>();

	/// <summary>
	/// Static store for enemy instances, filled only by CreateEnemyCharacter_PVE.
	/// </summary>
	private static Dictionary<string, GameObject> dic_enemyCharacters = new Dictionary<string, GameObject>();
	public List<CharacterInfo> lst_enemyCharacter;

	/// <summary>
	/// Counts monsters killed. It starts at zero for each manager instance and only
	/// AddMonsterKillCount increases it.
	/// </summary>
	int monster_kill_count = 0;

	// 탐색 태그 플래그
	public static bool tagFlag { get; set; }

	// 자동 플레이 여부
    public bool IsControll_AI { get; private set; }

	// 스킬 사용 AI 여부
	public bool isUseSkill_AI = true;

	// 스테이지 종료 신호
	bool isEndStage = false;

	/// <summary>
	/// Battle statistics for the player's side, keyed by character type. The Set* methods create
	/// missing entries on demand.
	/// </summary>
	public Dictionary<int, LogData> dicLogData = new Dictionary<int, LogData>();
	public Dictionary<int, LogData> dicEnemyLogData = new Dictionary<int, LogData>();

	/// <summary>
	/// The order of steps matters. The roster must exist before any branch instantiates from it,
	/// and the tutorial status data must be set before InitCharacter reads SingleDungeonData.
	/// </summary>
	void Awake()
    {
		// Assigned first so that code called during the rest of Awake can already reach the
		// manager through instance.
		instance = this;

		if (NetworkManager.instance.UseNetwork)
		{
			// 연동테스트용
			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				SingleDungeonData.instance.SetCharacterData_Tutorial();
			}

			// Rebuilds lst_character from the server status. Without the network, the
			// inspector-assigned roster is used instead.
			InitCharacter();
		}

		if (Main.stageType == E_StageEventType.PVE)
		{
			// Fills the enemy status dictionary before InitPVE_BattleSetting, because
			// InitEnemy_PVE reads it to build the enemy roster.
			InitTeamEnemyStatus(PVE_Data.pve_enemy_nick_name, SingleDungeonData.instance.pve_listEnemyStatusData, true);
			InitPVE_BattleSetting();
		}
		else if (Main.stageType == E_StageEventType.GUILD)
		{
			// A guild war has exactly one opposing character, so the list is built with that
			// single status.
			List<CharacterStatus> enemy_chars = new List<CharacterStatus>();
			enemy_chars.Add(NetworkData.UserInfo.instance.attack_guild_war_enemy.Character);

			InitTeamEnemyStatus(UI_GuildWarData.GetClickedMember().nick_name, enemy_chars, false);
			InitGuildWar_BattleSetting();
		}
		else
		{
			// Stages other than PVE and guild: the shinmu and leader keys are built the same way
			// as in the battle setups.
			shinmu = NetworkData.UserInfo.instance.data.NickName + 10105001.ToString();

			start_character = NetworkData.UserInfo.instance.data.NickName + NetworkData.UserInfo.instance.data.LeaderCharater.ToString();

			// Clears entries left over from a previous scene, because the dictionary is static.
			dic_characters.Clear();

			for (int i = 0; i < lst_character.Count; ++i)
			{
				CharacterInfo info = lst_character[i];
				if (info.obj_character != null)
				{
                    // Each prefab is instantiated exactly once. A duplicate key overwrites the
                    // earlier instance in the dictionary, but that instance stays in the scene.
                    GameObject obj = Instantiate(info.obj_character);
					if(!dic_characters.ContainsKey(info.nick_name + info.id))
                        dic_characters.Add(info.nick_name + info.id, obj);
                    else
                        dic_characters[info.nick_name + info.id] = obj;
                    // Every character starts on the same StartPoint. The scene must contain an
                    // object with that tag, or the transform access throws.
                    Transform start_point = GameObject.FindGameObjectWithTag("StartPoint").transform;
                    obj.transform.localPosition = start_point.localPosition;
                    obj.transform.localRotation = start_point.localRotation;
					
					// Applies level, equipment parts and demon form effects from the team status
					// data.
					UpdateCharacterStatus(info.id, obj, info.nick_name);

					if (Main.stageType == E_StageEventType.STORY)
					{
						// 대기 캐릭터 auto 설정
						if (start_character != (info.nick_name + info.id))
						{
							// In story mode every character except the leader is flagged as auto,
							// so PlayAI and StopAI drive it whatever the manual/auto setting is.
							PlayerUnitController2 unit = obj.GetComponent<PlayerUnitController2>();
							if (unit != null)
							{
								unit.isAutoChar = true;
							}
						}
					}
				}
            }

			// The leader key becomes current_character and the shinmu key is skipped. Any other
			// key overwrites swap_character, so with more than two characters the last one visited
			// wins.
			foreach (var obj in dic_characters)
			{
				if (obj.Key == NetworkData.UserInfo.instance.data.NickName + NetworkData.UserInfo.instance.data.LeaderCharater.ToString())
				{
					current_character = obj.Key;
				}
				else if (obj.Key == shinmu)
				{
					continue;
				}
				else
				{
					swap_character = obj.Key;
				}
			}

			// With one character or none in the status data there is nothing to swap to, so the
			// swap button is hidden both through the event system and directly on the joystick UI.
			if (SingleDungeonData.instance.dicStatus.Count <= 1)
			{
				EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonVisible).event_param.param = false;

				GameObject ui_joystick = GameObject.Find("UI_Joystick");
				if (ui_joystick != null)
				{
					UI_UserInfo ui_inGameUserInfo = ui_joystick.GetComponentInChildren<UI_UserInfo>();
					ui_inGameUserInfo.VisibleSwap(false);
				}
			}
		}

		// Free Camera Script
		if (GlobalUtil.GetUseFreeCamera())
		{
			// Reuses an existing camera manager if the scene has one; otherwise it loads the
			// prefab from the asset bundle and places it at the origin.
			var cam_mgr = GameObject.Find("MainCameraManager");
			if (cam_mgr == null)
			{
				cam_mgr = Instantiate(AssetBundleManager.instance.Load("Prefabs/InGame/MainCameraManager") as GameObject);
				if (cam_mgr != null)
				{
					cam_mgr.transform.position = Vector3.zero;
				}
			}
			// Relies on the current character having been created above. GetCurrentCharacter
			// returns null when current_character is not a key in dic_characters.
			MainCameraManager.instance.SetCameraTarget(GetCurrentCharacter().transform);
		}

	}

	/// <summary>
	/// Runs after every Awake, so the characters and UI singletons exist by now. It pushes the
	/// current character's data into the UI and refreshes the enchant effects.
	/// </summary>
	void Start()
	{
		if (Main.stageType == E_StageEventType.PVE)
		{
			InitUI_PVE();
		}

		if (UI_UserInfo.instance != null)
			UI_UserInfo.instance.SetCurrentUnitInfoData();

		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetCurrentUnitInfoData).event_param.param = null;

		CharacterInfo curInfo = GetCurrentCharacterInfo();
		if (curInfo != null)
		{
			// Skill button icons come from the current character's origin status in the team data.
			UI_ButtonIcons.SetButtonIcon(SingleDungeonData.instance.GetTeamCharacterStatusData(curInfo.nick_name + curInfo.id).originStatus);

			// The base-character table is looked up with the enum value cast to int, which gives
			// the charge-attack skill ID for the charge button.
			TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData((int)curInfo.e_character);
			if (data != null)
			{
				UI_ButtonIcons.SetButtonIcon(E_BUTTONS.CHARGE, data.chargeAttackID);
			}

			UI_Buttons.instance.SetVehicleLock();
		}		
		SetEnchantEffect();
	}

	/// <summary>
	/// Clears the static dictionary's values so it does not keep references to destroyed objects.
	/// The keys stay until the next setup clears them.
	/// </summary>
	private void OnDestroy()
	{
		for (int i = 0; i < lst_character.Count; ++i)
		{
			var info = lst_character[i];
			// Uses the indexer, which adds the key when it is missing instead of throwing.
			dic_characters[info.nick_name + info.id] = null; // 딕셔너리 및 배열 초기화
		}

		lst_character.Clear();
		instance = null;
	}

	#region 연합점령전
	/// <summary>
	/// Guild war setup that can be called later, outside Awake. It repeats the guild branch of
	/// Awake but only builds enemy status when an enemy character exists.
	/// </summary>
	public void AwakeGuildWar()
	{
		if (NetworkData.UserInfo.instance.attack_guild_war_enemy.Character != null)
		{
			List<CharacterStatus> enemy_chars = new List<CharacterStatus>();
			enemy_chars.Add(NetworkData.UserInfo.instance.attack_guild_war_enemy.Character);

			InitTeamEnemyStatus(UI_GuildWarData.GetClickedMember().nick_name, enemy_chars, false);
		}

		InitGuildWar_BattleSetting();
	}

	/// <summary>
	/// The guild war counterpart of Start: it refreshes the unit info and skill icons without the
	/// enchant, charge-button or vehicle steps.
	/// </summary>
	public void StartGuildWar()
	{
		if (UI_UserInfo.instance != null)
			UI_UserInfo.instance.SetCurrentUnitInfoData();

		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetCurrentUnitInfoData).event_param.param = null;

		CharacterInfo curInfo = GetCurrentCharacterInfo();
		if (curInfo != null)
		{
			UI_ButtonIcons.SetButtonIcon(SingleDungeonData.instance.GetTeamCharacterStatusData(curInfo.nick_name + curInfo.id).originStatus);
		}
	}
	#endregion

	/// <summary>
	/// 유저 캐릭터 초기화
	/// 본 게임 방식 : 유저 캐릭터를 입장할 때 생성한다.
	/// </summary>
	protected void InitCharacter()
    {
		// Cleared first, so the inspector-assigned entries are replaced entirely by server data.
		lst_character.Clear();

		foreach (var data in SingleDungeonData.instance.dicStatus.Values)
		{
			CharacterInfo info = new CharacterInfo();

			info.id = data.uniqueUnitID;
			info.nick_name = data.unitName;

			TableDataBaseCharacter baseData = TableManager.instance.tableBaseCharacter.GetData(data.unitID);
			if (baseData == null)
			{
				// A unit whose table entry or prefab is missing is left out of the roster, so no
				// object is created for it and it cannot be swapped to.
				continue;
			}

			GameObject prefab = AssetBundleManager.instance.Load(baseData.ingameprefabPath) as GameObject;
			if (prefab == null)
			{
				continue;
			}

			info.obj_character = prefab;

			// Only four table unit IDs are mapped to a character type. Any other ID keeps the
			// enum's default value, while InitEnemy_PVE casts the unit ID directly instead.
			if (data.unitID == 10101001)
			{
				info.e_character = E_CHARACTER.LONG_SWARD;
			}
			else if (data.unitID == 10103001)
			{
				info.e_character = E_CHARACTER.BOW;
			}
			else if (data.unitID == 10102001)
			{
				info.e_character = E_CHARACTER.Macho;
			}
			else if (data.unitID == 10104001)
			{
				info.e_character = E_CHARACTER.SORCERER;
			}

			lst_character.Add(info);
		}
	}

	/// <summary>
	/// Initializes one spawned character from its team status. With no user data it uses level 1.
	/// With no status entry it uses level 0 and stops before the parts and effect setup.
	/// </summary>
	protected void UpdateCharacterStatus(int id, GameObject obj, string nick_name_)
	{
		if (NetworkData.UserInfo.instance.data == null)
		{
			obj.GetComponent<UnitData>().Initialize(id, 1, nick_name_);
			return;
		}

		StatusData data = SingleDungeonData.instance.GetTeamCharacterStatusData(nick_name_ + id);

		UnitData unitdata = obj.GetComponent<UnitData>();
		if (data != null)
		{
			unitdata.Initialize(id, data.unitLevel, nick_name_);
		}
		else
		{
			unitdata.Initialize(id, 0, nick_name_);
			return;
		}

		// The implicit bool test on a Unity component is false when the component is absent.
		PlayerParts part = obj.GetComponent<PlayerParts>();
		if (part)
		{
			part.InitCharacterParts(data.originStatus.GetCurrentCharEquipInfo(), data.originStatus.ID);
			part.InitCharacterDemonform();
		}

		//DemonForm
		Transform effectTr = obj.transform.Find("Demonform");
		if (effectTr != null)
		{
			var demonform = effectTr.gameObject.GetComponent<DemonForm>();
			if (demonform != null)
			{
				demonform.InitDemonFormEffect();
			}
		}

		// Assumes every character prefab has a PC_WarriorController; without one, this call
		// throws.
		PC_WarriorController warrior = obj.GetComponent<PC_WarriorController>();
		warrior.SetSkinedMeshRenderer();
	}

	/// <summary>
	/// Shows or hides each character's enchant effect from the enchant level of equipment slot 3. A
	/// level of 10 or more shows it; for example, level 9 hides the node and level 10 shows it.
	/// </summary>
	public void SetEnchantEffect()
	{
		for (int i = 0; i < lst_character.Count; ++i)
		{
			var info = lst_character[i];
			if (info.obj_character != null)
			{
				StatusData data = SingleDungeonData.instance.GetTeamCharacterStatusData(info.nick_name + info.id);

				GameObject pc;
				// TryGetValue leaves pc null when the character was never instantiated, and the
				// check below then skips that entry.
				dic_characters.TryGetValue(info.nick_name + info.id, out pc);
				if (data == null || pc == null)
					continue;

				PC_WarriorController warrior = pc.GetComponent<PC_WarriorController>();
				
				// 부츠 정보 확인
				PlayerParts part = pc.GetComponent<PlayerParts>();
				BaseEquipItem equip = part.GetEquipmentInfo(data.originStatus.Equip, 3);
				if (equip != null && equip.enchant_level >= 10)
				{
					if (warrior.EnChantNode == null)
						warrior.EnChantNode = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(info.id), Vector3.zero, Quaternion.identity);

					if (null != warrior.EnChantNode)
					{
						NetworkData.UserInfo.instance.SetEnchantEff(warrior.EnChantNode_Parent, warrior.EnChantNode, equip.enchant_level);
					}
				}
				else
				{
					if (warrior.EnChantNode != null)
					{
						// Hides the node rather than destroying it, so it can be reused if the
						// enchant level later reaches the threshold.
						warrior.EnChantNode.gameObject.SetActive(false);
					}
				}
			}
		}

		// Enemy characters exist only in PVE and guild battles, so only those stages update them.
		if ((Main.stageType == E_StageEventType.PVE) ||
			(Main.stageType == E_StageEventType.GUILD))
		{
			for (int i = 0; i < lst_enemyCharacter.Count; ++i)
			{
				var info = lst_enemyCharacter[i];
				if (info.obj_character != null)
				{
					StatusData data = SingleDungeonData.instance.GetTeamEnemyStatusData(info.nick_name + info.id);

					GameObject pc = dic_enemyCharacters[info.nick_name + info.id].gameObject;
					if (data == null || pc == null)
						continue;

					PC_WarriorController warrior = pc.GetComponent<PC_WarriorController>();

					// 부츠 정보 확인
					PlayerParts part = pc.GetComponent<PlayerParts>();
					BaseEquipItem equip = part.GetEquipmentInfo(data.originStatus.Equip, 3);
					if (equip != null && equip.enchant_level >= 10)
					{
						if (warrior.EnChantNode == null)
							warrior.EnChantNode = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(info.id), Vector3.zero, Quaternion.identity);

						if (null != warrior.EnChantNode)
						{
							NetworkData.UserInfo.instance.SetEnchantEff(warrior.EnChantNode_Parent, warrior.EnChantNode, equip.enchant_level);
						}
					}
					else
					{
						if (warrior.EnChantNode != null)
						{
							warrior.EnChantNode.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the live static dictionary itself, not a copy, so any change a caller makes affects
	/// this manager.
	/// </summary>
	public Dictionary<string, GameObject> GetActiveCharacters()
	{
		return dic_characters;
	}

	/// <summary>
	/// Shows the current character and sets its control mode for the stage type.
	/// </summary>
	public void ActiveCharacter()
	{
		LogMgr.Log(LogEnum.Default, $"ActiveCharacter : current_character = {current_character}");

		dic_characters[current_character].gameObject.SetActive(true);

		// Tutorial, PVE and guild stages start with manual control. SetMainCharacterControll does
		// nothing when the flag already has the requested value.
		if ((Main.stageType == E_StageEventType.TUTORIAL) ||
			(Main.stageType == E_StageEventType.PVE) ||
			(Main.stageType == E_StageEventType.GUILD))
		{
			SetMainCharacterControll(false);
		}
		else
		{
			SetMainCharacterControll(true);
		}

		// For Story Mode
		if (Main.stageType == E_StageEventType.STORY)
		{
			// In story mode the standby character is also shown and AI-driven, and it is not
			// allowed to fire special skills directly.
			dic_characters[swap_character].gameObject.SetActive(true);

			SetSubCharacterControll(true);

			PlayerUnitController2 unit = dic_characters[swap_character].gameObject.GetComponent<PlayerUnitController2>();
			if (unit != null)
			{
				unit.isUseDirect_SpecialSkill = false;
			}
		}		

		// Refreshes the auto-play button to match the control flags set above.
		UI_Buttons.instance.SetAutoIcon(instance.IsControll_AI, instance.isUseSkill_AI);
	}

	#region 캐릭터 정보
	/// <summary>
	/// Returns null rather than throwing when current_character has no instance.
	/// </summary>
	public GameObject GetCurrentCharacter()
	{
		if (dic_characters.ContainsKey(current_character))
            return dic_characters[current_character];
        return null;
    }

    public GameObject GetSwapCharacter()
	{
        if (!dic_characters.ContainsKey(swap_character))
            return null;
        return dic_characters[swap_character];
    }

    public CharacterInfo GetCurrentCharacterInfo()
	{
        // Linear search of the roster comparing each built key, so it returns null when the key
        // belongs to no entry. After ActivateShinmu this finds a result only if the shinmu unit is
        // in lst_character.
        return lst_character.Find(x => x.nick_name + x.id == current_character);
    }

    public CharacterInfo GetCurrentSwapCharacterInfo()
	{
        return lst_character.Find(x => x.nick_name + x.id == swap_character);
    }

    public CharacterInfo GetCurrentShinmuCharacterInfo()
	{
        return lst_character.Find(x => x.nick_name + x.id == shinmu);
    }

    /// <summary>
    /// True while the shinmu form is active, because ActivateShinmu sets current_character to the
    /// shinmu key.
    /// </summary>
    public bool IsCurrentChracterShimu()
	{
        return current_character == shinmu;
    }

    public bool IsCurrentCharacterDemonform()
	{
		GameObject curCahracter = GetCurrentCharacter();

		if (curCahracter == null)
			return false;

		PlayerUnitController2 unitController = curCahracter.GetComponent<PlayerUnitController2>();
		if (unitController == null)
			return false;

		return unitController.isDemonForm;
    }
	#endregion

	#region 캐릭터 교체
	//캐릭터 교체
	public void Swap()
	{
		// The keys are exchanged first, so once the coroutine starts, current_character already
		// names the incoming character. For example, with current "abc1" and swap "abc2", the
		// coroutine runs from "abc1" to "abc2".
		string swap = swap_character;
		swap_character = current_character;
		current_character = swap;

		StartCoroutine(_Swap(swap_character, current_character));
	}

    /// <summary>
    /// Hides the outgoing character at once, waits one second, then shows the incoming one at the
    /// outgoing one's position. Both keys must exist in dic_characters or the indexer throws.
    /// </summary>
    public IEnumerator _Swap(string e_from, string e_to)
    {
        // The Transform is kept even though its object is deactivated next, so the incoming
        // character can take its position through the "Swap" message.
        Transform t = dic_characters[e_from].transform;

        dic_characters[e_from].SetActive(false);

        GameObject[] monsters = SpawnManager.instance.GetActivateMonster();
        Array.ForEach(monsters, (GameObject monster) => {
			// Monsters are retargeted before the delay, so during the one-second gap they already
			// chase the incoming character, which is still hidden.
			monster.SendMessage("ChangeTarget", dic_characters[e_to], SendMessageOptions.DontRequireReceiver);
		});

        yield return new WaitForSeconds(1f);

        GameObject swapChar = dic_characters[e_to];
        swapChar.SetActive(true);
        swapChar.SendMessage("Swap", t, SendMessageOptions.DontRequireReceiver);

        CameraManager.instance.Swap(swapChar);
        SoulManager.instance.Swap(swapChar);

		// The incoming character takes over the current manual/auto mode.
		swapChar.SendMessage("SetControll", IsControll_AI, SendMessageOptions.DontRequireReceiver);

        // Cooldowns are cleared because the skill buttons now belong to another character.
        UI_Buttons.instance.ClearAllSkillCoolTime();
        CharacterInfo _info = lst_character.Find(x => x.nick_name + x.id == e_to);
        if(_info != null)
            UI_ButtonIcons.SetButtonIcon(SingleDungeonData.instance.GetTeamCharacterStatusData(_info.nick_name + _info.id).originStatus);
    }
	#endregion

	/// <summary>
	/// 부활시키기
	/// </summary>
	public void Revival()
	{
		// In story mode only the current character is revived, and PlayAI resumes the standby
		// character's AI. Other stages send the revival message to every created character.
		switch (Main.stageType)
		{
			case E_StageEventType.STORY:
				{
					dic_characters[current_character].SendMessage("Revival", SendMessageOptions.DontRequireReceiver);
					GameObject swap = instance.GetSwapCharacter();
					PlayAI(swap);

					break;
				}
			default:
				{
					foreach (var obj in dic_characters)
					{
						obj.Value.SendMessage("Revival", SendMessageOptions.DontRequireReceiver);
					}
						
					break;
				}
		}
	}
	
	/// <summary>
	/// HP 회복 시키기
	/// </summary>
	public void RecoveryHP()
	{
		// Sent without requiring a receiver, so objects without a RecoveryHP handler are skipped
		// silently.
		foreach (var obj in dic_characters)
		{
			obj.Value.SendMessage("RecoveryHP", SendMessageOptions.DontRequireReceiver);
		}
	}

	#region 악마화
	// 악마화 가능 체크
	public void ActivateDemonForm()
	{
		// Acts only on the current character. It does nothing when that character has no roster
		// entry or no PlayerUnitController2.
		CharacterInfo info = GetCurrentCharacterInfo();
		GameObject cur = info == null ? null : dic_characters[info.nick_name + info.id];
		if (cur != null)
		{
			PlayerUnitController2 unit = cur.GetComponent<PlayerUnitController2>();
			if (unit != null)
			{
				unit.ActivateDemonForm();
			}
		}
	}

	// 악마화 불가능 체크
	public void DeactivateDemonForm()
	{
		CharacterInfo info = GetCurrentCharacterInfo();
		GameObject cur = info == null ? null : dic_characters[info.nick_name + info.id];
		if (cur != null)
		{
			PlayerUnitController2 unit = cur.GetComponent<PlayerUnitController2>();
			if (unit != null)
			{
				unit.DeactivateDemonForm();
			}
		}
	}
	#endregion

	#region Shinmu Code
	/// <summary>
	/// Replaces the current character with the shinmu form for UI_Shinmu.coolTime seconds. Both the
	/// current and the shinmu instance must exist, because their transforms are used directly.
	/// </summary>
	public void ActivateShinmu()
	{
		CharacterInfo info = GetCurrentCharacterInfo();
		GameObject cur = info == null ? null : dic_characters[info.nick_name + info.id];
		info = GetCurrentShinmuCharacterInfo();
		// The transformed body is looked up through the shinmu key.
		GameObject shinmu = info == null ? null : dic_characters[info.nick_name + info.id];

		// Copies stats onto the shinmu unit from the leader (start_character), not from the
		// current character.
		SetShinumUnitData(shinmu);

		// Remembers the character to restore before current_character is overwritten;
		// DeactivateShinmu depends on this.
		this.shinmu_before = current_character;
		this.current_character = this.shinmu;
		// Placed 0.2 units above the replaced character, at the same rotation. For example, a
		// character at y 1.0 puts the shinmu form at y 1.2.
		shinmu.transform.position = new Vector3(cur.transform.position.x, cur.transform.position.y + 0.2f, cur.transform.position.z);
		shinmu.transform.rotation = cur.transform.rotation;
		cur.SetActive(false);
		shinmu.SetActive(true);
		GameObject[] monsters = SpawnManager.instance.GetActivateMonster();
		Array.ForEach(monsters, (GameObject monster) =>
		{
			monster.SendMessage("ChangeTarget", shinmu, SendMessageOptions.DontRequireReceiver);
		});

		CameraManager.instance.Swap(shinmu);
		SoulManager.instance.Swap(shinmu);

		UI_Buttons.instance.ClearAllSkillCoolTime();
		UI_ButtonIcons.SetButtonIcon(E_CHARACTER.SHINMU);
		if (UI_UserInfo.instance != null)
		{
			// Swapping is disabled while the form lasts, both on the UI and through the event
			// system. DeactivateShinmu turns it back on.
			UI_UserInfo.instance.EnableSwapButton(false);
			UI_UserInfo.instance.ChangeProfile(E_CHARACTER.SHINMU);
		}
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonActive).event_param.param = false;
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetProfile).event_param.param = E_CHARACTER.SHINMU;
		if (UI_Shinmu.instance != null)
		{
			// The timer calls DeactivateShinmu by name, so renaming that method silently breaks
			// the automatic return. When UI_Shinmu is missing, no timer is set and the form lasts
			// until CancelShinmu or a direct call.
			Invoke("DeactivateShinmu", UI_Shinmu.instance.coolTime);
		}
		SetMainCharacterControll(IsControll_AI);
	}

	/// <summary>
	/// Swaps back to the character stored in shinmu_before and puts it where the shinmu form
	/// stands. Calling this before ActivateShinmu leaves shinmu_before null, and the dictionary
	/// lookup then throws.
	/// </summary>
	public void DeactivateShinmu()
	{
		GameObject cur = dic_characters[shinmu_before];
		GameObject shinmu = dic_characters[this.shinmu];
		this.current_character = shinmu_before;
		cur.transform.position = shinmu.transform.position;
		cur.transform.rotation = shinmu.transform.rotation;
		cur.SetActive(true);
		shinmu.SetActive(false);

		GameObject[] monsters = SpawnManager.instance.GetActivateMonster();
		Array.ForEach(monsters, (GameObject monster) => {
			monster.SendMessage("ChangeTarget", cur, SendMessageOptions.DontRequireReceiver);
		});

		CameraManager.instance.Swap(cur);
		SoulManager.instance.Swap(cur);

		if (UI_UserInfo.instance != null)
		{
			UI_UserInfo.instance.EnableSwapButton(true);
		}
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonActive).event_param.param = true;
		// Looks up current_character, which was just restored, to set the icons and profile back
		// to that character's type.
		CharacterInfo info = GetCurrentCharacterInfo();
		if (info != null)
		{
			UI_ButtonIcons.SetButtonIcon(info.e_character);
			if (UI_UserInfo.instance != null)
			{
				UI_UserInfo.instance.ChangeProfile(info.e_character);
			}
			EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetProfile).event_param.param = info.e_character;
		}
	}

	/// <summary>
	/// Passes the leader's attack and move speed along with the fixed value 5 to the shinmu unit's
	/// SetShinmu.
	/// </summary>
	private void SetShinumUnitData(GameObject shinmu)
	{
		UnitData data = shinmu.GetComponent<UnitData>();
		UnitData p_data = dic_characters[start_character].GetComponent<UnitData>();
		if (data != null && p_data != null)
		{
			data.SetShinmu(p_data, 5, p_data.attackSpeed, p_data.moveSpeed);
		}
	}

	/// <summary>
	/// The pending timer is cancelled first, so it cannot fire a second deactivation after this
	/// manual one.
	/// </summary>
	public void CancelShinmu()
	{
		CancelInvoke("DeactivateShinmu");
		DeactivateShinmu();
		if (UI_Shinmu.instance != null)
		{
			UI_Shinmu.instance.Cancel();
		}
	}
	#endregion

	// 캐릭터 처리 
	public void StartSwap()
	{
        // Swap has already exchanged the keys when the lookups run, so fromInfo is the incoming
        // character and toInfo the outgoing one.
        instance.Swap();
        CharacterInfo fromInfo = GetCurrentCharacterInfo();
        CharacterInfo toInfo = GetCurrentSwapCharacterInfo();
        if(fromInfo != null && toInfo != null)
        {
            if (UI_UserInfo.instance != null)
                UI_UserInfo.instance.Swap(fromInfo.e_character, toInfo.e_character);
            // Sends the same character pair to the event system for the UI swap animation.
            EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamSwap>((int)ObjState_Main.GameObject, (int)ObjEvent_Main.StartSwapMotion_UI).SetInfo(fromInfo.e_character, toInfo.e_character);
        }
    }

	/// <summary>
	/// 사용 후 일정 시간 후 캐릭터 제거
	/// </summary>
	public void ReleaseSubCharacter()
	{
		StartCoroutine(CoReleaseSubPlayer());
	}
	
	/// <summary>
	/// Waits three seconds, returns the standby character to manual control and hides it.
	/// </summary>
	public IEnumerator CoReleaseSubPlayer()
	{
		yield return new WaitForSeconds(3f);
		SetSubCharacterControll(false);

		GameObject sub_ = GetSwapCharacter();
		if (sub_ != null) {
			sub_.SetActive(false);
		}

	}

	// 마지막 몬스터 처치했을때, FieldMan에서 stage empty 체크하기 직전에 셋팅
	public void SetEndStage()
	{
		// Also fires the event that closes the two-button cost popup.
		isEndStage = true;

		CommonMethod.CreateEventClosePopupTwoButtonCost();
	}

	public void SetEndStage(bool _isEnd)
	{
		isEndStage = _isEnd;
	}

	public bool GetEndStage()
	{
		return isEndStage;
	}

	// 수동 / 자동 전투 스위치
	public void ChangeMainCharacterControll()
	{
		// The flag is flipped before SetMainCharacterControll is called, so that call sees no
		// change and returns early. The explicit SetControll below is what actually changes the
		// unit.
		IsControll_AI = !IsControll_AI;
		SetMainCharacterControll(IsControll_AI);

		CharacterInfo curInfo = GetCurrentCharacterInfo();
		if (curInfo == null)
			return;

		PlayerUnitController2 unit = dic_characters[curInfo.nick_name + curInfo.id].gameObject.GetComponent<PlayerUnitController2>();
		if (unit != null)
		{
			unit.SetControll(IsControll_AI);
		}
	}

	public void SetMainCharacterControll(bool isAI)
	{
		// A request that matches the current mode changes nothing, including the unit's
		// controller. For example, calling with true while already in AI mode returns here.
		if (IsControll_AI == isAI)
			return;

		IsControll_AI = isAI;

		CharacterInfo curInfo = GetCurrentCharacterInfo();
		if (curInfo == null)
			return;
		PlayerUnitController2 unit = dic_characters[curInfo.nick_name + curInfo.id].gameObject.GetComponent<PlayerUnitController2>();
		if (unit != null)
		{
			unit.SetControll(isAI);
		}
	}

	/// <summary>
	/// Changes only the standby character's controller and leaves IsControll_AI untouched.
	/// </summary>
	public void SetSubCharacterControll(bool isAI)
	{
		CharacterInfo curInfo = GetCurrentSwapCharacterInfo();
		if (curInfo == null)
			return;

		PlayerUnitController2 unit = dic_characters[curInfo.nick_name + curInfo.id].gameObject.GetComponent<PlayerUnitController2>();
		if (unit != null)
		{
			unit.SetControll(isAI);
		}
	}

	/// <summary>
	/// Only active objects are affected. Units flagged as auto always get PlayAI; others get it
	/// only while AI mode is on. SendMessage is used without DontRequireReceiver, so a target
	/// without a PlayAI method logs an error.
	/// </summary>
	public void PlayAI(GameObject CharObj)
	{
		if (CharObj != null && CharObj.activeInHierarchy)
		{
			// Story 모드와 이외 모드에서 관여하는 내용을 구분합니다.
			PlayerUnitController2 playerUnit = CharObj.GetComponent<PlayerUnitController2>();
			if (playerUnit != null)
			{
				if (playerUnit.isAutoChar)
				{
					CharObj.SendMessage("PlayAI");
					return;
				}
				else if (IsControll_AI)
				{
					CharObj.SendMessage("PlayAI");
					return;
				}
			}
			else if(IsControll_AI)
			{
				CharObj.SendMessage("PlayAI");
			}
		}
	}

	/// <summary>
	/// Mirror of PlayAI with the same conditions, sending StopAI instead.
	/// </summary>
	public void StopAI(GameObject CharObj)
	{
		if (CharObj != null && CharObj.activeInHierarchy)
		{
			// Story 모드와 이외 모드에서 관여하는 내용을 구분합니다.
			PlayerUnitController2 playerUnit = CharObj.GetComponent<PlayerUnitController2>();
			if (playerUnit != null)
			{
				if (playerUnit.isAutoChar)
				{
					CharObj.SendMessage("StopAI");
					return;
				}
				else if (IsControll_AI)
				{
					CharObj.SendMessage("StopAI");
					return;
				}
			}
			else if (IsControll_AI)
			{
				CharObj.SendMessage("StopAI");
			}
		}
	}

	#region PVE_Code
	/// <summary>
	/// Builds the keys, creates the player units at the numbered points and, when an enemy
	/// character exists, builds and creates the enemy side. Then it hides the swap and demon form
	/// controls.
	/// </summary>
	public void InitGuildWar_BattleSetting()
	{
		shinmu = NetworkData.UserInfo.instance.data.NickName + 10105001.ToString();
		start_character = NetworkData.UserInfo.instance.data.NickName + NetworkData.UserInfo.instance.data.LeaderCharater.ToString();
		// In guild and PVE battles the leader starts as the current character, and no swap key is
		// chosen.
		current_character = start_character;

		CreatePlayerCharacter_GuildWar();

		if (NetworkData.UserInfo.instance.attack_guild_war_enemy.Character != null)
		{
			InitEnemy_PVE();
			CreateEnemyCharacter_PVE();
		}

		// 스왑버튼 비활성화
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonVisible).event_param.param = false;

		GameObject ui_joystick = GameObject.Find("UI_Joystick");
		// Without the joystick UI the method ends here, so the demon form button below keeps its
		// state.
		if (ui_joystick == null)
			return;

		UI_UserInfo ui_inGameUserInfo = ui_joystick.GetComponentInChildren<UI_UserInfo>();
		if(ui_inGameUserInfo != null) { ui_inGameUserInfo.VisibleSwap(false); }

		// 스왑버튼 비활성화
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonVisible).event_param.param = false;

		// 악마화 버튼 초기화
		if (UI_Shinmu.instance != null)
		{
			UI_Shinmu.instance.VisibleDemonform(false);
		}
	}
	
	/// <summary>
	/// PVE 캐릭터 및 버튼 설정
	/// </summary>
	public void ActiveCharacter_GuildWar()
	{
		SpawnPlayerCharacter_PVE();

		ActivateAlly();
		DeactivateEnemy();
	}

	/// <summary>
	/// Leaves the current character to the player and starts AI on every other ally. The shinmu key
	/// and entries without a controller are skipped.
	/// </summary>
	public void ActivateAlly()
	{
		foreach (var obj in dic_characters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				if (obj.Key == current_character)
				{
					player.StopAI();
				}
				else
				{
					player.PlayAI();
				}
			}
		};
	}

	public void DeactivateAlly()
	{
	}

	/// <summary>
	/// Shows every enemy instance and puts each under AI control.
	/// </summary>
	public void ActivateEnemy()
	{
		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				obj.Value.gameObject.SetActive(true);

				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				player.SetControll(true);
			}
		};
	}

	public void DeactivateEnemy()
	{
		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				obj.Value.gameObject.SetActive(false);
			}
		};
	}

	/// <summary>
	/// Shows every enemy at the same given position, marks each as an AI enemy that targets
	/// players, records the spawn index, and turns off collision with active monsters.
	/// </summary>
	public void SpawnEnemyCharacter_GuildWar(Transform transform_, int spawn_index_)
	{
		GameObject[] monsters = SpawnManager.instance.GetActivateMonster();

		CharacterController player_charactor = null;
		BoxCollider charecter_collider = null;

		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				obj.Value.gameObject.SetActive(true);
				obj.Value.gameObject.transform.position = transform_.position;

				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				player.isEnemy = true;
				player.isAutoChar = true;
				player.SetControll(true);

				player.SetTargetTag(E_TagDefine.PLAYER);

				UnitData unit_data = player.GetComponent<UnitData>();
				if (unit_data != null)
				{
					unit_data.spawn_index = spawn_index_;
				}


				player_charactor = player.GetComponent<CharacterController>();
				if (player_charactor != null)
				{
					// Collision is ignored between the enemy's CharacterController and the first
					// BoxCollider found in each active monster, so they do not block each other.
					// Monsters spawned later are not covered.
					for (int i = 0; i < monsters.Length; ++i)
					{
						charecter_collider = monsters[i].GetComponentInChildren<BoxCollider>();

						if (charecter_collider != null)
						{
							Physics.IgnoreCollision(player_charactor, charecter_collider, true);
						}
					}
				}

			}
		};
	}
	#endregion

	#region PVE CODE
	/// <summary>
	/// Same flow as the guild setup, except the leader comes from PVE_Data.controll_char_type and
	/// the enemy side is always created.
	/// </summary>
	public void InitPVE_BattleSetting()
	{
		shinmu = NetworkData.UserInfo.instance.data.NickName + 10105001.ToString();
		start_character = NetworkData.UserInfo.instance.data.NickName + PVE_Data.controll_char_type.ToString();
		current_character = start_character;

		CreatePlayerCharacter_PVE();
		
		InitEnemy_PVE();
		CreateEnemyCharacter_PVE();

		// 스왑버튼 비활성화
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonVisible).event_param.param = false;

		GameObject ui_joystick = GameObject.Find("UI_Joystick");
		if (ui_joystick == null)
			return;

		UI_UserInfo ui_inGameUserInfo = ui_joystick.GetComponentInChildren<UI_UserInfo>();
		ui_inGameUserInfo.VisibleSwap(false);

		// 스왑버튼 비활성화
		EventManager.instance.CreateEventRegister((int)ObjState_Main.GameObject, (int)ObjEvent_Main.SetSwapButtonVisible).event_param.param = false;

		// 악마화 버튼 초기화
		if(UI_Shinmu.instance != null)
		{
			UI_Shinmu.instance.VisibleDemonform(false);
		}
	}

	/// <summary>
	/// Instantiates every roster unit except the shinmu ID and entries without a prefab, and places
	/// each on a scene point chosen by its unit ID.
	/// </summary>
	private void CreatePlayerCharacter_PVE()
	{
		dic_characters.Clear();

		int player_index = 0;

		for (int i = 0; i < lst_character.Count; ++i)
		{
			if (lst_character[i].id == 10105001)
				continue;

			if (lst_character[i].obj_character == null)
				continue;

			string s_nickName = lst_character[i].nick_name + lst_character[i].id;

			GameObject go_charactor = Instantiate(lst_character[i].obj_character) as GameObject;

			if (!dic_characters.ContainsKey(s_nickName))
				dic_characters.Add(s_nickName, go_charactor);
			else
				dic_characters[s_nickName] = go_charactor;

			int nPoint = 0;

			// The point index is where the unit ID appears in PVE_Data.player_start_position, and
			// 0 when it is absent. For example, with positions [7, 9, 4] and ID 9 the unit goes to
			// "PlayerPoint_1".
			for (int j = 0; j < PVE_Data.player_start_position.Length; ++j)
			{
				if (PVE_Data.player_start_position[j] == lst_character[i].id)
				{
					nPoint = j;
					break;
				}
			}

			string s_point = "PlayerPoint_" + nPoint;
		
			// GameObject.Find returns null when the scene lacks that point, and the transform
			// access then throws.
			Transform start_point = GameObject.Find(s_point).transform;
			go_charactor.transform.position = start_point.position;
			go_charactor.transform.rotation = start_point.rotation;


			// EffectPos 
			Transform eff_pos = go_charactor.transform.Find("EffectPos");
			if(eff_pos != null)
			{
				GameObject go_eff = Instantiate(AssetBundleManager.instance.Load("Prefabs/Effect/FX_CH_GuildMarkGreen") as GameObject);
				if(go_eff != null)
				{
					// The prefab's local position is saved because assigning the parent keeps the
					// world position. Restoring it afterwards gives the mark the same offset under
					// EffectPos.
					Vector3 vPos = new Vector3(go_eff.transform.localPosition.x, go_eff.transform.localPosition.y, go_eff.transform.localPosition.z);

					go_eff.transform.parent = eff_pos;
					go_eff.transform.localPosition = vPos;
				}
			}


			if (start_character != s_nickName)
			{
				// 대기 캐릭터 auto 설정
				PlayerUnitController2 unit = go_charactor.GetComponent<PlayerUnitController2>();
				if (unit != null)
				{
					unit.isAutoChar = true;
				}
			}
			else
			{
				// 캐릭터 Input 잠금
				PlayerUnitController2 unit = go_charactor.GetComponent<PlayerUnitController2>();

				if(unit != null)
				{
					// The player's own unit starts with input locked. PlayPVECharacter unlocks it
					// when the battle begins.
					unit.IsLockInput = true;
				}
			}

			UpdateCharacterStatus(lst_character[i].id, go_charactor, lst_character[i].nick_name);

			player_index++;
		}
	}

	/// <summary>
	/// Same as the PVE creation, except that points are given in creation order and the leader's
	/// input is not locked.
	/// </summary>
	private void CreatePlayerCharacter_GuildWar()
	{
		dic_characters.Clear();

		int player_index = 0;

		for (int i = 0; i < lst_character.Count; ++i)
		{
			if (lst_character[i].id == 10105001)
				continue;

			if (lst_character[i].obj_character == null)
				continue;

			string s_nickName = lst_character[i].nick_name + lst_character[i].id;

			GameObject go_charactor = Instantiate(lst_character[i].obj_character) as GameObject;

			if (!dic_characters.ContainsKey(s_nickName))
				dic_characters.Add(s_nickName, go_charactor);
			else
				dic_characters[s_nickName] = go_charactor;

			// The index counts only created units, so skipped roster entries do not leave gaps.
			// For example, when the second entry is skipped, the third unit goes to
			// "PlayerPoint_1".
			string s_point = "PlayerPoint_" + player_index;

			Transform start_point = GameObject.Find(s_point).transform;
			go_charactor.transform.position = start_point.position;
			go_charactor.transform.rotation = start_point.rotation;


			// EffectPos 
			Transform eff_pos = go_charactor.transform.Find("EffectPos");
			if (eff_pos != null)
			{
				GameObject go_eff = Instantiate(AssetBundleManager.instance.Load("Prefabs/Effect/FX_CH_GuildMarkGreen") as GameObject);
				if (go_eff != null)
				{
					Vector3 vPos = new Vector3(go_eff.transform.localPosition.x, go_eff.transform.localPosition.y, go_eff.transform.localPosition.z);

					go_eff.transform.parent = eff_pos;
					go_eff.transform.localPosition = vPos;
				}
			}


			if (start_character != s_nickName)
			{
				// 대기 캐릭터 auto 설정
				PlayerUnitController2 unit = go_charactor.GetComponent<PlayerUnitController2>();
				if (unit != null)
				{
					unit.isAutoChar = true;
				}
			}

			UpdateCharacterStatus(lst_character[i].id, go_charactor, lst_character[i].nick_name);

			player_index++;
		}
	}

	/// <summary>
	/// Creates the enemy instances on numbered enemy points, tagged and layered as enemies and
	/// marked as AI-driven.
	/// </summary>
	private void CreateEnemyCharacter_PVE()
	{
		dic_enemyCharacters.Clear();

		if (lst_enemyCharacter == null)
		{
			// With no enemy roster, the player roster is reused. The List copy shares the same
			// CharacterInfo objects.
			lst_enemyCharacter = new List<CharacterInfo>(lst_character);
		}


		int player_index = 0;

		for (int i = 0; i < lst_enemyCharacter.Count; ++i)
		{
			if (lst_enemyCharacter[i].id == 10105001)
				continue;

			if (lst_enemyCharacter[i].obj_character == null)
				continue;

			string s_nickName = lst_enemyCharacter[i].nick_name + lst_enemyCharacter[i].id;

			GameObject go_charactor = Instantiate(lst_enemyCharacter[i].obj_character) as GameObject;

			if (!dic_enemyCharacters.ContainsKey(s_nickName))
				dic_enemyCharacters.Add(s_nickName, go_charactor);
			else
				dic_enemyCharacters[s_nickName] = go_charactor;

			GameObject spawn_point = GameObject.Find("EnemyPoint_" + player_index);
			Transform start_point = go_charactor.transform;

			// When no "EnemyPoint_n" exists, start_point stays the object's own transform, so the
			// assignments below leave it where it was instantiated.
			if (spawn_point != null)
			{
				start_point = spawn_point.transform;
			}

			go_charactor.transform.position = start_point.position;
			go_charactor.transform.rotation = start_point.rotation;

			go_charactor.name = "Enemy_" + go_charactor.name;
			// The tag and layer are changed at runtime, so the prefab can be shared with the
			// player side.
			go_charactor.tag = "Enemy";
			go_charactor.layer = LayerMask.NameToLayer("Enemy");


			// EffectPos 
			Transform eff_pos = go_charactor.transform.Find("EffectPos");
			if (eff_pos != null)
			{
				GameObject go_eff = Instantiate(AssetBundleManager.instance.Load("Prefabs/Effect/FX_CH_GuildMarkRed") as GameObject);
				if (go_eff != null)
				{
					Vector3 vPos = new Vector3(go_eff.transform.localPosition.x, go_eff.transform.localPosition.y, go_eff.transform.localPosition.z);

					go_eff.transform.parent = eff_pos;
					go_eff.transform.localPosition = vPos;
				}
			}

			PlayerUnitController2 unit = go_charactor.GetComponent<PlayerUnitController2>();

			if (unit != null)
			{
				unit.isEnemy = true;
				unit.isAutoChar = true;
			}

			UpdateEnemyStatus_PVE(lst_enemyCharacter[i].id, go_charactor, lst_enemyCharacter[i].nick_name);

			player_index++;
		}
	}

	/// <summary>
	/// Rebuilds the enemy roster from SingleDungeonData.dicEnemyStatus; units whose table entry or
	/// prefab is missing are skipped.
	/// </summary>
	private void InitEnemy_PVE()
	{
		lst_enemyCharacter.Clear();

		foreach (var data in SingleDungeonData.instance.dicEnemyStatus.Values)
		{
			CharacterInfo info = new CharacterInfo();

			info.id = data.uniqueUnitID;
			info.nick_name = data.unitName;

			TableDataBaseCharacter baseData = TableManager.instance.tableBaseCharacter.GetData(data.unitID);
			if (baseData == null)
			{
				continue;
			}

			GameObject prefab = AssetBundleManager.instance.Load(baseData.ingameprefabPath) as GameObject;
			if (prefab == null)
			{
				continue;
			}

			info.obj_character = prefab;
			// The table unit ID is cast straight to the character enum here, unlike the fixed
			// mapping in InitCharacter.
			info.e_character = (E_CHARACTER)data.unitID;

			lst_enemyCharacter.Add(info);
		}
	}

	/// <summary>
	/// Enemy counterpart of UpdateCharacterStatus. It reads the enemy status dictionary and also
	/// passes the status data to Initialize.
	/// </summary>
	private void UpdateEnemyStatus_PVE(int id, GameObject obj, string nick_name_)
	{
		if (NetworkData.UserInfo.instance.data == null)
		{
			obj.GetComponent<UnitData>().Initialize(id, 1, nick_name_);
			return;
		}

		StatusData data = SingleDungeonData.instance.GetTeamEnemyStatusData(nick_name_ + id);

		UnitData unitdata = obj.GetComponent<UnitData>();

		if (data != null)
		{
			unitdata.Initialize(id, data.unitLevel, nick_name_, null, data);
		}
		else
		{
			unitdata.Initialize(id, 0, nick_name_);
			return;
		}

		// 캐릭터 파츠 정보 업데이트
		PlayerParts part = obj.GetComponent<PlayerParts>();
		if (part)
		{
			part.InitCharacterParts(data.originStatus.GetCurrentCharEquipInfo(), data.originStatus.ID);
			part.InitCharacterDemonform();
		}

		// 악마화 상태 이펙트 생성
		Transform effectTr = obj.transform.Find("Demonform");
		if (effectTr != null)
		{
			var demonform = effectTr.gameObject.GetComponent<DemonForm>();
			if (demonform != null)
			{
				demonform.InitDemonFormEffect();
			}
		}

		// 이팩트 등급 체크
		PC_WarriorController warrior = obj.GetComponent<PC_WarriorController>();
		warrior.SetSkinedMeshRenderer();

	}

	/// <summary>
	/// Shows both sides stopped, then starts the battle: PVE waits for the PVE_Manager countdown to
	/// call PlayPVECharacter, and a guild war starts at once.
	/// </summary>
	public void ActiveCharacter_PVE()
	{

		LogMgr.Log(LogEnum.Default, $"ActiveCharacter_PVE : current_character = {current_character}");

		SpawnPlayerCharacter_PVE();
		SpawnEnemyCharacter_PVE();

		if(Main.stageType == E_StageEventType.PVE)
		{
			if (PVE_Manager.instance != null)
			{
				PVE_Manager.instance.StartCount(PlayPVECharacter);
			}
		}
		else if (Main.stageType == E_StageEventType.GUILD)
		{
			PlayPVECharacter();
		}
	}

	/// <summary>
	/// Starts the battle. In PVE the player's unit is unlocked and switched to AI with the auto
	/// icon updated; in a guild war it stays manual. Every other ally and every enemy is put under
	/// AI control.
	/// </summary>
	public void PlayPVECharacter()
	{
		foreach (var obj in dic_characters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				if (obj.Key == current_character)
				{
					if (Main.stageType == E_StageEventType.PVE)
					{
						player.IsLockInput = false;

						// Sets the flag directly instead of going through
						// SetMainCharacterControll, so the controller is updated by the explicit
						// call below.
						IsControll_AI = true;
						player.SetControll(true);
						UI_Buttons.instance.SetAutoIcon(IsControll_AI, isUseSkill_AI);
					}
					else 
					{
						player.SetControll(false);
					}
				}
				else
				{
					player.SetControll(true);
				}
			}
		};

		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Key == shinmu)
				continue;

			if (obj.Value != null)
			{
				obj.Value.gameObject.SetActive(true);

				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				player.SetControll(true);
			}
		};
	}

	/// <summary>
	/// Shows every player unit with its control mode set, then stops its AI, so nothing moves until
	/// PlayPVECharacter runs.
	/// </summary>
	private void SpawnPlayerCharacter_PVE()
	{
		foreach (var obj in dic_characters)
		{
			if (obj.Key == shinmu)
				continue;

			if(obj.Value != null)
			{
				obj.Value.gameObject.SetActive(true);

				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				if(obj.Key == current_character)
				{
					player.SetControll(false);
				}
				else
				{
					player.SetControll(true);
				}

				player.StopAI();
			}
		};
	}

	/// <summary>
	/// Shows each enemy configured as an AI unit that targets players, then stops its AI until the
	/// battle starts.
	/// </summary>
	private void SpawnEnemyCharacter_PVE()
	{
		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Key == shinmu)
				continue;

			if(obj.Value != null)
			{
				obj.Value.gameObject.SetActive(true);

				PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
				if (player == null)
					continue;

				player.isEnemy = true;
				player.isAutoChar = true;
				player.SetControll(true);

				player.SetTargetTag(E_TagDefine.PLAYER);
				player.StopAI();
			}
		};
	}

	/// <summary>
	/// Sends both teams' status to the battle score UI. The player list leaves out the start
	/// character and the shinmu ID; the enemy list leaves out only the shinmu ID.
	/// </summary>
	public void InitUI_PVE()
	{
		List<CharacterStatus> player_unit_status = new List<CharacterStatus>();

		for(int i = 0; i < lst_character.Count; ++i)
		{
			
			if(lst_character[i].id == 10105001){ // 신무 대체신이므로 스킵
				continue;
			}

			string s_nickName = lst_character[i].nick_name + lst_character[i].id;

			if(start_character == s_nickName)
			{
				continue;
			}

			StatusData data = SingleDungeonData.instance.GetTeamCharacterStatusData(s_nickName);
		
			if(data != null)
			{
				player_unit_status.Add(data.originStatus);
			}
		}

		if(UI_PVE_BattleScore.instance != null)
		{
			UI_PVE_BattleScore.instance.InitPlayerTeam(NetworkData.UserInfo.instance.data.NickName, player_unit_status);
		}


		List<CharacterStatus> enemy_unit_status = new List<CharacterStatus>();

		for (int i = 0; i < lst_enemyCharacter.Count; ++i)
		{
			if (lst_enemyCharacter[i].id == 10105001)
			{ // 신무 대체신이므로 스킵
				continue;
			}

			string s_nickName = lst_enemyCharacter[i].nick_name + lst_enemyCharacter[i].id;

			StatusData data = SingleDungeonData.instance.GetTeamEnemyStatusData(s_nickName);

			if (data != null)
			{
				enemy_unit_status.Add(data.originStatus);
			}
		}

		if (UI_PVE_BattleScore.instance != null)
		{
			UI_PVE_BattleScore.instance.InitEnemyTeam(PVE_Data.pve_enemy_nick_name, enemy_unit_status);
		}
	}

	/// <summary>
	/// 활성화 되어있는 공격/적 캐릭터 반환하기
	/// </summary>
	/// <param name="_isEnemy"></param>
	/// <returns></returns>
	public GameObject[] GetActiveCharacter(bool _isEnemy)
	{
		List<GameObject> lstObject = new List<GameObject>();

		if (_isEnemy)
		{
			foreach (var obj in dic_characters)
			{
				// activeSelf reads only the object's own flag, so an object whose parent is
				// inactive still counts.
				if (obj.Value.activeSelf == false)
					continue;
				lstObject.Add(obj.Value);
			};
		}
		else
		{
			foreach (var obj in dic_enemyCharacters)
			{
				if (obj.Value.activeSelf == false)
					continue;
				lstObject.Add(obj.Value);
			};
		}

		// Returns a new array, so callers cannot change the dictionaries through it.
		return lstObject.ToArray();
	}

	/// <summary>
	/// Switches every active unit on both sides back to manual control, which ends AI-driven
	/// fighting.
	/// </summary>
	public void StopCharacters_PVE()
	{
		foreach (var obj in dic_characters)
		{
			if (obj.Value.activeSelf == false)
				continue;

			PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
			if (player != null)
			{
				player.SetControll(false);
			}
		};

		foreach (var obj in dic_enemyCharacters)
		{
			if (obj.Value.activeSelf == false)
				continue;

			PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
			if (player != null)
			{
				player.SetControll(false);
			}
		};
	}

	/// <summary>
	/// PVE 시작되기 전, 캐릭터 위치 초기화
	/// </summary>
	public void ResetCharPosition_PVE()
	{
		// Living units take consecutive points in dictionary order, and dead units do not use up
		// an index. With three units where the second is dead, the first goes to "PlayerPoint_0"
		// and the third to "PlayerPoint_1".
		int player_index = 0;

		foreach (var obj in dic_characters)
		{
			PlayerUnitController2 player = obj.Value.GetComponent<PlayerUnitController2>();
			if (player == null)
				continue;
			if (player.IsDie)
				continue;

			string s_point = "PlayerPoint_" + player_index;

			Transform start_point = GameObject.Find(s_point).transform;
			obj.Value.transform.position = start_point.position;
			obj.Value.transform.rotation = start_point.rotation;

			player_index++;
		};
	}

	/// <summary>
	/// 적 유닛 데이터 가져다 쓰기
	/// </summary>

	public void InitTeamEnemyStatus(string _nick, List<CharacterStatus> _statusData, bool isSetLeaderOption)
	{
		//이전 팀원 초기화
		if(SingleDungeonData.instance.dicEnemyStatus!=null) {
			// Clears the previous team first, so entries from an earlier battle do not mix with
			// this one.
			SingleDungeonData.instance.dicEnemyStatus.Clear();
		}

		//팀장 확인
		int leaderID = 0;
		// The first status with charleader equal to 1 gives the leader ID. If none has it, 0 is
		// passed on.
		for (int i = 0; i < _statusData.Count; ++i)
		{
			if (_statusData[i].charleader == 1)
			{
				leaderID = _statusData[i].ID;
				break;
			}
		}

		for (int i = 0; i < _statusData.Count; ++i)
		{
			// Every entry gets the same nickname, leader option and leader ID.
			SingleDungeonData.instance.InitTeamEnemyStatus(_statusData[i].ID, _statusData[i], _nick, isSetLeaderOption, leaderID);
		}
	}

	#endregion PVE
	
	private IEnumerator CreateCharacters()
	{
		current_character = NetworkData.UserInfo.instance.data.NickName + NetworkData.UserInfo.instance.data.LeaderCharater.ToString();
		
		// nick_name + id
		CharacterInfo curCharInfo = null;

		dic_characters.Clear();
		for (int i = 0; i < lst_character.Count; ++i)
		{
			CharacterInfo info = lst_character[i];
			if (info.obj_character != null)
			{
				string key = info.nick_name + info.id;
				if (!dic_characters.ContainsKey(key))
					dic_characters.Add(key, null);
				else
					dic_characters[key] = null;

				if (key == current_character)
				{
					curCharInfo = info;
				}
			}
		}

		#region
		// 1. 현재 캐릭터부터 로드
		Transform startPoint = GameObject.FindGameObjectWithTag("StartPoint").transform;
		
		GameObject res = curCharInfo.obj_character;
		GameObject go = Instantiate(res) as GameObject;
		dic_characters[current_character] = go;
		
		go.transform.localPosition = startPoint.localPosition;
		go.transform.localRotation = startPoint.localRotation;

		UpdateCharacterStatus(curCharInfo.id, go, curCharInfo.nick_name);
		#endregion

		// 2. 나머지 캐릭터 로드
		WaitForSeconds delay = new WaitForSeconds(1f);

		for (int i = 0; i < lst_character.Count; ++i)
		{
			#region 3. 로드 간 딜레이 처리
			yield return delay;
			#endregion

			CharacterInfo info = lst_character[i];
			if (info == null || info.obj_character == null)
				continue;

			// 현재 캐릭터 패스
			if (info == curCharInfo || info.id == 10105001)
				continue;

			GameObject obj = Instantiate(info.obj_character) as GameObject;
			dic_characters[info.nick_name + info.id] = obj;

			obj.transform.localPosition = startPoint.localPosition;
			obj.transform.localRotation = startPoint.localRotation;

			UpdateCharacterStatus(info.id, obj, info.nick_name);
		}

		yield return null;
	}
	
	#region 로그 데이터

	/// <summary>
	/// Creates the dictionary if it is null and adds an empty entry once per type. A second call
	/// for the same type keeps the existing totals.
	/// </summary>
	public void RegistLogData(int _char_type)
	{
		if (dicLogData == null)
		{
			dicLogData = new Dictionary<int, LogData>();
		}

		if (!dicLogData.ContainsKey(_char_type))
		{
			dicLogData.Add(_char_type, new LogData());
		}
	}

	/// <summary>
	/// Called once per kill. GetMonsterKillCount reads the total.
	/// </summary>
	public void AddMonsterKillCount()
	{
		monster_kill_count++;
	}

	public int GetMonsterKillCount()
	{
		return monster_kill_count;
	}

	/// <summary>
	/// Registers the type on first use, then adds one death. For example, two calls for type 3 on
	/// an empty dictionary leave die_count at 2.
	/// </summary>
	public void SetDieCount(int _char_type)
	{
		if (dicLogData == null)
		{
			RegistLogData(_char_type);
		}

		if (!dicLogData.ContainsKey(_char_type))
		{
			RegistLogData(_char_type);
		}

		dicLogData[_char_type].die_count++;
	}

	/// <summary>
	/// Adds to the type's total outgoing damage, registering the type first when needed. For
	/// example, 120 then 80 leaves 200.
	/// </summary>
	public void SetPlayerTotalAttackDamege(int _char_type, float _damage)
	{
		if (dicLogData == null)
		{
			RegistLogData(_char_type);
		}

		if (!dicLogData.ContainsKey(_char_type))
		{
			RegistLogData(_char_type);
		}

		dicLogData[_char_type].total_attack_damege += _damage;
	}

	/// <summary>
	/// Adds to the type's total damage taken, registering the type first when needed.
	/// </summary>
	public void SetPlayerTotalHitDamege(int _char_type, float _damage)
	{
		if (dicLogData == null)
		{
			RegistLogData(_char_type);
		}

		if (!dicLogData.ContainsKey(_char_type))
		{
			RegistLogData(_char_type);
		}

		dicLogData[_char_type].total_hit_damege += _damage;
	}

	/// <summary>
	/// Enemy-side twin of RegistLogData, working on dicEnemyLogData.
	/// </summary>
	public void RegistEnemyLogData(int _char_type)
	{
		if (dicEnemyLogData == null)
		{
			dicEnemyLogData = new Dictionary<int, LogData>();
		}

		if (!dicEnemyLogData.ContainsKey(_char_type))
		{
			dicEnemyLogData.Add(_char_type, new LogData());
		}
	}

	/// <summary>
	/// Registers the enemy type on first use, then adds one death.
	/// </summary>
	public void SetEnemyDieCount(int _char_type)
	{
		if (dicEnemyLogData == null)
		{
			RegistEnemyLogData(_char_type);
		}

		if (!dicEnemyLogData.ContainsKey(_char_type))
		{
			RegistEnemyLogData(_char_type);
		}

		dicEnemyLogData[_char_type].die_count++;
	}

	/// <summary>
	/// Adds to the enemy type's total outgoing damage, registering it first when needed.
	/// </summary>
	public void SetEnemyPlayerTotalAttackDamege(int _char_type, float _damage)
	{
		if (dicEnemyLogData == null)
		{
			RegistEnemyLogData(_char_type);
		}

		if (!dicEnemyLogData.ContainsKey(_char_type))
		{
			RegistEnemyLogData(_char_type);
		}

		dicEnemyLogData[_char_type].total_attack_damege += _damage;
	}

	/// <summary>
	/// Adds to the enemy type's total damage taken, registering it first when needed.
	/// </summary>
	public void SetEnemyPlayerTotalHitDamege(int _char_type, float _damage)
	{
		if (dicEnemyLogData == null)
		{
			RegistEnemyLogData(_char_type);
		}

		if (!dicEnemyLogData.ContainsKey(_char_type))
		{
			RegistEnemyLogData(_char_type);
		}

		dicEnemyLogData[_char_type].total_hit_damege += _damage;
	}
	#endregion
}
