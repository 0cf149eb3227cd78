/*
 * Handles the local player walking into a field-map portal. OnTriggerEnter screens the colliding
 * controller, looks up the portal's destination scene type and table rows, and passes a localized
 * prompt to EventPartyMove. EventPartyMove stops autopilot and then sends the warp at once, asks
 * first through a one-button popup, or opens the dungeon dialog. Party members go through
 * Send_PartyMove, and solo players go through SendGoToField or SendGoToLobby. The controller
 * captured on entry is kept in conLocal_PC so the later popup callbacks can still reach it, and
 * leaving the trigger closes the popup and the dungeon sign board.
 */
using MMO;
using System.Text;
using UnityEngine;

public class PortalTrigger_Field : PortalTrigger
{
	/// <summary>
	/// Set only in OnTriggerEnter, after the local-player and battle checks pass. EventPartyMove
	/// returns false while it is null, and SendGoToLobby uses it to reset navigation.
	/// </summary>
	private WorldMap_PC_Controller conLocal_PC;

	protected override void Awake()
	{
		// A portal index of 0 deactivates the object before base.Awake runs, so such a portal
		// never reaches its trigger or Update code.
		if (portalIndex == 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.Awake();
		conLocal_PC = null;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void Update()
	{
		base.Update();
	}

	public override void OnTriggerEnter(Collider col)
	{
		if (portalIndex == 0)
		{
			return;
		}
		WorldMap_PC_Controller pcController = col.GetComponent<WorldMap_PC_Controller>();
		if (pcController == null)
		{
			return;
		}
		// Only idle or moving players can use the portal. Other states return before conLocal_PC
		// or any popup is touched.
		if (!pcController.IsIdleOrMoveState())
		{
			return;
		}
		bool isNavigation = false;
		if (pcController != null)
		{
			isNavigation = pcController.IsNavigation();
		}
		// Remote players' colliders reach this trigger too. Only the local player's object ID
		// continues, so conLocal_PC holds only the local controller.
		if (!WorldMap_FieldManager.instance.CheckLocalPlayer(pcController.objectID))
		{
			return;
		}
		// A player in battle gets a message instead of a warp, and conLocal_PC keeps its previous
		// value.
		if (pcController.IsBattleState)
		{
			pcController.BattleStateMessage(1);
			return;
		}
		conLocal_PC = pcController;
		// With IsAnimation set and autopilot active, this entry only stops navigation with
		// EVENT_CLICK and no warp starts.
		if (SupportManager.instance.IsAnimation && isNavigation)
		{
			pcController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, false);
			return;
		}
		// Only FIELD, BASE, LOBBY and DUNGEON are handled; any other scene type leaves the entry
		// with nothing done.
		E_SceneType portalSceneType = WorldMap_PortalManager.instance.GetPortalSceneType(portalIndex);
		if (portalSceneType == E_SceneType.FIELD)
		{
			TableDataPortal arrivalPortalData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
			if (arrivalPortalData == null)
			{
				return;
			}
			TableDataSceneInfo arrivalScene = TableManager.instance.tableDataSceneInfo.GetData(arrivalPortalData.sceneNum);
			if (arrivalScene != null)
			{
				string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(arrivalScene.localizeName));
				EventPartyMove(portalSceneType, message, portalIndex);
			}
		}
		else if (portalSceneType == E_SceneType.BASE || portalSceneType == E_SceneType.LOBBY)
		{
			// BASE and LOBBY also require the departure portal and its scene row, even though the
			// prompt names only the arrival scene. If any of the four lookups is null, no prompt
			// is shown.
			TableDataPortal departurePortalData = WorldMap_PortalManager.GetDeparturePortalData(portalIndex);
			if (departurePortalData == null)
			{
				return;
			}
			TableDataPortal arrivalPortalData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
			if (arrivalPortalData == null)
			{
				return;
			}
			TableDataSceneInfo departureScene = TableManager.instance.tableDataSceneInfo.GetData(departurePortalData.sceneNum);
			if (departureScene == null)
			{
				return;
			}
			TableDataSceneInfo arrivalScene = TableManager.instance.tableDataSceneInfo.GetData(arrivalPortalData.sceneNum);
			if (arrivalScene != null)
			{
				string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(arrivalScene.localizeName));
				EventPartyMove(portalSceneType, message, portalIndex);
			}
		}
		else if (portalSceneType == E_SceneType.DUNGEON)
		{
			// The message is empty because EventPartyMove opens the dungeon dialog for DUNGEON
			// rather than a text popup.
			EventPartyMove(portalSceneType, string.Empty, portalIndex);
		}
	}

	public override void OnTriggerExit(Collider col)
	{
		base.OnTriggerExit(col);
		WorldMap_PC_Controller pcController = col.GetComponent<WorldMap_PC_Controller>();
		// Closes any confirm popup and the dungeon sign board for the local player, so walking
		// away drops the pending choice.
		if (!(pcController == null) && WorldMap_FieldManager.instance.CheckLocalPlayer(pcController.objectID))
		{
			CommonMethod.CreateEventCloseTitlePopup_OneBtn();
			UI_WorldMap.instance.CloseDungeonSignBoard();
		}
	}

	public void OnClickCancel()
	{
	}

	public void SendGoToField()
	{
		// The warp packet carries only its protocol, so the destination map is recorded in
		// fieldMapID first. The arrival portal was confirmed to exist in OnTriggerEnter before
		// this callback was offered.
		TableDataPortal arrivalPortalData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
		WorldMap_PacketManager.instance.fieldMapID = arrivalPortalData.mapID;
		Request_PortalWarp packet = new Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
		WorldMap_PacketManager.instance.SendPacket(packet);
		LogMgr.LogWarning(LogEnum.Default, "[Send Packet] FIELD_CM_POTAL_WARP~~~");
	}

	public void SendGoToLobby()
	{
		// If no controller was captured, the navigation reset is skipped but the warp is still
		// sent.
		if (conLocal_PC != null)
		{
			conLocal_PC.NavReset_EnterPortal();
		}
		Request_PortalWarp packet = new Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
		WorldMap_PacketManager.instance.SendPacket(packet);
	}

	protected override void PivotSetting()
	{
		base.PivotSetting();
	}

	protected override void PotalLabelSetting()
	{
		base.PotalLabelSetting();
	}

	//-------------------------------------------------- Party ----------------------------------------------------
	public bool EventPartyMove(E_SceneType eDest, string _message, int _portal_index)
	{
		// Returns false without acting when no local player was captured or the party UI is
		// absent. A true result means the party branch took the request.
		if (conLocal_PC == null || UI_Party_mmo.instance == null)
		{
			return false;
		}

		bool isNavigation = conLocal_PC.IsNavigation();
		bool isPartyLocalPlayer = UI_Party_mmo.instance.IsParty_LocalPlayer();
		// Autopilot is stopped with ENTER_PORTAL here, but isNavigation keeps its earlier value,
		// so an autopiloting player still takes the immediate-send branches below.
		if (isNavigation)
		{
			conLocal_PC.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL, false);
		}

		if (isPartyLocalPlayer)
		{
			// Input is limited for 0.1 seconds. While the party-move alarm is showing, the player
			// gets a deny tooltip and the move is refused.
			CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
			StringBuilder sb = new StringBuilder();
			if (UI_PartyMove_Alarm.instance == null)
			{
				return false;
			}
			if (UI_PartyMove_Alarm.instance.gameObject.activeSelf)
			{
				sb.Append(CommonMethod.GetLocalText("IDS_Party_Msg_Deny"));
				CommonMethod.CreateEventOpenTooltip(sb.ToString());
				return true;
			}

			// Arriving on autopilot skips confirmation, and every non-dungeon destination sends
			// the party warp at once.
			if (isNavigation)
			{
				switch (eDest)
				{
					default:
						{
							Send_PartyMove();
						}
						break;
					case E_SceneType.DUNGEON:
						{
							UI_WorldMap.instance.DungeonDialog(_portal_index);
						}
						break;
				}
			}
			else
			{
				// Manual entry shows a prompt whose accept button runs Send_PartyMove.
				// OnClickCancel is empty, so declining only closes the popup.
				switch (eDest)
				{
					default:
						{
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message,
								CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
								true,
								Send_PartyMove,
								OnClickCancel,
								CommonMethod.GetLocalText("IDS_System_Button_Accept"));
						}
						break;
					case E_SceneType.DUNGEON:
						{
							UI_WorldMap.instance.DungeonDialog(_portal_index);
						}
						break;
				}
			}
			return true;
		}
		else
		{
			// Solo path: on autopilot FIELD sends the field warp and LOBBY or BASE the lobby warp;
			// walking in asks first. DUNGEON opens the dungeon dialog in both cases.
			if (isNavigation)
			{
				switch (eDest)
				{
					case E_SceneType.FIELD:
						{
							SendGoToField();
						}
						break;
					case E_SceneType.LOBBY:
					case E_SceneType.BASE:
						{
							SendGoToLobby();
						}
						break;
					case E_SceneType.DUNGEON:
						{
							UI_WorldMap.instance.DungeonDialog(_portal_index);
						}
						break;
				}
			}
			else
			{
				switch (eDest)
				{
					case E_SceneType.DUNGEON:
						{
							UI_WorldMap.instance.DungeonDialog(_portal_index);
						}
						break;
					case E_SceneType.FIELD:
						{
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, SendGoToField, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
						}
						break;
					case E_SceneType.LOBBY:
					case E_SceneType.BASE:
						{
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, SendGoToLobby, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
						}
						break;
				}
			}
		}
		return false;

	}

	public void Send_PartyMove()
	{
		// Nothing is sent while the party-move alarm is showing. Otherwise the party search stops,
		// and for FIELD portals the arrival map ID is stored as in SendGoToField. For BASE and
		// LOBBY, fieldMapID keeps its previous value.
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
		{
			return;
		}
		if (UI_Party_mmo.instance != null)
		{
			UI_Party_mmo.instance.SearchStop();
		}
		if (WorldMap_PortalManager.instance.GetPortalSceneType(portalIndex) == E_SceneType.FIELD)
		{
			WorldMap_PacketManager.instance.fieldMapID = WorldMap_PortalManager.GetArrivalPortalData(portalIndex).mapID;
		}
		Request_PortalWarp packet = new Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
		WorldMap_PacketManager.instance.SendPacket(packet);
	}
}
