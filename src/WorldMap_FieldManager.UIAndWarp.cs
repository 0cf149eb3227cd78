/*
 * Handles the field manager's UI reactions and warp transitions. Button and map actions send
 * request packets such as return-to-town, dungeon reservation and item open. Boss appearance fills
 * the monster info panel and picks either the shield gauge or the add-mission view. Portal and
 * region warps decide whether the player is entering or leaving a dungeon, and the _RegionWarp
 * coroutines check out, wait 1.5 seconds, disconnect to the new address and hand off the rest of
 * the warp. Reward boxes run in a fixed chain: ShowOpenInvenBox, then _ShowOpenInventory, then
 * ShowGetItemList, then the CloseBlackCurtain or ShowLevelUp_LocalCharacter callback, with
 * localPlayerAutoHunting carrying the auto-hunt state across that chain.
 */
using MMO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class WorldMap_FieldManager : MonoBehaviour {

	public void OnClickButtonPause(GameObject obj)
	{
	
	}

	/// <summary>
	/// Only sends the return-to-town request; nothing local changes here, so any scene change has
	/// to come from the reply.
	/// </summary>
	public void OnClickFieldLeave() {
		// 기본 던전에서 마을로 돌아올때
		Request_Portal_ReturnToTown Address = new Request_Portal_ReturnToTown(WorldMap_CM_Protocol.FIELD_CM_PORTAL_RETURNTOTOWN);
		WorldMap_PacketManager.instance.SendPacket(Address);
	}

	/// <summary>
	/// Warning helper for handlers that received a null packet; the protocol value is written into
	/// the message so the failing packet type can be identified.
	/// </summary>
	public void ShowLog(WorldMap_SM_Protocol _protocol)
	{
		LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : Packet Info] Receive Packet Is NULL. Null Packet IS {0}!", _protocol);
	}

	/// <summary>
	/// Snaps each axis to -1, 0 or 1 and drops the magnitude, e.g. (0.3, -0.8) becomes (1, -1) and
	/// (0, 0.2) becomes (0, 1); diagonals are not normalized, so their length is about 1.41.
	/// </summary>
	public static Vector2 ConversionInputDirection(Vector2 _input)
	{
		_input.x = _input.x == 0 ? 0 : _input.x > 0 ? 1 : -1;
		_input.y = _input.y == 0 ? 0 : _input.y > 0 ? 1 : -1;
		return _input;
	}

	/// <summary>
	/// Returns silently when there is no packet manager; otherwise the dungeon id goes out in a
	/// reserve-field request tagged with the lobby portal-warp protocol.
	/// </summary>
	public void GoToDungeonMap(int dungeonID) {
		if(WorldMap_PacketManager.instance == null) return;
		Request_ReserveField tempData = new Request_ReserveField(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, dungeonID);
		WorldMap_PacketManager.instance.SendPacket(tempData);
	}

	/// <summary>
	/// Releases all.
	/// </summary>
	public void ReleaseAll()
	{
		// Clears players and monsters through the static instance rather than this object.
		instance.playerMgr.ReleaseAll();
		instance.monsterMgr.MonsterAllClear();
	}

	/// <summary>
	/// Only asks the gadget manager for its active gadget, passing the local-player flag through,
	/// and returns null when no gadget manager exists.
	/// </summary>
	public WorldMap_Gaget_Controller ActivateGadgetAdnTriggerOn(bool bLocalPlayer = false)
	{
		WorldMap_Gaget_Controller result = null;
		if(instance.gagetMgr != null)
		{
			result = instance.gagetMgr.GetActiveGadget(bLocalPlayer);
		}

		return result;
	}

	/// <summary>
	/// Looks a gadget up by object id; the result is null whenever the gadget manager is missing.
	/// </summary>
	public WorldMap_Gaget_Controller GetActivateGadget(uint _objectID)
	{
		WorldMap_Gaget_Controller result = null;
		if(instance.gagetMgr != null)
		{
			result = instance.gagetMgr.GetGaget_ObjectID(_objectID);
		}
		
		return result;
	}

	public void ShowPlayerVictoryAction()
	{
		if(instance != null)
		{
			instance.playerMgr.ShowPlayerVictoryAction();
		}
	}

	// 웰컴 리셋 함수
	public void ResetUI()
	{
	}

	// appearBossMessage : 웰컴 제거됨
	public void AppearBoss_UI(uint bossId, int _dungeonId) {
		// The boss controller may be null. The name tooltip is activated only when nickname info
		// exists, but the HP bar is set whenever both the controller and the info panel are
		// present.
		WorldMap_Monster_Controller tempController = instance.monsterMgr.GetMonsterController(bossId);
		
		if(tempController != null && UI_MonsterInfo_MMO.instance != null)
		{
			Common_Monster_NickName nickInfo = GlobalUtil.GetNickNameManager().GetNickInfo(tempController.objectID);
			if(nickInfo != null)
			{
				UI_MonsterInfo_MMO.instance.Activate(tempController.monsterClass, nickInfo.nickName, 0, bossId, 0);
			}
			UI_MonsterInfo_MMO.instance.SetHp(
				tempController.unitData.hp
				, tempController.unitData.hp
				, tempController.unitData.maxHp
				, tempController.monsterClass, bossId);
		}

		// The boss-appear tooltip depends only on the dungeon id, so it shows even when the boss
		// controller was not found.
		TableDataWorld_BossRaidLocalize tempTable = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeonId);

		if(tempTable != null)
		{
			//보스 등장
			CommonMethod.CreateEventOpenTooltip_Hilight( CommonMethod.GetLocalText(tempTable.boss_appear ) );
		}

		// The shield and mission gauge steps below need the controller's unit data, so they stop
		// here when there is no boss.
		if(tempController == null) return;

		// 쉴드가 있는 몬스터 일 경우
		if(tempController.unitData.rechargeShieldHp > 0)
		{
			// 재충전 보호막 대미지를 입을 수 있도록 함.
			tempController.SetBuffEffect(EffectType.RAID_BOSS_SHIELD);
			// A positive rechargeable shield HP puts the boss in shield mode with the shield
			// gauge; any other value goes to the add-mission view.
			if(UI_DungeonManager.instance != null)
			{
				// 재충전 보호막 초기화 및 On됨.
				UI_DungeonManager.instance.ui_rechargeShield.InitRechargeShield
				(
				tempController.unitData.rechargeShieldHp
					, tempController.unitData.rechargeShieldMaxHp
				);

				UI_DungeonManager.instance.SwitchShieldGauge();
			}
		}
		// 쉴드 없을 경우
		else
		{
			if(UI_DungeonManager.instance != null)
			{
				UI_DungeonManager.instance.SwitchAddMission();
			}
		}
	}

	/// <summary>
	/// Hides the monster and plays the appear-point effect at the effect parent's x and z with y
	/// fixed at 1. It then waits _appearTime seconds, shows the monster again and plays the table's
	/// appear effect at the same spot.
	/// </summary>
	IEnumerator coAppearDungeonBoss(WorldMap_Monster_Controller _mon, int _dungeonId, float _appearTime = 0f)
	{
		if(_mon != null)
		{
			if(_mon.skillEffectParent != null)
			{
				EffectManager.instance.Fetch(EffectType.RAID_PIG_APPEAR_POINT
					, new Vector3(_mon.skillEffectParent.position.x, 1f, _mon.skillEffectParent.position.z)
					, _mon.skillEffectParent.rotation
					, true);
			}
            
            _mon.gameObject.SetActive(false);

		}

		yield return new WaitForSeconds(_appearTime);

		// Checked again because the monster object can be destroyed during the wait, and Unity's
		// null comparison reports destroyed objects as null.
		if(_mon != null)
		{
            _mon.gameObject.SetActive(true);

			if(_mon.skillEffectParent != null)
			{
				// The zen id is mapped to a monster table id before the table lookup.
				int monID = monsterMgr.GetMonsterID((int)_mon.zenID);
				TableDataWorldMonster table = TableManager.instance.tableDataWorldMonster.GetData(monID);
				if(table != null)
				{

					// Only the last path segment is used as the effect name, e.g.
					// "Effects/Boss/Appear" gives "Appear".
					string[] a_path = table.fx_appear_path.Split('/');

					EffectManager.instance.Fetch(a_path[a_path.Length-1]
						, new Vector3(_mon.skillEffectParent.position.x, 1f, _mon.skillEffectParent.position.z)
						, _mon.skillEffectParent.rotation
						, true);
				}
			}
		}
	}

	/// <summary>
	/// The portal index gives two scene types, the destination (false) and the previous scene
	/// (true). Entering a dungeon has priority, so a dungeon-to-dungeon move takes the enter branch
	/// and never runs the exit cleanup.
	/// </summary>
	public void DungeonInOut(Receive_PortalWarp portalWarp)
	{
		if(portalWarp == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Receive_PortalWarp의 instance가 null입니다.");
			return;
		}

		// A portal index with no table row ends the method here, with no log.
		TableDataPortal portalTable = TableManager.instance.tableDataPortal.GetData((int)portalWarp.portalIndex);
		if(portalTable == null)
		{
			return;
		}

		// map list 중에서 던전이 필요
		E_SceneType sceneType = GlobalUtil.GetPortalIndexSceneType((int)portalWarp.portalIndex, false);
		E_SceneType beforetype = GlobalUtil.GetPortalIndexSceneType((int)portalWarp.portalIndex, true);

		// NONE 값 일 경우 리턴
		if(sceneType == E_SceneType.NONE && beforetype == E_SceneType.NONE) return;

		if(sceneType == E_SceneType.DUNGEON)
		{
			if(NetworkData.UserInfo.instance != null && UI_Party_mmo.instance != null)
			{
				// The party size is stored before the scene change so it is kept once the party UI
				// goes away.
				NetworkData.UserInfo.instance.partyMemberCount = UI_Party_mmo.instance.GetPartyMemberCount();
			}

			WorldMap_PacketManager.instance.ChangeWorldMapScene();
			UI_PartyMove_Alarm.instance.ResetAlarm();
		}
		else if(beforetype == E_SceneType.DUNGEON)
		{
			NetworkData.UserInfo.instance.exitDungeon = true;
			if(UI_DungeonManager.instance != null)
			{
				UI_DungeonManager.instance.DestroyDungeonManager();
			}
		}
	}	

	/// <summary>
	/// Region-warp variant. The previous scene comes from the region code saved in PlayerPrefs,
	/// which reads 0 when the key is missing, and the destination comes from the warp packet. On
	/// exit it also clears the dungeon-death state before destroying the dungeon manager.
	/// </summary>
	public void DungeonInOut(Receive_RegionWarp regionWarp)
	{

		if(regionWarp == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Receive_RegionWarp의 instance가 null입니다.");
			return;
		}

		// 현재 씬 타입
		int regionCode = PlayerPrefs.GetInt("RegionCode");
		E_SceneType beforeType = E_SceneType.NONE;

		TableDataSceneInfo beforeTable = TableManager.instance.GetRegionScene(regionCode);
		if(beforeTable != null)
			beforeType = (E_SceneType)beforeTable.sceneType;

		E_SceneType nextType = E_SceneType.NONE;
	
		TableDataSceneInfo nextTable = TableManager.instance.GetRegionScene((int)regionWarp.regionCode);
		if(nextTable != null)
			nextType = (E_SceneType)nextTable.sceneType;

		// When neither region maps to a known scene type, the warp does not affect dungeon state.
		if(nextType == E_SceneType.NONE && beforeType == E_SceneType.NONE) return;
		
		
		if(nextType == E_SceneType.DUNGEON)
		{
			if(NetworkData.UserInfo.instance != null && UI_Party_mmo.instance != null)
			{
				NetworkData.UserInfo.instance.partyMemberCount = UI_Party_mmo.instance.GetPartyMemberCount();
			}

			WorldMap_PacketManager.instance.ChangeWorldMapScene();
			UI_PartyMove_Alarm.instance.ResetAlarm();
		}
		else if(beforeType == E_SceneType.DUNGEON)
		{
			NetworkData.UserInfo.instance.exitDungeon = true;
			if(UI_DungeonManager.instance != null)
			{
				UI_DungeonManager.instance.SetDungeonDie(false);
				UI_DungeonManager.instance.DestroyDungeonManager();
			}
		}
	}


	/// <summary>
	/// Forwards the icon list to the monster manager only when a packet manager and a monster
	/// manager both exist.
	/// </summary>
	public void ActivateMonsterPosList(List<IconInfo> _iconList)
	{
		if(WorldMap_PacketManager.instance == null) return;

		if(instance.monsterMgr != null)
		{
			instance.monsterMgr.ActiveMonster_PosList(_iconList);
		}
	}
	/// <summary>
	/// Same guard as the monster version, but the icon list goes to the gadget manager.
	/// </summary>
	public void ActivateGadgetPosList(List<IconInfo> _iconList)
	{
		if(WorldMap_PacketManager.instance == null) return;

		if(instance.gagetMgr != null)
		{
			instance.gagetMgr.ActiveGadget_PosList(_iconList);
		}
	}

	public void SetSpeechBubble(string _nick, ChatMessage _message)
	{
		if(string.IsNullOrEmpty(_nick)) return;

		// The object id is unsigned, so the check below only rejects 0, which is treated as
		// "nickname not found".
		uint targetObjectID = playerMgr.GetPlayerObjectId(_nick);
		if(targetObjectID <= 0) return;

		WorldMap_PC_Controller target = GetPlayerController(targetObjectID);
		if(target == null ) return;

		// Bubbles are shown only on active player objects; hidden players drop the message.
		if(target.gameObject.activeSelf == true)
		{
			target.SetSpeechBubble(_message);
		}
	}

	// 전리품 획득.
	public void ShowOpenInvenBox(RES_UNPACKAGE_GACHA _result)
	{
		// The auto-hunt state is saved before stopping so CloseBlackCurtain can resume it once the
		// box rewards close.
		WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
		if(pc != null)
		{
			localPlayerAutoHunting = pc.IsAuto();

			pc.AutoStop();
		}
		// Started by name, which passes the single result argument and lets the coroutine be
		// stopped by name.
		StartCoroutine("_ShowOpenInventory", _result);
	}

	IEnumerator _ShowOpenInventory(RES_UNPACKAGE_GACHA _data)
	{
		// Open 잠시 보여주기(1~2초)
		Transform effect = null;
		// With the inventory UI present, the clear effect and the open sound play for 2 seconds;
		// otherwise the coroutine waits one frame before showing the rewards.
		if(UI_WorldMap_Inventory.instance != null)
		{
			effect = UI_WorldMap_Inventory.instance.GetClearEffect();
			if(effect != null)
			{
				effect.gameObject.SetActive(true);
			}

			//아이템 열리는 Sound 출력
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_REWARD_BOX_OPEN));

			yield return new WaitForSeconds(2f);
		}
		else
		{
			yield return null;
		}

		if(effect != null)
		{
			effect.gameObject.SetActive(false);
		}

		// 아이템 보여주기
		ShowGetItemList(_data);
		// The EXP gauge is refreshed from the box result's character data after the reward list is
		// opened.
		UI_PanelEXP.instance.SetEXPGauge(_data.Characters.Exp, _data.Characters.ID, _data.Characters.Level);

		// 오픈한 상자 인벤에서 삭제하기
		UI_WorldMap_Inventory.instance.ClearItemBoxInventory();
	}

	/// <summary>
	/// Attaches the level-up effect to the local player's object and does nothing when there is no
	/// local player.
	/// </summary>
	public void ShowLevelUp(uint objectID)
	{
		WorldMap_PC_Controller target = instance.GetLocalPlayerController();
		if(target == null ) return;

		CommonMethod.AttachEffect( target.gameObject, "FX_CH_LevelUp" );
	}

	public void ShowLevelUp_LocalCharacter()
	{
		WorldMap_PC_Controller target = instance.GetLocalPlayerController();
		if(target == null ) return;

		StartCoroutine( "LocalPlayerLevelUp" );
	}

	/// <summary>
	/// When a controller exists it waits one frame first. The level it reads comes from the stored
	/// character status, which ShowGetItemList has already updated with the box result.
	/// </summary>
	public IEnumerator LocalPlayerLevelUp()
	{
		WorldMap_PC_Controller con = instance.GetLocalPlayerController();
		if(con != null)
		{
			yield return null;
		}

		AlarmMessageManager.instance.Start_Alarm( eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty, null, null);

		// 퀘스트 정보 갱신
		QuestGuideManager.instance.GuestPalyer_LevelUP(NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level);

		CommonMethod.AttachEffect( con.gameObject, "FX_CH_LevelUp" );
		con.SetLevel( NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level );
	}

	/// <summary>
	/// 검은 커틴 치기.
	/// </summary>
	public void CloseBlackCurtain()
	{
		// Lifts the input limitation that ShowGetItemList set while the reward popup was open.
		CommonMethod.CreateEventControllInputLimitation(false, 0.1f);


		// 자동 사냥 다시 계속 하도록 하기
		WorldMap_PC_Controller con = instance.GetLocalPlayerController();
		// Restarts auto-hunting only when it was running before the box opened, then clears the
		// flag so a second call does nothing.
		if(con != null && localPlayerAutoHunting)
		{
			con.AutoRestart();
			localPlayerAutoHunting = false;
		}
	}
	
	/// <summary>
	/// Chooses the popup's close callback by level. For example, with a stored level of 9 and a box
	/// result of 10, the level-up path runs; with 10 and 10, the callback is CloseBlackCurtain.
	/// Only the CloseBlackCurtain path restores saved auto-hunting. The item-open packet is sent in
	/// both cases.
	/// </summary>
	private void ShowGetItemList(RES_UNPACKAGE_GACHA _data)
	{
		if(_data == null) return;

		// Must be read before UpdateCharacter overwrites the stored character, or the level
		// comparison would always be equal.
		int iBeforeLevel = NetworkData.UserInfo.instance.GetLevel();

		// 상자내에서 레벨업하였을 경우
		if(_data.Characters.Level > iBeforeLevel)
		{
			NetworkData.UserInfo.instance.UpdateCharacter( _data.Characters, false);
			UI_UserInfo_mmo.instance.SetLevel( _data.Characters.Level );

			CommonMethod.CreateEventControllInputLimitation(true, 0.5f);
			CommonMethod.CreateEventOpenDirectGetItem(_data.EquipItems, _data.RewardItems, _data.BookItems, ShowLevelUp_LocalCharacter);

			if(QuestGuideManager.instance != null)
            {
                QuestGuideManager.instance.Call_UnlockMessage(0, _data.Characters.Level);
			}
		}
		else
		{

			NetworkData.UserInfo.instance.UpdateCharacter( _data.Characters, false);

			// 상자 보상
			CommonMethod.CreateEventControllInputLimitation(true, 0.5f);
			CommonMethod.CreateEventOpenDirectGetItem(_data.EquipItems, _data.RewardItems, _data.BookItems, CloseBlackCurtain);
		}

		// 상자 다 끝 a
		WorldMap_PacketManager.instance.SendPacket(new Request_Item_Open(WorldMap_CM_Protocol.FIELD_CM_ITEM_OPEN));
	}
	
	public int GetLocalPlayerUnitID()
	{
		// Reads the unit id from the local player controller's unit data.
		return instance.GetLocalPlayerController().unitData.unitId;
	}
	
	public void HuntingLevelUp(Receive_Hero_Reward _reward)
	{
		
		
	}

	/// <summary>
	/// Builds a dungeon success packet locally with one reward entry for the local player: four
	/// normal rewards and two added STAMP rewards. It shows the result UI and runs the packet
	/// through PacketProcess as if the server had sent it.
	/// </summary>
	private void CheatDungeonResult()
	{
		UI_DungeonManager.instance.ui_result.gameObject.SetActive(true);

		Receive_Indun_Success success = new Receive_Indun_Success();
		success.protocol		= WorldMap_SM_Protocol.FIELD_SM_INDUN_SUCCESS;
		success.clearRank 		= 0;
		success.clearTime		= 183;
		success.countPlayer		= 1;
		success.lst_itemInfo 	= new List<CSPACKET_BOSSRAID_REWARD>();

		CSPACKET_BOSSRAID_REWARD data;
		data = new CSPACKET_BOSSRAID_REWARD();

		data.objectID = instance.GetLocalPlayerController().objectID;
		data.normalReward = new List<CSPACKET_BOSSRAID_ITEM>();
		CSPACKET_BOSSRAID_ITEM item;
		for(int i = 0; i < 4; ++i)
		{
			item = new CSPACKET_BOSSRAID_ITEM();
			item.itemType = 0;
			item.itemID = 12011001;
			item.itemAmount = (uint)1;
			data.normalReward.Add(item);
		}

		data.addReward = new List<CSPACKET_BOSSRAID_ITEM>();
		for(int i = 0; i < 2; ++i)
		{
			item = new CSPACKET_BOSSRAID_ITEM();
			item.itemType = (int)RideItemType.STAMP;
			item.itemID = 41001001;
			item.itemAmount = (uint)5;
			data.addReward.Add(item);
		}

		// 데이터 넣기
		success.lst_itemInfo.Add(data);

		// 패킷 프로세스
		PacketProcess(success);
	}

	/// <summary>
	/// Runs only when a local player exists and no auto-hunt state is saved from a box opening. A
	/// current quest id of 0 means no quest. The quest list is searched first and the scroll list
	/// is the fallback.
	/// </summary>
	public void NavStopAndAutoHunting()
	{
		WorldMap_PC_Controller con = instance.GetLocalPlayerController();
		if(con != null && localPlayerAutoHunting == false)
		{
			if(NetworkData.UserInfo.instance.GetCurrentQuestID() > 0)
			{
				QuestNodeInfo node = QuestGuideManager.instance.FindQuest_ID(NetworkData.UserInfo.instance.GetCurrentQuestID());
				if(node != null)
				{
					// Only these four quest types start auto-hunting, using the quest's exception
					// condition; a player already on auto is left as is, and other types do
					// nothing.
					switch(node._qinfo.QuestMMO.questType)
					{
					case (int)QuestTitleType.COMMON:
					case (int)QuestTitleType.CHAMPION:
					case (int)QuestTitleType.BASIC:
					case (int)QuestTitleType.DAILY_QUEST:
						if(con.IsAuto())
						{
							return;
						}
						else
						{	
							con.AutoStart((QuestTitleType)node._qinfo.QuestMMO.questType, node._qinfo.QuestMMO.exception_condition);
						}
						break;
						
					default:
						break;
					}
				}
				else
				{
					QuestNodeInfo node_2 = QuestGuideManager.instance.FindScroll_ID(NetworkData.UserInfo.instance.GetCurrentQuestID());
					if(node_2 != null)
					{
						switch(node_2._qinfo.QuestScroll.questType)
						{
						case (int)QuestTitleType.COMMON:
						case (int)QuestTitleType.CHAMPION:
						case (int)QuestTitleType.BASIC:
						case (int)QuestTitleType.DAILY_QUEST:
							if(con.IsAuto())
							{
								return;
							}
							else
							{	
								con.AutoStart((QuestTitleType)node_2._qinfo.QuestScroll.questType, node_2._qinfo.QuestScroll.exception_condition);
							}
							break;
							
						default:
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the AOE hit fields into a skill-strike packet; the target list is copied into a new
	/// List, so adding or removing entries on one list leaves the other unchanged.
	/// </summary>
	public Receive_SkillStrike Converter_Receive_SkillStrike(Receive_Skill_AOE_Struck _receiveData)
	{
		Receive_SkillStrike result = new Receive_SkillStrike()
		{
			attackerID	= _receiveData.attackerID,
			skillID		= _receiveData.skillID,
			count		= _receiveData.count,
			lst_info	= new List<CSPACKET_SKILLSTRUCK>(_receiveData.lst_targets)
		};

		return result;
	}

	public void UpdateUserProfile(int _hp, int _maxHp) {

		if(UI_UserInfo_mmo.instance != null)
		{
			// Skipped when the user-info UI is not loaded.
			UI_UserInfo_mmo.instance.SetHp(_hp, _maxHp, true);
		}
	}

	void RegionWarp(Receive_RegionWarp _warp)
	{
		StartCoroutine(_RegionWarp(_warp));
	}
	
	/// <summary>
	/// Shows the party-channel or scene-move tooltip by warp type and builds a dotted IPv4 string
	/// from the four address bytes in order. It then sends checkout and flags it as sent. The ride
	/// state is saved before the 1.5-second wait, after which buffs are cleared, the connection
	/// moves to the new address and WorldMap_Area finishes the warp.
	/// </summary>
	IEnumerator _RegionWarp(Receive_RegionWarp _warp)
	{
		if(_warp.warptype == (int)eChannelWarpType.PARTYCHANNEL_WARP)
		{
			CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText("IDS_Party_Channel") );
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText("IDS_Scene_Move") );
		}
		
		string tempIP = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1, _warp.sockaddr_in.s_b2, _warp.sockaddr_in.s_b3, _warp.sockaddr_in.s_b4);
		int tempPort = _warp.sockaddr_in.sin_port;
		
		WorldMap_PacketManager.instance.SendPacket(new Request_AccountCheckOut(WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT));
		
		//Add to checkout send flag.
		WorldMap_PacketManager.instance.sendCheckout = true;
		
		WorldMap_PC_Controller con = instance.GetLocalPlayerController();
		con.SetIsWarp(true);
		con.SetWarpEffectState(true);

		NetworkData.UserInfo.instance.isRide = con.pcState.IsRide;

		yield return new WaitForSeconds(1.5f);
		
		con.buffState.AllBuffClear();


		WorldMap_PacketManager.instance.RegionWarpDisconnect(tempIP, tempPort);

		if(con != null)
		{
			con.AutoInit();
		}
		WorldMap_Area.RegionWarp(_warp, WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT);
	}

	void RegionWarp(Receive_PortalWarp _warp)
	{
		StartCoroutine(_RegionWarp(_warp));
	}
	
	/// <summary>
	/// Portal variant of the region warp. It always uses the scene-move tooltip, forces the player
	/// to IDLE and stops navigation with the field-warp reason before the 1.5-second wait. After
	/// the wait it hands off to WorldMap_PortalManager.RegionPortal.
	/// </summary>
	IEnumerator _RegionWarp(Receive_PortalWarp _warp)
	{
		CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText("IDS_Scene_Move") );
		
		string tempIP = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1, _warp.sockaddr_in.s_b2, _warp.sockaddr_in.s_b3, _warp.sockaddr_in.s_b4);
		int tempPort = _warp.sockaddr_in.sin_port;
		
		WorldMap_PacketManager.instance.SendPacket(new Request_AccountCheckOut(WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT));
		
		//Add to checkout send flag.
		WorldMap_PacketManager.instance.sendCheckout = true;
		
		WorldMap_PC_Controller con = instance.GetLocalPlayerController();
		con.SetIsWarp(true);
		con.SetWarpEffectState(true);
		
		NetworkData.UserInfo.instance.isRide = con.pcState.IsRide;
		con.pcState.ChangeState(E_PC_State.IDLE);

		if(con.IsNavigation() == true)
		{
			con.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP);
		}
		
		yield return new WaitForSeconds(1.5f);

		con.buffState.AllBuffClear();



		WorldMap_PacketManager.instance.RegionWarpDisconnect(tempIP, tempPort);

		if(con != null)
		{
			con.AutoInit();
		}
		WorldMap_PortalManager.RegionPortal(_warp, WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT);
	}
	
	/// <summary>
	/// Both overloads delegate to the gadget manager's auto-collect target lookup, one with no id
	/// and one with an id.
	/// </summary>
	public Transform GetCollectTarget() {
		return instance.gagetMgr.GetAutoCollectTarget();
	}
	public Transform GetCollectTarget(int _id) {
		return instance.gagetMgr.GetAutoCollectTarget(_id);
	}
	
	
	
}
