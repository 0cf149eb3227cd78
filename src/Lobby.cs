/*
 * Builds the single-player lobby scene. Awake publishes the static instance and picks the starting
 * character from user data, keeping the Inspector value when data is null. It then spawns that
 * character's out-game prefab at startPosition, hands it to the camera, starts the sound coroutine
 * and shows the joystick. Start equips the character, shows the guild war state, sets up quests,
 * spawns table-driven NPCs for the current scene and refreshes the HUD. The rest are button
 * handlers that load other scenes, plus queries over the spawned unit and the NPC dictionary keyed
 * by npcID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RENNOTIA;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// 로비
/// 에셋번들 했음.
/// </summary>
public class Lobby : MonoBehaviour
{
    public Camera_Test cam;
    public Transform startPosition;

    public UILabel nickNameLabel;
    public UILabel label_guildwar_state;
    public UISprite sprite_guildwar_state;

    /// <summary>
    /// Npc 검출 반경.
    /// </summary>
    private const float DETECT_NPC_RADIUS = 5f;

    public E_CHARACTER startCharacter;

    /// <summary>
    /// Player character created in Awake; this lobby owns it and destroys it in OnDestroy.
    /// </summary>
    GameObject unit;

    //! Npc 컨트롤러.
    Dictionary<int, NPC_LobbyController> dic_npcs = new Dictionary<int, NPC_LobbyController>();

    //! 조이스틱.
    UniversalMobileJoystick.UMJ_Joystick obj_joystick = null;

    // static instance
    public static Lobby instance { get; set; }

    void Awake()
    {
        // Assigned before anything else, so the later steps and other scripts can reach this lobby
        // through the static property.
        instance = this;

        // When data is null, the start character set on the component is used instead.
        if (NetworkData.UserInfo.instance.data != null)
        {
            int partner = NetworkData.UserInfo.instance.data.LeaderCharater;
            // Enum.ToObject converts the stored integer into the enum even when no named member
            // has that value.
            startCharacter = (E_CHARACTER)System.Enum.ToObject(typeof(E_CHARACTER), partner);
        }
        NetworkManager.instance.isRaidMode = false;

        //! 기본 캐릭터 세팅.
        int PlayerUnitID = (int)startCharacter;

        // Looked up by the enum's integer value; charInfo is used right away, so the table must
        // contain this ID.
        TableDataBaseCharacter charInfo = TableManager.instance.tableBaseCharacter.GetData(PlayerUnitID);

        var prefab = AssetBundleManager.instance.Load(charInfo.outgameprefabPath, false, false) as GameObject;

        unit = (GameObject)Instantiate(prefab, startPosition.position, startPosition.rotation);
        // The unit has no parent, so local and world values coincide; these repeat what
        // Instantiate already applied.
        unit.transform.localPosition = startPosition.position;
        unit.transform.localRotation = startPosition.rotation;

        //! 생성되자 마자 WorldMapLobbyCam 이 unit 을 찾음.
        cam.unit = unit.transform;

        // Started by name; the code before its first yield runs now, and the BGM starts one frame
        // later.
        StartCoroutine("LoadSoundManager");

        // Filled in only when unset, so a lobby name recorded earlier is kept for OnClickMakeGem
        // and OnClickMakeSoulstone.
        if (NetworkData.UserInfo.instance.beforeLobbyName == null)
        {
            NetworkData.UserInfo.instance.beforeLobbyName = "Lobby";
        }

        //! 조이스틱.
        obj_joystick = GameObject.Find("_UMJmanager/UMJStatic").GetComponent<UniversalMobileJoystick.UMJ_Joystick>();
        //! 활성화
        obj_joystick.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        Destroy(unit);
        unit = null;
        instance = null;
    }

    void Start()
    {
        //! 조이스틱 이미지 변경.
        if (UI_WorldMap.instance != null)
        {
            UI_WorldMap.instance.Initialize();
        }

        // 캐릭터에 장비 세팅
        PlayerParts playerParts = unit.GetComponent<PlayerParts>();
        if (playerParts != null)
        {
            // Equipment is applied only when the spawned prefab carries PlayerParts.
            playerParts.InitCharacterParts(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo(), NetworkData.UserInfo.instance.Character.ID);
        }

        SetEnterWar();

        //! 퀘스트 매니저 생성.
        CreateQuestManager(NetworkData.UserInfo.instance.GetLevel());

        //! Npc 생성.
        CreateNPCPlayer();

        // In the scene named "Lobby" the area popup uses the saved "RegionCode"; in the guild
        // lobby it uses the fixed code 1100; other scenes show no popup.
        if (SceneManager.GetActiveScene().name == "Lobby")
        {
            CommonMethod.CreateEventOpenPopupAreaName(PlayerPrefs.GetInt("RegionCode"), Vector3.zero, EventParamPopupAreaName2.NameType.MOVE_REGION);
        }
        else if (SceneManager.GetActiveScene().name == "Level_GuildLobby_A")
        {
            CommonMethod.CreateEventOpenPopupAreaName(1100, Vector3.zero, EventParamPopupAreaName2.NameType.MOVE_REGION);
        }

        //! 경험치 표시.
        if (UI_PanelEXP.instance != null)
        {
            UI_PanelEXP.instance.SetEXPGauge();
        }

        int leaderid = NetworkData.UserInfo.instance.data.LeaderCharater;

        //! (마을 로비에서)체력 표시.
        if (UI_UserInfo_mmo.instance != null)
        {
            // Max HP is passed as both current and maximum, so the gauge starts full.
            UI_UserInfo_mmo.instance.SetWorldUserInfo(leaderid, (int)NetworkData.UserInfo.instance.GetMaxHP(leaderid), (int)NetworkData.UserInfo.instance.GetMaxHP(leaderid), NetworkData.UserInfo.instance.GetLevel());
        }

        //! 공지사항 갱신
        if (NoticeManager.instance != null)
        {
            NoticeManager.instance.RefreshNotice(NoticeType.NONE, true, true);
        }
    }

    public void SetEnterWar()
    {
        #region GUILD WAR STATE Visiblity Setting

        // Both widgets are optional; if either is unassigned, the state display is not touched.
        if (label_guildwar_state != null && sprite_guildwar_state != null)
        {
            label_guildwar_state.gameObject.SetActive(true);
            sprite_guildwar_state.gameObject.SetActive(true);

            // MATCHING and MAINTENANCE share the "Prepare" text; any state without a case hides
            // both widgets.
            switch (GuildData.GuildWarState())
            {
                case GuildWarState.WAITING:
                    label_guildwar_state.text = CommonMethod.GetLocalText("IDS_GuildWar_Main_Status_Declare");
                    sprite_guildwar_state.spriteName = "episode_complete_bg";
                    break;
                case GuildWarState.MATCHING:
                case GuildWarState.MAINTENANCE:
                    label_guildwar_state.text = CommonMethod.GetLocalText("IDS_GuildWar_Main_Status_Prepare");
                    sprite_guildwar_state.spriteName = "episode_complete_bg_2";
                    break;
                case GuildWarState.BATTLE:
                    label_guildwar_state.text = CommonMethod.GetLocalText("IDS_GuildWar_Main_Status_OnFire");
                    sprite_guildwar_state.spriteName = "episode_complete_bg_3";
                    break;
                default:
                    label_guildwar_state.gameObject.SetActive(false);
                    sprite_guildwar_state.gameObject.SetActive(false);
                    break;
            }
        }

        #endregion
    }

    /// <summary>
    /// Creates the SoundManager prefab when none exists, then yields one frame so the new object
    /// has initialized before its instance plays the lobby BGM.
    /// </summary>
    IEnumerator LoadSoundManager()
    {
        if (SoundManager.instance == null)
        {
            Instantiate(AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false, false));
        }

        yield return null;

        //생성된 Lobby에서 SoundManager가 준비가 된후 진행해야함..
        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, true, false);
    }


    public void OnClickStory()
    {
    }

    /// <summary>
    /// The result object is ignored; the only effect is loading the stage select scene.
    /// </summary>
    private void ReslutReqStageList(object result_)
    {
        CommonMethod.LoadLevel("StageSelectTemp4", false);
    }

    public void OnClickGuildWar()
    {
        // Outside a guild this button does nothing.
        if (GuildData.IsGuild())
        {
            EventManager.instance.CreateEventRegister(EventType.CID_OpenPopup_UIGuildWar, EventManager.eEventDisseminate.None);
        }

    }

    /// <summary>
    /// WorldMap 이동
    /// </summary>
    public void OnClickWorldMap()
    {
        //! MMO 세팅으로 변경
        GameObject syncObj = NetworkManager.instance.gameObject;
        // Adds a new WorldMap_PacketManager to the NetworkManager's object and switches it to
        // world-map mode before the scene load, the same steps GameStartListener takes on its
        // trigger.
        WorldMap_PacketManager packetManager = syncObj.AddComponent<WorldMap_PacketManager>();
        packetManager.ChangeWorldMapScene(true);
        UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
        CommonMethod.LoadLevel("Level_ComLobby_A", true);
    }

    /// <summary>
    /// 레이드 보스Lobby 이동
    /// </summary>
    public void OnClickBossRaid()
    {
        // Loads the same scene as OnClickWorldMap, but without adding the packet manager or
        // setting the MMO lobby type.
        CommonMethod.LoadLevel("Level_ComLobby_A", true);
    }
    
    /// <summary>
    /// 팀관리 Lobby 이동
    /// </summary>
    public void OnClickTeamManagement()
    {
        CommonMethod.LoadLevel("CharacterManagement", false);
    }

    /// <summary>
    /// 스킬관리 Lobby 이동
    /// </summary>
    public void OnClickSkillManagement()
    {
        CommonMethod.LoadLevel("SkillManagement", false);
    }

    /// <summary>
    /// 길드전 Lobby 이동
    /// </summary>
    public void OnClickGuildStrengthManagement()
    {
        // Sends CM_GUILD_TOWER_INFO and registers MMOResultOnClickGuildStrengthManagement under
        // the SM_GUILD_TOWER_INFO name; that callback loads the scene. Without a packet manager
        // instance the click does nothing.
        if (GuildData.IsGuild())
        {
            //! 2MMO
            //! 입장 요청을 보냄.
            if (WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Tower_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_TOWER_INFO));
                // The callback is keyed by the enum member's name as a string.
                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO.ToString(), MMOResultOnClickGuildStrengthManagement, null);
            }
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_IsNotJoin"));
        }
    }

    /// <summary>
    /// 공성전 리스트 요청.
    /// </summary>
    /// <param name="eventparam"></param>
    public void ResultOnClickGuildStrengthManagement(object eventparam)
    {
        // When no tower info has been stored, a tooltip is shown and the current scene stays.
        if (GuildData.GetGuildTowerInfoDataContainer() == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
            return;
        }

        CommonMethod.LoadLevel("GuildStrengthManagement", false);
    }

    /// <summary>
    /// 공성전 리스트 요청.
    /// </summary>
    /// <param name="eventparam"></param>
    public void MMOResultOnClickGuildStrengthManagement(object eventparam)
    {
        // Same check and load as ResultOnClickGuildStrengthManagement; this one is the callback
        // registered by OnClickGuildStrengthManagement.
        if (GuildData.GetGuildTowerInfoDataContainer() == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
            return;
        }

        CommonMethod.LoadLevel("GuildStrengthManagement", false);
    }

    /// <summary>
    /// MakeGem Lobby 이동
    /// </summary>
    public void OnClickMakeGem()
    {
        // Records the lobby to return to. This path calls SceneManager.LoadScene directly rather
        // than CommonMethod.LoadLevel.
        NetworkData.UserInfo.instance.beforeSceneName = NetworkData.UserInfo.instance.beforeLobbyName;
        UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterManagement");
    }

    /// <summary>
    /// MakeSoulstone Lobby 이동
    /// </summary>
    public void OnClickMakeSoulstone()
    {
        NetworkData.UserInfo.instance.beforeSceneName = NetworkData.UserInfo.instance.beforeLobbyName;
        CommonMethod.LoadLevel("CharacterManagement", false);
    }

    /// <summary>
    /// Tower Lobby 이동
    /// </summary>
    public void OnClickTowerOfOrdeal()
    {
        LogMgr.Log(LogEnum.Default, "2018.02.01 홍길동 코드정리");
    }

    public void OnClickStore()
    {
        ResultOnClickStore();
    }

    public void ResultOnClickStore()
    {
        CommonMethod.LoadLevel("Store", false);
    }

    public void OnClickWayOfAsceticism()
    {
        //! 수련의 길(등반멉)
        if (SupportManager.instance != null)
        {
            SupportManager.instance.OnClickWayOfTraning();
        }
    }

    public void OnClickSealedMemory()
    {
    }

    /// <summary>
    /// 봉인스테이지요청에 대한 응답 받아옴.
    /// </summary>
    /// <param name="param_"></param>
    public void ResultOnClickSealedMemory(object param_)
    {
        // Any parameter that is not a RES_SEAL_STONE_STAGE_INFO is silently ignored.
        RES_SEAL_STONE_STAGE_INFO res = param_ as RES_SEAL_STONE_STAGE_INFO;

        if (res == null)
        {
            return;
        }

        // Stage data is stored before the load, so it is ready when the SealedMemory scene starts.
        SealedMemoryData.Init(res);

        CommonMethod.LoadLevel("SealedMemory", false);
    }

    public void OnClickPVE()
    {
        CommonMethod.LoadLevel("Level_Pve_01", false);
    }

    /// <summary>
    /// 로비 돌아 갈 때 필요한 개체.
    /// </summary>
    public void OnClickSingleLobby()
    {
        // Resets the return target, so later management screens come back to this lobby.
        NetworkData.UserInfo.instance.beforeLobbyName = "Lobby";
        CommonMethod.LoadLevel("Lobby", false);
    }

    /// <summary>
    /// Npc 생성.
    /// </summary>
    public void CreateNPCPlayer()
    {
        //! TableDataNPCPlayer 에 데이터는 필수.
        {
            ///! 테이블 데이터 개수 획득.
            int TBCount = TableManager.instance.tableDataNPCPlayer.GetCount();

            ///! 획득.
            TableDataNPCPlayer data_tb;

            // Walks every table row by index. It skips null rows, npcIDs already registered, rows
            // for other scenes and prefabs that fail to load.
            for (int i = 0; i < TBCount; i++)
            {
                data_tb = TableManager.instance.tableDataNPCPlayer.GetDataByIndex(i);

                if (data_tb == null) continue;

                if (dic_npcs.ContainsKey(data_tb.npcID))
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPC] User Already Contains. Object Id -> {0}", data_tb.npcID);
                    continue;
                }

                // Scene names are compared ignoring case, so "lobby" in the table matches the
                // "Lobby" scene.
                if (!CommonMethod.GetCurrentSceneName().Equals(data_tb.sceneName, System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var prefab = AssetBundleManager.instance.Load(data_tb.prefabs, false, false) as GameObject;

                if (prefab == null) continue;

                ///! Npc 생성.
                GameObject obj = (GameObject)Instantiate(prefab);

                if (obj == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPCPlayer] Not Found Prefab Path.{0}", data_tb.prefabs);
                    continue;
                }

                string jobName = CommonMethod.GetLocalText(data_tb.localize_title);
                string nickName = CommonMethod.GetLocalText(data_tb.localize_nickname);

                //! 테이블 데이터만 사용하는 방식으로 이름과 직업 라벨을 셋팅.

                obj.name = string.Format(string.Format("{0}", nickName));
                obj.transform.position = new Vector3(data_tb.pos_x, data_tb.pos_y, data_tb.pos_z);             
                // Only the yaw comes from the table; pitch and roll are always zero.
                obj.transform.rotation = Quaternion.Euler(0, data_tb.rotation_y, 0);
                // One table value scales all three axes uniformly.
                obj.transform.localScale = new Vector3(data_tb.scale, data_tb.scale, data_tb.scale);

                NPC_LobbyController npcCtrl = obj.transform.GetComponent<NPC_LobbyController>();

                if (npcCtrl)
                {
                    npcCtrl.SetData_ID(data_tb.npcID);
                    npcCtrl.SetData_Label(data_tb.dialogRadius, obj.name, jobName);
                    npcCtrl.SetData_Mark(NPC_STATUS.NONE, data_tb.markRadius);
                }

                // Registering by npcID is what makes the ContainsKey check above skip later rows
                // with the same ID.
                dic_npcs.Add(data_tb.npcID, npcCtrl);
            }
        }
    }


    //! Npc과 대화 중인지 여부 리턴.
    public bool IsConversation()
    {
        // Returns true as soon as any registered NPC reports a conversation; an empty dictionary
        // gives false.
        foreach (int key in dic_npcs.Keys)
        {
            if (dic_npcs[key].isConversation)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 퀘스트 매니저 생성,
    /// </summary>
    /// <param name="localPlayer_Level"></param>
    public void CreateQuestManager(int localPlayer_Level)
    {
        if (QuestGuideManager.instance == null)
        {
            return;
        }

        // Order matters: the manager is reset, initialized for the player's level, and only then
        // asked for quest info.
        QuestGuideManager.instance.Reset();
        QuestGuideManager.instance.Init_MMO(localPlayer_Level);
        QuestGuideManager.instance.Request_QuestInfo(true, true);
    }

    ///! Npc 컨트롤러.
    public NPC_LobbyController GetNPCController(int _npcID)
    {
        // ID 0 is treated as "no NPC" and returns null without a lookup.
        if (_npcID == 0)
        {
            return null;
        }

        if (dic_npcs.ContainsKey(_npcID))
        {
            return dic_npcs[_npcID];
        }

        return null;
    }
     
    ///! Player 컨트롤러.
    public PC_LobbyController GetPCController()
    {
        if (unit == null)
        {
            return null;
        }

        // Null if the unit lacks a PC_LobbyController component.
        return unit.GetComponent<PC_LobbyController>();
    }

    /// <summary>
    /// False when there is no unit or no controller; otherwise it defers to the controller's
    /// navigation state.
    /// </summary>
    public bool IsNavigation()
    {
        if (unit == null)
        {
            return false;
        }

        PC_LobbyController lobbyController = unit.GetComponent<PC_LobbyController>();

        if (lobbyController != null)
        {
            return lobbyController.IsNavigation();
        }

        return false;
    }

    ///! NavigationMesh 에 들어갔을 때, 시작하면 작동하는 부분. 안 불릴 시 아웃.
    IEnumerator AutoPilot_Player()
    {
        if (NetworkData.UserInfo.instance == null || QuestGuideManager.instance == null)
        {
            yield return null;
        }

        // Waits the delay QuestGuideManager reports, then starts automatic path finding toward the
        // user's current quest.
        yield return new WaitForSeconds(QuestGuideManager.instance.AutoPilot_DelayTime());

        QuestGuideManager.instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());

        yield return null;
    }

    public void Visible_Joystick(bool _visible)
    {
        if (obj_joystick != null)
        {
            // Shows or hides the joystick found in Awake; it does nothing if that lookup left it
            // unset.
            obj_joystick.gameObject.SetActive(_visible);
        }
    }

    public void ChangeCharacterPart(int _partType, BaseEquipItem _equipItem)
    {
        PlayerParts playerParts = unit.GetComponent<PlayerParts>();
        if (playerParts != null)
        {
            // User data is updated before the visual swap; both are skipped when the unit has no
            // PlayerParts.
            NetworkData.UserInfo.instance.SetEquipItem(_partType, _equipItem);
            playerParts.ChangeParts(_partType, _equipItem.ItemID);
        }
    }

    public void UpdateCharacterPart()
    {
        if (NetworkData.UserInfo.instance != null)

        {
            PlayerParts playerParts = unit.GetComponent<PlayerParts>();
            if (playerParts != null)
            {
                // Rebuilds the visible parts for the current leader character from user data.
                playerParts.UpdateChangeParts(NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }

    //! Detect Npc(Player 에게 가장 가까운 Npc 검출)
    public int GetNPCID_PlayerCloser()
    {
        PC_LobbyController pc = GetPCController();

        if (pc == null)
        {
            // -1 also means no active NPC lies within DETECT_NPC_RADIUS.
            return -1;
        }

        //! 기본 -1
        int lastNpcID = -1;

        //! Radius를 아주 크게 잡고 시작. 5를 얻는게 아니므로.
        float lastRadius = float.MaxValue;

        // Example: NPCs at 4.5 and 3.0 units are visited in that order. The first sets lastRadius
        // to 4.5, and the second's smaller min replaces it, so the 3.0 NPC's key is returned. An
        // NPC at 6 is never compared, since 6 is not below 5. On equal distances min equals
        // lastRadius, so the first one visited is kept.
        foreach (KeyValuePair<int, NPC_LobbyController> value in dic_npcs)
        {
            NPC_LobbyController npc = value.Value;

            // NPCs whose GameObject is inactive are never picked.
            if (npc.gameObject.activeSelf == false)
            {
                continue;
            }

            float radius = Vector3.Distance(npc.transform.position, pc.transform.position);

            //! 두 벡터의거리가 검출 거리보다 가까우면 비교, 
            if (radius < DETECT_NPC_RADIUS)
            {
                float min = Mathf.Min(radius, lastRadius);

                if (min != lastRadius)
                {
                    lastRadius = min;
                    lastNpcID = value.Key;
                }
            }
        }

        return lastNpcID;
    }
}
