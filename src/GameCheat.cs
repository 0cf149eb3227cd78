using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using NetworkData;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class GameCheat : MonoBehaviour
{
    public static GameCheat instance;

	private bool isUseCheat;
	private bool isUIView = true;

	public bool isTest { get; set; }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
	}		

	void Update()
	{
		// The hotkeys only respond in the Windows editor; every other platform and every built
		// player returns here before any key is read.
		if (UnityEngine.Application.platform != RuntimePlatform.WindowsEditor)
			return;

		if(Input.GetKeyDown(KeyCode.F1))
		{
			// Debug mode only flips on Shift+F1; a bare F1 does nothing, so normal play cannot
			// enter it by accident.
			if(Input.GetKey(KeyCode.LeftShift))
			{
				isUseCheat = !isUseCheat;                

				if(QuestGuideManager.instance != null)
				{
                    // The quest guide is told about the new state so that it matches this flag; it
                    // is skipped while no guide exists in the scene.
                    QuestGuideManager.instance.SetCheatWorking(isUseCheat);
                }                

				LogMgr.LogWarning(LogEnum.Default, "CHEAT MODE: ==== {0}", isUseCheat);
			}
		}

		// While debug mode is off no other hotkey is read, so the F1 toggle above is the only way
		// in.
		if(isUseCheat)
		{
			CheatInputKey();
		}
	}
	public void CheatInputKey()
	{
		// Holding Left Shift selects the common key set and suppresses every scene-specific key
		// set and the single-adventure keys for that frame, so the same letter can mean different
		// things with and without Shift.
		if(Input.GetKey(KeyCode.LeftShift))
		{
            // <common>
            CheatInputKey_Common();
        }
		else
		{
			// The scene type chooses which key sets are live, and FIELD and DUNGEON each run
			// several sets in a row. If two sets bind the same key, both actions fire on one
			// press.
			E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
			switch(eSceneType)
			{
				case E_SceneType.PRIVATELOBBY: CheatInputKey_PrivateLobby(); break;
				case E_SceneType.LOBBY: CheatInputKey_MMOLobby(); break;
				case E_SceneType.MUTU: CheatInputKey_PVE(); break;
				case E_SceneType.FIELD: 
                    // <common>
                    CheatInputKey_MMO_Field_Common();
					// <mmo>					
					CheatInputKey_MMO_Field_Normal();
                    // <action>
                    CheatInputKey_MMO_Field_Action();
                    break;
				case E_SceneType.DUNGEON:
					// <common>
					CheatInputKey_MMO_Field_Common();
					// <raid>
					CheatInputKey_MMO_Field_Raid();
					// <action>
					CheatInputKey_MMO_Field_Action();
					break;					
				case E_SceneType.GUILD_RAID: // <action>
                                             CheatInputKey_MMO_Field_Action();
					break; 
                // GUILD scenes read no keys here.
                case E_SceneType.GUILD: break; // <= @MMO_GUILD에서 별도로 체크합니다.
            }
            // <extra>
            if (CharacterManager.instance != null)
                CheatInputKey_SingleAdeventure();
        }
	}

	void CheatInputKey_Common()
    {
		if( Input.GetKeyDown(KeyCode.F3) )
		{
			float f_time_scale = Time.timeScale;

			if(Input.GetKey(KeyCode.LeftAlt))
			{
				// Alt+F3 steps the scale down by 0.1 per press and clamps at 0, so from 0.3 three
				// presses give 0 (a frozen game) and a fourth press keeps it at 0.
				f_time_scale = (f_time_scale - 0.1f) < 0 ? 0 : f_time_scale - 0.1f;
            }  // @ LeftAlt
			else
			{
				// Plain F3 jumps straight to 0.1 (ten times slower) whatever the current scale is.
				f_time_scale = 0.1f;
			}
            Time.timeScale = f_time_scale;
        }  // @ F3
        else if (Input.GetKeyDown(KeyCode.F4))
		{
            float f_time_scale = Time.timeScale;

			if (Input.GetKey(KeyCode.LeftAlt))
			{
				// Alt+F4 steps the scale up by 0.1 per press and clamps at 100; from 1.0 ten
				// presses give about 2.0, with float rounding drift.
				f_time_scale = (f_time_scale + 0.1f) > 100 ? 100 : f_time_scale + 0.1f;
			} // @ LeftAlt
			else
			{
				// Plain F4 restores normal speed, 1.0, so it also undoes any Alt stepping.
				f_time_scale = 1f;
			}
            Time.timeScale = f_time_scale;
		}  // @ F4

		if(Input.GetKeyDown(KeyCode.F5))
		{
            // F5 pushes the current quest forward one step; a quest id of 0 or below means there
            // is no active quest and nothing happens.
            if (NetworkData.UserInfo.instance != null)
            {
                int currentQuestId = NetworkData.UserInfo.instance.GetCurrentQuestID();
                if (currentQuestId > 0)
                {
                    // Autopilot navigation is stopped before quest progress changes, so that the
                    // player controller does not keep walking toward the previous objective.
                    E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                    switch (eSceneType)
                    {
                        case E_SceneType.PRIVATELOBBY: 
                            PC_LobbyController localLobby = Lobby.instance.GetPCController();
                            if (localLobby != null)
                                localLobby.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE);
                            break;
                        case E_SceneType.BASE:
                        case E_SceneType.LOBBY:
                            WorldMap_PC_LobbyController baseController = WorldMapLobby.instance.GetLocalPlayerController();
                            if (baseController != null)
                                baseController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE);
                            break;
                        case E_SceneType.FIELD:
                            WorldMap_PC_Controller localFieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                            if (localFieldController != null)
                                localFieldController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE);
                            break;
                    }


                    QuestInfo qInfo = QuestGuideManager.instance.GetCurrentQuestInfo(currentQuestId);
                    if (qInfo != null)
                    {
                        // A quest still in progress is filled to its maximum through a chat
                        // command; a quest already complete is handed in instead.
                        if (qInfo.Proceeding && !qInfo.Complete)
                        {
                            switch (eSceneType)
                            {
                                case E_SceneType.PRIVATELOBBY:
                                case E_SceneType.GUILDLOBBY:
                                    
                                    // Lobby-type scenes have no progress fill; F5 only stops
                                    // navigation there.
                                    break;
                                case E_SceneType.BASE:
                                case E_SceneType.LOBBY:
                                case E_SceneType.FIELD:
                                    if(UI_Chatting.instance != null)
                                    {
                                        int repeatType = QuestGuideManager.instance.GetQuest_RepeatType(currentQuestId);
                                        // A repeat type of 0 sends no command, so those quests
                                        // cannot be filled from this key.
                                        if (repeatType != 0)
                                        {
                                            string chatMSG = string.Format("@fillmaxquest {0}", repeatType);
                                            UI_Chatting.instance.SendCheatMessage_Quest(chatMSG);
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            if (qInfo.Complete)
                            {
                                // Only MMO and SCROLL quests are handed in; MMO quests report
                                // their end NPC, SCROLL quests pass 0, and other quest types are
                                // ignored.
                                switch (qInfo.eQuestType)
                                {
                                    case QuestType.MMO: QuestGuideManager.instance.Request_QuestComplete(qInfo.QuestID, qInfo.eQuestType, qInfo.QuestMMO.npc_end_id); break;
                                    case QuestType.SCROLL: QuestGuideManager.instance.Request_QuestComplete(qInfo.QuestID, qInfo.eQuestType, 0); break;
                                }
                            }
                        }
                    }
                }
            }            
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            SupportManager.instance.OnClickStory();
        }
		if(Input.GetKeyDown(KeyCode.F7))
		{
            SupportManager.instance.OnClickWayOfTraning();
        }
		if(Input.GetKeyDown(KeyCode.F8))
		{
            SupportManager.instance.OnClickTowerOfOrdeal(UserInfo.ETowerOfOrdealType.Type_Basic);
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            SupportManager.instance.OpenEpilogue(EpilogueType.Type_1);
        }
        if(Input.GetKeyDown(KeyCode.L))
		{
			// Queues a random-boss system message built from the value 15000 and true so the chat
			// display can be checked.
			ChatMessage msgObj = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss(15000, true);
			UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(msgObj);
		}
		if(Input.GetKeyDown(KeyCode.K))
		{
			// K and O build the guild join success and failure messages, show each as a tooltip
			// and also queue it in chat.
			ChatMessage getMessage = ChattingManager.instance.GuildApprovalOrRefuse(CommonMethod.GetLocalText("IDS_Guild_JoinSuccess", "뭐 씨발"));
			CommonMethod.CreateEventOpenTooltip(getMessage.m_message);
			ChattingManager.instance.RegisterQueueChatMessage(getMessage);
		}
		if( Input.GetKeyDown( KeyCode.O ) )
		{
			ChatMessage getMessage = ChattingManager.instance.GuildApprovalOrRefuse(CommonMethod.GetLocalText("IDS_Guild_JoinFail", "뭐 씨발"));
			CommonMethod.CreateEventOpenTooltip(getMessage.m_message);
			ChattingManager.instance.RegisterQueueChatMessage(getMessage);
		}

		// H and J open the same screens as F7 and F8, but only when a SupportManager exists.
		if(Input.GetKeyDown(KeyCode.H) && SupportManager.instance != null)
		{
			SupportManager.instance.OnClickWayOfTraning();
		}
		if(Input.GetKeyDown(KeyCode.J) && SupportManager.instance != null)
		{
			SupportManager.instance.OnClickTowerOfOrdeal(UserInfo.ETowerOfOrdealType.Type_Basic);
		}
		if(Input.GetKeyDown(KeyCode.G) && SupportManager.instance != null)
		{
			SupportManager.instance.OnClickSealedMemory(0);
		}

		if(Input.GetKeyDown(KeyCode.M))
		{
			// M loads the tutorial scene directly without any check.
			CommonMethod.LoadLevel( "Tutorials_Sea", false );
		}
	}

	// from server
	void PacketResultMakeItemInfo(object result_)
	{
		// This result handler does nothing unless a portal manager exists.
		if(WorldMap_PortalManager.instance == null)
            return;

		// The smith alarm is stopped, navigation reset and the world map disconnected before the
		// Smithy scene loads, so none of them carry over into it.
		if(AlarmMessageManager.instance != null)
			AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_NPC_SMITH);
		CommonMethod.ResetNavController();
		CommonMethod.Disconnect_WorldMap();
		CommonMethod.LoadLevel("Smithy", false);
		CommonMethod.CreateEventClosePopup_TwoBtn();
	}
	public void ReslutReqStageList(object param_)
	{	
		CommonMethod.LoadLevel("StageSelectTemp4", false);
	}

	// @ PrivateLobby level
	void CheatInputKey_PrivateLobby()
    {
		if (Input.GetKeyDown(KeyCode.G))
        {
            LogMgr.LogWarning(LogEnum.Default, "CHEAT : GO MOVE");
			Cheat_MoveWorldMapLobby();
        }
    }

	// @ MMOLobby level
	void CheatInputKey_MMOLobby()
    {
    }

	// single_adeventure
	void CheatInputKey_SingleAdeventure()
    {
		// KEY_I - SpawnManager.cs ClearCurState();
		if (Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.LeftControl))
		{
			if(SpawnManager.instance != null)
				SpawnManager.instance.ClearCurState();
		}
		// Ending the stage sets the play time to 30 seconds, reports success and returns, so no
		// other single-adventure key is read in that frame.
		if(Input.GetKeyDown(KeyCode.J) && InGameManager.instance != null)
		{
			InGameManager.instance.SetPlayTime(30f);
			InGameManager.instance.GameFinish(StageResult.Success);
			return;
		}

		// The remaining keys need a current character with UnitData; without either they are
		// ignored.
		GameObject playObj = CharacterManager.instance.GetCurrentCharacter();
		if( playObj == null)
			return;
		UnitData playData = playObj.GetComponent<UnitData>();
		if(playData == null)
			return;

		if(Input.GetKeyDown(KeyCode.E))
		{
			// E sets the character's HP to 10.
			playData.SetHP(10);
		}
		if(Input.GetKeyDown(KeyCode.O))
		{
			// O sets the demon-form gauge to 180 and passes that same value to the gauge UI when
			// it exists.
			playData.demonformGauge_amount = 180;

			if(UI_Shinmu.instance != null)
			{
				UI_Shinmu.instance.AccumCharge((float)playData.demonformGauge_amount);
			}
		}
		if(Input.GetKeyDown(KeyCode.P))
		{
			// P sets all three special-skill amounts to 1000 and then reports each one against its
			// own maximum through AccumSkillSpecialCharge.
			playData.special_skillAmount[0] = 1000;
			playData.special_skillAmount[1] = 1000;
			playData.special_skillAmount[2] = 1000;
			playData.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, playData.special_skillAmount[0], playData.special_SkillMax[0]);
			playData.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, playData.special_skillAmount[1], playData.special_SkillMax[1]);
			playData.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, playData.special_skillAmount[2], playData.special_SkillMax[2]);
		}
		// Y only works on player units: it adds 500 experience and restores HP to the default
		// value, updating the HUD as well when it exists.
		if(Input.GetKeyDown(KeyCode.Y) && playData.unitType == UnitDataType.PLAYER)
		{
			playData.AddExp(500);
			playData.SetUnitHP((int)playData.statusData.DefaultHP, (int)playData.statusData.DefaultHP);
			if(UI_UserInfo.instance != null)
				UI_UserInfo.instance.SetHp((int)playData.statusData.DefaultHP, (int)playData.statusData.DefaultHP);
            // An event is registered with ids 11 and 24 and this cheat object as its parameter.
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP, EventManager.eEventDisseminate.None).event_param.param = gameObject;
        }
    }


	// @pve
	void CheatInputKey_PVE()
    {
    }

    // @field
    void CheatInputKey_MMO_Field_Action()
    {
		// The keypad keys press the matching combat buttons through their click listeners, one
		// button per frame because of the else-if chain; Keypad5 is bound to nothing.
		if(Input.GetKeyDown(KeyCode.Keypad1))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.SKILL1).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad2))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.SKILL2).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad3))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.SKILL3).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad4))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad5))
		{
		}
		else if(Input.GetKeyDown(KeyCode.Keypad6))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.AUTO).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad7))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT2).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad8))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT1).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad9))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.VEHICLE).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.Keypad0))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick( null );
		}
		else if(Input.GetKeyDown(KeyCode.KeypadPeriod))
		{
			UI_Buttons.GetEventListener(E_BUTTONS.DODGE).onClick( null );
		}
    }
	// @common
    void CheatInputKey_MMO_Field_Common()
    {
		if(Input.GetKeyDown(KeyCode.B))
		{
			NoticeManager.instance.RefreshUpNotice( NoticeType.ITEM );
		}
		if(Input.GetKeyDown(KeyCode.F10))
		{
			// F10 sends the cheat key with value 1 and also clears every local skill cooldown, so
			// skills can be used again at once.
			MMO.Request_Cheat_NoDie cheatNoDie = new MMO.Request_Cheat_NoDie(MMO.WorldMap_CM_Protocol.FIELD_CM_CHEATKEY, 1);
			WorldMap_PacketManager.instance.SendPacket(cheatNoDie);

			// 추가 요구사항
			if( WorldMap_FieldManager.instance != null )
			{
				WorldMap_PC_Controller localFieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if( localFieldController != null )
				{
					localFieldController.ClearAllSkillCoolTime();
					localFieldController.AllSkillCoolTimeDown( 0f );
				}
			}
		}
		// Shift-less P in field and dungeon scenes fills the local skill gauge through the player
		// manager; it fires together with the single-adventure P when both sets are live.
		if(Input.GetKeyDown(KeyCode.P))
		{
			if(WorldMap_FieldManager.instance != null)
			{
				WorldMap_PlayerManager wmPlayerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
				if(wmPlayerMgr != null)
					wmPlayerMgr.CheatSkillGauge_Local();
            }  // @ wmPlayerMgr
        }  // @ FieldManager
    }
	// @mmo
	void CheatInputKey_MMO_Field_Normal()
    {
		if(Input.GetKeyDown(KeyCode.F7))
		{
			// F7 in normal fields sends the cheat key with value 2. Shift+F7 opens a screen
			// instead, because Shift selects the common key set.
			MMO.Request_Cheat_NoDie cheatNoDie = new MMO.Request_Cheat_NoDie(MMO.WorldMap_CM_Protocol.FIELD_CM_CHEATKEY, 2);
			WorldMap_PacketManager.instance.SendPacket(cheatNoDie);
		}
	}
	// @raid
	void CheatInputKey_MMO_Field_Raid()
    {
    }

	void GameEnd()
    {
		Application.Quit();
    }

	// @ shorcut
	void Cheat_AddMoney()
    {
	}

	void Cheat_MakeEquipItem()
    {
		// The id is eight digits long, and any position not set below stays "0".
		string[] arrayNumber = new string[8];
        for (int i = 0; i < arrayNumber.Length; ++i)
            arrayNumber[i] = "0";

		arrayNumber[0] = "1";
		{
			// Random.Range with int arguments excludes the upper bound, so this digit is 1 to 8;
			// the digits further down are 1 to 7, 0 to 2 and 1 to 5.
			int rand = UnityEngine.Random.Range(1, 9);
			arrayNumber[1] = rand.ToString();
		}
		{
			int characterLeader = NetworkData.UserInfo.instance.data.LeaderCharater;
            int jobType = 1;
            // Leader ids other than the four listed fall back to job type 1.
            if (characterLeader == 10101001)
                jobType = 1;
            else if (characterLeader == 10102001)
                jobType = 2;
            else if (characterLeader == 10103001)
                jobType = 3;
            else if (characterLeader == 10104001)
                jobType = 4;

			arrayNumber[3] = jobType.ToString();
		}
		{
			int rand = UnityEngine.Random.Range(1, 8);
			arrayNumber[4] = rand.ToString();
		}
		{
			int rand = UnityEngine.Random.Range(0, 3);
			arrayNumber[5] = rand.ToString();
		}
		{
			int rand = UnityEngine.Random.Range(1, 6);
			arrayNumber[7] = rand.ToString();
		}

		// make
		string str = string.Empty;

        // For example, job 2 with random digits 3, 5, 1 and 4 yields "13025104".
        for (int i = 0; i < arrayNumber.Length; ++i)
            str += arrayNumber[i];

        if (str == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "MakeEquipItem --- make_id is null");
            return;
        }

        // The id is only looked up and logged; no item is created or sent.
        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(str);
        if (data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "MakeEquipItem --- Table is not Id");
            return;
        }
        LogMgr.LogWarning(LogEnum.Default, "MakeEquipItem --- Make Id ==== {0}", str);
    }
	void Cheat_MakeCostItem()
    {
		string[] arrayString = new string[8];
		for (int i = 0; i < arrayString.Length; i++)
			arrayString[i] = "0";

		int itemTypeNumber = 2;
		arrayString[0] = itemTypeNumber.ToString();

		// item_type
		int itemType = UnityEngine.Random.Range(1, 3);
		arrayString[1] = itemType.ToString();

		// ItemID -> disable
		{
            int value = 1;
			if (itemType == 1)
			{
				value = UnityEngine.Random.Range(1, 7);
            }
            else if (itemType == 2)
            {
                value = UnityEngine.Random.Range(1, 6);
            }
			arrayString[4] = value.ToString();
        }
		// rank
        {
            int value = 1;
            if (itemType == 1)
            {
                // Type 1 always has rank 1, while type 2 draws a rank from 1 to 8.
                value = 1;
            }
            else if (itemType == 2)
            {
                value = UnityEngine.Random.Range(1, 9);
            }
            arrayString[7] = value.ToString();
        }

		string strId = null;
        for (int i = 0; i < arrayString.Length; ++i)
			strId += arrayString[i];

        if (strId == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "MakeCostItem --- make_id is null");
            return;
        }

        TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(strId);
        if (data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "MakeCostItem --- Table is not Id");
            return;
        }
        LogMgr.LogWarning(LogEnum.Default, "MakeEquipItem --- Make Id ==== {0}", strId);
    }

	void Cheat_MoveWorldMapLobby()
    {
		var pakObj = NetworkManager.instance.gameObject;
		// A packet manager component is added to the network object before the scene change so
		// that the world-map scene has one when it loads.
		WorldMap_PacketManager pakMgr = pakObj.AddComponent<WorldMap_PacketManager>();
		pakMgr.ChangeWorldMapScene();

		// The lobby type is set before the load, so the loaded lobby opens in MMO mode.
		UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
		CommonMethod.LoadLevel( "Level_ComLobby_A", true );
	}
#region  < sellItem >
	public void TestSellItem()
    {
		if(UI_CharManagement.instance != null)
			UI_CharManagement.instance.panel_SellItem.ClearSlotCheck();
	}
#endregion
    public void TestFx()
    {
        BaseEquipItem es = new BaseEquipItem();
        es.ID = 1;
        es.ItemID = 12011001;
        es.QualityGrade = 1;
        es.ItemLevel = 1;
        es.EquipType = 0;
        es.MainAbility = new StatV(102, 10);
        es.Abilitys = new List<StatV>();
        es.Abilitys.Add(new StatV(101, 10f));
        es.Abilitys.Add(new StatV(102, 10f));
        es.Abilitys.Add(new StatV(103, 10f));
        es.RandomAbility = new List<RStatV>();
        es.RandomAbility.Add(new RStatV(101, 10f));
        es.Jewels = new List<VInfoInt>();
        es.JobType = 10101001;
                    
        BaseEquipItem ew = new BaseEquipItem();
        ew.ID = 2;
        ew.ItemID = 12012001;
        ew.QualityGrade = 1;
        ew.ItemLevel = 1;
        ew.EquipType = 0;
        ew.MainAbility = new StatV(102, 10);
        ew.Abilitys = new List<StatV>();
        ew.Abilitys.Add(new StatV(101, 13f));
        ew.Abilitys.Add(new StatV(102, 13f));
        ew.Abilitys.Add(new StatV(103, 13f));
        ew.RandomAbility = new List<RStatV>();
        ew.RandomAbility.Add(new RStatV(101, 10f));
        ew.Jewels = new List<VInfoInt>();
        ew.JobType = 10101001;

        CommonMethod.CreateEventOpenPopupCombineResult(es, ew);
    }

    public void TestFx_Success()
    {
        BaseEquipItem es = new BaseEquipItem();
        es.ID = 1;
        es.ItemID = 12011001;
        es.QualityGrade = 1;
        es.ItemLevel = 1;
        es.EquipType = 0;
        es.MainAbility = new StatV(102, 10);
        es.Abilitys = new List<StatV>();
        es.Abilitys.Add(new StatV(101, 10f));
        es.Abilitys.Add(new StatV(102, 10f));
        es.Abilitys.Add(new StatV(103, 10f));
        es.RandomAbility = new List<RStatV>();
        es.RandomAbility.Add(new RStatV(101, 10f));
        es.Jewels = new List<VInfoInt>();
        es.JobType = 10101001;
        // Each enchant preview pairs a source level with a result level and result kind. Success
        // goes from NONE to NORMAL_SUCCESS, perfect success from NORMAL_SUCCESS to PERFECT_GUARD,
        // and both failure previews from GUARD to FAIL.
        es.enchant_level = (int)ITEM_ENCHANT_ENUM.NONE;

        BaseEquipItem ew = new BaseEquipItem();
        ew.ID = 2;
        ew.ItemID = 12012001;
        ew.QualityGrade = 1;
        ew.ItemLevel = 1;
        ew.EquipType = 0;
        ew.MainAbility = new StatV(102, 10);
        ew.Abilitys = new List<StatV>();
        ew.Abilitys.Add(new StatV(101, 13f));
        ew.Abilitys.Add(new StatV(102, 13f));
        ew.Abilitys.Add(new StatV(103, 13f));
        ew.RandomAbility = new List<RStatV>();
        ew.RandomAbility.Add(new RStatV(101, 10f));
        ew.Jewels = new List<VInfoInt>();
        ew.JobType = 10101001;
        ew.enchant_level = (int)ITEM_ENCHANT_ENUM.NORMAL_SUCCESS;

		CommonClass.ItemInfo item_info = new CommonClass.ItemInfo(es);
		CommonClass.ItemInfo result_info = new CommonClass.ItemInfo(ew);

		// 강화 팝업이 오픈된 이후 테스트가 수행되기 때문에 강화 팝업 오픈 여부 체크 없음
		if (UI_CharManagement.instance != null)
		{
			// Any result panel that is already open is closed first, so the new result replaces it
			// instead of stacking on top.
			UI_CharManagement.instance.panel_enchantResult.ClosePopup();
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT_RESULT, ITEM_ENCHANT_RESULT.SUCCESS, false, item_info, result_info);
		} 
    }
	
    public void TestFx_P_Success()
    {
		BaseEquipItem es = new BaseEquipItem();
        es.ID = 1;
        es.ItemID = 12011001;
        es.QualityGrade = 1;
        es.ItemLevel = 1;
        es.EquipType = 0;
        es.MainAbility = new StatV(102, 10);
        es.Abilitys = new List<StatV>();
        es.Abilitys.Add(new StatV(101, 10f));
        es.Abilitys.Add(new StatV(102, 10f));
        es.Abilitys.Add(new StatV(103, 10f));
        es.RandomAbility = new List<RStatV>();
        es.RandomAbility.Add(new RStatV(101, 10f));
        es.Jewels = new List<VInfoInt>();
        es.JobType = 10101001;
        es.enchant_level = (int)ITEM_ENCHANT_ENUM.NORMAL_SUCCESS;

        BaseEquipItem ew = new BaseEquipItem();
        ew.ID = 2;
        ew.ItemID = 12012001;
        ew.QualityGrade = 1;
        ew.ItemLevel = 1;
        ew.EquipType = 0;
        ew.MainAbility = new StatV(102, 10);
        ew.Abilitys = new List<StatV>();
        ew.Abilitys.Add(new StatV(101, 13f));
        ew.Abilitys.Add(new StatV(102, 13f));
        ew.Abilitys.Add(new StatV(103, 13f));
        ew.RandomAbility = new List<RStatV>();
        ew.RandomAbility.Add(new RStatV(101, 10f));
        ew.Jewels = new List<VInfoInt>();
        ew.JobType = 10101001;
        ew.enchant_level = (int)ITEM_ENCHANT_ENUM.PERFECT_GUARD;

		CommonClass.ItemInfo item_info = new CommonClass.ItemInfo(es);
		CommonClass.ItemInfo result_info = new CommonClass.ItemInfo(ew);

		// 강화 팝업이 오픈된 이후 테스트가 수행되기 때문에 강화 팝업 오픈 여부 체크 없음
		if (UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.panel_enchantResult.ClosePopup();
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT_RESULT, ITEM_ENCHANT_RESULT.PERFECT_SUCCESS, false, item_info, result_info);
		}
    }

    public void TestFx_Fail(bool _is_guard)
    {
        BaseEquipItem es = new BaseEquipItem();
        es.ID = 1;
        es.ItemID = 12011001;
        es.QualityGrade = 1;
        es.ItemLevel = 1;
        es.EquipType = 0;
        es.MainAbility = new StatV(102, 10);
        es.Abilitys = new List<StatV>();
        es.Abilitys.Add(new StatV(101, 10f));
        es.Abilitys.Add(new StatV(102, 10f));
        es.Abilitys.Add(new StatV(103, 10f));
        es.RandomAbility = new List<RStatV>();
        es.RandomAbility.Add(new RStatV(101, 10f));
        es.Jewels = new List<VInfoInt>();
        es.JobType = 10101001;
        es.enchant_level = (int)ITEM_ENCHANT_ENUM.GUARD;

        BaseEquipItem ew = new BaseEquipItem();
        ew.ID = 2;
        ew.ItemID = 12012001;
        ew.QualityGrade = 1;
        ew.ItemLevel = 1;
        ew.EquipType = 0;
        ew.MainAbility = new StatV(102, 10);
        ew.Abilitys = new List<StatV>();
        ew.Abilitys.Add(new StatV(101, 13f));
        ew.Abilitys.Add(new StatV(102, 13f));
        ew.Abilitys.Add(new StatV(103, 13f));
        ew.RandomAbility = new List<RStatV>();
        ew.RandomAbility.Add(new RStatV(101, 10f));
        ew.Jewels = new List<VInfoInt>();
        ew.JobType = 10101001;
        ew.enchant_level = (int)ITEM_ENCHANT_ENUM.FAIL;

		CommonClass.ItemInfo item_info = new CommonClass.ItemInfo(es);
		CommonClass.ItemInfo result_info = new CommonClass.ItemInfo(ew);

		// 강화 팝업이 오픈된 이후 테스트가 수행되기 때문에 강화 팝업 오픈 여부 체크 없음
		if (UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.panel_enchantResult.ClosePopup();
			// The guard flag is passed straight through, so the caller chooses whether the failure
			// is shown as guarded.
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT_RESULT, ITEM_ENCHANT_RESULT.FAIL, _is_guard, item_info, result_info);
		}
    }

    public void TestFx_P_Fail(bool _is_guard)
    {
		BaseEquipItem es = new BaseEquipItem();
        es.ID = 1;
        es.ItemID = 12011001;
        es.QualityGrade = 1;
        es.ItemLevel = 1;
        es.EquipType = 0;
        es.MainAbility = new StatV(102, 10);
        es.Abilitys = new List<StatV>();
        es.Abilitys.Add(new StatV(101, 10f));
        es.Abilitys.Add(new StatV(102, 10f));
        es.Abilitys.Add(new StatV(103, 10f));
        es.RandomAbility = new List<RStatV>();
        es.RandomAbility.Add(new RStatV(101, 10f));
        es.Jewels = new List<VInfoInt>();
        es.JobType = 10101001;
        es.enchant_level = (int)ITEM_ENCHANT_ENUM.GUARD;

        BaseEquipItem ew = new BaseEquipItem();
        ew.ID = 2;
        ew.ItemID = 12012001;
        ew.QualityGrade = 1;
        ew.ItemLevel = 1;
        ew.EquipType = 0;
        ew.MainAbility = new StatV(102, 10);
        ew.Abilitys = new List<StatV>();
        ew.Abilitys.Add(new StatV(101, 13f));
        ew.Abilitys.Add(new StatV(102, 13f));
        ew.Abilitys.Add(new StatV(103, 13f));
        ew.RandomAbility = new List<RStatV>();
        ew.RandomAbility.Add(new RStatV(101, 10f));
        ew.Jewels = new List<VInfoInt>();
        ew.JobType = 10101001;
        ew.enchant_level = (int)ITEM_ENCHANT_ENUM.FAIL;

		CommonClass.ItemInfo item_info = new CommonClass.ItemInfo(es);
		CommonClass.ItemInfo result_info = new CommonClass.ItemInfo(ew);

		// 강화 팝업이 오픈된 이후 테스트가 수행되기 때문에 강화 팝업 오픈 여부 체크 없음
		if (UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.panel_enchantResult.ClosePopup();
			UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT_RESULT, ITEM_ENCHANT_RESULT.PERFECT_FAIL, _is_guard, item_info, result_info);
		}
    }
}
