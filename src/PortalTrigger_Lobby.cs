/*
 * Handles the local player entering a portal in the lobby scene. OnTriggerEnter checks the lobby
 * controller and resolves the destination scene type, which the selected quest's type replaces on
 * autopilot unless the portal's region destination is 1000. For field, lobby and guild-lobby
 * targets it saves the portal index to PlayerPrefs and passes a prompt to EventPartyMove.
 * EventPartyMove stops autopilot and chooses between sending move and warp packets, a confirm
 * popup and the dungeon dialog, with separate branches for party members and solo players.
 * con_LocalPCLobby is the state set on entry and read by EventPartyMove, and leaving the trigger
 * closes the popup and the dungeon sign board.
 */
using MMO;
using System.Text;
using UnityEngine;

public class PortalTrigger_Lobby : PortalTrigger
{
	/// <summary>
	/// Captured in OnTriggerEnter once the collider is confirmed as the local player.
	/// EventPartyMove does nothing while it is null.
	/// </summary>
	private WorldMap_PC_LobbyController con_LocalPCLobby;

	protected override void Awake()
	{
		// Index 0 deactivates the object before base.Awake, so such a portal never handles
		// triggers.
		if (portalIndex == 0)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.Awake();
		con_LocalPCLobby = null;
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
		// Only colliders carrying a lobby controller count, and only the local player's object ID
		// goes on past the next checks.
		WorldMap_PC_LobbyController lobbyController = col.GetComponent<WorldMap_PC_LobbyController>();
		if (lobbyController == null)
		{
			return;
		}
		bool isNavigation = false;
		if (lobbyController != null)
		{
			isNavigation = lobbyController.IsNavigation();
		}
		if (!WorldMapLobby.instance.CheckLocalPlayer(lobbyController.objectID))
		{
			return;
		}
		con_LocalPCLobby = lobbyController;
		// With IsAnimation set and autopilot active, entry only stops navigation with EVENT_CLICK
		// and resolves no destination.
		if (SupportManager.instance.IsAnimation && isNavigation)
		{
			lobbyController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
		}
		else
		{
			E_SceneType eDest = WorldMap_PortalManager.instance.GetPortalSceneType(portalIndex);
			bool isLobbyPortal = false;
			// A region destination of 1000 exempts the portal from the quest remapping below, so
			// its table scene type is kept even on autopilot.
			if (WorldMap_PortalManager.instance.GetResion_PortalDest(portalIndex) == 1000)
			{
				isLobbyPortal = true;
			}
			// On autopilot the selected quest can replace eDest. For example, a STONE quest turns
			// a FIELD portal into SEALSTONE, which matches none of the branches below, so no
			// prompt or warp follows.
			if (isNavigation && !isLobbyPortal)
			{
				eDest = GetSelectQuestSceneType(eDest);
			}
			if (eDest == E_SceneType.FIELD || eDest == E_SceneType.LOBBY)
			{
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
					//Exit Portal Scene Load Data
					PlayerPrefs.SetInt("PortalIndex", portalIndex);
					// The prompt fills the SysMsg_Another_In template with the arrival scene's
					// localized name.
					string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(arrivalScene.localizeName));
					EventPartyMove(eDest, message, portalIndex);
				}
			}
			else if (eDest == E_SceneType.PRIVATELOBBY)
			{
				// The private lobby needs no table lookups. A fixed message is used and portal
				// index 0 is passed, which EventPartyMove reads only for the dungeon dialog.
				string message = CommonMethod.GetLocalText("IDS_MMO_Msg_ToPerLobby");
				EventPartyMove(eDest, message, 0);
			}
			else if (eDest == E_SceneType.GUILDLOBBY)
			{
				// Uses the same four lookups as the field branch. All rows must exist before the
				// portal index is saved and the move is offered.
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
					PlayerPrefs.SetInt("PortalIndex", portalIndex);
					string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(arrivalScene.localizeName));
					EventPartyMove(eDest, message, portalIndex);
				}
			}
			else if (eDest == E_SceneType.DUNGEON)
			{
				EventPartyMove(eDest, string.Empty, portalIndex);
			}
		}
	}

	public override void OnTriggerExit(Collider col)
	{
		base.OnTriggerExit(col);
		WorldMap_PC_LobbyController lobbyController = col.GetComponent<WorldMap_PC_LobbyController>();
		// For the local player only, this closes the confirm popup and the dungeon sign board
		// opened on entry.
		if (!(lobbyController == null) && WorldMapLobby.instance.CheckLocalPlayer(lobbyController.objectID))
		{
			CommonMethod.CreateEventCloseTitlePopup_OneBtn();
			UI_WorldMap.instance.CloseDungeonSignBoard();
		}
	}

	/// <summary>
	/// Maps the currently selected quest type onto a scene type. An unrecognized selection returns
	/// the argument unchanged, so FIELD stays FIELD.
	/// </summary>
	private E_SceneType GetSelectQuestSceneType(E_SceneType _sceneType)
	{
		switch ((QuestTitleType)UI_WorldQuest_Manager.instance.SelectQuestType())
		{
			case QuestTitleType.ADVENTURE:
				{
					return E_SceneType.ADEVENTURE;
				}
			case QuestTitleType.PERFORM:
				{
					return E_SceneType.PERFORM;
				}
			case QuestTitleType.INFERNO:
				{
					return E_SceneType.INFERNO;
				}
			case QuestTitleType.STONE:
				{
					return E_SceneType.SEALSTONE;
				}
			case QuestTitleType.MUTU:
				{
					return E_SceneType.MUTU;
				}
		}
		return _sceneType;
	}

	public void OnClickCancel()
	{
	}

	public void SendGoToField()
	{
		// Reports the hero at this portal's transform (position x and z, forward x and y), then
		// sends the warp request through the same packet manager. Neither packet names the
		// destination.
		Request_Move packet = new Request_Move(WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE, base.transform.position.x, base.transform.position.z, base.transform.forward.x, base.transform.forward.y);
		WorldMap_PacketManager.instance.SendPacket(packet);
		Request_MapPortalWarp warpPacket = new Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP);
		WorldMap_PacketManager.instance.SendPacket(warpPacket);
		LogMgr.LogWarning(LogEnum.Default, "[Send Packet] LOBBY_CM_MAP_PORTALWARP~~~{0}", System.DateTime.Now);
	}

	public void SendGoToPrivateLobby()
	{
	}

	public void SendGoToGuildLobby()
	{
		// Sends the same move-then-warp pair as SendGoToField, including the same log line.
		Request_Move packet = new Request_Move(WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE, base.transform.position.x, base.transform.position.z, base.transform.forward.x, base.transform.forward.y);
		WorldMap_PacketManager.instance.SendPacket(packet);
		Request_MapPortalWarp warpPacket = new Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP);
		WorldMap_PacketManager.instance.SendPacket(warpPacket);
		LogMgr.LogWarning(LogEnum.Default, "[Send Packet] LOBBY_CM_MAP_PORTALWARP~~~{0}", System.DateTime.Now);
	}

	private void PacketResultGuildTowerInfo(object result_)
	{
		CommonMethod.LoadLevel("Level_GuildLobby_A");
	}

	public void GoToAdventure()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
	}

	public void GoToSealStone()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
	}

	public void GoToSealStone_Direct(int index)
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
		// The bool conversion of a Unity object is false both for null and for a destroyed
		// instance.
		if ((bool)SupportManager.instance)
		{
			SupportManager.instance.OnClickSealedMemory(0);
		}
	}

	public void GoToPrivateLobby()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
		UI_Shortcut_MMO.instance.OnClickSingleLobby();
	}

	public void GoToPERFORM()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
	}

	public void GoToINFERNO()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
	}

	public void GoToINFERNO_DIRECT(int _index)
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
		// Forwards the index to the shortcut UI; nothing happens when that UI is absent.
		UI_Shortcut_MMO.instance.OnClickProminenceHell_Direct(_index);
	}

	public void GoToMUTU()
	{
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
	}

	public void GoToMMOLobby()
	{
	}

	//-------------------------------------------------- Party ----------------------------------------------------
	protected override void PivotSetting()
	{
		base.PivotSetting();
	}

	protected override void PotalLabelSetting()
	{
		base.PotalLabelSetting();
	}

	public bool EventPartyMove(E_SceneType eDest, string _message, int _portal_index)
	{
		// Returns false without acting when no lobby player was captured or the party UI is
		// missing. A true result means the party branch handled the request.
		if (con_LocalPCLobby == null || UI_Party_mmo.instance == null)
		{
			return false;
		}

		bool isNavigation = con_LocalPCLobby.IsNavigation();
		bool isPartyLocalPlayer = UI_Party_mmo.instance.IsParty_LocalPlayer();
		// Navigation is stopped first, but isNavigation keeps its earlier value and still selects
		// the immediate-send branches.
		if (isNavigation)
		{
			con_LocalPCLobby.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL);
		}

		if (isPartyLocalPlayer)
		{
			// After a 0.1-second input limitation, an active party-move alarm refuses the move
			// with a deny tooltip and still returns true.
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

			// On autopilot each listed destination acts at once: FIELD through the party warp,
			// guild and private lobby through their own send methods, and DUNGEON through the
			// dialog. LOBBY matches no case here.
			if (isNavigation)
			{
				switch (eDest)
				{
					case E_SceneType.FIELD:
						{
							Send_PartyMove();
						}
						break;
					case E_SceneType.GUILDLOBBY:
						{
							SendGoToGuildLobby();
						}
						break;
					case E_SceneType.PRIVATELOBBY:
						{
							SendGoToPrivateLobby();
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
				// For guild and private lobbies, manual entry builds its own prompt from two
				// localized keys joined together and ignores _message. FIELD keeps the passed
				// message.
				string tempMessage = string.Empty;
				switch (eDest)
				{
					case E_SceneType.FIELD:
						{
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, Send_PartyMove, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
						}
						break;
					case E_SceneType.GUILDLOBBY:
						{
							tempMessage = CommonMethod.GetLocalText("IDS_Party_Msg_Portal_Guild");
							tempMessage += CommonMethod.GetLocalText("IDS_Party_Msg_ChoiceExile");
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(tempMessage, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, SendGoToGuildLobby, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
						}
						break;
					case E_SceneType.PRIVATELOBBY:
						{
							tempMessage = CommonMethod.GetLocalText("IDS_Party_Msg_Portal_Private");
							tempMessage += CommonMethod.GetLocalText("IDS_Party_Msg_ChoiceExile");
							CommonMethod.CreateEventOpenTitlePopup_OneBtn(tempMessage, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, SendGoToPrivateLobby, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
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

		// Solo player on autopilot: LOBBY and FIELD both use SendGoToField's move-then-warp pair.
		if (isNavigation)
		{
			switch (eDest)
			{
				case E_SceneType.LOBBY:
				case E_SceneType.FIELD:
					{
						SendGoToField();
					}
					break;
				case E_SceneType.GUILDLOBBY:
					{
						SendGoToGuildLobby();
					}
					break;
				case E_SceneType.PRIVATELOBBY:
					{
						SendGoToPrivateLobby();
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
			// On solo manual entry, LOBBY, GUILDLOBBY and FIELD confirm with Send_PartyMove, which
			// sends only the warp packet without the move packet that SendGoToField sends first.
			switch (eDest)
			{
				case E_SceneType.DUNGEON:
					{
						UI_WorldMap.instance.DungeonDialog(_portal_index);
					}
					break;
				case E_SceneType.LOBBY:
				case E_SceneType.GUILDLOBBY:
				case E_SceneType.FIELD:
					{
						CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, Send_PartyMove, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
					}
					break;
				case E_SceneType.PRIVATELOBBY:
					{
						CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, SendGoToPrivateLobby, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
					}
					break;
			}
		}
		return false;
	}

	public void Send_PartyMove()
	{
		// Nothing is sent while the party-move alarm is active. Otherwise the party search stops
		// and a single map-portal warp goes out.
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
		{
			return;
		}
		if (UI_Party_mmo.instance != null)
		{
			UI_Party_mmo.instance.SearchStop();
		}
		Request_MapPortalWarp packet = new Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP);
		WorldMap_PacketManager.instance.SendPacket(packet);
	}
}
