/*
 * Persistent singleton MonoBehaviour that creates the out-of-game UI managers and tracks which
 * support popups are open. On Start it builds the light presets and instantiates the skill,
 * tutorial, inventory, character view and guild prefabs as children of itself. It then runs
 * LoadingDataSetting, WayPointInit and MaterialMakeItemDataInit and registers a UI_Common event
 * handler, stopping at the first step that fails. While a popup is shown, SceneSetting hides the
 * tagged world lights and the single main camera and applies the popup's ambient preset, then
 * restores them when the popup closes. The public Is* flags are shared state that IsSupport reads,
 * ResetIsSupport clears and the close methods check to decide what to shut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using RENNOTIA;
using UnityEngine.Rendering;

#pragma warning disable 0219

public partial class SupportManager : MonoBehaviour
{
#region Variable

    /// <summary>
    /// The one live instance, set by the first Awake to run; any later copy removes its own
    /// component.
    /// </summary>
    public static SupportManager instance;

    #region --------- UI Manager & Object ---------
    /// <summary>
    /// Prefab instances owned by this object. Each Initialize* method destroys the previous
    /// instance before it makes a new one, so at most one of each exists.
    /// </summary>
    GameObject inventoryManagerInstance = null;
	GameObject skillManagerInstance = null;
    GameObject storeManagerInstance = null;
    GameObject tutorialManagerInstance = null;
    GameObject characterViewInstance = null;
    GameObject guildManagementInstance = null;

    /// <summary>
    /// Set only when the inventory prefab's UI_CharManagement.Initialize succeeds;
    /// OpenCharManagement retries the setup while this is false.
    /// </summary>
    private bool CharManagerInit = false;
    /// <summary>
    /// Set when InitializeStoreManager succeeds, which Initialize does not call.
    /// </summary>
    private bool ShopManagerInit = false;
    #endregion

    #region --------EventViewID--------

    int makeItemNpcID = 0;

    Dictionary<int, List<int>> MakeItemDic = new Dictionary<int, List<int>>();
    List<int> CanMakeItemList = new List<int>();

    /** @brief 이벤트 뷰 아이디. **/
    int UIEventID;
	/** @brief 캐릭터 타입정보. **/	
	int characterType = 0;	


    #endregion

    #region -------Dungeon--------
	int TypeSingleDungeon = 0;
    bool DungeonCheck = false;

	#endregion

	#region --------- Support State Value --------
    /** @brief 로그 아웃 중인가? */
    public bool IsLogout = false;
    /** @brief 기본 맵 인덱스. */
    public int baseMapIdx = 0;
    /** @brief 웨이 팝업 오픈인가? */
    public bool IsWayPopupOpen = false;
    /** @brief  월드 팝업 오픈인가?*/
    public bool IsWorldMap = false;
    /** @brief 친구 팝업 오픈인가?*/
    public bool IsFriend = false;
    /** @brief 도감 팝업 오픈인가?*/
    public bool ISCollectionBook = false;
    /** @brief 아이템도감 팝업 오픈인가?*/
    public bool IsItemCollectionBook = false;
    /** @brief  발동 조건 푸시 나왔는가? */
    public bool IsUnlockPush = false;
    /** @brief  추천사이트 팝업 오픈 여부 */
    public bool IsWebView = false;
    /** @brief  우편팝업 오픈 여부 */
    public bool IsMail = false;
    /** @brief 랜덤상자 팝업 오픈 여부 */
    public bool ISGachaBox = false;
    /** @brief 상점 팝업 오픈 여부 */
    public bool IsMarket = false;
    /** @brief 일반 제작 팝업 오픈 여부 */
    public bool IsNormalMakeItem = false;
    /** @brief 몬스터 & 보스 정보 팝업 오픈 여부 */
    public bool IsBossInfo = false;
    /** @brief 캐릭터 뷰 오픈 여부 */
    public bool IsCharacterView = false;
    /** @brief 에필로그 뷰 오픈 여부 */
    public bool IsEpilogue = false;
    /** @brief 이벤트 팝업 오픈 여부 */
    public bool IsEvent = false;
    /** @brief 출석부 팝업 오픈 여부 */
    public bool IsAttand = false;
    /** @brief 혼돈의 결투 만화페이지 오픈 여부 */
    public bool IsAnimation = false;
    /** @brief 혼돈의 결투 현황페이지 오픈 여부 */
    public bool IsPvpPage = false;
    /** @brief 닉네임 & 칭호 리스트 오픈 여부 */
    public bool IsNickNameTitle = false;
    /** @brief 옵션 팝업 오픈 여부 */
    public bool IsOption = false;
    /** @brief 길드 출석 팝업 오픈 여부 */
    public bool IsGuildAttendance = false;
    /** @brief 이탈 팝업 오픈 여부 */
    public bool IsExit = false;
    /** @brief REconnect fail popup state */
    public bool IsReconnectFail = false;
    /** @brief 창고 팝업 오픈 여부 */
    public bool IsStorage = false;
    /** @brief 코스튬 상점 팝업 오픈 여부 */
    public bool ISCostumeShop = false;
    /** @brief 시즌 보상 가이드 팝업 오픈 여부 */
    public bool IsGradeGuide = false;

    #endregion

    #region --------- EVENT LIST --------
    GameObject MainCamera;
    /// <summary>
    /// Scene light state saved by LightSettng(false) and put back by LightSettng(true): the world
    /// lights it turned off and the ambient colour and intensity they replaced.
    /// </summary>
    Camera _curCamera;
    Color SceneLightAmbi;
    float SceneIntensity;
    List<GameObject> lstWorldLight;
    /// <summary>
    /// Ambient presets per popup, created in Initialize and filled by LightDataSetting; only Store,
    /// Inventory, CharacterView and Epilogue have entries.
    /// </summary>
    public Dictionary<PopupName, SceneLightInfo> _dicSceneLightInfo;
    #endregion

    #region --------- WAY POINT --------

    /// POPUP
    WayPointPopupObj wayPointPopupObject;
    WorldMapPopupObj worldMapPopupObject;
    CurrWorldMap currWorldMapData = new CurrWorldMap();
    List<WayPointListItemData> wayListItems = new List<WayPointListItemData>();
    WorldMapTableData worldmapTableInfo = new WorldMapTableData();
    List<baseMapNpcData> basemapNpcInfo = new List<baseMapNpcData>();
    List<regionMapData> regionmapInfo = new List<regionMapData>();
    List<worldMapData> worldmapInfo = new List<worldMapData>();
    List<worldMapData> mainWorldmapInfo = new List<worldMapData>();

    List<GameObject> NodeItems = new List<GameObject>();
    List<NpcListItemData> ListItems = new List<NpcListItemData>();

    /// PAGE
    /// Current Type
    WorldMapState WorldMapPopupViewState = WorldMapState.MAX;
    /// Local User Reigster WayPoint Index
    List<int> lstMyWayPoint = new List<int>();
    List<TableDataWayPoint> AllWayPoint = new List<TableDataWayPoint>();

    int SelectId = 0;
    int MoveId = 0;

    bool WayAniState = false;
    int CurrentWayId = 0;

    /// List UI
    List<GameObject> lstUserIcon = new List<GameObject>();
    GameObject[] ButtonQuestIcon = new GameObject[3];

    // list data
    List<WorldmapQuestData> worldmapQuestLst;

    // Quest Icon
    Vector3 QuestIconPosition1 = new Vector3(90.0f, 0.0f, 0.0f);
    Vector3 QuestIconPosition2 = new Vector3(53.0f, 83.0f, 0.0f);

    Dictionary<int, Dictionary<int, int>> DicCollectionBookDot = new Dictionary<int, Dictionary<int, int>>();

    public Vector3 minimapOffset = Vector3.zero;
    public Vector3 showMaxAreaPos = Vector3.zero;
    public Vector3 showMinAreaPos = Vector3.zero;

    #endregion

    #region --------- FRIEND ---------

    FriendPopupObj friendPopupObject;
    int CURR_FRIEND_COUNT = 0;
    /// <summary>
    /// Defaults of 30 for friend and waiting-request counts; they can be changed at run time like
    /// any other field.
    /// </summary>
    int MAX_FRIEND_COUNT = 30;
    int MAX_WAIT_COUNT = 30;
    bool ANI_STATE = false;
    int BEFORE_SELECT_FRIEND_LIST_ITEM_IDX = -1;
    int SELECT_FRIEND_LIST_ITEM_IDX = -1;

    /// PAGE
    List<MyFriendData> lstMyFriendData;
    List<MyFriendData> lstWaitFriendData;
    List<MyFriendData> lstSearchFriendData;
    List<MyFriendData> lstRecommendFriendData;

    FriendPage currPage;
    bool FriendButtonCh = true;
    /// <summary>
    /// ReCommendTime is 60 seconds; RecommendTimer holds the running count against it.
    /// </summary>
    float RecommendTimer;
    float ReCommendTime = 60.0f;
    bool FriendReCommendCheck = true;
    FriendPage ApplyType = FriendPage.MAX;
    bool isFriendSearchFirstInput = true;
    bool isFriendRequestsExistFromServer = false;

    #endregion

    #region --------- LIGHT SETTING ---------

    /// <summary>
    /// Popup whose light setup is active, or None when the scene is in its normal state;
    /// SceneSetting uses it to skip a repeated hide.
    /// </summary>
    PopupName CurrLightPopuptype = PopupName.None;

    #endregion

    #region --------EscapeKey----------

    //Main 이스케이프 이벤트 전용
    EscapeData MainCategoryEvent = null;
    EscapeData QuestEvent = null;	//퀘스트 Ui 떠있을때
    EscapeData NoticeEvent = null;

    /// <summary>
    /// Two separate stacks of EscapeData entries, one for UI views and one for popups; each stack
    /// is last in, first out.
    /// </summary>
    public Stack<EscapeData> UI_STACK = new Stack<EscapeData>();
    public Stack<EscapeData> UI_POPUP_STACK = new Stack<EscapeData>();

	/// NPC AUTO MOVE CH
	public bool AutoMoveCh = false;

    public bool EscapeButtonState = true;
    #endregion

    #region ------MASTER-MODE-----

    bool FirstInitCheck = false;
    bool IsMainCategoryOpen = false;


    #endregion

    #region ----------SINGLEMODE-----------
    SINGLE_MODE_TYPE single_mode_Type;
	bool singleFailCheck = false;

	#endregion

	#region ---------StageResult-----------

	bool _StageReadyIsOpen = false;
	bool _SingleResultIsOpen = false;

	#endregion

	#region -------- Product Notice -----------

	private int makeNPCId = 0;
	private int bossInfoNPCId = 0;

	/// <summary>
	/// 상품공지 최초 필터되어있던 팝업 슬롯에서 필터가 풀리면 표시한다.(!주의 서버에서는 표시할 정보가 없지만 -> 공지에 등록된 상태가 진행중이면 팝업 오픈) 
	/// </summary>
	private bool MakeNpcPush = false;
	#endregion

	#region ------------SendShowOtherFriend------------

	/// <summary>
	/// 다른 유저에 대한 정보 보기 기능 - 예 : WorldContainExceedTooltip
	/// </summary>
	public bool sendShowOtherFriend = false;

    #endregion

    #region -------StatPoint Notice--------

    bool isNoticeStatPoint = false;
    bool isNoticeSkillPoint = false;

    #endregion

    #region -------Event achieve Notice--------
    bool isNoticeEventBoard = false;

    #endregion

    #region ------ SYSTEM EXIT -----
    UI_PopupExit exitPopupCom = null;

    #endregion

    #region -------ISNetWorkCheck---------

    public bool netCheck = false;

    #endregion

    #region ---------LoginTutorialStartCheck------

    public bool LoginTutorialStartCheck = false;
    #endregion
   
    #region ---------UpgradeClass---------------
    bool isUpgradeClass = false;
	#endregion

	#region -----멀티 로딩화면 데이터
	private List<TableDataBaseLoadingInfo> lstLoadingInfo;
	#endregion

	#region ---- 의상 샵 정보 -----

	/// <summary>
	/// The version number of the costume shop packet received from the server.
	/// </summary>
	int ShopVersion = 0; //서버로부터 받아온 Packet의 버전정보
	Dictionary<int, Dictionary<int, CostumeItemData>> CostumeShopData = null; //상점정보
	public ShopType PayShopType;  //들어온 상점의 종류
	/// <summary>
	/// Holds an index into the shop's sale data, not an item id.
	/// </summary>
	public uint ShopItemInfoID = 0; //상점 판매물 데이터 index로 들어옴에 주의
	#endregion

	#region -------MissionPackage정보 -------
	private Dictionary<uint, Dictionary<uint, bool>> dicMissionPackageInfo = null;
	private uint SelectPackageId;
	#endregion

	#region  ----- 로딩시 상품공지 시작 레벨터 확인 -----
	[HideInInspector]
	public bool showStoreFromProductNotice = false;
	[HideInInspector]
	public int showProductNoticeLevel = -1; //DataBase와 맞는지도 체크가 된다.
	#endregion

	#region 혼돈 매칭 시간안 체크

	[HideInInspector]
	public bool isPvpEventTime = false;

	#endregion

	#region ----- 배틀 진입 후 자동 파티 요청 -----
	[HideInInspector]
	public bool autoPartyRequestAtGameStart = false;
	#endregion

    #region -----CheckChat------

    [HideInInspector]
    public bool isNotCheckChatCondition = false;
    #endregion

    #region ----- Special Buff -----
    Dictionary<int, CSPACKET_SPECIALBUFFINFO> dic_AllSpecialBuffInfo = new Dictionary<int, CSPACKET_SPECIALBUFFINFO>();
    public CSPACKET_SPECIALBUFFINFO currentEventBuffInfo = default(CSPACKET_SPECIALBUFFINFO);
    #endregion

    #region ----- Season Reward -----
    Receive_SeasonReward seasonPopupData = new Receive_SeasonReward();
    #endregion

#endregion

    /// <summary>
    /// Singleton guard. DontDestroyOnLoad keeps this object, and the manager prefabs parented under
    /// it, across scene loads. A duplicate calls Destroy(this), which removes only the component
    /// and leaves its GameObject in place.
    /// </summary>
    private void Awake()
    {
        if (SupportManager.instance == null)
        {
            SupportManager.instance = this;
            DontDestroyOnLoad(this);
        }
        else if (SupportManager.instance != this)
        {
            UnityEngine.Object.Destroy(this);
        }
    }

    void Start()
    {
        // Initialize returns false on failure, but Start ignores the result, so a failed step is
        // only logged.
        Initialize();
    }

    void OnDestroy()
    {
        // Only the light list and preset dictionary are cleared; the child manager objects go away
        // with this GameObject.
        Termi();
    }

    void Update()
    {
        // The friend list is repositioned each frame only while the friend popup is open and
        // ANI_STATE is set.
        if (IsFriend)
        {
            if (ANI_STATE == true)
                MyFriendListReposition();
        }
        // EscapeButton and RecommendRefreshButtonCheck run on every frame whatever popup is open.
        EscapeButton();
        RecommendRefreshButtonCheck();
    }

    bool Initialize()
	{
		// These must exist before LightDataSetting adds the presets. A second run would hit
		// duplicate keys in Dictionary.Add, so the dictionary is rebuilt here.
		lstWorldLight = new List<GameObject>();
        _dicSceneLightInfo = new Dictionary<PopupName, SceneLightInfo>();

        LightDataSetting();

        // Steps run in a fixed order and the first failure returns at once. Later managers,
        // waypoint and item-make data and the event handler are then never set up.
        if (InitializeSkillManager() == false)
        {
            LogMgr.Log(LogEnum.Default, "SkillManager Initialize Fail");
            return false;
        }
        if (InitializeTutorialManager() == false)
        {
            LogMgr.Log(LogEnum.Default, "TutorialManager Initialize Fail");
            return false;
        }
        if (InitializeInventoryManager() == false)
        {
            LogMgr.Log(LogEnum.Default, "InitializeInventoryManager Initialize Fail");
            return false;
        }
        if (InitializeCharacterView() == false)
        {
            LogMgr.Log(LogEnum.Default, "InitializeCharacterView Initialize Fail");
            return false;
        }
        if (InitializeGuildManagement() == false)
        {
            LogMgr.Log(LogEnum.Default, "InitializeGuildManagement Initialize Fail");
            return false;
        }
        if (LoadingDataSetting() == false)
        {
            LogMgr.Log(LogEnum.Default, "CharacterViewInit Initialize Fail");
            return false;
        }

        WayPointInit();
        MaterialMakeItemDataInit();

        //Initialize event dispatcher.
        {
            // Registers UIFirstInitChecker for FUNC_UI_COMMON_FIRST_CHECK under the UI_Common type
            // hash, with this GameObject as the receiver.
            EventManager.EventObject Event = EventManager.instance.CreateEventObject(
                (int)EventManager.EventReceiverType.ES_SUPPORT,
                (int)EventManager.EventHandlerID.ID_NULL,
                gameObject);

            Event.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.EventFuncType.FUNC_UI_COMMON_FIRST_CHECK,
                new EventManager.EventFunc(UIFirstInitChecker), true);
        }
        
        // If set true. Application works even background transition in Android.
        Application.runInBackground = true;
        // runInBackground is set just above, so the app keeps updating when it loses focus.
        return true;
	}

    /// <summary>
    /// Same pattern as the other Initialize* methods: destroy the old instance, load and
    /// instantiate the prefab, require its component to initialize, then parent it under this
    /// object. If the component is missing or fails, the new instance stays unparented and is
    /// destroyed on the next call.
    /// </summary>
    bool InitializeInventoryManager()
	{
		if( null != inventoryManagerInstance )
		{
			GameObject.DestroyImmediate( inventoryManagerInstance );
			inventoryManagerInstance = null;
		}

		inventoryManagerInstance = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/Inventory/InventoryManager", true, false)) as GameObject;
		if( null != inventoryManagerInstance )
        {
            UI_CharManagement component = inventoryManagerInstance.GetComponent<UI_CharManagement>();
            if (null != component)
            {
                if (component.Initialize())
                {
                    // Setting transform.parent keeps the world position, which changes
                    // localPosition. Copying it first and writing it back keeps the prefab's local
                    // offset relative to this object.
                    var tmpPos = new Vector3(inventoryManagerInstance.transform.localPosition.x, inventoryManagerInstance.transform.localPosition.y, inventoryManagerInstance.transform.localPosition.z);
                    inventoryManagerInstance.transform.parent = transform;
                    inventoryManagerInstance.transform.localPosition = tmpPos;

                    CharManagerInit = true;
                    return true;
                }
            }
        }

        return false;
    }

    bool InitializeSkillManager()
	{
        if (null != skillManagerInstance)
        {
            GameObject.DestroyImmediate(skillManagerInstance);
            skillManagerInstance = null;
        }

		skillManagerInstance = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/SkillManagement/SkillManager", true, false)) as GameObject;
		if( null != skillManagerInstance )
		{
			UI_SkillManagement component = skillManagerInstance.GetComponent<UI_SkillManagement>();
			// The && short-circuits, so Initialize is called only when the component exists.
			if( null != component && component.Initialize() )
			{
				var tmpPos = new Vector3(skillManagerInstance.transform.localPosition.x, skillManagerInstance.transform.localPosition.y, skillManagerInstance.transform.localPosition.z);
				skillManagerInstance.transform.parent = transform;
				skillManagerInstance.transform.localPosition = tmpPos;

				return true;
			}
		}

        return false;
    }

    bool InitializeStoreManager()
	{
		if( null != storeManagerInstance )
		{
			GameObject.DestroyImmediate( storeManagerInstance );
			storeManagerInstance = null;
		}

		storeManagerInstance = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreUI/StoreManager", true, false)) as GameObject;
		if( null != storeManagerInstance )
		{
			UI_StoreManager component = storeManagerInstance.GetComponent<UI_StoreManager>();
			if( null != component && component.Initialize() )
			{
				var tmpPos = new Vector3(storeManagerInstance.transform.localPosition.x, storeManagerInstance.transform.localPosition.y, storeManagerInstance.transform.localPosition.z);
				storeManagerInstance.transform.parent = transform;
				storeManagerInstance.transform.localPosition = tmpPos;

                // Only this method sets ShopManagerInit.
                ShopManagerInit = true;

                return true;
			}
		}

        return false;
    }

	bool InitializeTutorialManager()
	{
        if (null != tutorialManagerInstance)
        {
            GameObject.DestroyImmediate(tutorialManagerInstance);
            tutorialManagerInstance = null;
        }

		tutorialManagerInstance = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/Tutorial/TutorialManager", true, false)) as GameObject;
		if( null != tutorialManagerInstance )
		{
			TutorialManager component = tutorialManagerInstance.GetComponent<TutorialManager>();
			if( null != component && component.Initialize() )
			{
				var tmpPos = new Vector3( tutorialManagerInstance.transform.localPosition.x, tutorialManagerInstance.transform.localPosition.y, tutorialManagerInstance.transform.localPosition.z);
				tutorialManagerInstance.transform.parent = transform;
				tutorialManagerInstance.transform.localPosition = tmpPos;

                return true;
			}
		}

        return false;
    }

    bool InitializeCharacterView()
	{
        if (null != characterViewInstance)
        {
            GameObject.DestroyImmediate(characterViewInstance);
            characterViewInstance = null;
        }

		characterViewInstance = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/CharacterView", true, false)) as GameObject;
		if( null != characterViewInstance )
		{
			CharacterViewManager component = characterViewInstance.GetComponent<CharacterViewManager>();
			if( null != component && component.Initialize() )
			{
				var tmpPos = new Vector3(characterViewInstance.transform.localPosition.x, characterViewInstance.transform.localPosition.y, characterViewInstance.transform.localPosition.z);
				characterViewInstance.transform.parent = transform;
				characterViewInstance.transform.localPosition = tmpPos;

				return true;
			}
		}

        return false;
    }

    /// <summary>
    /// No component is checked here, so this succeeds whenever the prefab instantiates.
    /// </summary>
    bool InitializeGuildManagement()
	{
		if ( null != guildManagementInstance )
		{
			GameObject.DestroyImmediate( guildManagementInstance );
			guildManagementInstance = null;
		}

		guildManagementInstance = Instantiate( AssetBundleManager.instance.Load("Prefabs/OutGame/GuildLobby/GuildManagement", true, false)) as GameObject;
		if( null != guildManagementInstance )
		{
            var tmpPos = new Vector3(guildManagementInstance.transform.localPosition.x, guildManagementInstance.transform.localPosition.y, guildManagementInstance.transform.localPosition.z);
            guildManagementInstance.transform.parent = transform;
            guildManagementInstance.transform.localPosition = tmpPos;

            return true;
		}

        return false;
    }

    /// <summary>
    /// Rebuilds the guild, inventory and skill managers in that order and ignores their results.
    /// Each call destroys the existing instance first. The tutorial, character view and store
    /// instances are left as they are.
    /// </summary>
    public void ReloadManagers()
    {
        InitializeGuildManagement();

        InitializeInventoryManager();

        InitializeSkillManager();
    }

    void Termi()
	{
		lstWorldLight.Clear();
        _dicSceneLightInfo.Clear();
    }

	/// <summary>
	/// Refreshes the top info bar of each panel that is open right now. The nickname list refreshes
	/// whenever its instance exists. The wealth values in the shortcut UI are then updated.
	/// </summary>
	public void TopInfoSetting()
	{
		if (null != UI_StoreManager.instance && UI_StoreManager.instance.IsShop)
			UI_StoreManager.instance.TopInfoSetting();
		if (null != UI_CharManagement.instance && UI_CharManagement.instance.IsInventory)
			UI_CharManagement.instance.TopInfoSetting();
		if (null != UI_SkillManagement.instance && UI_SkillManagement.instance.IsSkillManagement)
			UI_SkillManagement.instance.TopInfoSetting();
		if (null != UI_NickNameTitle.instance)
			UI_NickNameTitle.instance.TopInfoSetting();

		if (null != UI_Shortcut_MMO.instance)
			UI_Shortcut_MMO.instance.SetWealthUIValue();
    }

    PopupName OpenPopup = PopupName.None;
    /// <summary>
    /// Hide or restore pass for one popup; value false hides the scene, value true restores it.
    /// Example: starting from None, (Inventory, false) records Inventory, saves the ambient and
    /// hides lights and camera. A second (Inventory, false) returns early, so the saved ambient is
    /// not overwritten with the preset. (Inventory, true) restores everything and resets the record
    /// to None.
    /// </summary>
    public void SceneSetting(PopupName Type ,bool value)
    {
        if (CurrLightPopuptype.Equals(Type))
        {
            if (value == false)
                return;
        }
        else
        {
            CurrLightPopuptype = Type;
        }

        // OpenPopup picks the preset that LightSettng reads, so it must be set before the light
        // and camera calls.
        this.OpenPopup = Type;
        LightSettng(value);
        CameraSetting(value);

        if (value)
            CurrLightPopuptype = PopupName.None;
    }

    /// <summary>
    /// Only the first open panel of inventory, skill or store triggers CloseUIAll. If none of them
    /// is open, a set flag in the popup group calls it instead. Waypoint, friend, gacha and
    /// character view are then handled on their own.
    /// </summary>
    public void SupportUIClose()
	{
        var UI_CLOSE = false;
        if (null != UI_CharManagement.instance && UI_CharManagement.instance.IsInventory)
        {
            UI_CLOSE = true;
            CloseUIAll();
        }

        if (UI_CLOSE == false)
        {
            if (null != UI_SkillManagement.instance && UI_SkillManagement.instance.IsSkillManagement)
            {
                UI_CLOSE = true;
                CloseUIAll();
            }
        }

        if (UI_CLOSE == false)
        {
            if (null != UI_StoreManager.instance && UI_StoreManager.instance.IsShop)
            {
                UI_CLOSE = true;
                CloseUIAll();
            }
        }

        if (!UI_CLOSE)
        {
            if (IsWorldMap || IsMail || ISCollectionBook || IsMarket || IsNormalMakeItem || IsPvpPage || IsOption || IsBossInfo || IsItemCollectionBook)
            {
                CloseUIAll();
            }
        }

        // These run whether or not CloseUIAll ran above.
        if (IsWayPopupOpen)
            CloseWayPoint();
        if (IsFriend)
            CloseFriend();

        if (ISGachaBox)
        {
            if (null != UI_WorldMap_Inventory.instance)
                UI_WorldMap_Inventory.instance.OnClickInventory();
        }

        if (IsCharacterView)
        {
            if (null != CharacterViewManager.instance)
                CharacterViewManager.instance.CloseCharacterView();
        }
    }

    /// <summary>
    /// Every check is made with no early exit, so the result is true if any listed panel, popup or
    /// tutorial state is active. IsCharacterView, IsEpilogue, ISGachaBox and IsReconnectFail are
    /// not counted.
    /// </summary>
    public bool IsSupport()
    {
        var UI_ISSUPPORT = false;

        if (null != UI_StoreManager.instance && UI_StoreManager.instance.IsShop)
            UI_ISSUPPORT = true;

        if (null != UI_CharManagement.instance && UI_CharManagement.instance.IsInventory)
            UI_ISSUPPORT = true;

        // This check reads UI_SkillManagement.instance with no null test, unlike the checks around
        // it.
        if (UI_SkillManagement.instance.IsSkillManagement)
            UI_ISSUPPORT = true;

        if (IsWorldMap)
            UI_ISSUPPORT = true;

        if (IsFriend)
            UI_ISSUPPORT = true;

        if (IsWayPopupOpen)
            UI_ISSUPPORT = true;

        if (IsMail)
            UI_ISSUPPORT = true;

        if (null != UI_WorldQuest_Info.instance && UI_WorldQuest_Info.instance.IsQuestInfo)
            UI_ISSUPPORT = true;

        if (null != UI_QuestListAll.instance && UI_QuestListAll.instance.IsAchievement)
            UI_ISSUPPORT = true;

        if (null != UI_QuestGrade_PopUp.instance && UI_QuestGrade_PopUp.instance.IsQuestGrade)
            UI_ISSUPPORT = true;

        if (null != UI_MainCategory.instance && UI_MainCategory.instance.IsUIMainCategory)
            UI_ISSUPPORT = true;

        if (null != UI_QuestCategory.instance && UI_QuestCategory.instance.IsQuestCategory_PopUp)
            UI_ISSUPPORT = true;

        if (null != UI_Rank_Board.instance && UI_Rank_Board.instance.IsRankBoard)
            UI_ISSUPPORT = true;


        if (null != UI_Chatting.instance && UI_Chatting.instance.IsOpenDetailChatting())
            UI_ISSUPPORT = true;

        if (null != TutorialManager.instance)
        {
            if (TutorialManager.instance.TouchTutorialState)
                UI_ISSUPPORT = true;

            if (TutorialManager.instance.TalkState)
                UI_ISSUPPORT = true;
        }

        
        if (ISCollectionBook)
            UI_ISSUPPORT = true;
        
		if (IsItemCollectionBook)
			UI_ISSUPPORT = true;

		if (IsMarket)
            UI_ISSUPPORT = true;

        if (IsNormalMakeItem)
            UI_ISSUPPORT = true;

        if (IsBossInfo)
            UI_ISSUPPORT = true;

        if (IsEvent)
            UI_ISSUPPORT = true;

        if (IsAttand)
            UI_ISSUPPORT = true;

        if (IsPvpPage)
            UI_ISSUPPORT = true;

        if (IsOption)
            UI_ISSUPPORT = true;

        if (IsNickNameTitle)
            UI_ISSUPPORT = true;

        if (IsGuildAttendance)
            UI_ISSUPPORT = true;

        if (IsExit)
            UI_ISSUPPORT = true;

        if (ISCostumeShop)
            UI_ISSUPPORT = true;

        if (IsGradeGuide)
            UI_ISSUPPORT = true;

        return UI_ISSUPPORT;
    }

    /// <summary>
    /// Clears only the flags; it does not close any UI. IsCharacterView, IsEpilogue, ISGachaBox and
    /// the other flags not listed here keep their values.
    /// </summary>
    public void ResetIsSupport()
    {
        ISCollectionBook = false;
		IsItemCollectionBook = false;

		IsMarket = false;
        IsNormalMakeItem = false;
        IsEvent = false;
        IsAttand = false;
        IsPvpPage = false;
        IsOption = false;
        IsNickNameTitle = false;
        IsGuildAttendance = false;
        IsExit = false;
        IsWorldMap = false;
        IsFriend = false;
        IsWayPopupOpen = false;
        IsMail = false;
        IsReconnectFail = false;
        IsBossInfo = false;
        ISCostumeShop = false;
        IsGradeGuide = false;
    }

	/// <summary>
	/// Wider form of SupportUIClose. Its flag group also covers nickname, costume shop and grade
	/// guide. It hides the reward tooltip and ends any running tutorial. It does not close the
	/// waypoint popup.
	/// </summary>
	public void AllClose()
	{
        var UI_CLOSE = false;

        if (null != UI_CharManagement.instance && UI_CharManagement.instance.IsInventory)
        {
            UI_CLOSE = true;
            CloseUIAll();
        }

        if (UI_CLOSE == false)
        {
            if (null != UI_SkillManagement.instance && UI_SkillManagement.instance.IsSkillManagement)
            {
                UI_CLOSE = true;
                CloseUIAll();
            }
        }

        if (UI_CLOSE == false)
        {
            if (null != UI_StoreManager.instance && UI_StoreManager.instance.IsShop)
            {
                UI_CLOSE = true;
                CloseUIAll();
            }
        }

        if (UI_CLOSE == false)
        {
            if (IsWorldMap || IsMail || ISCollectionBook || IsMarket || IsNormalMakeItem || IsPvpPage || IsNickNameTitle || IsOption || IsBossInfo || ISCostumeShop || IsGradeGuide || IsItemCollectionBook)
                CloseUIAll();
        }

        if (IsFriend)
            CloseFriend();

        if (IsCharacterView)
        {
            if (null != CharacterViewManager.instance)
                CharacterViewManager.instance.CloseCharacterView();
        }

        if (null != UI_Reward_Tooltip.instance)
            UI_Reward_Tooltip.instance.Visible(false);

        // Runs whenever none of the three panels was open, even when no flag is set. So CloseUIAll
        // is always called at least once by this method.
        if(UI_CLOSE == false)
            CloseUIAll();
        if (null != TutorialManager.instance && TutorialManager.instance.IsTutorial())
            TutorialManager.instance.TutorialCriticalExit(); //튜토리얼 상태에서 강제 종료 상태

    }

    /// <summary>
    /// Only Gold_Shortage and WayPointCheck map to a localized text. Any other value still opens
    /// the tooltip, with the message left at string.Empty.
    /// </summary>
    public void TooltipMessage(WorldMapMassage type)
    {
        string message = string.Empty;
        switch(type)
        {
            case WorldMapMassage.Gold_Shortage:
                message = CommonMethod.GetLocalText("IDS_Inventory_Msg_GoldShort");
                break;
            case WorldMapMassage.WayPointCheck:
                message = CommonMethod.GetLocalText("IDS_WayPoint_Set_001");
                break;
        }
        CommonMethod.CreateEventOpenTooltip(message);
    }

    /// <summary>
    /// Each popup gets its own SceneLightInfo instance at intensity 1.0. Store has its own ambient
    /// colour; Inventory, CharacterView and Epilogue share one colour. Add throws on a repeated
    /// key, so this runs once per new dictionary.
    /// </summary>
    void LightDataSetting()
    {
        SceneLightInfo lightinfo = new SceneLightInfo();
        lightinfo.SceneIntensity = 1.0f;
        lightinfo.SceneLightAmbi = new Color(0.06666667f, 0.05490196f, 0.047058824f);
        _dicSceneLightInfo.Add(PopupName.Store, lightinfo);

        lightinfo = new SceneLightInfo();
        lightinfo.SceneIntensity = 1.0f;
        lightinfo.SceneLightAmbi = new Color(0.1764706f, 0.1764706f, 0.1764706f);
        _dicSceneLightInfo.Add(PopupName.Inventory, lightinfo);

        lightinfo = new SceneLightInfo();
        lightinfo.SceneIntensity = 1.0f;
        lightinfo.SceneLightAmbi = new Color(0.1764706f, 0.1764706f, 0.1764706f);
        _dicSceneLightInfo.Add(PopupName.CharacterView, lightinfo);

        lightinfo = new SceneLightInfo();
        lightinfo.SceneIntensity = 1.0f;
        lightinfo.SceneLightAmbi = new Color(0.1764706f, 0.1764706f, 0.1764706f);
        _dicSceneLightInfo.Add(PopupName.Epilogue, lightinfo);
    }

    /// <summary>
    /// value false: clears the old list and finds tagged World_Light objects, which Unity returns
    /// only when active. It turns them off and records them, then saves the current ambient before
    /// applying the preset. value true: turns the recorded lights back on, clears the list and
    /// restores the saved ambient.
    /// </summary>
    void LightSettng(bool value)
    {
        if (value)
        {
            for (int i = 0; i < lstWorldLight.Count; i++)
            {
                lstWorldLight[i].SetActive(true);
            }
            lstWorldLight.Clear();
            RenderSettings.ambientLight = SceneLightAmbi;
            RenderSettings.ambientIntensity = SceneIntensity;
        }
        else
        {
            lstWorldLight.Clear();
            GameObject[] lightObj = GameObject.FindGameObjectsWithTag("World_Light");
            for (int i = 0; i < lightObj.Length; i++)
            {
                lightObj[i].SetActive(value);
                lstWorldLight.Add(lightObj[i]);
            }
            SceneLightAmbi = RenderSettings.ambientLight;
            // The indexer throws KeyNotFoundException unless OpenPopup is one of the four preset
            // keys.
            RenderSettings.ambientLight = _dicSceneLightInfo[OpenPopup].SceneLightAmbi;
            SceneIntensity = RenderSettings.ambientIntensity;
            RenderSettings.ambientIntensity = _dicSceneLightInfo[OpenPopup].SceneIntensity;
        }
    }

    /// <summary>
    /// Restoring reactivates the camera found by the last hide, if any. Hiding acts only when
    /// exactly one MainCamera-tagged active object is found. With zero or two or more, nothing is
    /// hidden and MainCamera keeps its old value.
    /// </summary>
    void CameraSetting(bool value)
    {
        if (value)
        {
            if (MainCamera != null)
            {
                MainCamera.SetActive(value);
            }
        }
        else
        {
            GameObject[] cameraObj = GameObject.FindGameObjectsWithTag("MainCamera");
            if (cameraObj.Length > 0 && cameraObj.Length < 2)
            {
                MainCamera = cameraObj[0].gameObject;
                if (MainCamera != null)
                {
                    MainCamera.SetActive(value);
                }
            }
        }
    }

	#region Character Manger

	/// <summary>
	/// Sets up the inventory manager on first use if Initialize did not. The call does nothing
	/// inside a dungeon, which is detected only when both WorldMap_PacketManager and
	/// WorldMap_FieldManager exist.
	/// </summary>
	public void OpenCharManagement(ItemCategory _tab = ItemCategory.NONE, ItemSortType _sort_type = ItemSortType.NONE)
	{
        if(false == CharManagerInit)
        {
            if(false == InitializeInventoryManager())
            {
                LogMgr.LogError(LogEnum.Default, "CharManager Initialize Fail");
                return;
            }
        }
		if( null != WorldMap_PacketManager.instance && null != WorldMap_FieldManager.instance && WorldMap_FieldManager.instance.IsDungeon )
			return;
        
		// ObjectSetting runs on every call; OpenInventory runs only when the inventory is not
		// already open.
		UI_CharManagement.instance.ObjectSetting();

        if (!UI_CharManagement.instance.IsInventory)
            UI_CharManagement.instance.OpenInventory(_tab, _sort_type);
    }

    #endregion
    #region CharacterView

    /// <summary>
    /// IsCharacterView is set before the null check, so it becomes true even when
    /// CharacterViewManager.instance is missing.
    /// </summary>
    public void OpenCharacterView(CharacterViewType _type, int _character_id, uint[] _item_ids, int _enchant_level, bool IsZoom = false)
    {
        IsCharacterView = true;
        if (null != CharacterViewManager.instance)
        {
            CharacterViewManager.instance.OpenCharacterView(_type, _character_id, _item_ids, _enchant_level);
            CharacterViewManager.instance.ActiveCharacterRotate();

            if(IsZoom)
                CharacterViewManager.instance.SetIsZoom();
        }
    }

    /// <summary>
    /// Overload built from an equipped-item list. It has no zoom option and sets the flag even when
    /// the manager is absent.
    /// </summary>
    public void OpenCharacterView(CharacterViewType _type, int _character_id, List<BaseEquipItem> _info)
    {
        IsCharacterView = true;
        if (null != CharacterViewManager.instance)
        {
            CharacterViewManager.instance.OpenCharacterView(_type, _character_id, _info);
            CharacterViewManager.instance.ActiveCharacterRotate();
        }
    }

    /// <summary>
    /// Guarded by the flag, so the manager's close is skipped unless this class recorded the view
    /// as open.
    /// </summary>
    public void CloseCharacterView()
    {
        if (IsCharacterView == false)
            return;

        IsCharacterView = false;

        if(null != CharacterViewManager.instance)
        {
            CharacterViewManager.instance.CloseCharacterView();
        }
    }
    /// <summary>
    /// Passes the flag to the manager; IsCharacterView is not changed.
    /// </summary>
    public void SetEnableCharacterView(bool _isEnable)
    {
        if(null != CharacterViewManager.instance)
        {
            CharacterViewManager.instance.SetEnableCharacterView(_isEnable);
        }
    }

    #endregion

    #region Epilogue Controller

    /// <summary>
    /// Each call instantiates a new EpilogueManager under this object and keeps no reference to it.
    /// The prefab's local position is kept, as in the manager setup. StartEpilogue runs only if the
    /// component is found.
    /// </summary>
    public void OpenEpilogue(EpilogueType _type)
    {
        IsEpilogue = true;

        GameObject obj = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/EpilogueManager", true, false)) as GameObject;
        var tmpPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
        obj.transform.parent = transform;
        obj.transform.localPosition = tmpPos;

        EpilogueManager epilogueManager = obj.GetComponent<EpilogueManager>();
        if (null != epilogueManager)
            epilogueManager.StartEpilogue(_type);
    }

    /// <summary>
    /// Only clears the flag; the instantiated EpilogueManager object is not touched here.
    /// </summary>
    public void CloseEpilogue()
    {
        IsEpilogue = false;
    }

    #endregion
}
