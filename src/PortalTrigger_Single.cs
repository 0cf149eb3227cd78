/*
 * Handles portals in the single-player lobby that lead to the MMO lobby. Awake finds the scene's
 * Lobby object so the player's controller can be reached. On entry an autopiloting player is
 * stopped and, once the current main quest ID is at least 11004, sent straight through
 * GoToMMOLobby. A walking player instead gets a confirm popup whose accept button calls
 * GoToMMOLobby. GoToMMOLobby either opens the world map and stores a region code, or saves the
 * portal index and returns to the MMO lobby, depending on the portal manager's private-lobby flag.
 */
using MMO;
using UnityEngine;

public class PortalTrigger_Single : PortalTrigger
{
	private Lobby lobby;

	protected override void Awake()
	{
		base.Awake();
		// Expects an object named Lobby that carries a Lobby component in the loaded scene.
		lobby = GameObject.Find("Lobby").GetComponent<Lobby>();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnTriggerEnter(Collider col)
	{
		// Index 0 only ignores the entry; unlike the field and lobby portals, this object stays
		// active.
		if (portalIndex == 0)
		{
			return;
		}
		// isNavigation stays false when the lobby or its controller is missing, so the player
		// takes the popup path.
		bool isNavigation = false;
		if (lobby != null)
		{
			PC_LobbyController playerController = lobby.GetPCController();
			if (playerController != null)
			{
				isNavigation = playerController.IsNavigation();
			}
		}
		if (isNavigation)
		{
			PC_LobbyController playerController = lobby.GetPCController();
			if (playerController != null)
			{
				playerController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL);
			}

			//--------------------로비포탈-----------------------
			if (QuestGuideManager.instance.GetCurrent_MainQuestID() < 11004)
			{
				return;
			}

			// Reached only when the current main quest ID is 11004 or higher. Lower IDs end the
			// entry with navigation already stopped.
			GoToMMOLobby();
			//----------------------------------------------------
		}
		else
		{
			// The local position is used only for the guild-lobby prompt, where it selects the
			// field area name together with the stored RegionCode.
			Vector3 pos = NetworkData.UserInfo.instance.GetLocalPlayerPosition();
			string messageBoxText = string.Empty;
			E_SceneType scene = GlobalUtil.GetApplicationLoaded_SceneType();
			if (scene == E_SceneType.GUILDLOBBY)
			{
				//길드
				messageBoxText = string.Format("{0}으로 이동하시겠습니까?", WorldMap_Area.GetFieldAreaName(PlayerPrefs.GetInt("RegionCode"), pos));
			}
			else
			{
				//--------------------로비포탈-----------------------
				if (QuestGuideManager.instance.GetCurrent_MainQuestID() < 11004)
				{
					// Below the same quest threshold, a walking player gets a notice popup with no
					// callbacks and no move.
					CommonMethod.CreateEventOpenTitlePopup_OneBtn("퀘스트를 완료해주세요.", CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, null, null, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
					return;
				}

				TableDataPortal _portalArrivalData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
				if (_portalArrivalData == null)
				{
					return;
				}
				TableDataSceneInfo _sceneArrivalData = TableManager.instance.tableDataSceneInfo.GetData(_portalArrivalData.sceneNum);
				if (_sceneArrivalData == null)
				{
					return;
				}
				// The arrival scene's localized name fills the prompt. A missing portal or scene
				// row exits silently with no popup.
				messageBoxText = string.Format("{0}으로 이동하시겠습니까?", CommonMethod.GetLocalText(_sceneArrivalData.localizeName));
				//-----------------------------------------------------------
			}

			CommonMethod.CreateEventOpenTitlePopup_OneBtn(messageBoxText, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true, GoToMMOLobby, OnClickCancel, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
		}
	}

	public override void OnTriggerExit(Collider col)
	{
		base.OnTriggerExit(col);
		// Closes the popup for any collider that leaves, since no player check is made here.
		CommonMethod.CreateEventCloseTitlePopup_OneBtn();
	}

	public void OnClickCancel()
	{
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void PivotSetting()
	{
		base.PivotSetting();
	}

	protected override void PotalLabelSetting()
	{
		base.PotalLabelSetting();
	}

	/// <summary>
	/// SelectQuestType returns an int, so each case casts the enum. Any other value yields NONE,
	/// while the overload below returns its argument instead.
	/// </summary>
	private E_SceneType IsQuestWarp(QuestTitleType _type)
	{
		switch (UI_WorldQuest_Manager.instance.SelectQuestType())
		{
			case (int)QuestTitleType.ADVENTURE:
				{
					return E_SceneType.ADEVENTURE;
				}
			case (int)QuestTitleType.PERFORM:
				{
					return E_SceneType.PERFORM;
				}
			case (int)QuestTitleType.INFERNO:
				{
					return E_SceneType.INFERNO;
				}
			case (int)QuestTitleType.STONE:
				{
					return E_SceneType.SEALSTONE;
				}
			case (int)QuestTitleType.MUTU:
				{
					return E_SceneType.MUTU;
				}
		}
		return E_SceneType.NONE;
	}

	private eAdventureType IsQuestWarp(eAdventureType _type)
	{
		switch (UI_WorldQuest_Manager.instance.SelectQuestType())
		{
			case (int)QuestTitleType.ADVENTURE:
				{
					return eAdventureType.Adeventure;
				}
			case (int)QuestTitleType.PERFORM:
				{
					return eAdventureType.PERFORM;
				}
			case (int)QuestTitleType.INFERNO:
				{
					return eAdventureType.INFERNO;
				}
			case (int)QuestTitleType.STONE:
				{
					return eAdventureType.SealStone;
				}
			case (int)QuestTitleType.MUTU:
				{
					return eAdventureType.MUTU;
				}
		}
		return _type;
	}

	/// <summary>
	/// Follows portal to target portal to scene row through the tables, logging a warning and
	/// returning null at the first missing step. For example, a target index with no row logs that
	/// index.
	/// </summary>
	private TableDataSceneInfo GetArrivalSceneInfo()
	{
		TableDataPortal _portalData = TableManager.instance.tableDataPortal.GetData(portalIndex);
		if (_portalData == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Found Table Data. Portal Index = {0}", portalIndex);
			return null;
		}
		TableDataPortal _arrivalPortalData = TableManager.instance.tableDataPortal.GetData(_portalData.targetPortalIndex);
		if (_arrivalPortalData == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Found Table Data. Arrival Portal Index = {0}", _portalData.targetPortalIndex);
			return null;
		}
		TableDataSceneInfo _arrivalSceneInfoData = TableManager.instance.tableDataSceneInfo.GetData(_arrivalPortalData.sceneNum);
		if (_arrivalSceneInfoData == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Found Table Data. Scene Number = {0}", _arrivalPortalData.sceneNum);
			return null;
		}
		return _arrivalSceneInfoData;
	}

	void GoToMMOLobby()
	{
		// In private-lobby mode the world map shortcut opens and RegionCode becomes 2100.
		// Otherwise PortalIndex is saved before ReturnToMMOLobby so the next scene can read it.
		if (WorldMap_PortalManager.instance.isPrivateLobby)
		{
			if ((bool)UI_Shortcut_MMO.instance)
			{
				UI_Shortcut_MMO.instance.OnClickWorldMap();
			}
			else
			{
				LogMgr.LogWarning(LogEnum.Default, "UI_Shortcut_MMO.instance IS Null");
			}
			PlayerPrefs.SetInt("RegionCode", 2100);
		}
		else
		{
			PlayerPrefs.SetInt("PortalIndex", portalIndex);
			WorldMap_PortalManager.ReturnToMMOLobby();
			LogMgr.LogWarning(LogEnum.Default, "GoToMMO Lobby Private Lobby False");
		}
	}
}
