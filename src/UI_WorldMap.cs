/*
 * Runs the world-map UI root that persists across scene loads as a single instance. It holds five
 * UI groups (common, lobby, field, main category, single dungeon) and chooses which to show from
 * the loaded scene type and from whether WorldMap_PacketManager exists. Start and Initialize set
 * that layout and then call Enable_SceneChange, which passes scene-change updates to other UI
 * singletons only while the common group is active. Popups are instantiated from asset bundle
 * paths under fixed parents with fixed names, and the matching Close and Get methods find them
 * again by that parent/name path. The class also tracks HUD objects to hide behind a dungeon
 * result panel, the current dungeon ID, and a guild raid end time that drives a countdown
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MMO;

public class UI_WorldMap : MonoBehaviour
{
    public static UI_WorldMap instance = null;
    // Rows of the main category table (tableDataUIMainCategory) of the menus the dead guide links to.
    public enum MainCategory { Collection = (int)eEventDelegate.COLLECTION_BOOK, Title = (int)eEventDelegate.CALL_TITLE }

    /// <summary>
    /// 2017-03-07 / UI기획서 Ver1.0 / 월드맵상 UI 슬롯 레이어 / 각 슬롯은 layer별 구분된 용도가 있음
    /// </summary>
    public const int COMMON_UI = 0;
    public const int LOBBY_UI = 1;
    public const int FIELD_UI = 2;
    public const int UI_MAINCATEGORY = 3;
    public const int UI_SINGLEDUNGEON = 4;
    public const int UI_BGFadeInOut = 5;

    public const string TOP_RIGHT = "UI/Common/Top_Right";
    public const string CENTER = "UI/Common/Center";

    public const string GACHAINVENTORY = "GachaInventory";
    public const string DUNGEON_COMPLETE = "DungeonComplete";

    /// <summary>
    /// Indexed by the group constants 0 to 4, so it has CHILD_OBJECT_MAX slots; Panel_BG is kept
    /// separately in obj_uipanel_bg and is never touched by the loops that hide every group.
    /// </summary>
    GameObject[] arr_UIGroupNew;
    Transform obj_uipanel_bg;
    Transform tran_ActionButton1;
    Transform tran_ActionButton2;
    Transform tran_nicknames;
    Transform tran_questmarks;
    Transform tran_damages;
    /// <summary>
    /// Found and wired to its right and center panels in Awake; _UpdateGuildRaidTime also reuses
    /// its right panel to show the guild raid countdown.
    /// </summary>
    UI_PvpArena pvpUI;

    const int CHILD_OBJECT_MAX = 5;
    E_SceneType eCurrentSceneType;
    E_FIELDSCENE_SUBTYPE eCurrentSceneSubType;
    /// <summary>
    /// Filled once in Awake by RegistRaidDisableUI_Result; SetDungeonComplete hides these objects
    /// and ResetRaidDisableUIResult shows them again.
    /// </summary>
    List<GameObject> list_result_disableUI = new List<GameObject>(); //!< 던전클리어 또는 실패후 미니맵, 상단 왼쪽 등 필요없을 UI(리저트창포함) 리스트


	#region Mono functions
    /// <summary>
    /// A second copy of this object, for example one loaded with a later scene, destroys itself and
    /// returns before any lookups run, so the first instance keeps its state. Every transform.Find
    /// path below must exist in the hierarchy, because .gameObject or GetComponent on a missing
    /// child throws.
    /// </summary>
    void Awake()
    {
        if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}

        this.castleOccupation = false;

        this.arr_UIGroupNew = new GameObject[CHILD_OBJECT_MAX];
        this.arr_UIGroupNew[COMMON_UI] = transform.Find("UI/Common").gameObject;
        this.arr_UIGroupNew[LOBBY_UI] = transform.Find("UI/Lobby").gameObject;
        this.arr_UIGroupNew[FIELD_UI] = transform.Find("UI/Field").gameObject;
        this.arr_UIGroupNew[UI_MAINCATEGORY] = transform.Find("UI/UI_MainCategory").gameObject;
        this.arr_UIGroupNew[UI_SINGLEDUNGEON] = transform.Find("UI/Panel_Dungeon").gameObject;
        obj_uipanel_bg = transform.Find("UI/Panel_BG");

        tran_ActionButton1 = transform.Find("UI/Common/Bottom_Right/UI_InGameAction");
        tran_ActionButton2 = transform.Find("UI/Common/Bottom_Right/UI_InGameShinmu");
        tran_nicknames = transform.Find("UI/NickNames");
        tran_questmarks = transform.Find("UI/QuestMarkes");
        tran_damages = transform.Find("UI/Field/DamageUI");

        this.pvpUI = this.arr_UIGroupNew[COMMON_UI].transform.Find("Top_Left/PvPModeLeft").GetComponent<UI_PvpArena>();
        this.pvpUI.SetRightUI(this.arr_UIGroupNew[COMMON_UI].transform.Find("Top_Right/PvPModeRight").gameObject);
        this.pvpUI.OnOff_UI(false);
        this.pvpUI.SetCenterUI(this.arr_UIGroupNew[COMMON_UI].transform.Find("Center/PvPModeCenter").gameObject);

        this.eCurrentSceneType = E_SceneType.NONE;
        this.eCurrentSceneSubType = E_FIELDSCENE_SUBTYPE.NONE;

        // Runs last because it reads instance.transform, and instance has been set to this at the
        // top of Awake.
        this.RegistRaidDisableUI_Result();
    }

    void Start() 
    {
        // Without WorldMap_PacketManager only the private lobby shows the common group; every
        // other scene type hides the whole root through VisibleOff.
        if (WorldMap_PacketManager.instance == null)
        {
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.PRIVATELOBBY: // 개인로비
                    {
                        this.gameObject.SetActive(true);
                        this.arr_UIGroupNew[COMMON_UI].SetActive(true);
                        this.arr_UIGroupNew[LOBBY_UI].SetActive(false);
                        this.arr_UIGroupNew[FIELD_UI].SetActive(false);
                        this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
                        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
                    }
                    break;
                default:
                    {
                        this.VisibleOff();
                    }
                    break;
            }
        }
        else
        {
            // With the packet manager present, the Login scene still hides everything; in other
            // scenes the groups keep their current state, except the main category and
            // single-dungeon groups, which are always closed at start.
            if (SceneManager.GetActiveScene().name.Equals("Login"))
            {
                this.VisibleOff();
            }

            this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
            this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
        }

        // eCurrentSceneType is still NONE at this point, since only Initialize loads it, so
        // Enable_SceneChange takes its default branches (action buttons on, PvP panel off) if the
        // common group is active.
        Enable_SceneChange();
    }

    void OnDestroy()
    {
        GameObject.Destroy(this.gameObject);
    }
	#endregion // Mono functions





    /// <summary>
    /// Set false in Awake and in CreateCastleOccupation, and changed from outside only through
    /// SetCastleOccupation.
    /// </summary>
    public bool castleOccupation
    {
        get;
        private set;
    }

    /// <summary>
    /// Cached by CreateCastleOccupation and cleared by DestroyCastleOccupation;
    /// DestroyCastleOccupation does nothing while this is null.
    /// </summary>
    public UI_WorldMapCastleOccupation castleOccupationSc
    {
        get;
        private set;
    }



	/// <summary>
	/// 씬 호출시 컴포넌트 초기화
	/// </summary>
    public void Initialize()
    {
		// Guards against a call on a duplicate instance that returned early in Awake before the
		// group array was built.
		if (this.arr_UIGroupNew == null)
		{
			return;
		}

        // Shows any HUD that a previous dungeon result panel hid, so a new scene does not start
        // with the top bars, buttons or nicknames missing.
        this.ResetRaidDisableUIResult();

        if (UI_WorldMap_FieldDrop.instance != null)
            UI_WorldMap_FieldDrop.instance.ReleaseAllReward();

        // The scene type and sub-type are cached here and read later by Enable_SceneChange and by
        // GetLoaded_SceneType and GetLoaded_SubSceneType.
        this.eCurrentSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        this.eCurrentSceneSubType = GlobalUtil.GetApplicationLoaded_SubSceneType();
        if (WorldMap_PacketManager.instance == null)
        {
            switch (this.eCurrentSceneType)
            {
                case E_SceneType.PRIVATELOBBY: // 개인로비
                    {
                        this.gameObject.SetActive(true);
                        this.arr_UIGroupNew[COMMON_UI].SetActive(true);
                        this.arr_UIGroupNew[LOBBY_UI].SetActive(false);
                        this.arr_UIGroupNew[FIELD_UI].SetActive(false);
                        this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
                        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
                    }
                    break;
                default:
                    {
                        this.VisibleOff();
                    }
                    break;
            }
        }
        else
        {
            this.gameObject.SetActive(true);
            /// 로비이냐 필드이냐에 따른 구분
            if (WorldMap_PacketManager.instance.isLobby)
            {
                this.arr_UIGroupNew[LOBBY_UI].SetActive(true);
                this.arr_UIGroupNew[FIELD_UI].SetActive(false);
            }
            else
            {
                this.arr_UIGroupNew[LOBBY_UI].SetActive(false);
                this.arr_UIGroupNew[FIELD_UI].SetActive(true);
            }

            if (WorldMap_FieldManager.instance != null)
            {
                // In a dungeon field a RaidDungeonManager prefab is added under the root named
                // "UI" on every Initialize call.
                if (WorldMap_FieldManager.instance.IsDungeon)
                    this.InstantiateDungeonManager();
            }

            this.arr_UIGroupNew[COMMON_UI].SetActive(true);
            this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
            this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
            this.SetVisible_Joystick(true);

            // Unlike FadeIN_MainCategory, this path does not check TutorialManager.instance for
            // null, so that manager must exist whenever a packet manager exists.
            TutorialManager.instance.gameObject.SetActive(true);
        }

        this.Enable_SceneChange();
    }

    public Transform GetTranNickName()
    {
        return this.tran_nicknames;
    }

    public E_SceneType GetLoaded_SceneType()
    {
        return this.eCurrentSceneType;
    }
    public E_FIELDSCENE_SUBTYPE GetLoaded_SubSceneType()
    {
        return this.eCurrentSceneSubType;
    }
    #region 씬 전환 

    /// <summary>
    /// When the common group is inactive, for example after VisibleOff, nothing below runs. This
    /// includes the guild raid countdown and the Enable_SceneChange calls on other UI singletons.
    /// </summary>
    void Enable_SceneChange()
    {
        if (!this.arr_UIGroupNew[COMMON_UI].activeSelf)
            return;

        // 버튼 활성 불활성
        if (UI_Buttons.instance != null)
            UI_Buttons.instance.Enable_SceneChange();

        // 주로 스킬 관련
        switch(this.eCurrentSceneType)
        {
            // Only the private lobby hides both in-game action buttons; every other scene type,
            // NONE included, shows them.
            case E_SceneType.PRIVATELOBBY: // 개인로비
                {
                    this.tran_ActionButton1.gameObject.SetActive(false);
                    this.tran_ActionButton2.gameObject.SetActive(false);
                } break;
            default:
                {
                    this.tran_ActionButton1.gameObject.SetActive(true);
                    this.tran_ActionButton2.gameObject.SetActive(true);
                } break;
        }

        switch(this.eCurrentSceneSubType)
        {
            case E_FIELDSCENE_SUBTYPE.PVP:
                {
                    this.pvpUI.OnOff_UI(true);
                } break;
            default:
                {
                    this.pvpUI.OnOff_UI(false);
                } break;
        }

        // Starting the coroutine by name passes guildRaidEndTime as its single argument, so
        // SetGuildRaidTime has to run before this for the countdown to show a real time. If the
        // value is still 0, the end time is the 1970 epoch and the loop exits on its first pass.
        if (this.eCurrentSceneType == E_SceneType.GUILD_RAID)
        {
            this.StartCoroutine("_UpdateGuildRaidTime", this.guildRaidEndTime);
        }

        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.Enable_SceneChange();

        if (UI_WorldQuest_Manager.instance != null)
            UI_WorldQuest_Manager.instance.Enable_SceneChange();

        if (UI_Party_mmo.instance != null)
            UI_Party_mmo.instance.Enable_SceneChange(); 

        if (UI_WorldMiniMap.instance != null)
            UI_WorldMiniMap.instance.Enable_SceneChange();

        if (UI_Gadget_ActionButton.instance != null)
            UI_Gadget_ActionButton.instance.Enable_SceneChange();

        if (UI_WorldMap_Channel.instance != null)
            UI_WorldMap_Channel.instance.Enable_SceneChange();

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.Enable_SceneChange();

        if (UI_MonsterInfo_MMO.instance != null)
            UI_MonsterInfo_MMO.instance.Enable_SceneChange();
    }

    /// <summary>
    /// Null-checks the cached buttons, so it can be called on an instance whose Awake lookups did
    /// not run.
    /// </summary>
    public void ActionButtonActive(bool value)
    {
        if (tran_ActionButton1 != null)
        {
            tran_ActionButton1.gameObject.SetActive(value);
        }

        if (tran_ActionButton2 != null)
        {
            tran_ActionButton2.gameObject.SetActive(value);
        }
    }
    #endregion 씬 전환 

    /// <summary>
    /// UI Clear(Visible Off 상태에서 호출해야 한다.)
    /// </summary>
    public void ClearUI()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same while these
        // loops run and every child is visited.
        if (tran_nicknames != null)
        {
            for (int i = 0; i < tran_nicknames.transform.childCount; i++)
            {
                GameObject obj = tran_nicknames.transform.GetChild(i).gameObject;
                GameObject.Destroy(obj);
                obj = null;
            }
        }

        if (tran_questmarks != null)
        {
            for (int i = 0; i < tran_questmarks.transform.childCount; i++)
            {
                GameObject obj = tran_questmarks.transform.GetChild(i).gameObject;
                GameObject.Destroy(obj);
                obj = null;
            }
        }

        if (tran_damages != null)
        {
            for (int i = 0; i < tran_damages.transform.childCount; i++)
            {
                GameObject obj = tran_damages.transform.GetChild(i).gameObject;
                GameObject.Destroy(obj);
                obj = null;
            }
        }

        // GameObject.Find returns only active objects. When this root is hidden by VisibleOff, as
        // the summary asks, its own UI/NickNames and UI/QuestMarkes children are inactive and are
        // skipped, so only active objects with those names elsewhere are destroyed.
        GameObject.Destroy(GameObject.Find("NickNames"));
        GameObject.Destroy(GameObject.Find("QuestMarkes"));

        if (UI_WorldMiniMap.instance != null)
            UI_WorldMiniMap.instance.ClearUI();
    }

    /// <summary>
    /// Deactivates each group and then the root itself. While the root is off, its children stay
    /// inactive in the hierarchy whatever their own flags are.
    /// </summary>
    public void VisibleOff()
    {
        this.arr_UIGroupNew[COMMON_UI].SetActive(false);
        this.arr_UIGroupNew[LOBBY_UI].SetActive(false);
        this.arr_UIGroupNew[FIELD_UI].SetActive(false);
        this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
        this.gameObject.SetActive(false);
    }


    public void FadeIN_MainCategory()
    {
        // Opening is refused when no local player has been created, or while QuestGuideManager
        // reports it is waiting on a server response.
        if (!GlobalUtil.IsCreateLocalPlayer())
        {
            return;
        }

        if (QuestGuideManager.instance != null)
        {
            if (QuestGuideManager.instance.GetWaitResponseServer() == true)
            {
                return;
            }
        }

        if (UI_WorldMap_FieldDrop.instance != null)
            UI_WorldMap_FieldDrop.instance.ReleaseAllReward();

        // The joystick is hidden and reset, and chat stops, before the groups change, so no
        // movement or chat input stays live under the main category menu.
        this.SetVisible_Joystick(false);
        if (UI_Chatting.instance)
        {
            UI_Chatting.instance.StopChat_UI();
        }

        // All five groups are turned off first, so only the main category is visible afterwards,
        // whatever layout was active before.
        for (int i = 0; i < this.arr_UIGroupNew.Length; i++)
        {
            this.arr_UIGroupNew[i].SetActive(false);
        }

        this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(true);

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    public void FadeOUT_MainCategory(bool _openDungeon = false)
    {
        // This path is for leaving the menu into a dungeon: every group, including the main
        // category, is turned off and the single-dungeon panel opens. It returns before the chat
        // and quest-alarm handling at the end of the method.
        if (_openDungeon)
        {
            for (int i = 0; i < this.arr_UIGroupNew.Length; i++)
            {
                this.arr_UIGroupNew[i].SetActive(false);
            }

            this.SingleDungeonEvent(true);
            return;
        }

        // Without a packet manager, only the common group is restored and the single-dungeon panel
        // is closed. The joystick here goes through Lobby.instance rather than
        // SetVisible_Joystick.
        if (WorldMap_PacketManager.instance == null)
        {
            this.arr_UIGroupNew[COMMON_UI].SetActive(true);
            this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
            this.SingleDungeonEvent(false);

            if (Lobby.instance != null)
                Lobby.instance.Visible_Joystick(true);

            TutorialManager.instance.gameObject.SetActive(true);

        }
        else
        {
            /// 로비이냐 필드이냐에 따른 구분
            if (WorldMap_PacketManager.instance.isLobby)
            {
                this.arr_UIGroupNew[LOBBY_UI].SetActive(true);
                this.arr_UIGroupNew[FIELD_UI].SetActive(false);
            }
            else
            {
                this.arr_UIGroupNew[LOBBY_UI].SetActive(false);
                this.arr_UIGroupNew[FIELD_UI].SetActive(true);
            }

            this.arr_UIGroupNew[COMMON_UI].SetActive(true);
            this.arr_UIGroupNew[UI_MAINCATEGORY].SetActive(false);
            
            TutorialManager.instance.gameObject.SetActive(true);
            this.SetVisible_Joystick(true);
        }

        // Chat restarts with the active scene name and the quest alarm popup closes, unless
        // SupportManager reports support mode. SupportManager.instance is used without a null
        // check.
        if (SupportManager.instance.IsSupport() == false)
        {
            if (UI_Chatting.instance)
            {
                UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
            }
            
            if(UI_QuestAlarm_Over.instance)
            {
                UI_QuestAlarm_Over.instance.OnClicked_Close();
            }
        }
    }

    public void SetVisible_Joystick(bool _visible)
    {
        if (UI_Joystick.instance != null)
        {
            UI_Joystick.instance.SetVisible(_visible);
            // Every visibility change also resets the joystick position, so a stick that was held
            // when it was hidden does not come back offset.
            UI_Joystick.instance.ResetJostickPosition();
        }
    }

    public void SetVisible_BG(bool _visible)
    {
        if (this.obj_uipanel_bg != null)
            this.obj_uipanel_bg.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Reports the panel's own activeSelf flag, so it can return true while the whole root is
    /// hidden.
    /// </summary>
    public bool GetActiveSelf_GlobalUIBG()
    {
        return this.obj_uipanel_bg.gameObject.activeSelf;
    }
    
    public UI_PvpArena PvpUI()
    {
        return this.pvpUI;
    }

    #region 프리팹 로딩 관련


    /// <summary>
    /// Paths are relative to this root, for example TOP_RIGHT or CENTER. The instance is renamed to
    /// _name, and that lets the Close and Get methods find it again as "_parentPath/_name". Opening
    /// the same popup twice leaves two children with that name, and each Close call removes only
    /// the one that transform.Find returns. A missing parent logs and returns null before anything
    /// is loaded.
    /// </summary>
    public Transform SetPrefab(string _parentPath, string _prefabPath, string _name)
    {
        Transform prefabParent = transform.Find(_parentPath);
        if (prefabParent == null)
        {
            LogMgr.LogError(LogEnum.Default, string.Format("[UI_WorldMap : SetPrefab] Find Transform Fail. Transform Path = {0}", _parentPath));
            return null;
        }

        GameObject prefab = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load(_prefabPath) as GameObject);
        if (prefab == null)
        {
            LogMgr.LogError(LogEnum.Default, string.Format("[UI_WorldMap : SetPrefab] Fail! Find Prefab. Prefab Path = {0}", _prefabPath));
            return null;
        }

        InitNGUITransform(prefabParent, prefab, _name);
        return prefab.transform;
    }

    /// <summary>
    /// Assigning transform.parent keeps the world position and scale. Position and scale are then
    /// reset, so the popup sits at the parent's origin at unit scale, as NGUI widgets expect.
    /// </summary>
    void InitNGUITransform(Transform _parent, GameObject _obj, string _name)
    {
        _obj.transform.parent = _parent;
        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
        _obj.name = _name;
    }

    public void InstantiateDungeonManager()
    {
        GameObject obj_uiRoot = GameObject.Find("UI");
        if (obj_uiRoot == null)
            return;

        GameObject obj_prefabs = null;

        GameObject obj_target = null;

        obj_prefabs = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/RaidDungeonManager") as GameObject;
        if (obj_prefabs == null)
        {
            return;
        }

        obj_target = Instantiate(obj_prefabs);
        // The local position is read before reparenting and written back afterwards. Because
        // assigning parent keeps the world position, this restores the prefab's own offset
        // relative to the new UI parent.
        Vector3 pos = obj_target.transform.localPosition;
        obj_target.transform.parent = obj_uiRoot.transform;
        obj_target.transform.localScale = Vector3.one;
        obj_target.transform.localPosition = pos;
    }

    #endregion

    // 리절트창을 위한 비활성화 해야할 UI 리스트 관리
    #region 리절트창 비활성화 UI 리스트 관리

    /// <summary>
    /// 상단 왼쪽 , 미니맵 등 결과창을 위해 비활성화 해야할 UI 리스트 등록
    /// </summary>
    void RegistRaidDisableUI_Result()
    {
        // instance is already this when Awake calls this method, so every lookup below runs
        // against this root.
        if (instance != null)
        {
            // 기존 데이터 초기화
            if (this.list_result_disableUI != null)
                this.list_result_disableUI.Clear();

            // 상단 왼쪽(던전명, 종료하기 버튼등)
            Transform tf_parent = instance.transform.Find("UI/Common/Top_Left");
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 상단 오른쪽 (전투력, 재화정보 등)
            tf_parent = instance.transform.Find(UI_WorldMap.TOP_RIGHT);
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 중단(길드안내 등 바닥에 뜨는 텍스트)
            tf_parent = instance.transform.Find(UI_WorldMap.CENTER);
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 버프아이콘 등록
            tf_parent = instance.transform.Find("UI/Common/Buffinfo");
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 하단 오른쪽(모든버튼)(캐릭터명, Ui(스킬, 정보)
            tf_parent = instance.transform.Find("UI/Common/Bottom_Right");
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 닉네임
            tf_parent = instance.transform.Find("UI/NickNames");
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;

            // 몬스터정보
            tf_parent = instance.transform.Find("_UMJmanager");
            if (tf_parent != null)
                this.list_result_disableUI.Add(tf_parent.gameObject);
            tf_parent = null;
        }
    }

    /// <summary>
    /// 리절트창 표시중 비활성시킬 UI 리스트 활성화
    /// </summary>
    public void ActivateRaidDisableUIResult()
    {
        // Despite its name, this hides each listed object. Entries destroyed since registration
        // compare equal to null and are skipped.
        if (this.list_result_disableUI != null)
        {
            for (int i = 0; i < list_result_disableUI.Count; i++)
            {
                if (list_result_disableUI[i] == null)
                    continue;

                list_result_disableUI[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 리절트창 표시중 비활성시킬 UI 리스트 원상복귀(나갈시)
    /// </summary>
    public void ResetRaidDisableUIResult()
    {
        if (this.list_result_disableUI != null)
        {
            for (int i = 0; i < list_result_disableUI.Count; i++)
            {
                if (list_result_disableUI[i] == null)
                    continue;

                // Only objects whose own flag is off are turned back on; each is then active or
                // not according to its parent groups.
                if (list_result_disableUI[i].activeSelf == false)
                    list_result_disableUI[i].SetActive(true);
            }
        }
    }

    #endregion

    #region 보상 인벤토리
    public void OpenGachaInventory()
    {
        // Acts as a toggle: if the inventory already exists under Top_Right it is closed and
        // destroyed, and otherwise a new one is created.
        Transform tf_gachaInventory = transform.Find(string.Format("{0}/{1}", TOP_RIGHT, GACHAINVENTORY));
        if (tf_gachaInventory != null)
        {
            this.CloseGachaInventory();
            return;
        }

        Transform tf_prefab = this.SetPrefab(TOP_RIGHT, "Prefabs/InGame/GachaInventory", GACHAINVENTORY);
        if (tf_prefab == null)
            return;

        UI_WorldMap_Inventory sc_gachaInven = tf_prefab.GetComponent<UI_WorldMap_Inventory>();
        if (sc_gachaInven == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenGachaInventory] Fail! Find Script. Script Name = UI_WorldMap_Inventory");
            return;
        }

        // The panel is filled with the user's gacha inventory data before OnClickInventory runs on
        // it.
        sc_gachaInven.Initialize(GameItem.instance.userGachaInventoryInfo);
        sc_gachaInven.OnClickInventory();
    }
    public void CloseGachaInventory()
    {
        Transform tf_gachaInventory = transform.Find(string.Format("{0}/{1}", TOP_RIGHT, GACHAINVENTORY));
        if (tf_gachaInventory == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenGachaInventory] Find Transform Fail. Transform Path = UI/Common/Top_Right");
            return;
        }

        UI_WorldMap_Inventory sc_gachaInven = tf_gachaInventory.GetComponent<UI_WorldMap_Inventory>();
        if (sc_gachaInven == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenGachaInventory] Fail! Find Script. Script Name = UI_WorldMap_Inventory");
            return;
        }

        // The same OnClickInventory that opening calls runs first; the object is destroyed only
        // after that.
        sc_gachaInven.OnClickInventory();
        GameObject.Destroy(tf_gachaInventory.gameObject);
    }
    #endregion

    #region 던전 클리어
    public void SetDungeonComplete(E_UIResultDungeon _type)
    {
        Transform tf_dungeonComplete = this.SetPrefab(CENTER, "Prefabs/InGame/Panel_DungeonComplete", DUNGEON_COMPLETE);
        if (tf_dungeonComplete == null)
            return;

        UI_DungeonComplete sc_dungeonComplete = tf_dungeonComplete.GetComponent<UI_DungeonComplete>();
        if (sc_dungeonComplete == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : SetDungeonComplete] Fail! Find Script. Script Name = UI_DungeonComplete");
            return;
        }

        sc_dungeonComplete.Activate(_type);
        // Hides the HUD listed by RegistRaidDisableUI_Result behind the result panel.
        // CloseDungeonComplete does not bring it back; ResetRaidDisableUIResult, which Initialize
        // calls, does.
        UI_WorldMap.instance.ActivateRaidDisableUIResult();
    }

    public void CloseDungeonComplete()
    {
        Transform tf_dungeonComplete = transform.Find(string.Format("{0}/{1}", CENTER, DUNGEON_COMPLETE));
        if (tf_dungeonComplete == null)
            return;

        UI_DungeonComplete sc_dungeonComplete = tf_dungeonComplete.GetComponent<UI_DungeonComplete>();
        if (sc_dungeonComplete == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : CloseDungeonComplete] Fail! Find Script. Script Name = UI_DungeonComplete");
            return;
        }

        // The component lookup only checks the panel; a panel without UI_DungeonComplete is logged
        // and left in place.
        GameObject.Destroy(tf_dungeonComplete.gameObject);
    }
	#endregion

    public void OpenEpisode(Int32 _episode_ref_ID, int _currentStep, int _maxStep, QuestInfo _questInfo = null)
    {
        Transform tf_episode = this.SetPrefab(CENTER, "Prefabs/InGame/Episode_Step", "Episode_Step");
        if (tf_episode == null)
            return;

        UI_QuestEpisode_Step sc_episode = tf_episode.GetComponent<UI_QuestEpisode_Step>();
        if (sc_episode == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenEpisode] Fail! Find Script. Script Name = UI_QuestEpisode_Step");
            return;
        }

        // Initialize runs before SetEpisode, so the step data is written into a freshly reset
        // panel.
        sc_episode.Initialize();
        sc_episode.SetEpisode(_episode_ref_ID, _currentStep, _maxStep,_questInfo);
    }
    public void CloseEpisode()
    {
        Transform tf_episode = transform.Find(string.Format("{0}/{1}", CENTER, "Episode_Step"));
        if (tf_episode == null)
            return;

        GameObject.Destroy(tf_episode.gameObject);
    }

    public void OpenQuestGradePopup(List<QuestInfo> _lst)
    {
        // Builds the popup the same way SetPrefab does, but with its own log messages.
        Transform tf_popup = transform.Find(CENTER);
        if (tf_popup == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenEpisode] Find Transform Fail. Transform Path = UI/Common/Center");
            return;
        }

        GameObject prefab = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/QuestGrade_PopUp") as GameObject);
        if (prefab == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenEpisode] Fail! Find Prefab. Prefab Path = Prefabs/OutGame/Quest/QuestGrade_PopUp");
            return;
        }

        InitNGUITransform(tf_popup, prefab, "QuestGrade_PopUp");
        UI_QuestGrade_PopUp sc_popup = prefab.GetComponent<UI_QuestGrade_PopUp>();
        if (sc_popup == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenQuestGradePopup] Fail! Find Script. Script Name = UI_QuestGrade_PopUp");
            return;
        }

        sc_popup.SetQuestData(_lst);
    }
    public void CloseQuestGradePopup()
    {
        Transform tf_popup = transform.Find(string.Format("{0}/{1}", CENTER, "QuestGrade_PopUp"));
        if (tf_popup == null)
            return;

        GameObject.Destroy(tf_popup.gameObject);
    }


    public void OpenQuestCategory(QuestInfo quest = null)
    {
        Transform tf_popup = this.SetPrefab(CENTER, "Prefabs/OutGame/Quest/QuestCategory_PopUp", "UI_QuestCategory");
        if (tf_popup == null)
            return;

        UI_QuestCategory sc_popup = tf_popup.GetComponent<UI_QuestCategory>();
        if (sc_popup == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenQuestGradePopup] Fail! Find Script. Script Name = UI_QuestCategory");
            return;
        }

        // With a quest given, the category popup focuses the slot chosen by that quest's
        // exception_condition; with null it opens unfocused.
        if (quest != null)
        {
            sc_popup.FocusQuestSlotSetting(quest.QuestMMO.exception_condition);
        }

        sc_popup.SetVisible(true);
    }
    public void CloseQuestCategory()
    {
        Transform tf_popup = transform.Find(string.Format("{0}/{1}", CENTER, "UI_QuestCategory"));
        if (tf_popup == null)
            return;

        UI_QuestCategory sc_popup = tf_popup.GetComponent<UI_QuestCategory>();
        if (sc_popup == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenQuestGradePopup] Fail! Find Script. Script Name = UI_QuestCategory");
            return;
        }

        GameObject.Destroy(tf_popup.gameObject);
    }

    /// <summary>
    /// 간소화된 캐릭터 정보창
    /// </summary>
    /// <param name="_objectID"></param>
    public void OpenPlayerInfo_Simple(uint _objectID, int _power)
    {
        Transform tf_parent = transform.Find("UI/Common");
        if (tf_parent == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenPlayerInfo_Simple] Find Transform Fail. Transform Path = UI/Common");
            return;
        }

        GameObject prefab = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/Panel_PlayerInfo_Simple") as GameObject);
        if (prefab == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenPlayerInfo_Simple] Fail! Find Prefab. Prefab Path = Prefabs/InGame/Panel_PlayerInfo_Simple");
            return;
        }

        InitNGUITransform(tf_parent, prefab, "Panel_PlayerInfo_Simple");
        UI_PlayerInfo_Simple sc_simpleInfo = prefab.GetComponent<UI_PlayerInfo_Simple>();
        if (sc_simpleInfo == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenPlayerInfo_Simple] Fail! Find Script. Script Name = UI_PlayerInfo_Simple");
            return;
        }

        // OpenWindow receives the object ID first and SetPower runs afterwards, so the power value
        // is applied after the window opens for that player.
        sc_simpleInfo.OpenWindow(_objectID);
        sc_simpleInfo.SetPower(_power);
    }

    public void ClosePlayerInfo_Simple()
    {
        Transform tf_parent = transform.Find(string.Format("{0}/{1}", "UI/Common", "Panel_PlayerInfo_Simple"));
        if (tf_parent == null)
            return;

        GameObject.Destroy(tf_parent.gameObject);
    }


    /// BEGIN
    /// 던전시작
    public int dungeonID
    {
        get;
        private set;
    }

    /// <summary>
    /// A dungeon ID of 0 creates no board. Instead it withdraws a stored dungeon: if dungeonID is
    /// above 0 and its localized raid row exists, dungeonID is reset to 0 and that row's closing
    /// message is shown. For example, stored 12 then a call with 0 clears it to 0 and shows the
    /// tooltip; a second call with 0 then does nothing.
    /// </summary>
    public void OpenDungeonSignBoard(int _dungeonID, float _limitSec, bool _isAutoRelease = false)
    {
        if (_dungeonID == 0)
        {
            if (UI_WorldMap.instance.dungeonID > 0)
            {
                TableDataWorld_BossRaidLocalize raidasdataLocalize = TableManager.instance.tableDataWorldRaidLocal.GetData(UI_WorldMap.instance.dungeonID);
                if (raidasdataLocalize != null)
                {
                    UI_WorldMap.instance.SetDungeonID(0);
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText(raidasdataLocalize.msg_close));          // "다음에 참여해주십시오"
                }
            }

            return;
        }



        Transform tf_board = this.SetPrefab("UI/Common", "Prefabs/InGame/RaidDungeon_SignBoard", "RaidDungeon_SignBoard");
        if (tf_board == null)
            return;

        // 생성시 초기화
        UI_DungeonSignBoard sc_board = tf_board.GetComponent<UI_DungeonSignBoard>();
        if (sc_board == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenDungeonSignBoard] Fail! Find Script. Script Name = UI_DungeonSignBoard");
            return;
        }

        sc_board.InitData_SignBoard(_dungeonID, _limitSec, _isAutoRelease);
        // isFirst is set after InitData_SignBoard; the portal overload sets it false before
        // SetData_SignBoard instead.
        sc_board.isFirst = true;
    }

    /// <summary>
    /// Shares the name RaidDungeon_SignBoard with the other overload, so GetDungeonSignBoard and
    /// CloseDungeonSignBoard work on boards from either one.
    /// </summary>
    public UI_DungeonSignBoard OpenDungeonSignBoard(int _portalIndex, int _dungeonID, float _limitSec, bool _isAutoRelease)
    {
        Transform tf_board = this.SetPrefab("UI/Common", "Prefabs/InGame/RaidDungeon_SignBoard", "RaidDungeon_SignBoard");
        if (tf_board == null)
            return null;

        // 생성시 초기화
        UI_DungeonSignBoard sc_board = tf_board.GetComponent<UI_DungeonSignBoard>();
        if (sc_board == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenDungeonSignBoard] Fail! Find Script. Script Name = UI_DungeonSignBoard");
            return null;
        }

        sc_board.isFirst = false;
        sc_board.SetData_SignBoard(_portalIndex,_dungeonID, _limitSec, _isAutoRelease);

        return sc_board;
    }


    public void CloseDungeonSignBoard()
    {
        UI_DungeonSignBoard sc_sign = this.GetDungeonSignBoard();
        if (sc_sign == null)
            return;

        // CloseBoard runs on the component before its GameObject is destroyed.
        sc_sign.CloseBoard();

        GameObject.Destroy(sc_sign.gameObject);
    }

    public UI_DungeonSignBoard GetDungeonSignBoard()
    {
        Transform tf_board = transform.Find(string.Format("{0}/{1}", "UI/Common", "RaidDungeon_SignBoard"));
        if (tf_board == null)
            return null;

        UI_DungeonSignBoard sc_board = tf_board.GetComponent<UI_DungeonSignBoard>();
        if (sc_board == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenQuestGradePopup] Fail! Find Script. Script Name = UI_DungeonSignBoard");
            return null;
        }

        return sc_board;
    }


    public void SetDungeonID(int _id)
    {
        this.dungeonID = _id;
    }


    /// <summary>
    /// Resolves portal index to arrival portal, then scene info, then dungeon ID, then raid data. A
    /// negative index, a missing row or a negative dungeon ID stops the chain with no message.
    /// </summary>
    public void DungeonDialog(int _portalIndex)
    {
        if (_portalIndex < 0)
            return;

        TableDataPortal portal = WorldMap_PortalManager.GetArrivalPortalData(_portalIndex);
        if (portal == null)
            return;

        TableDataSceneInfo tdScnInfo = TableManager.instance.tableDataSceneInfo.GetData(portal.sceneNum);
        if (tdScnInfo == null)
            return;

        int dungeonID = WorldMap_PortalManager.instance.GetDungeonID(tdScnInfo.reference_id);
        if (dungeonID < 0)
            return;

        TableDataWorld_BossRaid rasdata = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonID);
        if (rasdata == null)
            return;

        // dungeon_type 1 opens the sign board locally with a zero time limit. dungeon_type 2
        // stores the dungeon ID and asks the server for raid info instead. Any other type does
        // nothing.
        if (rasdata.dungeon_type == 1)
        {
            float limitSec = 0;
            this.OpenDungeonSignBoard(dungeonID, limitSec, false);
        }
        else if(rasdata.dungeon_type == 2)
        {
            this.dungeonID = dungeonID;
            // The packet class depends on the scene: FIELD sends Request_PortalWarp, BASE and
            // LOBBY send Request_MapPortalWarp, and other scene types send no request, although
            // dungeonID was already stored.
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
                case E_SceneType.FIELD:
                    {
                        WorldMap_PacketManager.instance.SendPacket(new Request_PortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)_portalIndex));
                    } break;

                case E_SceneType.BASE:
                case E_SceneType.LOBBY:
                    {
                        WorldMap_PacketManager.instance.SendPacket(new Request_MapPortalWarp(WorldMap_CM_Protocol.CM_PORTAL_RAID_INFO, (uint)_portalIndex));
                    } break;
            }
        }
    }
    /// END



    /// Begin: 2017-02-02 / UI_PartyList 수정 & UI_PartyIncvitation 삭제
    public void OpenPartyList()
    {
        Transform tf_prefab = this.SetPrefab(CENTER, "Prefabs/InGame/UI_PartyList", "UI_PartyList");
        if (tf_prefab == null)
            return;

        UI_PartyList sc_partyList = tf_prefab.GetComponent<UI_PartyList>();
        // The component check only logs; the list stays open even when the script is missing.
        if (sc_partyList == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : OpenDungeonSignBoard] Fail! Find Script. Script Name = UI_PartyList");
            return;
        }
    }

    public void ClosePartyList()
    {
        UI_PartyList sc_partyList = this.GetPartyList();
        if (sc_partyList == null)
            return;

        GameObject.Destroy(sc_partyList.gameObject);
    }

    public UI_PartyList GetPartyList()
    {
        // Uses the same path as CENTER plus the UI_PartyList name that OpenPartyList gives the
        // instance.
        Transform tf_board = transform.Find("UI/Common/Center/UI_PartyList");
        if (tf_board == null)
            return null;

        UI_PartyList sc_partyList = tf_board.GetComponent<UI_PartyList>();
        if (sc_partyList == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_WorldMap : GetPartyList] Fail! Find Script. Script Name = UI_PartyList");
            return null;
        }

        return sc_partyList;
    }
    /// END


    /// BEGIN : 강화석 장인
    #region Quest, 기존에 SingleRaidEvent(2016.11.28부터 SingleDungeonEvent로 변경) /
    //강화석 장인 던전 오픈
    public void SingleDungeonEvent(bool _active)
    {
        // The panel's active state is set before the open or close event, so EventOpen runs on an
        // active object. A panel without UI_SingleDungeon is still shown or hidden.
        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(_active);
        UI_SingleDungeon spcDungeonUI = this.arr_UIGroupNew[UI_SINGLEDUNGEON].GetComponent<UI_SingleDungeon>();
        if (spcDungeonUI == null)
            return;

        if (_active)
            spcDungeonUI.EventOpen();
        else
            spcDungeonUI.EventClose();
    }

    // 2019-06-18 길드 장비 레이드
    public void OpenGuildRaidList(Receive_GuildRaidInfo _raidInfo)
    {
        // The common group is hidden while the raid list is open; CloseGuildRaidList shows it
        // again.
        this.arr_UIGroupNew[COMMON_UI].SetActive(false);
        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(true);
        UI_SingleDungeon spcDungeonUI = this.arr_UIGroupNew[UI_SINGLEDUNGEON].GetComponent<UI_SingleDungeon>();
        if (spcDungeonUI == null)
            return;

        spcDungeonUI.SetGuildRaidInfo(_raidInfo);
        spcDungeonUI.EventOpenRaidList();
    }

    public void OpenGuildRaid(Receive_GuildRaid_Open _guildRaidOpen)
    {
        // Works on the single-dungeon panel without activating it, so it assumes OpenGuildRaidList
        // has already shown the panel.
        UI_SingleDungeon spcDungeonUI = this.arr_UIGroupNew[UI_SINGLEDUNGEON].GetComponent<UI_SingleDungeon>();
        if (spcDungeonUI == null)
            return;

        spcDungeonUI.OpenGuildRaidSlot(_guildRaidOpen.guildRaidID, _guildRaidOpen.finishTime);
    }

    public void UnlockGuildRaid(Receive_GuildRaid_Unlock _guildRaidUnlock)
    {
        UI_SingleDungeon spcDungeonUI = this.arr_UIGroupNew[UI_SINGLEDUNGEON].GetComponent<UI_SingleDungeon>();
        if (spcDungeonUI == null)
            return;

        spcDungeonUI.UnlockGuildRaid(_guildRaidUnlock.guildRaidID);
    }

    public void CloseGuildRaidList()
    {
        this.arr_UIGroupNew[COMMON_UI].SetActive(true);
        this.arr_UIGroupNew[UI_SINGLEDUNGEON].SetActive(false);
        TutorialManager.instance.gameObject.SetActive(true);
    }

	public void SetGuildRaidTime(uint _raidID)
	{
        UI_SingleDungeon spcDungeonUI = this.arr_UIGroupNew[UI_SINGLEDUNGEON].GetComponent<UI_SingleDungeon>();
        if (spcDungeonUI == null)
            return;

        // Stores the raid's end time for the countdown that Enable_SceneChange starts in a
        // GUILD_RAID scene; a value set after that call is not picked up until the next scene
        // change.
        this.guildRaidEndTime = spcDungeonUI.GetRaidEndTime(_raidID);
    }

    /// <summary>
    /// Read by Enable_SceneChange as the coroutine's argument; _UpdateGuildRaidTime reads it as
    /// seconds since 1970-01-01.
    /// </summary>
    ulong guildRaidEndTime;
    IEnumerator _UpdateGuildRaidTime(ulong _tick)
    {
        Transform rightUI = this.pvpUI.GetRightUI();
        if (rightUI == null)
        {
            yield break;
        }
        
        // The PvP right panel is switched on here even when the countdown exits at once, for
        // example with an end time already past.
        rightUI.gameObject.SetActive(true);

        // 굳이 컴포넌트 하나만 들고 있기보다 이렇게 사용하는게 코드가 간결할 수 있다
        UILabel targetLabel = rightUI.Find("Frame/UserCount/txt_MemberCount").GetComponent<UILabel>();
        if (targetLabel == null)
        {
            yield break;
        }

        // The tick counts seconds from the Unix epoch and is compared with DateTime.UtcNow. An end
        // time 1000 seconds ahead gives a span of 0 hours, 16 minutes and 40 seconds, shown as
        // 00:16:40 because "0#" pads each part to two digits.
        DateTime remainTime = new DateTime(1970, 1, 1).AddSeconds(_tick);
        string localize = CommonMethod.GetLocalText("IDS_GuildRaid_TimeLimit");

        while (true)
        {
            DateTime curTime = DateTime.UtcNow;
            var span = remainTime - curTime;
            if (span.Ticks > 0)
            {
                targetLabel.text = string.Format("{0}\n{1}:{2}:{3}", localize, span.Hours.ToString("0#"), span.Minutes.ToString("0#"), span.Seconds.ToString("0#"));
            }
            else
            {
                // The loop ends as soon as the end time is reached; the label keeps the last value
                // written and is not cleared.
                break;
            }

            // Yielding null refreshes the label once per frame.
            yield return null;
        }
    }
    #endregion
    /// END


    /// BEGIN : 성점령전
    public void SendCastleAuction()
    {
        // A player with no guild name gets a tooltip and no packets are sent.
        if (string.IsNullOrEmpty(CommonMethod.GetLocalPlayerGuildName()))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_PopupMsg_NoGuild"));
            return;
        }

        // The guild info request goes out before the castle auction basic info request.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));

        // 성점령전 기본정보 
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleAuctionBasicInfo());
    }
    public void SetCastleOccupation(bool _occupation)
    {
        this.castleOccupation = _occupation;
    }

    public void CreateCastleOccupation()
    {
        GameObject tf_prefab = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/Panel_CastleOccupationRank") as GameObject);
        if (tf_prefab == null)
            return;

        Transform tf_trs = tf_prefab.transform;
        // It is placed directly under UI and named CastleOccupation, which is the path
        // DestroyCastleOccupation looks up.
        tf_trs.parent = transform.Find("UI");
        tf_trs.localPosition = Vector3.zero;
        tf_trs.localScale = Vector3.one;
        tf_trs.name = "CastleOccupation";

        this.castleOccupationSc = tf_trs.GetComponent<UI_WorldMapCastleOccupation>();

        // If the component is missing, the instance stays in the hierarchy but no reference is
        // cached. The party UI is then not shown and castleOccupation is not reset, and
        // DestroyCastleOccupation will return without removing the instance.
        if (this.castleOccupationSc == null)
            return;

        this.castleOccupationSc.Initialize();

		UI_Party_mmo.instance.VisieblUI(true);
		// castleOccupation goes back to false after the panel is created.
		this.castleOccupation = false;
    }

    public void DestroyCastleOccupation()
    {
        // Both the CastleOccupation object and the cached component must be present. Otherwise
        // nothing is closed, destroyed or hidden.
        Transform occupation = transform.Find("UI/CastleOccupation");
        if (occupation == null)
            return;

        if (this.castleOccupationSc == null)
            return;
        
        this.castleOccupationSc.Close();

        GameObject.Destroy(occupation.gameObject);

		UI_Party_mmo.instance.VisieblUI(false);

        // Clearing the reference means a repeated call returns early instead of closing a
        // destroyed panel.
        this.castleOccupationSc = null;
    }
    /// END

    public Transform GetFieldParent()
    {
        // Returns the field group's transform whether or not it is active.
        return arr_UIGroupNew[FIELD_UI].transform;
    }
}
