/*
 * Runs the store screen and its gacha reveal: it builds the store and gacha UI from prefabs,
 * routes store events from EventManager to handlers, sends purchase requests to the world-map
 * server and plays a card-opening sequence when a gacha purchase returns. RegisterEvent runs in
 * Awake, Initialize must run next to load prefabs, wire buttons and create event states, and
 * OpenStore then shows the store. A purchase goes from a click handler through
 * CheckCostTypeBeforeBuy or straight to BuyItem, which stores a result callback in
 * StoreData.DelPacketResult; the reward packet event later invokes that callback. Gacha callbacks
 * hand the received items to GachaDataSetting, which drives the stone-break, rotation and
 * card-open coroutines through gachaState until the player closes or retries. ShipItemInfo,
 * selected_category, selected_mission_category and clicked_store_status hold the selection that
 * these steps share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MMO;
using UnityEngine.SceneManagement;

public class UI_StoreManager : MonoBehaviour {
    #region enum
    /// <summary>
    /// Which of the two stores the user is viewing. EventClickedChangeStoreButton flips
    /// clicked_store_status between the two values, and the NormalStore and MissionStore
    /// event-state predicates test it.
    /// </summary>
    [Flags]
    public enum StoreStatus {
        NormalStore = 0,
        MissionStore = 1,
    }

    /// <summary>
    /// Event ids on EventManager's Store UI type. RegisterEvent binds handlers for some of them;
    /// the CreateEvent… helpers raise others, such as SetMenuTypeButton and UpdateStore, and attach
    /// a parameter to each.
    /// </summary>
    public enum StoreEvent {
        InitStore = 0,
        UpdateStore,
        SetMenuTypeButton,
        ClickedStoreItemButton,
        ClickedMissionStoreItemButton,
        ClickedChangeStore,
        ClickedBuyItem,
        ClickedBuyPopularItem,
        OpenPackageNotice,
        ClosePackageNotice,
        ClickedBuyPackage,
        OpenPanelSelectGoods,
        ClosePanelSelectGoods,
        ClickedSelectGoodsItem,
        ClickedBuySelectedGoodsItem,
        ClickedClosePanelSelectGoods,
        MMO_Reward_Packet_Received,
        MMO_Buy_Precheck_Packet_Received,
        MMO_Mission_Complete_Packet_Received,
        MMO_Version_Changed,
        ClickedMissionReward,
        ListViewReset,
        LinkInAppPlugin,
        Type3ScrollViewOnScrollEnter,
        ShopEventSetting,
        LimitCountInit
    }

    /// <summary>
    /// Values are taken from StoreState, so INIT_SCROLL_VIEW is 4 (ScrollViewType1),
    /// UPDATE_SCROLL_VIEW is 5 (ScrollViewType2) and INIT_NOTE_OPEN is 1 (NormalStore);
    /// INIT_SKIN_OPEN is the literal 8.
    /// </summary>
    public enum MSG { INIT_SCROLL_VIEW = (int)StoreState.ScrollViewType1, UPDATE_SCROLL_VIEW = (int)StoreState.ScrollViewType2, INIT_NOTE_OPEN = (int)StoreState.NormalStore, INIT_SKIN_OPEN = 8 }
    /// <summary>
    /// Mirrors StoreData.MissionType so package types can be compared as plain ints.
    /// </summary>
    public enum PACKAGE_TYPE { MISSION_TYPE1 = (int)StoreData.MissionType.Type1, MISSION_TYPE2 = (int)StoreData.MissionType.Type2 }

    /// <summary>
    /// Matches the display_type column of the shop category table; the three ScrollViewType
    /// predicates in CreateEventState compare the selected category's display_type against these
    /// values.
    /// </summary>
    public enum NormalItemScrollType {
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
    }

    /// <summary>
    /// Ids of the event states created in CreateEventState. Store's predicate always returns true,
    /// while the others depend on the current selection, so a handler registered under Store is
    /// tied to a state that holds in every case.
    /// </summary>
    public enum StoreState {
        Store,
        NormalStore,
        MissionStore,
        MissionStoreExist,
        ScrollViewType1,
        ScrollViewType2,
        ScrollViewType3,
    }

    /// <summary>
    /// One is used when the result list has exactly one entry; any other count is treated as Ten,
    /// which lays out all 11 card slots. None marks the time between pulls.
    /// </summary>
    private enum GachaType {
        One = 0,
        Ten,
        None,
    }

    /// <summary>
    /// States read by OnclickGachaOpenStart. Idle makes a click break the next stone layer, Open
    /// makes it open all cards, and End makes it close the popup; None, Zoom, Break and Ani match
    /// no action branch there, so clicks do nothing.
    /// </summary>
    private enum GachaState {
        None = 0,
        Zoom,
        Idle,
        Break,
        Ani,
        Open,
        End,
    }

    /// <summary>
    /// Indices into GachaButtons, filled by StoreObjSetting; Max (5) sizes the array.
    /// </summary>
    private enum GachaButton {
        Break = 0,
        AllOpen,
        Close,
        Skip,
        Retry,
        Max
    }

    /// <summary>
    /// Item grades as the card code reads them. Values 1–7 are the keys of DicCardColorData, and
    /// Green (2) is the threshold at which OpenAll shows the rare aura instead of the normal card
    /// effect.
    /// </summary>
    private enum ItemGrade {
        Default = 1,
        Green,  // 녹색
        Blue,   // 파란
        Purple, // 보라
        Yellow, // 노란
        Orang,  // 오렌지
        Red,    // 적색
    };

    /// <summary>
    /// CARDBODY (0) is the material index on CardSkinned whose _Emit color is captured in
    /// StoreObjSetting and animated toward white in MainCardColorChange.
    /// </summary>
    private enum MainCardMesh {
        CARDBODY = 0,
        NORMAL_EFF,     // Mesh_LightRayRed002
        RARE_EFF, // Mesh_LightRayRed003
    }

    /// <summary>
    /// One entry of lstGachaSound, paired in the inspector.
    /// </summary>
    [System.Serializable]
    public class GachaSoundData
    {
        public GachaSound Type;			// 사운드 타입
        public string SoundName;
    }

    /// <summary>
    /// lstGachaSound is indexed directly by these values, so the list must hold its entries in this
    /// order through GOLD_RARE (index 12). An empty SoundName makes each play site skip that sound.
    /// </summary>
    public enum GachaSound
    {
        START = 0,
        BRAKE1,
        BRAKE2,
        BREAK3,
        RARE,
        ROTATION,
        POP,
        CARD_SLIDE,
        CARD_TURN,
        WHITE_NORMAL,
        WHITE_RARE,
        GOLD_NORMAL,
        GOLD_RARE
    }

    /// <summary>
    /// Colors applied to the card effect meshes for one item grade. ColorDataSetting creates one
    /// per grade and stores it under keys 1–7.
    /// </summary>
    private class CardColorData
    {
        public Color LightRayColor;
        public Color AuraBackColor;
        public Color AuraFrontColor;
    }
    #endregion

    /// <summary>
    /// Set by the first component that calls Initialize.
    /// </summary>
    public static UI_StoreManager instance;
    /// <summary>
    /// Decides which selection goes out as the parameter of SetMenuTypeButton and UpdateStore: the
    /// category id for the normal store, the mission entity for the mission store.
    /// </summary>
    private StoreStatus clicked_store_status = StoreStatus.NormalStore; 
    private E_StoreItemType selected_item_type; 
    private RES_ShopMissionPackageEntity selected_mission_category;	// 클릭된 미션 패키지 카테고리
    /// <summary>
    /// Starts at 1. Init and the category handlers overwrite it; when Init finds no enabled row for
    /// the requested id, the previous value is kept.
    /// </summary>
    private int selected_category = 1;      // 선택된 스토어 카테고리 id(EventCategory의 ix와 동일함)

    public bool IsShop = false;
    public GameObject StoreUI;
    public GameObject GachaObj;                 // 가챠 팝업 Object

    // Main Object
    public GameObject top_menu;
    public GameObject SelectMenu;               // 좌측에 카테고리 선택 메뉴
    public GameObject StoreItemsInfo;           // 우측에 판매 목록 메뉴
    public GameObject GachaMenu;                // 가챠 팝업 Object
    public GameObject DragonTablet;             // 돌 Object
    public Animator CameraController;           // 카메라 Animator
    public Material[] StoneMaterial;            // 돌Object Material 리스트

    // Gacha Sound 
    public List<GachaSoundData> lstGachaSound = null;

    /// <summary>
    /// Filled by StoreObjSetting in GachaButton order. Buttons 0–2 all call OnclickGachaOpenStart,
    /// 3 calls AniSkip and 4 calls ReTry.
    /// </summary>
    public GameObject[] GachaButtons = new GameObject[(int)GachaButton.Max];    // 가챠버튼 ObjectList
    public Transform HelperObject = null;       // 도움말 Object
    
    public GameObject CardObjMother;            // 가챠카드 뭉치 Object
    public Camera gachaCam;
    public GameObject Card2DLoot;
    /// <summary>
    /// Eleven card slots; slot 0 is the featured card in both single and multi pulls, and CardClick
    /// maps a hit object named CardN to slot N.
    /// </summary>
    public GameObject[] CardObj3D = new GameObject[11]; // 3D 가챠카드 Object
    public GameObject[] CardObj2D = new GameObject[11]; // 2D 가챠카드 Object

    /// <summary>
    /// Coroutines time their waits by these clips' lengths: 0 the card-bundle rotation, 1 one card
    /// opening, 2 the stone zoom-in, 3 and 4 the first two stone breaks.
    /// </summary>
    public AnimationClip[] Aniclip = new AnimationClip[6];  // 가챠 팝업 내 Clip List

    private Animator MoterCardAnim;             // 가챠 카드 뭉치 제어 Animator
    private Animator DragonTabletAnim;          // 가챠 돌 Object 제어 Animator
    private Animator[] CardAnim = new Animator[11]; // 3D카드 Animator
    private UI_ItemObjectSlot[] CardDatas = new UI_ItemObjectSlot[11];  // 2D 카드슬롯 UI

    /// <summary>
    /// Set once the cards are laid out (CardMoveEnd, OneCardEnd); CardClick raycasts only while it
    /// is true.
    /// </summary>
    private bool IsGacha = false;               // 가챠 팝업 활성화여부

    /// <summary>
    /// Latches per slot so CardOpenAni and OpenAll never start the open animation twice;
    /// AllOpenCheck counts the true entries.
    /// </summary>
    private bool[] CardOpen = new bool[11];     // 가챠 버튼 클릭여부
    private GachaType curtype = GachaType.None; // 팝업 타입 One or Ten
    private GachaState gachaState = GachaState.None;    // 가챠 팝업 State
    /// <summary>
    /// Resting layout captured in GachaObjSetting. CardMove lerps each card toward it and AniSkip
    /// snaps cards onto it.
    /// </summary>
    private Vector3[] CardPosition = new Vector3[11];   // 카드들 위치
    /// <summary>
    /// Index of the next stone break (0–2) run by OnclickGachaOpenStart; GachaDataSetting resets it
    /// and StoneBrake advances it after steps 0 and 1.
    /// </summary>
    private int BreakStep = 0;                  // 몇번째 깨지는 연출인지 체크
    private UILabel TouchStone;                 // '클릭하세요' Label

    private UILabel GachaInfo;                  // 가챠 티어 연출 설명 Label
    private GameObject GachaInfoTitle;          // 가챠 명칭
    private UILabel GachaTitleLabel;            // 가챠 명칭 Label
    private string GachaTitle = string.Empty;
    private SkinnedMeshRenderer stoneMesh;
    private GameObject StoreBG;                 // 스토어 배경 Object
    
    /// <summary>
    /// World position given to gachaCam in CardChange and AniSkip, so the final layout is seen from
    /// the same spot whether the rotation played or was skipped.
    /// </summary>
    private Vector3 CameraLastPos = new Vector3(0, 0.35f, 6);   // 가챠 완료 후 연출 카메라 위치

    private GameObject StonIdleEff;             // 가챠 돌 주변 이펙트 
    private GameObject[] StoneBreakEff = new GameObject[3];     // 돌 깨질때마다 나오는 이펙트
    /// <summary>
    /// Slots 0–2 are the eff_MainCard0..2 children of the card bundle (normal, rare and grade
    /// effects); slot 3 is the eff_Rotation effect shown while the bundle spins.
    /// </summary>
    private GameObject[] MainCardEff = new GameObject[4];       // 중앙 카드 이펙트
    private MeshRenderer[] RareCardEffectMesh = new MeshRenderer[3];

    /// <summary>
    /// Body mesh of the featured card; its CARDBODY material's _Emit color is reset by
    /// CardEffectClear and animated by MainCardColorChange.
    /// </summary>
    private SkinnedMeshRenderer CardSkinned;    // 중앙 카드 SkinnedMeshRenderer

    /// <summary>
    /// Keyed by item grade 1–7. Looking up any other grade through the indexer throws
    /// KeyNotFoundException, so grades that reach it must stay in that range.
    /// </summary>
    private Dictionary<int, CardColorData> DicCardColorData = new Dictionary<int, CardColorData>(); // 티어별 색상
    /// <summary>
    /// Per-break-step text (steps 0–2) shown in GachaInfo; set by FirstCardColorEffSetting from the
    /// featured card's grade.
    /// </summary>
    private string[] ColorDurationString = new string[3];       // 티어별 상태 문구
    /// <summary>
    /// Per-break-step colors (steps 0–2) applied by MainCardColorEffChange to the featured card's
    /// rare effect meshes.
    /// </summary>
    private CardColorData[] ColorDuration = new CardColorData[3];   // 티어별 카드 잭상 리스트

    /// <summary>
    /// Set equal to the gold flag in GachaDataSetting. When true, the last stone break also starts
    /// GradeEffect, and ItemCardColorChange picks the rare variant of the open sound.
    /// </summary>
    private bool GradeEffectCheck = false;      // 중앙 카드 이펙트 실행 여부
    /// <summary>
    /// Chooses gold or normal sounds in ItemCardColorChange; set from GachaDataSetting's GoldGacha
    /// argument.
    /// </summary>
    private bool IsGoldSton = false;            // 골드가챠 여부
    private SkinnedMeshRenderer[] itemCardSkieend = new SkinnedMeshRenderer[11];
    private MeshRenderer[] itemCardNormalEffMesh = new MeshRenderer[11];
    /// <summary>
    /// Emit color of the card body read at setup, so CardEffectClear can undo the whitening done by
    /// MainCardColorChange.
    /// </summary>
    private Color BaseEmitColor = new Color();
    private MeshRenderer[] itemCardLightMesh = new MeshRenderer[11];
    private MeshRenderer[] itemCardFrondMesh = new MeshRenderer[11];
    private MeshRenderer[] itemCardBackMesh = new MeshRenderer[11];
    /// <summary>
    /// Grade per 3D card slot, used by OpenAll to choose the effect and by ItemCardColorChange to
    /// look up colors. CardEffectClear zeroes it and GachaDataSetting fills it, swapping the best
    /// grade into slot 0.
    /// </summary>
    private int[] arrItemCardGrade = new int[11];
    /// <summary>
    /// Break step at which StoneBrake swaps the featured card from the normal effect to the rare
    /// one; -1 never matches a step, so the swap never happens.
    /// </summary>
    private int RareEffectChangeCount = 0;  // 가챠돌 대사 변경 횟수

    //TopMenuSetting
    
    private UILabel Costlabel;
    private UISprite CostType;

    /// <summary>
    /// The item being bought. Every purchase path assigns it before BuyItem or the cost check runs,
    /// and the result handlers hand it to StoreData.UpdateAfterBuyItem.
    /// </summary>
    public StoreData.StoreItem ShipItemInfo = null;

    //Top Resource Info
    private UILabel lbGold = null;      // 골드
    private UILabel lbCrystal = null;   // 크리스탈
    private UILabel lbCash = null;      // 캐시

    //Store Index
    private UILabel lbTitle = null;             // 상단 타틀
    private UISprite sptWealth = null;          // 상단 재화아이콘
    private UILabel lbWealth = null;            // 상단 재화리소스

    private UIScrollView CategoryScr = null;
    private UIScrollView ItemScr = null;
    private UIScrollView ItemScr2 = null;

    /// <summary>
    /// Passed to UI_MainCategory.Exit_MainCategory when the store closes; OpenStore sets it from
    /// its argument and Initialize clears it.
    /// </summary>
    bool shortcutClick = false;

    #region 장비교체
    /// <summary>
    /// Guards ReTry against a second request while one is pending; GachaDataSetting sees it set and
    /// calls retryInit, which clears it.
    /// </summary>
    private bool RetryCheck = false;
    private GameObject ItemChangeObj;
    private UILabel ItemChangeBtnLabel;
    private UILabel ItemChangeTitleLabel;
    /// <summary>
    /// Set by EquipItemChangeChecker when a pulled item would raise ability; AllOpenCheck then
    /// shows ItemChangeObj.
    /// </summary>
    private bool ItemChangeCh = false;
    private BaseEquipItem baseEquipItem = null;
    /// <summary>
    /// Best equip item per EquipType from a multi pull, built by EquipItemChangeChecker.
    /// </summary>
    private List<CommonClass.ItemInfo> ChangeEquipItemlist = null;
    /// <summary>
    /// Unique ids from ChangeEquipItemlist that pass CommonMethod.CheckAbilityUP; sent in the
    /// auto-equip request.
    /// </summary>
    private List<long> listFind_ = null;
    #endregion

    #region 이벤트샵
    private GameObject GroupShopEvent;
    private UILabel EventDescLabel;
    private UILabel EventTimeLabel;
    private UISprite EventIcon;
    #endregion
    
    /// <summary>
    /// Releases the event object and event state that RegisterEvent and CreateEventState registered
    /// under the Store UI type and this type's hash code.
    /// </summary>
    private void OnDestroy() {
        EventManager.instance.ReleaseEventObject((int)EventManager.UIType.Store);
        EventManager.instance.ReleaseEventState(typeof(UI_StoreManager).GetHashCode());
    }

    void Update()
    {
    }

    /// <summary>
    /// Handlers are registered here, before Initialize has loaded the prefabs they use, so store
    /// events must not be raised until Initialize has run.
    /// </summary>
    void Awake()
    {
        RegisterEvent();
    }

    /// <summary>
    /// Setup order matters: ColorDataSetting fills the grade colors that CardEffectClear reads
    /// later; StoreObjSetting instantiates the prefabs that StoreObjectLocalTextSetting,
    /// TopInfoObjSetting and the scroll-view lookups below search. Initialize must run only once
    /// per component, since ColorDataSetting uses Dictionary.Add, which throws on the duplicate
    /// keys of a second call.
    /// </summary>
    public bool Initialize() {
        // The first component to initialize becomes the shared instance; another one destroys
        // itself.
        if(instance == null)
            instance = this;
        else if(instance != this) {
            Destroy(this);
        }

        ColorDataSetting();
        CreateEventState();
        StoreObjSetting();
        StoreObjectLocalTextSetting();
        TopInfoObjSetting();

        shortcutClick = false;

        // These paths depend on the StoreUI prefab hierarchy; if Find returns null, the
        // GetComponent call throws.
        CategoryScr = StoreUI.transform.Find("PanelSelectMenu/NomalStore/Scroll View").GetComponent<UIScrollView>();
        ItemScr = StoreUI.transform.Find("PanelStoreItemsInfo/ScrollView/ScrollViewType1").GetComponent<UIScrollView>();
        ItemScr2 = StoreUI.transform.Find("PanelStoreItemsInfo/ScrollView/ScrollViewType2").GetComponent<UIScrollView>();

        // Both gacha roots start hidden; OpenStore and GachaDataSetting turn them on when needed.
        GachaObj.SetActive(false);
        Card2DLoot.SetActive(false);
        
        return true;
    }

    /// <summary>
    /// Each state is keyed by this type's hash code and a StoreState id and carries a predicate
    /// over the current selection; RegisterEvent ties each handler to one of these states.
    /// </summary>
    private void CreateEventState() {
        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, (int)StoreStatus.NormalStore, () => { return true; });
        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.NormalStore, (int)StoreStatus.NormalStore, () => { return clicked_store_status == StoreStatus.NormalStore; });
        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.MissionStore, (int)StoreStatus.NormalStore, () => { return clicked_store_status == StoreStatus.MissionStore; });
        // True only while StoreData holds an item list under key 100, the key the mission-package
        // code reads.
        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.MissionStoreExist, (int)StoreStatus.NormalStore, () => { return StoreData.dic_store_item.ContainsKey(100); });

        // The three ScrollViewType predicates scan the category table for the first row whose
        // category_id equals selected_category and compare its display_type; with no such row they
        // return false. Example: selected_category 3 with a display_type of 2 makes
        // ScrollViewType2 true and the other two false.
        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.ScrollViewType1, (int)NormalItemScrollType.Type1, () => {
            foreach(var data in TableManager.instance.tableDataShopCategory) {
                if(data.Value.category_id == selected_category) {
                    return data.Value.display_type == (int)NormalItemScrollType.Type1;
                }
            }
            return false;
        });

        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.ScrollViewType2, (int)NormalItemScrollType.Type1, () => {
            foreach(var data in TableManager.instance.tableDataShopCategory) {
                if(data.Value.category_id == selected_category) {
                    return data.Value.display_type == (int)NormalItemScrollType.Type2;
                }
            }
            return false;
        });

        EventManager.instance.CreateEventState(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.ScrollViewType3, (int)NormalItemScrollType.Type1, () => {
            foreach(var data in TableManager.instance.tableDataShopCategory) {
                if(data.Value.category_id == selected_category) {
                    return data.Value.display_type == (int)NormalItemScrollType.Type3;
                }
            }
            return false;
        });
    }

    /// <summary>
    /// Resets the view to the normal store, selects the requested category and, when mission
    /// packages exist, preselects one before raising the menu and close events.
    /// </summary>
    public void Init(int selected_category_ = 0) {
        clicked_store_status = StoreStatus.NormalStore;

        if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            clicked_store_status = StoreStatus.NormalStore;

        // Only enabled rows (on_off 1) are accepted. Example: Init(7) with row 7 switched off
        // leaves selected_category at its previous value.
        foreach(var data in TableManager.instance.tableDataShopCategory) {
            if(data.Value.on_off == 1) {
                if(data.Value.category_id == selected_category_) {
                    selected_category = data.Value.category_id;
                    break;
                }
            }
        }

        // The help button group is hidden by StoreObjSetting and shown from here.
        HelperObject.gameObject.SetActive(true);

        // Picks the mission entity whose id matches the first item listed under key 100; that key
        // must exist whenever the packet lists mission packages, since the indexer throws
        // otherwise.
        if(StoreData._packet_result != null && StoreData._packet_result.missionPackageEntities != null && StoreData._packet_result.missionPackageEntities.Count > 0) {
            selected_mission_category = StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == StoreData.dic_store_item[100][0].mission_package_id);
            StoreData.SetClickedItem(selected_mission_category);
        }

        // Raises the menu refresh, then closes any open package notice and goods panel left over
        // from an earlier visit.
        CreateEventSetMenuTypeButton();
        CreateEventClosePackageNotice();                // 상품 설명 팝업 띄운 창 모두 닫기
        CreateEventClosePanelSelectGoods();
    }

    /// <summary>
    /// Binds each store event to a handler and the state it belongs to. ClickedBuyItem is bound
    /// twice: under NormalStore to EventClickedBuyItemButton and under MissionStore to
    /// EventClickedBuyMissionItemButton, whose state predicates read clicked_store_status.
    /// </summary>
    private void RegisterEvent() {
        // ClickedStoreItemButton
        EventManager.EventObject event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedStoreItemButton, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedStoreItemButton);
        // ClickedMissionStoreItemButton
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedMissionStoreItemButton, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedMissionStoreItemButton);
        // ClickedBuyItem
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedBuyItem, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.NormalStore, EventClickedBuyItemButton);
        // ClickedBuyPopularItem
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedBuyPopularItem, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.NormalStore, EventClickedBuyPopularItemButton);
        // ClickedBuyMissionButton
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedBuyItem, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.MissionStore, EventClickedBuyMissionItemButton);
        // ClickedChangeStore
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedChangeStore, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedChangeStoreButton);
        // ClickedBuyPackage
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedBuyPackage, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedBuyPackage);
        // ClickedSelectGoodsItem
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedSelectGoodsItem, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedSelectGoodsItem);
        // ClickedBuySelectedGoodsItem
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedBuySelectedGoodsItem, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedBuySelectedGoodsItem);
        // ClickedClosePanelSelectGoods
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedClosePanelSelectGoods, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventClickedClosePanelSelectGoods);
        // MMO_Store_Reward_Packet_Received
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.MMO_Reward_Packet_Received, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, Event_MMO_Reward_Packet_Received);
        // MMO_Store_Buy_Precheck_Packet_Received
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.MMO_Buy_Precheck_Packet_Received, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, Event_MMO_Buy_Precheck_Packet_Received);
        // MMO_Store_Mission_Complete_Packet_Received
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.MMO_Mission_Complete_Packet_Received, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, Event_MMO_Mission_Complete_Packet_Received);
        // MMO_Store_Version_Changed
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.MMO_Version_Changed, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, Event_MMO_Version_Changed);
        // ClickedMissionReward
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ClickedMissionReward, this.gameObject);
        // The reward handler is tied to the MissionStore state; EventClickedBuyMissionItemButton
        // raises ClickedMissionReward when a package is ready to claim.
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.MissionStore, EventClickedMissionReward);
        // ListViewReset
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ListViewReset, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventScrollVeiwState);
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.LimitCountInit, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventLimitCountInit);
        event_do = EventManager.instance.CreateEventObject((int)EventManager.UIType.Store, (int)StoreEvent.ShopEventSetting, this.gameObject);
        event_do.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreState.Store, EventShopEventSetting);
    }

    public void SetBackButtonToLobby(GameObject btn) {
    }

    /// <summary>
    /// Advances a running tutorial before SupportManager closes the UI; OpenStore registered
    /// CloseEvent as the close callback for UI_STATE.STORE.
    /// </summary>
    public void BackButton() {
        if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            TutorialManager.instance.TouchTutorialNextStep();

        SupportManager.instance.CloseUI();
    }

    public void HelperButton() {
        CommonMethod.CallHelper( HelperType.STORE_PROBABILITY );
    }

    /// <summary>
    /// Tears down the gacha scene first, then hides the store, restores chat and the main category
    /// screen and closes any item tooltip.
    /// </summary>
    public void CloseEvent() {
        CloseGahcaEvent();

        IsShop = false;
        StoreUI.SetActive(false);
        GachaObj.SetActive(false);

        UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
        if(UI_MainCategory.instance != null) UI_MainCategory.instance.Exit_MainCategory(shortcutClick);
        if(UI_Chatting.instance != null && UI_Chatting.instance) UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

        // -1 makes the next StoreSetting fall back to its default category.
        CommonMethod.showshopcategory = -1;
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    /// <summary>
    /// Turning scrolling off first resets the views to their start, with the item views reset only
    /// when active; the enabled flag is then applied to all three views.
    /// </summary>
    public void ScrollVeiwState(bool value) {
        if (value == false)
        {
            this.CategoryScr.ResetPosition();
        }
        this.CategoryScr.enabled = value;
        if (this.ItemScr.gameObject.activeSelf == true && value == false)
        {
            this.ItemScr.ResetPosition();
        }
        this.ItemScr.enabled = value;
        if (this.ItemScr2.gameObject.activeSelf == true && value == false)
        {
            this.ItemScr2.ResetPosition();
        }
        this.ItemScr2.enabled = value;
        
    }

    /// <summary>
    /// The parameter must be a boxed bool, since the cast unboxes it. False resets and disables the
    /// category list; true enables all three views.
    /// </summary>
    private void EventScrollVeiwState(EventManager.EventParam event_param_) {
        bool value = (bool)event_param_.param;
        if(value == false) {
            CategoryScr.ResetPosition();
        }

        this.CategoryScr.enabled = value;

        if(value) {
            this.ItemScr.enabled = value;
        }

        if(value) {
            this.ItemScr2.enabled = value;
        }
        // During the potion quest tutorial the category list is shifted so the step's target entry
        // is in view.
        if (TutorialManager.instance.IsTutorial() && TutorialManager.instance.IsQuestTutorialState(TutorialManager.QuestTutorial.Potion))
        {
            TutorialStoreSetting();
        }
    }

    /// <summary>
    /// Shows the event banner only for the NormalStore and MissionStore states and only while the
    /// current special buff has a nonzero type; other states hide it. With no SupportManager the
    /// banner is left as it is.
    /// </summary>
    private void EventShopEventSetting(EventManager.EventParam param)
    {
        // The parameter is a boxed StoreState value.
        int doStoreSetting = (int)param.param;
        if (GroupShopEvent != null)
        {
            if (doStoreSetting == (int)UI_StoreManager.StoreState.NormalStore
                || doStoreSetting == (int)UI_StoreManager.StoreState.MissionStore)
            {
                if (SupportManager.instance != null)
                {
                    int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
                    var data = TableManager.instance.tableDataWorldBuffSpecial.GetData( buffID );
                    if (data != null && data.buffType != 0)
                    {
                        GroupShopEvent.SetActive(true);
                        ShowShopEventAlarmLabel();
                    }
                    else
                    {
                        GroupShopEvent.SetActive(false);
                    }
                }
            }
            else
            {
                GroupShopEvent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles the server reply to the purchase-limit reset that ShowShopEventPopup requests: it
    /// clears the bought count for the returned shop id, refreshes the menu, ends the buff and
    /// hides the banner.
    /// </summary>
    private void EventLimitCountInit(EventManager.EventParam param)
    {
        Receive_Shop_PPurchaseLimit_Init recv = param.param as Receive_Shop_PPurchaseLimit_Init;
        StoreData.ResetLimitItemBuyQuantity((int)recv.shopID);
        CreateEventSetMenuTypeButton();
        if (SupportManager.instance != null)
        {
            SupportManager.instance.EndSpecialEventBuff( recv.specialBuffID );
        }
        GroupShopEvent.SetActive(false);
    }

    /// <summary>
    /// Raises SetMenuTypeButton with the current selection, then refreshes the top balances and the
    /// category currency.
    /// </summary>
    public void CreateEventSetMenuTypeButton() {
        // The (object) cast lets the conditional mix a boxed int category with a mission entity;
        // the receiver must check which one it got.
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.SetMenuTypeButton).event_param.param = (clicked_store_status == StoreStatus.NormalStore) ? selected_category : (object)selected_mission_category;
        TopInfoSetting();
    }

    /// <summary>
    /// Same parameter rule as CreateEventSetMenuTypeButton, without the top-bar refresh.
    /// </summary>
    void CreateEventUpdateStore() {
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.UpdateStore).event_param.param = (clicked_store_status == StoreStatus.NormalStore) ? selected_category : (object)selected_mission_category;
    }

    private void CreateEventOpenPackageNotice() {
        // The notice panel receives the item being bought.
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.OpenPackageNotice).event_param.param = ShipItemInfo;
    }

    private void CreateEventClosePackageNotice() {
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.ClosePackageNotice);
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    private void CreateEventOpenPanelSelectGoods() {
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.OpenPanelSelectGoods).event_param.param = ShipItemInfo;
    }

    /// <summary>
    /// Clears the chosen goods before raising the close event, so a later buy through
    /// EventClickedBuySelectedGoodsItem starts from no selection.
    /// </summary>
    private void CreateEventClosePanelSelectGoods() {
        StoreData.Clicked_Select_Goods = null;
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.ClosePanelSelectGoods);
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    private void CreateEventLinkInAppPlugin() {
        EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.LinkInAppPlugin);
    }

    private void EventLinkInAppPlugin(EventManager.EventParam param_) {
    }

    /// <summary>
    /// Keeps the store receipt in StoreData, where ReTry's billing request reads it, and re-enters
    /// the cost check for the current ShipItemInfo.
    /// </summary>
    public void ResultInAppPurchase(string receipt_) {
        StoreData.receipt = receipt_;
        EventClickedBuyPackage(null);
    }

    /// <summary>
    /// The parameter is the boxed category id of the clicked menu entry.
    /// </summary>
    private void EventClickedStoreItemButton(EventManager.EventParam param_) {
        selected_category = (int)param_.param;
        CreateEventSetMenuTypeButton();
    }

    /// <summary>
    /// Remembers the clicked mission package and tells StoreData about it before the menu is
    /// redrawn.
    /// </summary>
    private void EventClickedMissionStoreItemButton(EventManager.EventParam param_) {
        selected_mission_category = param_.param as RES_ShopMissionPackageEntity;
        StoreData.SetClickedItem(selected_mission_category);
        CreateEventSetMenuTypeButton();
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    /// <summary>
    /// Cleared by BuyItem and restored one second later through EnableBuy, so repeated taps within
    /// that second are dropped by the buy handlers.
    /// </summary>
    public bool enable_buying = true;

    /// <summary>
    /// Called by name through Invoke from BuyItem; renaming it breaks that call.
    /// </summary>
    private void EnableBuy() {
        enable_buying = true;
    }

    /// <summary>
    /// Also reached with a null parameter from ResultInAppPurchase and PacketResultPreCheck; it
    /// relies on ShipItemInfo already being set.
    /// </summary>
    private void EventClickedBuyPackage(EventManager.EventParam param_) {
        CheckCostTypeBeforeBuy(param_);
    }

    /// <summary>
    /// Clicking the selected goods again clears the selection (null); clicking another item selects
    /// it. The panel is raised in both cases.
    /// </summary>
    private void EventClickedSelectGoodsItem(EventManager.EventParam param_) {
        StoreData.StoreItem item = param_.param as StoreData.StoreItem;
        if(item == null) return;

        StoreData.Clicked_Select_Goods = StoreData.Clicked_Select_Goods == item ? null : item;
        CreateEventOpenPanelSelectGoods();
    }

    /// <summary>
    /// Routes a store-item click. Items without a purchase_id go through the select-goods panel
    /// (category 1000) or the cost confirmation; items with a purchase_id go to BuyItem directly,
    /// but only when no shop-event type applies to them.
    /// </summary>
    private void EventClickedBuyItemButton(EventManager.EventParam param_) {
        if (enable_buying == false) return;

        StoreData.StoreItem item = param_.param as StoreData.StoreItem;
        if(item == null) return;

        ShipItemInfo = item;

        // Select-goods items are bought one at a time, so they open the goods panel instead of the
        // confirmation popup.
        if(ShipItemInfo.purchase_id == 0) {
            // 선택권이면(선택권 사는 것은 수량1개 이므로 퀵버튼에서만 선택권 구매 가능하다)
            if(ShipItemInfo.category == 1000) {
                CreateEventOpenPanelSelectGoods();
            }
            else {
                CheckCostTypeBeforeBuy(null);
            }
        }
        else {
            var type = CheckShopEventType();

            if(type == SupportManager.SpecialEventBuffType.NONE)
                BuyItem(null);
        }        
    }

    private void RequestPurchase() {
    }

    /// <summary>
    /// Handles a popular-item click by get type: 1 and 2 buy the matching store item, 3 runs a
    /// server pre-check first, 4 and 5 jump to the category whose id is m_nGoodsID.
    /// </summary>
    private void EventClickedBuyPopularItemButton(EventManager.EventParam param_) {
        if(enable_buying == false) return;

        StoreData.PopularItem p_item = param_.param as StoreData.PopularItem;
        if(p_item == null) return;

        StoreData.StoreItem item = null;
        // Takes the first list that holds an item with this goods id.
        foreach(var sItem in StoreData.dic_store_item) {
            item = sItem.Value.Find( x => x.id == (long)p_item.m_nGoodsID );
            if(item != null)
                break;
        }

        // Types 4 and 5 only navigate, so they go on without a matching item; any other type stops
        // here when none was found.
        if(item == null && p_item.m_nGoodsGetType != 4 && p_item.m_nGoodsGetType != 5) return;

        if( p_item.m_nGoodsGetType == 1 || p_item.m_nGoodsGetType == 2 ) {
            EventManager.EventParam event_param = EventManager.instance.CreateEventParam();
            event_param.param = item;
            EventClickedBuyItemButton(event_param);
        }
        else if(p_item.m_nGoodsGetType == 3) {
            ShipItemInfo = item;

            // Without a packet manager the pre-check reply is simulated with null, which goes
            // straight on to the cost check.
            if(WorldMap_PacketManager.instance != null)
                WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy_Pre_Check(WorldMap_CM_Protocol.CM_SHOP_BUY_PRE_CHECK, (uint)StoreData.version, (uint)ShipItemInfo.id, (byte)ShipItemInfo.shop_type));
            else
                PacketResultPreCheck(null);
        }
        else if( p_item.m_nGoodsGetType == 4
                || p_item.m_nGoodsGetType == 5 ) {
            selected_category = (int)p_item.m_nGoodsID;
            CreateEventSetMenuTypeButton();
        }
        else { }
    }

    private void EventClickedBuySelectedGoodsItem(EventManager.EventParam param_) {
        // Reuses the buy handler with the goods chosen in the panel; a null selection makes that
        // handler return.
        param_.param = StoreData.Clicked_Select_Goods;
        EventClickedBuyItemButton(param_);
    }

    private void EventClickedClosePanelSelectGoods(EventManager.EventParam param_) {
        CreateEventClosePanelSelectGoods();
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    /// <summary>
    /// Buys the selected mission package or, when it is already complete and claimable, raises the
    /// reward event instead. The item is found by mission_package_id in the list under key 100, and
    /// the purchase starts with a server pre-check.
    /// </summary>
    private void EventClickedBuyMissionItemButton(EventManager.EventParam param_) {
        if(enable_buying == false) return;

        LogMgr.Log(LogEnum.Default, "EventClickedBuyMissionItemButton");

        if(selected_mission_category == null) {
            LogMgr.LogWarning(LogEnum.Default, "selected_mission_category is null");
            return;
        }

        // MissionPackage Empty
        if( !StoreData.dic_store_item.ContainsKey(100) ) {
            LogMgr.LogWarning(LogEnum.Default, "UI_StoreManager EventClickedBuyMissionItemButton MissionPackage is empty, so dont buy item");
            return;
        }

        // Exception : 이미 미션 완료 후 보상상태면 보상으로 보낸다.(보상은 복귀 보상이라 상태에 관계없이 오는 것이 정상이다.)
        if( StoreData.CheckPackageState((int)selected_mission_category.missionPackageId) == StoreData.PackageState.EnableReceive ) {
            EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)StoreEvent.ClickedMissionReward).event_param.param = selected_mission_category;
        }
        else {
            StoreData.StoreItem mission_package_item = StoreData.dic_store_item[100].Find( x => x.mission_package_id == (int)selected_mission_category.missionPackageId );
            if(mission_package_item == null) return;

            ShipItemInfo = mission_package_item;

            if(WorldMap_PacketManager.instance != null)
                WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy_Pre_Check(WorldMap_CM_Protocol.CM_SHOP_BUY_PRE_CHECK, (uint)StoreData.version, (uint)ShipItemInfo.id, (byte)ShipItemInfo.shop_type));
            else
                PacketResultPreCheck(null);
        }
    }

    /// <summary>
    /// Toggles between the normal and mission store and redraws the menu for the new mode.
    /// </summary>
    private void EventClickedChangeStoreButton(EventManager.EventParam event_param_) {
        clicked_store_status = (clicked_store_status == StoreStatus.NormalStore) ? StoreStatus.MissionStore : StoreStatus.NormalStore;
        CreateEventSetMenuTypeButton();
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    /// <summary>
    /// Forwards the purchase reply to the callback that BuyItem or ReTry chose for the current
    /// item's open scene.
    /// </summary>
    private void Event_MMO_Reward_Packet_Received(EventManager.EventParam event_param_) {
        Receive_Shop_Buy recv = event_param_.param as Receive_Shop_Buy;
        if(recv == null) return;

        if(StoreData.DelPacketResult != null)
            StoreData.DelPacketResult.Invoke(recv);
    }

    private void Event_MMO_Buy_Precheck_Packet_Received(EventManager.EventParam event_param_) {
        Receive_Shop_Buy_Pre_Check recv = event_param_.param as Receive_Shop_Buy_Pre_Check;
        if(recv == null) return;

        PacketResultPreCheck(recv);
    }

    private void Event_MMO_Mission_Complete_Packet_Received(EventManager.EventParam event_param_) {
        PacketResultMissionComplete(event_param_.param);
    }

    /// <summary>
    /// On a shop version change, requests all shop data again and rebuilds StoreData and the menu
    /// when the reply arrives.
    /// </summary>
    private void Event_MMO_Version_Changed(EventManager.EventParam param_) {
        WorldMap_PacketManager.instance.SendPacket(new Request_Shop_All_Infos(WorldMap_CM_Protocol.CM_SHOP_ALLINFOS, (uint)StoreData.version));
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_SHOP_ALLINFOS.ToString(),
        (object result_) => {
            Receive_Shop_All_Infos recv = result_ as Receive_Shop_All_Infos;
            if(recv != null) {
                StoreData.Init(recv);
                CreateEventSetMenuTypeButton();
            }
        }, null);
    }
    
    /// <summary>
    /// Finds the purchase record for the mission and sends the completion request with its idx.
    /// </summary>
    private void EventClickedMissionReward(EventManager.EventParam event_param_) {        
        LogMgr.Log(LogEnum.Default, "Event_ClickedMissionReward");

        RES_ShopMissionPackageEntity info = event_param_.param as RES_ShopMissionPackageEntity;
        if(info == null) {
            LogMgr.LogWarning(LogEnum.Default, "Event_ClickedMissionReward RES_ShopMissionPackageEntity is null");
            return;
        }

        // A live mission entry points to its purchase through packageIdx.
        RES_ShopPurchasePackageMissionEntity entity = StoreData._packet_result.purchasePackageMissionList.Find( x => x.missionId == info.missionPackageId );
        RES_ShopPurchasePackageEntity packageEntity = null;

        // 삭제된 상태(삭제되어면 reward 후에는 없는게 정상)
        if(entity == null) {
            // 패키지 아이템
            RES_ShopPackageGoodsEntity goods_entity = StoreData._packet_result.packageGoodsEntities.Find( x => x.missionPackageId == info.missionPackageId );
            if(goods_entity == null) {
                LogMgr.LogWarning(LogEnum.Default, "Event_ClickedMissionReward RES_ShopPackageGoodsEntity is null");
                return;
            }

            packageEntity = StoreData._packet_result.purchasePackageEntity.Find( x => x.packageId == goods_entity.id );
        }
        else
            packageEntity = StoreData._packet_result.purchasePackageEntity.Find( x => x.idx == entity.packageIdx );

        if(packageEntity == null) {
            return;
        }
        
        if(WorldMap_PacketManager.instance != null)
            WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Mission_Complete(WorldMap_CM_Protocol.CM_SHOP_MISSION_COMPLETE, (ulong)packageEntity.idx, (uint)info.missionPackageId));
    }

    /// <summary>
    /// Any pre-check reply, including null, moves on to the cost check for ShipItemInfo; the
    /// reply's content is not read.
    /// </summary>
    private void PacketResultPreCheck(object result_) {
        EventClickedBuyPackage(null);
    }

    /// <summary>
    /// Removes the finished mission from SupportManager and StoreData; the menu refresh and the
    /// tooltip run even when the reply is not a Receive_Shop_Mission_Complete.
    /// </summary>
    private void PacketResultMissionComplete(object result_) {
        LogMgr.Log(LogEnum.Default, "PacketResultMissionComplete");

        Receive_Shop_Mission_Complete recv = result_ as Receive_Shop_Mission_Complete;
        if(recv != null) {
            if(SupportManager.instance != null)
                SupportManager.instance.MissionPackageInfoDataDel((uint)recv.m_nPackageIdx, recv.m_nMissionID);

            StoreData.Update(recv);
        }

        CreateEventSetMenuTypeButton();

        CommonMethod.CreateEventOpenTooltip("IDS_Shop_PackagePurchase_Notic".ToLocalizeString());
    }

    /// <summary>
    /// Result callback for non-gacha items: adds the received equips and books to the inventory,
    /// updates StoreData, plays the buy sound, then applies the per-item purchase update and
    /// refreshes the UI.
    /// </summary>
    private void PacketResultClickedBuyItem(object result_) {
        Receive_Shop_Buy recv = result_ as Receive_Shop_Buy;
        if(recv != null) {
            GameItem.instance.AddInventoryItemData(recv.listEquips);
            GameItem.instance.AddInventoryItemData(recv.listBooks);
            StoreData.Update(recv);
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SHOP_BUY, false));
        CommonMethod.CreateEventOpenTooltip("SysMsg_Acquire_item".ToLocalizeString());

        StoreData.UpdateAfterBuyItem(ShipItemInfo);
        TopInfoSetting();

        CreateEventSetMenuTypeButton();
    }

    /// <summary>
    /// Result callback for normal gacha: the reveal list is built in the order equips, books, then
    /// cost items, and that order decides which card slot shows which item.
    /// </summary>
    private void PacketResultClickedBuyItemGacha(object result_)
    {
        List<CommonClass.ItemInfo> lst_iteminfo = new List<CommonClass.ItemInfo>();

        Receive_Shop_Buy recv = result_ as Receive_Shop_Buy;
        if (recv != null)
        {
            GameItem.instance.AddInventoryItemData(recv.listEquips, ref lst_iteminfo);
            GameItem.instance.AddInventoryItemData(recv.listBooks, ref lst_iteminfo);

            for (int i = 0; i < recv.listCost.Count; i++)
            {                
                lst_iteminfo.Add(new CommonClass.ItemInfo(recv.listCost[i]));
            }


            // false selects the normal stone material and the white sounds.
            GachaDataSetting(lst_iteminfo, false);
        }

        StoreData.UpdateAfterBuyItem(ShipItemInfo);
        TopInfoSetting();

        CreateEventSetMenuTypeButton();
    }

    /// <summary>
    /// Same as the normal gacha callback, but passes true so the gold stone and gold sounds are
    /// used.
    /// </summary>
    private void PacketResultClickedBuyItemGachaGold(object result_)
    {
        List<CommonClass.ItemInfo> lst_iteminfo = new List<CommonClass.ItemInfo>();

        Receive_Shop_Buy recv = result_ as Receive_Shop_Buy;
        if (recv != null)
        {
            GameItem.instance.AddInventoryItemData(recv.listEquips, ref lst_iteminfo);
            GameItem.instance.AddInventoryItemData(recv.listBooks, ref lst_iteminfo);

            for (int i = 0; i < recv.listCost.Count; i++)
            {
                lst_iteminfo.Add(new CommonClass.ItemInfo(recv.listCost[i]));
            }


            GachaDataSetting(lst_iteminfo, true);
        }

        StoreData.UpdateAfterBuyItem(ShipItemInfo);
        TopInfoSetting();

        CreateEventSetMenuTypeButton();
    }

    /// <summary>
    /// Reacts only to WRONG_SHOP_VERSION; other results return at once. The parameter must be a
    /// boxed Ref_CmdResult, since the cast unboxes it.
    /// </summary>
    private void PacketResultErrorVersionChanged(object param_) {
        if((Ref_CmdResult)param_ != Ref_CmdResult.WRONG_SHOP_VERSION)
            return;

        CommonMethod.CreateEventOpenTooltip("SysMsg_shop_Refresh".ToLocalizeString());
        LogMgr.LogError( LogEnum.Default, "Not Use Web ============= PacketResultErrorVersionChanged");
    }

    /// <summary>
    /// Ticket items go straight to BuyItem. Others show a confirmation popup with the price, or the
    /// event popup when a shop-event type applies; confirming closes the popup and calls BuyItem
    /// with the same parameter.
    /// </summary>
    private void CheckCostTypeBeforeBuy(EventManager.EventParam param_) {
        if(ShipItemInfo.GetCostType() == StoreData.CostType.Ticket) {
            BuyItem(param_);
        }
        else {
            // The icon id is cost_id when set, else ticket_id, and the popup type follows it, with
            // any purchase_id forcing CASH. Example: cost_id 0, ticket_id 7, purchase_id 0 gives
            // CostID 7 and MATERIALITEM.
            int CostID = ( ShipItemInfo.cost_id != 0 ) ? ShipItemInfo.cost_id : ShipItemInfo.ticket_id;
            UI_Common.CostType curreceivetype = ( ShipItemInfo.cost_id != 0 ) ? UI_Common.CostType.WEALTH : UI_Common.CostType.MATERIALITEM;
            if( ShipItemInfo.purchase_id != 0 ) {
                curreceivetype = UI_Common.CostType.CASH;
            }

            SupportManager.SpecialEventBuffType type = CheckShopEventType();

            if ( type == SupportManager.SpecialEventBuffType.NONE ) {
                CommonMethod.CreateEventOpenPopupTwoButtonCost("IDS_System_ShopBuyTitle".ToLocalizeString(), "IDS_System_ShopBuyDesc".ToLocalizeString(),
                    ShipItemInfo.GetCostValue(), CostID, "IDS_System_ShopBuyButton".ToLocalizeString(), 
                    () => { CommonMethod.CreateEventClosePopupTwoButtonCost(); BuyItem(param_); }, 
                    null, curreceivetype, false);
            }
            else {
                ShowShopEventPopup(type);    
            }
        }
    }

    /// <summary>
    /// Maps the current special buff and ShipItemInfo to an event type. Buff type 1 gives DISCOUNT
    /// for items whose cost_id is 50000002; buff type 2 gives PURCHASELIMIT_INIT for limited items
    /// whose limit is used up; every other case gives NONE.
    /// </summary>
    public SupportManager.SpecialEventBuffType CheckShopEventType()
    {
        if (SupportManager.instance != null)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            var data = TableManager.instance.tableDataWorldBuffSpecial.GetData( buffID );
            if (data != null)
            {
                if (data.buffType == 1)
                {
                    if (ShipItemInfo != null)
                    {
                        if (ShipItemInfo.cost_id == 50000002)
                            return SupportManager.SpecialEventBuffType.DISCOUNT;
                    }
                }
                else if (data.buffType == 2)
                {
                    if (ShipItemInfo != null)
                    {
                        if (ShipItemInfo.m_nLimitUse == 1)
                        {
                            // Example: m_nLimitCount 3 and three earlier purchases (LimitValue 3)
                            // give PURCHASELIMIT_INIT; two give NONE.
                            if(StoreData.LimitValue(ShipItemInfo.id) >= ShipItemInfo.m_nLimitCount)
                                return SupportManager.SpecialEventBuffType.PURCHASELIMIT_INIT;
                            else
                                return SupportManager.SpecialEventBuffType.NONE;
                        }
                    }
                }
            }
        }

        return SupportManager.SpecialEventBuffType.NONE;
    }

    /// <summary>
    /// Fills the banner text and icon from the current buff. It acts only while the banner is
    /// active, so callers show GroupShopEvent first.
    /// </summary>
    private void ShowShopEventAlarmLabel()
    {
        if (SupportManager.instance != null)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            var data = TableManager.instance.tableDataWorldBuffSpecial.GetData( buffID );
            if (data != null)
            {
                if (GroupShopEvent.activeSelf)
                {
                    if (data.buffType == 1)
                    {
                        EventDescLabel.text = "IDS_Event_Buff_Title_01".ToLocalizeString();
                    }
                    else if (data.buffType == 2)
                    {
                        EventDescLabel.text = "IDS_Event_Buff_Title_02".ToLocalizeString();
                    }

                    CommonMethod.SetSprite(EventIcon, data.buffIcon);
                }
                
            }
        }
    }

    /// <summary>
    /// Formats a countdown into the banner. Example: 93784 seconds is 1 day, 2 hours, 3 minutes and
    /// 4 seconds, shown with the localized units as 1, 02, 03 and 04.
    /// </summary>
    public void ShowShopEventTimeSetting(int second)
    {
        if (GroupShopEvent.activeSelf)
        {
            TimeSpan time = TimeSpan.FromSeconds(second);

            string day = "IDS_Time_Day".ToLocalizeString().Replace("[n1]", string.Format("{0:#0}", time.Days));
            string hour = "IDS_Time_Hour".ToLocalizeString().Replace("[n1]", string.Format("{0:00}", time.Hours));
            string minute = "IDS_Time_Minute".ToLocalizeString().Replace("[n1]", string.Format("{0:00}", time.Minutes));
            string second1 = "IDS_Time_Second".ToLocalizeString().Replace("[n1]", string.Format("{0:00}", time.Seconds));

            EventTimeLabel.text = string.Format("{0} {1} {2} {3}", day, hour, minute, second1);
        }
    }

    /// <summary>
    /// Shows the popup for an event type: DISCOUNT shows the reduced price and buys on confirm;
    /// PURCHASELIMIT_INIT offers to reset the item's purchase limit through the server, and the
    /// reply is handled by EventLimitCountInit.
    /// </summary>
    public void ShowShopEventPopup(SupportManager.SpecialEventBuffType buffType)
    {
        if (SupportManager.instance != null)
        {
            int buffID = SupportManager.instance.currentEventBuffInfo.buffID;
            var data = TableManager.instance.tableDataWorldBuffSpecial.GetData( buffID );
            if (data != null)
            {
                if (ShipItemInfo != null)
                {
                    string title = data.buffName.ToLocalizeString();
                    string desc = data.buffDesc.ToLocalizeString();
                    // Same icon and popup-type rules as CheckCostTypeBeforeBuy.
                    int CostID = (ShipItemInfo.cost_id != 0) ? ShipItemInfo.cost_id : ShipItemInfo.ticket_id;
                    UI_Common.CostType curreceivetype = (ShipItemInfo.cost_id != 0) ? UI_Common.CostType.WEALTH : UI_Common.CostType.MATERIALITEM;
                    if (ShipItemInfo.purchase_id != 0) {
                        curreceivetype = UI_Common.CostType.CASH;
                    }

                    if (buffType == SupportManager.SpecialEventBuffType.DISCOUNT)
                    {
                        int cost = ShipItemInfo.GetCostValue();

                        // buffValue is read in hundredths of a percent. Example: buffValue 2000
                        // shows 20 in the text, and a cost of 500 loses 500 × 2000 × 0.0001 = 100,
                        // so the popup shows 400.
                        var discountData = TableManager.instance.tableDataWorldBuffEvent.GetDataTwoKey(data.reference_id);
                        if(discountData != null)
                        {
                            desc = desc.Replace("[n1]", (discountData.buffValue * 0.01f).ToString());
                            float discount = cost * discountData.buffValue * 0.0001f;
                            cost -= (int)discount;
                        }   

                        CommonMethod.CreateEventOpenPopupTwoButtonCost(title, desc, 
                        cost, CostID, "IDS_System_ShopBuyButton".ToLocalizeString(), () => { CommonMethod.CreateEventClosePopupTwoButtonCost(); BuyItem(null); }, 
                        null, curreceivetype, false);
                    }
                    else if (buffType == SupportManager.SpecialEventBuffType.PURCHASELIMIT_INIT)
                    {
                        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(title, desc, "IDS_System_Button_Reset".ToLocalizeString(), "IDS_System_Button_Cancel".ToLocalizeString(), 
                        () => 
                        { 
                            CommonMethod.CreateEventCloseTitlePopup_OneBtn(); 
                            WorldMap_PacketManager.instance.SendPacket(new Request_Shop_PPurChaseLimit_Init(WorldMap_CM_Protocol.CM_SHOP_PPURCHASELIMIT_INIT, ShipItemInfo.id));
                        }, 
                        () => { CommonMethod.CreateEventCloseTitlePopup_OneBtn(); }, eTitlePopupTwoBtn_Type.DEFAULT);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Locks buying for one second, prepares the gacha retry button for gacha items, picks the
    /// result callback by play_open_scene, then sends either the in-app reserve request (cash
    /// items) or the shop buy request.
    /// </summary>
    private void BuyItem(EventManager.EventParam param_) {
        enable_buying = false;
        Invoke("EnableBuy", 1.0f);
        // A fresh purchase is not a retry, so GachaDataSetting will not run retryInit for it.
        RetryCheck = false;
        // Open scenes 1 and 2 are gacha items: the retry button gets the retry price and the
        // currency icon from the wealth table (cost_id) or the material table (ticket_id).
        if (ShipItemInfo.play_open_scene.Equals(1) || ShipItemInfo.play_open_scene.Equals(2))
        {
            GachaTitle = ShipItemInfo.desc.ToLocalizeString();
            Costlabel.text = ShipItemInfo.GetRetryCostValue().ToString();
            if (ShipItemInfo.cost_id != 0)
            {
                var data = TableManager.instance.tableDataWealth.GetData(ShipItemInfo.cost_id);
                if (data != null)
                {
                    CommonMethod.SetSprite(CostType, data.IconImage);
                }
            }
            else
            {
                var data = TableManager.instance.tableMaterialItem.GetData(ShipItemInfo.ticket_id);
                if (data != null)
                {
                    CommonMethod.SetSprite(CostType, data.spriteName);
                }
            }

        }
        //if 가챠 상품이면
        StoreData.DelPacketResult = null;
        if (ShipItemInfo.play_open_scene.Equals(1))
        {
            StoreData.DelPacketResult = PacketResultClickedBuyItemGacha;
        }
        else if(ShipItemInfo.play_open_scene.Equals(2))
        {
            StoreData.DelPacketResult = PacketResultClickedBuyItemGachaGold;
        }
        else
        {
            StoreData.DelPacketResult = PacketResultClickedBuyItem;
        }

        if (StoreData.DelPacketResult != null) {
            //캐쉬형 상품이면
            if (ShipItemInfo.purchase_id != 0) {
                var data = TableManager.instance.tableDataPurchaseID.GetData(ShipItemInfo.purchase_id);
                if(data != null) {
                    // The request ends up with the QuickSDKStore market type and the
                    // Purchase_Code_AOS product code.
                    MarketType type = MarketType.GooglePlayStore;
                    string code = data.Purchase_Code_AOS;
                    type = MarketType.QuickSDKStore;

                    LogMgr.Log(LogEnum.Default, "CM_SHOP_INAPP_RESERVE " + type + " " + code);
                    WorldMap_PacketManager.instance.SendPacket(new Request_Shop_InApp_Reserve(WorldMap_CM_Protocol.CM_SHOP_INAPP_RESERVE, (byte)type, code));

                    PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE.ToString(),
                    (object result) => {
                        Receive_Shop_InApp_Reserve recv = result as Receive_Shop_InApp_Reserve;
                        if(recv != null) {
                            LogMgr.Log(LogEnum.Default, "SM_SHOP_INAPP_RESERVE " + recv.result.wstrProductID + " " + recv.result.wstrOrderID);

                            QuickSDKEventHandler.instance.BuyProduct(recv.result.wstrOrderID,
                                                                 recv.result.wstrProductID, ShipItemInfo);
                        }
                    }, null);
                }
            }
            else {
                // Non-cash items send the store version, item id, shop type and cost type; the
                // reply reaches the callback through Event_MMO_Reward_Packet_Received.
                if(WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy(
                    WorldMap_CM_Protocol.CM_SHOP_BUY, (uint)StoreData.version, (uint)ShipItemInfo.id, (byte)ShipItemInfo.shop_type,
                    (byte)ShipItemInfo.GetCostType()));
            }
        }
    }
    #region 스토어

    /// <summary>
    /// _shortcutClick : 툴팁에서 샵 클릭인지
    /// </summary>
    /// <param name="_shortcutClick"></param>
    public void OpenStore(bool _shortcutClick = false) {
        StoreSetting();
        GachaObjSetting();
        StoreUI.SetActive(true);
        GachaObj.SetActive(false);
        GachaMenu.SetActive(false);
        Card2DLoot.SetActive(false);
        GroupShopEvent.SetActive(false);
        StoreBG.SetActive(true);
        lbTitle.text = "IDS_Shop_Title".ToLocalizeString();
        shortcutClick = _shortcutClick;

        UI_Chatting.instance.StopChat_UI();

        if(TutorialManager.instance.IsTutorial())
            TutorialManager.instance.TouchTutorialNextStep();

        // Clears any lock left over from a buy made before the store was closed.
        enable_buying = true;
        SupportManager.instance.OpenUI(UI_STATE.STORE, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Chooses the starting category: the category set by a shortcut, else the default, overridden
    /// when the store was opened from a product notice.
    /// </summary>
    void StoreSetting() {
        IsShop = true;

        CommonMethod.CreateEventCloseNotice();
        CommonMethod.CreateEventClosePopupAreaName();

        #region go to category by showshopcategory
        // -1 means no shortcut category was set, which falls back to 50.
        int initialCategory = CommonMethod.showshopcategory == -1?50:CommonMethod.showshopcategory;
        if (SupportManager.instance.showStoreFromProductNotice == true)
        {
            // Notice rows are read by ids 1 through GetCount, and the first row whose noticeLevel
            // matches decides the category.
            for (int i = 0; i < TableManager.instance.tableDataProductNotice.GetCount(); ++i)
            {
                TableDataProductNotice noticeData = TableManager.instance.tableDataProductNotice.GetData(i+1);
                if (noticeData != null)
                {
                    if (noticeData.noticeLevel == SupportManager.instance.showProductNoticeLevel)
                    {
                        initialCategory = noticeData.moveShopCategory;
                        break;
                    }
                }
            }

            // Both notice flags are cleared so the next open is not redirected again.
            SupportManager.instance.showProductNoticeLevel = -1;
            SupportManager.instance.showStoreFromProductNotice = false;
        }
        CommonMethod.showshopcategory = initialCategory;
        
        Init(initialCategory);
        #endregion

        TopInfoSetting();
    }

    /// <summary>
    /// Instantiates the store and gacha prefabs under this object and caches every child it uses. A
    /// missing object logs an error and returns false at once, leaving the fields after it unset.
    /// </summary>
    bool StoreObjSetting() {
        StoreUI = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreUI/UI_StoreRenewal", true, false)) as GameObject;
        if(StoreUI == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoreUI Load Fail");
            return false;
        }

        StoreUI.transform.parent = this.transform;

        GachaObj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreGacha/Gacha", true, false)) as GameObject;
        if(GachaObj == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - GachaObj Load Fail");
            return false;
        }

        GachaObj.transform.parent = this.transform;

        Transform child = null;

        child = StoreUI.transform.Find("Panel_TopMenu");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Panel_TopMenu is null");
            return false;
        }

        top_menu = child.gameObject;

        child = null;
        child = StoreUI.transform.Find("PanelSelectMenu");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelSelectMenu is null");
            return false;
        }

        SelectMenu = child.gameObject;

        child = null;
        child = StoreUI.transform.Find("PanelStoreItemsInfo");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelStoreItemsInfo is null");
            return false;
        }

        StoreItemsInfo = child.gameObject;

        child = null;
        child = StoreUI.transform.Find("Panel_Gacha");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Panel_Gacha is null");
            return false;
        }

        GachaMenu = child.gameObject;

        child = null;
        child = GachaObj.transform.Find("StoneTablet");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoneTablet is null");
            return false;
        }

        DragonTablet = child.gameObject;

        child = null;
        child = DragonTablet.transform.Find("DragonStone_control/eff_StoneIdle"); // 아이들 이펙트
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - eff_StoneIdle is null");
            return false;
        }

        StonIdleEff = child.gameObject;
        StonIdleEff.SetActive(false);

        // Three break effects, one per stone break step, all start hidden.
        for(int i = 0; i < 3; i++) {
            child = null;
            child = DragonTablet.transform.Find("Effect/eff_break" + i.ToString()); // 깨질때 발생할 이펙트
            if(child == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - eff_break{0} is null", i);
                return false;
            }

            StoneBreakEff[i] = child.gameObject;
            StoneBreakEff[i].SetActive(false);
        }

        child = null;
        child = GachaObj.transform.Find("StoneTablet_start"); // 가챠돌 제어 하는 Object
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoneTablet_start is null");
            return false;
        }

        CameraController = child.GetComponent<Animator>();
        if(CameraController == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoneTablet_start - Animator Component is null");
            return false;
        }

        child = null;
        child = GachaMenu.transform.Find("btn_GachaOpenStart");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - btn_GachaOpenStart is null");
            return false;
        }

        GachaButtons[(int)GachaButton.Break] = child.gameObject;

        child = null;
        child = GachaMenu.transform.Find("btn_GachaCardAllOpen");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - btn_GachaCardAllOpen is null");
            return false;
        }

        GachaButtons[(int)GachaButton.AllOpen] = child.gameObject;

        child = null;
        child = GachaMenu.transform.Find("btn_GachaClose");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - btn_GachaClose is null");
            return false;
        }

        GachaButtons[(int)GachaButton.Close] = child.gameObject;

        child = null;
        child = GachaMenu.transform.Find("btn_GachaCardSkip");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - btn_GachaCardSkip is null");
            return false;
        }

        GachaButtons[(int)GachaButton.Skip] = child.gameObject;

        child = null;
        child = GachaMenu.transform.Find("btn_GachaRetry");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - btn_GachaRetry is null");
            return false;
        }

        GachaButtons[(int)GachaButton.Retry] = child.gameObject;

        child = null;
        child = GachaButtons[(int)GachaButton.Retry].transform.Find("txt_RetryCost");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - txt_RetryCost is null");
            return false;
        }

        Costlabel = child.GetComponent<UILabel>();

        if(Costlabel == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - txt_RetryCost - UILabel Component is null");
            return false;
        }

        child = null;
        child = GachaButtons[(int)GachaButton.Retry].transform.Find("img_costType");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - img_costType is null");
            return false;
        }

        CostType = child.GetComponent<UISprite>();

        if(CostType == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - img_costType - UISprite Component is null");
            return false;
        }

        child = null;
        child = GachaObj.transform.Find("CardMain");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - CardMain is null");
            return false;
        }

        CardObjMother = child.gameObject;

        // eff_MainCard0..2 fill MainCardEff slots 0–2; slot 3 is filled from eff_Rotation below.
        for(int i = 0; i < 3; i++) {
            child = null;
            child = CardObjMother.transform.Find("Card_control001/Effect/eff_MainCard" + i.ToString()); // 중앙에 나온 카드 이펙트
            if(child == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - eff_MainCard{0} is null", i);
                return false;
            }

            MainCardEff[i] = child.gameObject;
            MainCardEff[i].SetActive(false);
        }

        child = null;
        child = GachaObj.transform.Find("Effect/eff_Rotation");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - eff_Rotation is null");
            return false;
        }
        MainCardEff[3] = child.gameObject;
        MainCardEff[3].SetActive(false);

        child = null;
        child = CardObjMother.transform.Find("Card_A");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Card_A is null");
            return false;
        }

        CardSkinned = child.GetComponent<SkinnedMeshRenderer>();
        if(CardSkinned == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Card_A - SkinnedMeshRenderer Component is null");
            return false;
        }

        // Read before any animation runs, so CardEffectClear can restore this emit color after
        // each reveal.
        BaseEmitColor = CardSkinned.materials[(int)MainCardMesh.CARDBODY].GetColor("_Emit");

        // Only checks that both normal and rare effects have a card border mesh; nothing is
        // cached.
        for(int i = 0; i < 2; i++) {
            child = null;
            child = MainCardEff[i].transform.Find("Mesh_CardColor001"); // 가챠 카드 이펙트의 카드외형 테두리 
            if(child == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_CardColor001 is null" );
                return false;
            }
        }

        child = null;
        child = MainCardEff[1].transform.Find("Mesh_LightRay001/Mesh_LightRay001a"); // 화려한 연출에서 빛나는 빛 이펙트
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_LightRay001/Mesh_LightRay001a is null");
            return false;
        }

        // RareCardEffectMesh 0–2 are the light ray, back aura and front aura of the rare effect,
        // recolored per break step by MainCardColorEffChange.
        RareCardEffectMesh[0] = child.GetComponent<MeshRenderer>();
        if(RareCardEffectMesh[0] == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_LightRay001/Mesh_LightRay001a - MeshRenderer Component is null");
            return false;
        }

        child = null;
        child = MainCardEff[1].transform.Find("Mesh_AuraBack001"); // 화려한 이펙트 연출에서 카드돌렸을때 나오는 그라운드 이펙트
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_AuraBack001 is null");
            return false;
        }

        RareCardEffectMesh[1] = child.GetComponent<MeshRenderer>();
        if(RareCardEffectMesh[1] == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_AuraBack001 - MeshRenderer Component is null");
            return false;
        }
        child.GetComponent<MeshAnimation>().Init();

        child = null;
        child = MainCardEff[1].transform.Find("Mesh_AuraFront001"); // 화려한 연출에서 카드를 보기위해 카드를 4가지로 찢을때 발생하는 그라운드 이펙트
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_AuraFront001 is null");
            return false;
        }

        RareCardEffectMesh[2] = child.GetComponent<MeshRenderer>();
        if(RareCardEffectMesh[2] == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Mesh_AuraFront001 - MeshRenderer Component is null");
            return false;
        }
        child.GetComponent<MeshAnimation>().Init();

        // The 3D card CardN and the 2D card CardN share slot N.
        for(int i = 0; i < 11; i++) {
            child = null;
            child = GachaObj.transform.Find("3D_Cards/Card" + i.ToString());
            if(child == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - 3D_Cards/Card{0} is null", i);
                return false;
            }

            CardObj3D[i] = child.gameObject;

            child = null;
            child = StoreUI.transform.Find("2D_Cards/Card" + i.ToString());
            if(child == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - 2D_Cards/Card{0} is null", i);
                return false;
            }

            CardObj2D[i] = child.gameObject;
        }

        // Camera
        child = null;
        child = GachaObj.transform.Find("StoneTablet_start/Rapid_Camera_1/Camera"); // 가챠 중앙 돌오브젝트가 붙어있는 Object의 세부 Object
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoneTablet_start/Rapid_Camera_1/Camera is null");
            return false;
        }

        gachaCam = child.GetComponent<Camera>();
        if(gachaCam == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - StoneTablet_start/Rapid_Camera_1/Camera - Camera Component is null");
            return false;
        }

        child = null;
        child = StoreUI.transform.Find("2D_Cards");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - 2D_Cards is null");
            return false;
        }

        Card2DLoot = child.gameObject;

        UIButton btn = null;
        EventDelegate delegateFunction = new EventDelegate(OnclickGachaOpenStart);

        // Break, AllOpen and Close share one delegate; OnclickGachaOpenStart decides what to do
        // from gachaState.
        for(int i = 0; i < 3; i++) {
            btn = null;
            btn = GachaButtons[i].GetComponent<UIButton>();
            if(btn == null) {
                LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - GachaButtons[{0}] - UIButton Component is null", i);
                return false;
            }

            btn.onClick.Add(delegateFunction);
        }

        btn = null;
        btn = GachaButtons[3].GetComponent<UIButton>();
        if(btn == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - GachaButtons[3] - UIButton Component is null");
            return false;
        }

        EventDelegate delegate1 = new EventDelegate(AniSkip);
        btn.onClick.Add(delegate1);

        child = null;
        btn = null;
        child = top_menu.transform.Find("BackGroup/Btn_Back");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - BackGroup/Btn_Back is null");
            return false;
        }

        btn = child.GetComponent<UIButton>();
        if(btn == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - BackGroup/Btn_Back - UIButton Component is null");
            return false;
        }

        EventDelegate delegate2 = new EventDelegate(BackButton);
        btn.onClick.Add(delegate2);

        btn = null;
        btn = GachaButtons[4].GetComponent<UIButton>();
        if(btn == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - GachaButtons[4] - UIButton Component is null");
            return false;
        }

        EventDelegate ReTryDelegate = new EventDelegate(ReTry);
        btn.onClick.Add(ReTryDelegate);

        child = null;
        btn = null;
        child = top_menu.transform.Find("BackGroup/Group_Helper/Btn_Helper");
        
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Group_Helper/Btn_Helper is null");
            return false;
        }

        btn = child.GetComponent<UIButton>();
        if(btn == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - Group_Helper/Btn_Helper - UIButton Component is null");
            return false;
        }

        EventDelegate HelperDelegate = new EventDelegate(HelperButton);
        btn.onClick.Add(HelperDelegate);

        // Hidden until Init shows it.
        HelperObject = top_menu.transform.Find("BackGroup/Group_Helper");
        HelperObject.gameObject.SetActive(false);

        child = null;
        child = top_menu.transform.Find("BackGroup/LB_PageName");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - BackGroup/LB_PageName is null");
            return false;
        }

        lbTitle = child.GetComponent<UILabel>();
        if(lbTitle == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - BackGroup/LB_PageName - UILabel Component is null");
            return false;
        }

        child = null;
        child = GachaMenu.transform.Find("itemChange");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange is null");
            return false;
        }

        ItemChangeObj = child.gameObject;

        child = null;
        child = ItemChangeObj.transform.Find("EquipButton/EquipButtonLabel");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange - EquipButton/EquipButtonLabel is null");
            return false;
        }

        ItemChangeBtnLabel = child.GetComponent<UILabel>();
        if(ItemChangeBtnLabel == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange - EquipButton/EquipButtonLabel - UILabel Component is null");
            return false;
        }

        child = null;
        child = ItemChangeObj.transform.Find("txt_ItemChange");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange - txt_ItemChange is null");
            return false;
        }

        ItemChangeTitleLabel = child.GetComponent<UILabel>();
        if(ItemChangeTitleLabel == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange - txt_ItemChange - UILabel Component is null");
            return false;
        }


        child = null;
        child = ItemChangeBtnLabel.transform.parent;
        UIButton GachaItemChangeBtn = child.GetComponent<UIButton>();
        if(GachaItemChangeBtn == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - PanelGacha - ItemChange - EquipButton - UIbutton Component is null");
            return false;
        }
        EventDelegate GachaItemChangeBtnClickDelegate = new EventDelegate(EquipItemChangeBtnClick);
        GachaItemChangeBtn.onClick.Add(GachaItemChangeBtnClickDelegate);

        ItemChangeObj.SetActive(false);

        child = null;
        child = StoreUI.transform.Find("SpriteBG");

        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreMAnager - StoreObjSetting - SpriteBG is null");
            return false;
        }

        StoreBG = child.gameObject;

        #region 이벤트샵 아웃겜 추가
        child = null;
        child = StoreUI.transform.Find("PanelStoreItemsInfo/Group_ShopEvent");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent is null");
            return false;
        }
        GroupShopEvent = child.gameObject;

        child = null;
        child = StoreUI.transform.Find("PanelStoreItemsInfo/Group_ShopEvent/LB_EventDesc");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - LB_EventDesc is null");
            return false;
        }

        EventDescLabel = child.GetComponent<UILabel>();
        if(EventDescLabel == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - LB_EventDesc - UILabel is null");
            return false;
        }

        child = null;
        child = StoreUI.transform.Find("PanelStoreItemsInfo/Group_ShopEvent/LB_Time");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - LB_Time is null");
            return false;
        }

        EventTimeLabel = child.GetComponent<UILabel>();
        if(EventTimeLabel == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - LB_Time - UILabel is null");
            return false;
        }

        child = null;
        child = StoreUI.transform.Find("PanelStoreItemsInfo/Group_ShopEvent/Icon");
        if(child == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - Icon is null");
            return false;
        }

        EventIcon = child.GetComponent<UISprite>();
        if(EventIcon == null) {
            LogMgr.LogError(LogEnum.Default, "UI_StoreManager - StoreObjSetting - Group_ShopEvent - Icon - UISprite is null");
            return false;
        }
        #endregion            
        
        return true;
    }

    /// <summary>
    /// Applies localized captions to the equip-change button and the skip, close and retry buttons.
    /// </summary>
    void StoreObjectLocalTextSetting()
    {
        if (ItemChangeBtnLabel != null)
        {
            ItemChangeBtnLabel.text = "IDS_Option_5012".ToLocalizeString();
        }

        if (GachaButtons[3].transform.Find("Label") != null)
        {
            GachaButtons[3].transform.Find("Label").GetComponent<UILabel>().text = "IDS_Gatcha_Btn_Skip_01".ToLocalizeString();
        }

        if (GachaButtons[2].transform.Find("txt_CloseButton").GetComponent<UILabel>() != null)
        {
            GachaButtons[2].transform.Find("txt_CloseButton").GetComponent<UILabel>().text = "IDS_System_Button_Accept".ToLocalizeString();
        }

        if (GachaButtons[4].transform.Find("txt_RetryButton") != null)
        {
            GachaButtons[4].transform.Find("txt_RetryButton").GetComponent<UILabel>().text = "IDS_Gatcha_Btn_BuyAgain".ToLocalizeString();
        }
    }

    /// <summary>
    /// Runs on each OpenStore after StoreObjSetting has cached the objects. Each card gets its own
    /// instantiated material copies, so the per-grade colors set later on one card leave the other
    /// cards and the loaded assets unchanged.
    /// </summary>
    void GachaObjSetting() {
        var child = DragonTablet.transform.Find("StoneTablet"); // 가챠 카드를 제어할 Animator의 Object
        if(child == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - StoneTablet is null");
        }

        stoneMesh = child.GetComponent<SkinnedMeshRenderer>(); // 가챠카드 제어 Animator의 Component
        if(stoneMesh == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - StoneTablet - SkinnedMeshRenderer is null");
        }

        MoterCardAnim = CardObjMother.GetComponent<Animator>();     // 카드묶음 OBJ Animator
        if(MoterCardAnim == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - MoterCardAnim - Animator is null");
        }

        DragonTabletAnim = DragonTablet.GetComponent<Animator>();   // 가챠돌 애니메이터 컨트롤 OBJ Animator
        if(DragonTabletAnim == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - DragonTabletAnim - Animator is null");
        }

        for(int i = 0; i < 11; i++) {
            CardOpen[i] = false;                                                // 카드 열렸는지 체크용
            CardAnim[i] = CardObj3D[i].GetComponent<Animator>();
            if(CardAnim[i] == null) {
                LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - CardObj {0} - Animator is null", i);
            }

            CardDatas[i] = CardObj2D[i].transform.Find("Info").GetComponent<UI_ItemObjectSlot>();   // 카드 별 2D Object 
            if(CardDatas[i] == null) {
                LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - CardObj {0} - UI_InvenItemSlot is null", i);
            }

            // The prefab layout is stored before any animation moves the cards.
            CardPosition[i] = CardObj3D[i].transform.localPosition;     // 카드 포지션 미리 확인
            itemCardSkieend[i] = CardObj3D[i].transform.Find("Card_B").GetComponent<SkinnedMeshRenderer>();
            itemCardSkieend[i].material = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/CardMaterial", true, false) as Material);
            itemCardNormalEffMesh[i] = CardObj3D[i].transform.Find("Card_control/NormalEff/Mesh_CardColor002").GetComponent<MeshRenderer>();
            itemCardNormalEffMesh[i].materials[0] = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/ItemCardMatrial0", true, false) as Material);
            itemCardNormalEffMesh[i].materials[1] = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/ItemCardMatrial1", true, false) as Material);
            itemCardNormalEffMesh[i].transform.parent.gameObject.SetActive(false);
            itemCardLightMesh[i] = CardObj3D[i].transform.Find("Card_control/RareEff/Mesh_LightRay001/Mesh_LightRay001a").GetComponent<MeshRenderer>();
            itemCardLightMesh[i].material = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/ItemCardRayMaterial", true, false) as Material);
            itemCardBackMesh[i] = CardObj3D[i].transform.Find("Card_control/RareEff/Mesh_AuraBack001").GetComponent<MeshRenderer>();
            itemCardBackMesh[i].material = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/ItemCardAuraMaterial", true, false) as Material);
            itemCardBackMesh[i].GetComponent<MeshAnimation>().Init();
            itemCardFrondMesh[i] = CardObj3D[i].transform.Find("Card_control/RareEff/Mesh_AuraFront001").GetComponent<MeshRenderer>();
            itemCardFrondMesh[i].material = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Store/StoreCardMaterial/ItemCardAuraMaterial", true, false) as Material);
            itemCardFrondMesh[i].transform.parent.gameObject.SetActive(false);
            itemCardFrondMesh[i].GetComponent<MeshAnimation>().Init();
        }

        child = GachaMenu.transform.Find("btn_GachaOpenStart/TouchBG/txt_TouchStone");
        if(child.gameObject == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - txt_TouchStone object is null");
        }

        TouchStone = child.gameObject.GetComponent<UILabel>(); // Label 깨기
        if(TouchStone == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - txt_TouchStone UILabel Component is null");
        }

        child = GachaMenu.transform.Find("btn_GachaOpenStart/GachaInfoBG/txt_GachaInfo");
        if(child.gameObject == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - txt_GachaInfo object is null");
        }

        GachaInfo = child.gameObject.GetComponent<UILabel>(); // Label 설명
        if(GachaInfo == null) {
            LogMgr.Log(LogEnum.Default, "UI_StoreManager - GachaObjSetting - txt_GachaInfo UILabel Component is null");
        }

        GachaInfoTitle = GachaMenu.transform.Find("btn_GachaOpenStart/GachaInfoTitle").gameObject;
        GachaTitleLabel = GachaInfoTitle.transform.Find("GachaTitleLabel").GetComponent<UILabel>();
        // Kept active while the scene is prepared; OpenStore hides it again right after this call.
        Card2DLoot.SetActive(true);
    }

    /// <summary>
    /// Creates one color set per item grade 1–7. Light ray channels are written as 0–255 values
    /// divided by 255; the aura colors are stored as written.
    /// </summary>
    void ColorDataSetting() {
        CardColorData data = new CardColorData();
        data.LightRayColor = new Color(1.0f, 144.0f / 255.0f, 47.0f / 255.0f, 152.0f / 255.0f);
        data.AuraFrontColor = new Color(47.0f, 24.5f, 4.7f, 1);
        data.AuraBackColor = new Color(47.0f, 24.5f, 4.7f, 1);
        DicCardColorData.Add(1, data);

        data = new CardColorData();
        data.LightRayColor = new Color(102.0f / 255.0f, 1.0f, 43.0f / 255.0f, 180.0f / 255.0f);
        data.AuraFrontColor = new Color(19.5f, 80.0f, 8.0f, 1.0f);
        data.AuraBackColor = new Color(19.5f, 80.0f, 8.0f, 1.0f);
        DicCardColorData.Add(2, data);

        data = new CardColorData();
        data.LightRayColor = new Color(28.0f / 255.0f, 94.0f / 255.0f, 1.0f, 187.0f / 255.0f);
        data.AuraFrontColor = new Color(8.0f, 29.0f, 80.6f, 1.0f);
        data.AuraBackColor = new Color(8.0f, 29.0f, 80.6f, 1.0f);
        DicCardColorData.Add(3, data);

        data = new CardColorData();
        data.LightRayColor = new Color(51.0f / 255.0f, 62.0f / 255.0f, 1.0f, 198.0f / 255.0f);
        data.AuraFrontColor = new Color(19.7f, 8.0f, 80.6f, 1.0f);
        data.AuraBackColor = new Color(19.7f, 8.0f, 80.6f, 1.0f);
        DicCardColorData.Add(4, data);

        data = new CardColorData();
        data.LightRayColor = new Color(1.0f, 144.0f / 255.0f, 47.0f / 255.0f, 152.0f / 255.0f);
        data.AuraFrontColor = new Color(80.6f, 42.0f, 8.0f, 1.0f);
        data.AuraBackColor = new Color(80.6f, 42.0f, 8.0f, 1.0f);
        DicCardColorData.Add(5, data);

        data = new CardColorData();
        data.LightRayColor = new Color(1.0f, 102.0f / 255.0f, 0, 151.0f / 255.0f);
        data.AuraFrontColor = new Color(49.0f, 9.0f, 0, 1.0f);
        data.AuraBackColor = new Color(49.0f, 9.0f, 0, 1.0f);
        DicCardColorData.Add(6, data);

        data = new CardColorData();
        data.LightRayColor = new Color(1.0f, 33.0f / 255.0f, 33.0f / 255.0f, 203.0f / 255.0f);
        data.AuraFrontColor = new Color(80.0f, 8.0f, 8.0f, 1.0f);
        data.AuraBackColor = new Color(80.0f, 8.0f, 8.0f, 1.0f);
        DicCardColorData.Add(7, data);
    }

    /// <summary>
    /// Prepares and starts the reveal for the received items: resets the scene, fills the 2D cards
    /// with the best item featured in slot 0, sets the break-step colors from that item's grade,
    /// checks for equip upgrades, swaps the store panels for the gacha menu and starts the stone
    /// animation.
    /// </summary>
    void GachaDataSetting(List<CommonClass.ItemInfo> lst_item_info_, bool GoldGacha)
    {
        // Results that arrive after the store has closed are not shown.
        if(!IsShop) return;

        // 가챠 리트라이이면 팝업을 초기화 하고 시작한다
        if(RetryCheck) {
            retryInit();
        }

        // The store popup is reset through SupportManager before the gacha scene is shown.
        SupportManager.instance.SceneSetting(PopupName.Store, false);
        IsGoldSton = GoldGacha;

        GachaObj.SetActive(true);

        // Rebind puts the three animators back to their default state, so a new reveal starts from
        // the beginning.
        CameraController.Rebind();
        MoterCardAnim.Rebind();
        DragonTabletAnim.Rebind();

        CardEffectClear();

        // StoneMaterial[1] is the gold stone and [0] the normal one; the length checks leave the
        // current material when the array is shorter.
        if(GoldGacha) {
            if(StoneMaterial.Length > 1) {
                stoneMesh.material = StoneMaterial[1];
            }
        }
        else {
            if(StoneMaterial.Length > 0) {
                stoneMesh.material = StoneMaterial[0];
            }
        }

        GachaTitleLabel.text = GachaTitle;


        DragonTabletAnim.SetBool("Skip", false);
        gachaCam.transform.localPosition = Vector3.zero;
        gachaState = GachaState.None;
        int tmplistcount = lst_item_info_.Count;
        curtype = GachaType.None;
        BreakStep = 0;
        TouchStone.transform.parent.gameObject.SetActive(false);
        GachaInfo.transform.parent.gameObject.SetActive(false);
        GachaInfoTitle.gameObject.SetActive(false);
        
        ItemChangeObj.SetActive(false);
        // All 3D cards start hidden and face-down; CardChange or CardMoveStart shows them later.
        for(int i = 0; i < 11; i++) {
            if(i < CardObj3D.Length) {
                CardObj3D[i].SetActive(false);
                CardObj3D[i].transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            if(i < CardOpen.Length)
                CardOpen[i] = false;
        }

        CardObjMother.SetActive(false);
        
        // Exactly one item gives the single-card flow; any other count, including zero, uses the
        // 11-slot flow.
        if(tmplistcount.Equals(1))
        {
            curtype = GachaType.One;
            if(CardDatas.Length > 0 && lst_item_info_.Count > 0)
            {
                CardDatas[0].SetSlotData(lst_item_info_[0], ItemSlotSize.Big);
                CardDatas[0].SetViewOnly(true);
                FirstCardColorEffSetting(lst_item_info_[0].grade);
                if(arrItemCardGrade.Length > 0)
                {
                    arrItemCardGrade[0] = lst_item_info_[0].grade;
                }
            }

            if(GoldGacha) {
                GradeEffectCheck = true;
            }
            else {
                GradeEffectCheck = false;
            }
        }
        else
        {
            curtype = GachaType.Ten;

            // Finds the featured item: the highest grade, with ties going to the higher table_id.
            // Example: grades 3, 1, 5, 5 with table ids 10, 20, 30, 40 pick index 3 (grade 5, id
            // 40).
            int idx = 0;
            int cardgradebase = 0;
            CommonClass.ItemInfo itemdata = null;

            if(lst_item_info_.Count > 0)
            {
                itemdata = lst_item_info_[0];
                cardgradebase = lst_item_info_[0].grade;
                if(arrItemCardGrade.Length > 0)
                {
                    arrItemCardGrade[0] = lst_item_info_[0].grade;
                }
            }

            for(int i = 1; i < 11; i++)
            {
                if(i < lst_item_info_.Count)
                {
                    if(lst_item_info_[i].grade > cardgradebase)
                    {
                        idx = i;
                        itemdata = lst_item_info_[i];
                        cardgradebase = lst_item_info_[i].grade;
                    }
                    else if(lst_item_info_[i].grade == cardgradebase && lst_item_info_[i].table_id > itemdata.table_id)
                    {
                        idx = i;
                        itemdata = lst_item_info_[i];
                        cardgradebase = lst_item_info_[i].grade;
                    }

                    if(arrItemCardGrade.Length > 0)
                    {
                        arrItemCardGrade[i] = lst_item_info_[i].grade;
                    }
                }
            }

            // Swaps grades so slot 0 holds the featured grade. In the example above,
            // arrItemCardGrade[0] becomes 5 and [3] becomes 3.
            int chage = 0;
            if(idx < arrItemCardGrade.Length)
            {
                chage = arrItemCardGrade[0];
                arrItemCardGrade[0] = arrItemCardGrade[idx];
                arrItemCardGrade[idx] = chage;
            }
             

            if(CardDatas.Length > 0 && idx < lst_item_info_.Count)
            {
                CardDatas[0].SetSlotData(lst_item_info_[idx], ItemSlotSize.Big);
                CardDatas[0].SetViewOnly(true);
            }

            // The 2D slots mirror the swap: the slot that held the featured item now shows item 0,
            // and the other slots keep their own items.
            for(int i = 1; i < 11; i++)
            {
                if(i < CardDatas.Length )
                {
                    if(i.Equals(idx))
                    {
                        if(lst_item_info_.Count > 0)
                        {
                            CardDatas[i].SetSlotData(lst_item_info_[0], ItemSlotSize.Big);
                        }
                    }
                    else if(i < lst_item_info_.Count)
                    {
                        CardDatas[i].SetSlotData(lst_item_info_[i], ItemSlotSize.Big);
                    }
                    CardDatas[i].SetViewOnly(true);
                }
            }
            // Break-step texts and colors follow the featured card's grade.
            FirstCardColorEffSetting(cardgradebase);

            if(GoldGacha)
            {
                GradeEffectCheck = true;
            }
            else
            {
                GradeEffectCheck = false;
            }
        }


        EquipItemChangeChecker(lst_item_info_);

        // The store panels are hidden while the gacha menu and 2D cards are shown.
        top_menu.gameObject.SetActive(false);
        SelectMenu.SetActive(false);
        StoreItemsInfo.SetActive(false);
        GachaMenu.SetActive(true);
        Card2DLoot.SetActive(true);
        StoreBG.SetActive(false);

        // All action buttons start hidden; CardAni shows the break button once the zoom ends.
        if(0 < GachaButtons.Length)
            GachaButtons[0].SetActive(false);
        if(1 < GachaButtons.Length)
            GachaButtons[1].SetActive(false);
        if(2 < GachaButtons.Length)
            GachaButtons[2].SetActive(false);
        if(3 < GachaButtons.Length)
            GachaButtons[3].SetActive(false);
        if(4 < GachaButtons.Length)
            GachaButtons[4].SetActive(false);

        StoneAniStart();


    }

    /// <summary>
    /// Decides whether to offer the equip-change button. A multi pull keeps the best item per equip
    /// slot by MainAbility (two helmets at 50 and 80 keep the 80) and collects those that would
    /// raise ability; a single pull checks only its one item.
    /// </summary>
    private void EquipItemChangeChecker(List<CommonClass.ItemInfo> lst_item_info_)
    {
        ItemChangeCh = false;
        if (curtype.Equals(GachaType.Ten))
        {
            ChangeEquipItemlist = null;
            ChangeEquipItemlist = new List<CommonClass.ItemInfo>();
            int lstcount = -1;
            for (int i = 0; i < lst_item_info_.Count; i++)
            {
                if (lst_item_info_[i].item_type.Equals(ProductType.Equip))
                {
                    lstcount = ChangeEquipItemlist.FindIndex(item => item.equip_item.EquipType.Equals(lst_item_info_[i].equip_item.EquipType));
                    if (lstcount.Equals(-1))
                    {
                        ChangeEquipItemlist.Add(lst_item_info_[i]);
                    }
                    else
                    {
                        if (lst_item_info_[i].equip_item.MainAbility.Value > ChangeEquipItemlist[lstcount].equip_item.MainAbility.Value)
                        {
                            ChangeEquipItemlist[lstcount] = lst_item_info_[i];
                        }
                    }
                }
            }
            listFind_ = new List<long>();
            for (int i = 0; i < ChangeEquipItemlist.Count; i++)
            {
                if (CommonMethod.CheckAbilityUP(ChangeEquipItemlist[i].equip_item))
                {
                    listFind_.Add(ChangeEquipItemlist[i].unique_id);
                    ItemChangeCh = true;
                }
            }
        }
        else
        {
            // In the single flow the item to equip is stored in baseEquipItem for
            // EquipItemChangeBtnClick.
            if (lst_item_info_[0].item_type.Equals(ProductType.Equip) && CommonMethod.CheckAbilityUP(lst_item_info_[0].equip_item))
            {
                baseEquipItem = lst_item_info_[0].equip_item;
                ItemChangeCh = true;
            }
        }

    }

    /// <summary>
    /// Sets the message and colors for each of the three break steps so the stone reveals the grade
    /// gradually. Example: grade 7 shows grade 3 colors at step 0, grade 5 at step 1 and grade 7 at
    /// step 2. RareEffectChangeCount is -1 for grade 1 and unknown grades, 1 for grade 2 and 0 for
    /// grades 3 and up.
    /// </summary>
    void FirstCardColorEffSetting(int grade)
    {
        switch(grade)
        {
            case 1:     // default
                RareEffectChangeCount = -1;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_1");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_1");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_1");

                ColorDuration[0] = DicCardColorData[1];
                ColorDuration[1] = DicCardColorData[1];
                ColorDuration[2] = DicCardColorData[1];
                break;
            case 2:     // 녹색
                RareEffectChangeCount = 1;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_1");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_2");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_2");

                ColorDuration[0] = DicCardColorData[1];
                ColorDuration[1] = DicCardColorData[2];
                ColorDuration[2] = DicCardColorData[2];
                break;
            case 3:     // 파란
                RareEffectChangeCount = 0;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_3");

                ColorDuration[0] = DicCardColorData[3];
                ColorDuration[1] = DicCardColorData[3];
                ColorDuration[2] = DicCardColorData[3];
                break;
            case 4:     // 보라
                RareEffectChangeCount = 0;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_4");

                ColorDuration[0] = DicCardColorData[3];
                ColorDuration[1] = DicCardColorData[3];
                ColorDuration[2] = DicCardColorData[4];
                break;
            case 5:     // 노랑
                RareEffectChangeCount = 0;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_5");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_5");

                ColorDuration[0] = DicCardColorData[3];
                ColorDuration[1] = DicCardColorData[5];
                ColorDuration[2] = DicCardColorData[5];
                break;
            case 6:     // 오렌지
                RareEffectChangeCount = 0;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_5");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_6");

                ColorDuration[0] = DicCardColorData[3];
                ColorDuration[1] = DicCardColorData[5];
                ColorDuration[2] = DicCardColorData[6];
                break;
            case 7:     // 빨강
                RareEffectChangeCount = 0;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_3");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_5");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_7");

                ColorDuration[0] = DicCardColorData[3];
                ColorDuration[1] = DicCardColorData[5];
                ColorDuration[2] = DicCardColorData[7];
                break;
            default:
                RareEffectChangeCount = -1;
                ColorDurationString[0] = GradeInfoString("IDS_Item_Grade_1");
                ColorDurationString[1] = GradeInfoString("IDS_Item_Grade_1");
                ColorDurationString[2] = GradeInfoString("IDS_Item_Grade_1");

                ColorDuration[0] = DicCardColorData[1];
                ColorDuration[1] = DicCardColorData[1];
                ColorDuration[2] = DicCardColorData[1];
                break;
        }
    }
    /// <summary>
    /// Joins the localized grade name and the reward description with a space.
    /// </summary>
    string GradeInfoString(string id)
    {
        string ret = string.Empty;
        string tmpstring1 = string.Empty;
        string tmpstring2 = string.Empty;

        tmpstring1 = id.ToLocalizeString();
        tmpstring2 = "IDS_Gatcha_Message_RewardDesc".ToLocalizeString();
        ret = string.Format("{0} {1}", tmpstring1, tmpstring2);

        return ret;

    }

    /// <summary>
    /// Puts the featured card's emit color back, clears the slot grades and returns every card's
    /// effects to the grade-1 colors with both effect groups hidden.
    /// </summary>
    void CardEffectClear()
    {
        CardSkinned.material.SetColor("_Emit", BaseEmitColor);
        for(int i = 0; i < 11; i++)
        {
            arrItemCardGrade[i] = 0;
            itemCardNormalEffMesh[i].transform.parent.gameObject.SetActive(false);
            itemCardLightMesh[i].material.SetColor("_TintColor", DicCardColorData[1].LightRayColor);
            itemCardFrondMesh[i].material.color = DicCardColorData[1].AuraFrontColor;
            itemCardBackMesh[i].material.color = DicCardColorData[1].AuraBackColor;

            itemCardBackMesh[i].transform.parent.gameObject.SetActive(false);
        }



    }
    /// <summary>
    /// Blocks the escape button and marks an animation as running, then starts the zoom-in;
    /// StoneAniZoomEnd waits for the zoom clip before the first break is allowed.
    /// </summary>
    void StoneAniStart() {
        if(SupportManager.instance != null) {
            SupportManager.instance.EscapeButtonState = false;
            SupportManager.instance.IsAnimation = true;
        }
        StonIdleEff.SetActive(true);
        GachaInfo.text = ColorDurationString[0];
        if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.START].SoundName))
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.START].SoundName, false));
        gachaState = GachaState.Zoom;
        CameraController.SetBool("Start", true);
        DragonTabletAnim.SetBool("Start", true);
        float time = Aniclip[2].length;
        StartCoroutine(StoneAniZoomEnd(time));
    }

    /// <summary>
    /// After the zoom clip, the Start flags are cleared, the card bundle and info labels appear,
    /// and CardAni enters Idle so the next click breaks the stone.
    /// </summary>
    IEnumerator StoneAniZoomEnd(float time) {
        yield return new WaitForSeconds(time);
        CameraController.SetBool("Start", false);
        DragonTabletAnim.SetBool("Start", false);
        CardObjMother.SetActive(true);
        TouchStone.transform.parent.gameObject.SetActive(true);
        GachaInfo.transform.parent.gameObject.SetActive(true);
        GachaInfoTitle.gameObject.SetActive(true);
        CardAni();
        yield return true;
    }

    /// <summary>
    /// Runs one stone break. Step 0 and 1 animate a break and then return to Idle through
    /// StoneBreak; step 2 sets Break, so clicks stop, and ends with BigCardRotation. The step's
    /// color and text are applied first, and the featured card switches to the rare effect when the
    /// step equals RareEffectChangeCount.
    /// </summary>
    void StoneBrake(int Step) {
        GachaButtons[(int)GachaButton.Skip].SetActive(false);
        StoneBreakEff[Step].SetActive(true);                    // 돌 깨질때 이펙트
        MainCardColorEffChange(Step);                               // 메인 카드 연출 색상
        GachaInfo.text = ColorDurationString[Step];

        if(Step.Equals(RareEffectChangeCount)) {
            MainCardEff[1].SetActive(true);
            MainCardEff[0].SetActive(false);
        }

        if(Step.Equals(0)) {
            if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.BRAKE1].SoundName))
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.BRAKE1].SoundName, false));
            DragonTabletAnim.SetBool("Break1", true);
            MoterCardAnim.SetBool("Break1", true);
            float time = Aniclip[3].length;
            StartCoroutine(StoneBreak(time, Step));
            BreakStep++;
        }
        else if(Step.Equals(1)) {
            if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.BRAKE2].SoundName))
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.BRAKE2].SoundName, false));
            DragonTabletAnim.SetBool("Break1", false);
            MoterCardAnim.SetBool("Break1", false);
            DragonTabletAnim.SetBool("Idle1", false);
            MoterCardAnim.SetBool("Idle1", false);
            MoterCardAnim.SetBool("Break2", true);
            DragonTabletAnim.SetBool("Break2", true);
            float time = Aniclip[4].length;
            // Stops a pending StoneBreak from the previous step so its late idle transition cannot
            // overwrite the Break2 flags.
            StopAllCoroutines();
            StartCoroutine(StoneBreak(time, Step));
            BreakStep++;
        }
        else if(Step.Equals(2)) {
            gachaState = GachaState.Break;
            StonIdleEff.SetActive(false);
            if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.BREAK3].SoundName))
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.BREAK3].SoundName, false));
            MoterCardAnim.SetBool("Break2", false);
            DragonTabletAnim.SetBool("Break2", false);
            DragonTabletAnim.SetBool("Idle2", false);
            MoterCardAnim.SetBool("Idle2", false);
            MoterCardAnim.SetBool("Break3", true);
            DragonTabletAnim.SetBool("Break3", true);
            // Also stops the previous step's pending StoneBreak before the final break;
            // GradeEffect, when needed, is started after this line so it survives.
            StopAllCoroutines();
            if(GradeEffectCheck) {
                StartCoroutine(GradeEffect());
            }
            float time = 1.0f;
            StartCoroutine(StoneBreak(time, Step));
        }
    }

    /// <summary>
    /// Colors the rare effect's light ray, back aura and front aura with the set chosen for this
    /// break step.
    /// </summary>
    void MainCardColorEffChange(int step) {
        RareCardEffectMesh[0].materials[0].SetColor("_TintColor", ColorDuration[step].LightRayColor);
        RareCardEffectMesh[1].materials[0].color = ColorDuration[step].AuraBackColor;
        RareCardEffectMesh[2].materials[0].color = ColorDuration[step].AuraFrontColor;
    }

    /// <summary>
    /// Shows the grade effect half a second into the final break.
    /// </summary>
    IEnumerator GradeEffect() {
        yield return new WaitForSeconds(0.5f);
        if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.RARE].SoundName))
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.RARE].SoundName, false));
        MainCardEff[2].SetActive(true);
        yield return true;
    }

    /// <summary>
    /// Waits for the break clip, then moves the animators to the matching idle loop for steps 0 and
    /// 1, or on to the rotation after step 2.
    /// </summary>
    IEnumerator StoneBreak(float time, int Step) {
        yield return new WaitForSeconds(time);
        if(Step != BreakStep) {
            yield return true;
        }

        if(Step.Equals(0)) {
            gachaState = GachaState.Idle;
            DragonTabletAnim.SetBool("Break1", false);
            CameraController.SetBool("Break1", false);
            MoterCardAnim.SetBool("Break1", false);
            DragonTabletAnim.SetBool("Idle1", true);
            MoterCardAnim.SetBool("Idle1", true);
        }
        else if(Step.Equals(1)) {
            gachaState = GachaState.Idle;
            MoterCardAnim.SetBool("Break2", false);
            DragonTabletAnim.SetBool("Break2", false);
            CameraController.SetBool("Break2", false);
            DragonTabletAnim.SetBool("Idle2", true);
            MoterCardAnim.SetBool("Idle2", true);
        }
        else if(Step.Equals(2)) {
            MoterCardAnim.SetBool("Break3", false);
            DragonTabletAnim.SetBool("Break3", false);
            CameraController.SetBool("Break3", false);
            BigCardRotation();
        }
        yield return true;
    }

    /// <summary>
    /// Shows the normal card effect and only the break button, then enters Idle.
    /// </summary>
    void CardAni() {
        MainCardEff[0].SetActive(true);
        GachaButtons[0].SetActive(true);
        GachaButtons[1].SetActive(false);
        GachaButtons[2].SetActive(false);
        GachaButtons[4].SetActive(false);
        gachaState = GachaState.Idle;
    }

    /// <summary>
    /// Starts the open animation on every unopened card and picks its effect by grade: grade 2 and
    /// up shows the front aura, grade 1 the normal effect. The colors are applied halfway through
    /// the open clip and the cards settle at its end.
    /// </summary>
    void OpenAll() {
        if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.CARD_TURN].SoundName))
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.CARD_TURN].SoundName, false));
        if(curtype.Equals(GachaType.One)) {
            CardAnim[0].SetBool("Open", true);
            CardOpen[0] = true;
            if(arrItemCardGrade[0] >= (int)ItemGrade.Green)
            {
                itemCardFrondMesh[0].transform.parent.gameObject.SetActive(true);
                itemCardNormalEffMesh[0].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                itemCardFrondMesh[0].transform.parent.gameObject.SetActive(false);
                itemCardNormalEffMesh[0].transform.parent.gameObject.SetActive(true);
            }
        }
        else {
            for(int i = 0; i < 11; i++) {
                if(!CardOpen[i]) {
                    CardAnim[i].SetBool("Open", true);
                    CardOpen[i] = true;
                    if(arrItemCardGrade[i] >= (int)ItemGrade.Green)
                    {
                        itemCardFrondMesh[i].transform.parent.gameObject.SetActive(true);
                        itemCardNormalEffMesh[i].transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        itemCardFrondMesh[i].transform.parent.gameObject.SetActive(false);
                        itemCardNormalEffMesh[i].transform.parent.gameObject.SetActive(true);
                    }
                }
            }
        }
        float time = Aniclip[1].length;
        StartCoroutine("ItemCardColorChange", time / 2);
        StartCoroutine("IdleAll", time);
    }

    /// <summary>
    /// Plays the open sound chosen by gold and grade-effect flags, then colors each opened slot's
    /// effects by its grade; 1 slot in the single flow, 11 in the multi flow.
    /// </summary>
    IEnumerator ItemCardColorChange(float time)
    {
        yield return new WaitForSeconds(time);
        int count = 0;
        if (curtype.Equals(GachaType.One))
        {
            count = 1;
        }
        else
        {
            count = 11;
        }

        if (IsGoldSton)
        {
            if (GradeEffectCheck)
            {
                if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.GOLD_RARE].SoundName))
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.GOLD_RARE].SoundName, false));
            }
            else
            {
                if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.GOLD_NORMAL].SoundName))
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.GOLD_NORMAL].SoundName, false));
            }

        }
        else
        {
            if (GradeEffectCheck)
            {
                if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.WHITE_RARE].SoundName))
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.WHITE_RARE].SoundName, false));
            }
            else
            {
                if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.WHITE_NORMAL].SoundName))
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.WHITE_NORMAL].SoundName, false));
            }

        }

        for(int i = 0; i < count; i++)
        {
            itemCardLightMesh[i].material.SetColor("_TintColor", DicCardColorData[arrItemCardGrade[i]].LightRayColor);
            itemCardFrondMesh[i].material.color = DicCardColorData[arrItemCardGrade[i]].AuraFrontColor;
            itemCardBackMesh[i].material.color = DicCardColorData[arrItemCardGrade[i]].AuraBackColor;
        }
        

        yield return true;
    }

    /// <summary>
    /// After the open clip, turns each opened card face-up (180° about Y) in its idle loop, then
    /// checks whether the reveal is complete.
    /// </summary>
    IEnumerator IdleAll(float time) {

        yield return new WaitForSeconds(time);
        if(curtype.Equals(GachaType.One)) {
            CardAnim[0].SetBool("Open", false);
            CardObj3D[0].transform.localEulerAngles = new Vector3(0, 180, 0);
            CardAnim[0].SetBool("Idle", true);
        }
        else {
            for(int i = 0; i < 11; i++) {
                if(CardAnim[i].GetBool("Open")) {
                    CardAnim[i].SetBool("Open", false);
                    CardObj3D[i].transform.localEulerAngles = new Vector3(0, 180, 0);
                    CardAnim[i].SetBool("Idle", true);
                }
            }
        }
        AllOpenCheck();
        yield return true;
    }

    /// <summary>
    /// Opens one card unless it is already open, and settles it after the open clip.
    /// </summary>
    void CardOpenAni(int num) {
        if(CardOpen[num])
            return;

        CardOpen[num] = true;
        CardAnim[num].SetBool("Open", true);
        float time = Aniclip[1].length;
        StartCoroutine(Idle(time, num));
    }

    IEnumerator Idle(float time, int num) {
        yield return new WaitForSeconds(time);
        CardAnim[num].SetBool("Open", false);
        CardObj3D[num].transform.localEulerAngles = new Vector3(0, 180, 0);
        CardAnim[num].SetBool("Idle", true);
        AllOpenCheck();
        yield return true;
    }

    /// <summary>
    /// On a click while IsGacha is set, raycasts from the gacha camera and opens the card hit. The
    /// slot index comes from the object name after its first four characters.
    /// </summary>
    void CardClick() {
        if(IsGacha && Input.GetMouseButtonDown(0)) {
            RaycastHit hit;
            Ray ray = gachaCam.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit)) {
                string cardNumber = "";
                // Example: Card10 (6 characters) yields 10, Card3 (5 characters) yields 3.
                if(hit.transform.name.Length > 5) {
                    cardNumber = hit.transform.name.Substring(4, 2);
                }
                else {
                    cardNumber = hit.transform.name.Substring(4, 1);
                }
                CardOpenAni(int.Parse(cardNumber));
            }
        }
    }

    /// <summary>
    /// The reveal is complete when all 11 cards are open in the multi flow or the one card in the
    /// single flow; it then enters End and shows only Close and Retry.
    /// </summary>
    void AllOpenCheck() {
        bool check = false;
        int count = 0;
        for(int i = 0; i < 11; i++) {
            if(CardOpen[i]) {
                count++;
            }
        }
        if(curtype.Equals(GachaType.Ten)) {
            if(count.Equals(11))
                check = true;
        }
        else {
            if(count.Equals(1)) {
                check = true;
            }
        }

        // The equip-change offer appears as soon as any check runs, with the auto-equip title for
        // multi pulls and the single-equip title otherwise.
        if(ItemChangeCh) {
            ItemChangeObj.SetActive(true);
            if(curtype.Equals(GachaType.Ten)) {
                ItemChangeTitleLabel.text = "IDS_Armor_Auto".ToLocalizeString();
            }
            else {
                ItemChangeTitleLabel.text = "IDS_Option_5012".ToLocalizeString();
            }
        }
        if(check) {

            gachaState = GachaState.End;
            GachaButtons[0].SetActive(false);
            GachaButtons[1].SetActive(false);
            GachaButtons[2].SetActive(true);
            GachaButtons[3].SetActive(false);
            GachaButtons[4].SetActive(true);
        }
    }

    /// <summary>
    /// One entry for the break, open-all and close buttons: the action depends on gachaState.
    /// </summary>
    public void OnclickGachaOpenStart() {

        if(gachaState.Equals(GachaState.None)) {
        }
        else if(gachaState.Equals(GachaState.Idle)) {
            StoneBrake(BreakStep);
        }
        else if(gachaState.Equals(GachaState.Open)) {
            OpenAll();
        }
        else if(gachaState.Equals(GachaState.End)) {
            CloseGacha();
        }

    }

    /// <summary>
    /// Spins the card bundle with the rotation effect and sound, hides the info labels, whitens the
    /// featured card, plays the pop sound at 3.5 seconds and moves on to the card layout when the
    /// rotation clip ends. Skip is available until the pop.
    /// </summary>
    void BigCardRotation() {
        GachaButtons[3].SetActive(true);
        if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.ROTATION].SoundName))
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.ROTATION].SoundName, false));
        MainCardEff[3].SetActive(true);//회전 이펙트
        TouchStone.transform.parent.gameObject.SetActive(false);
        GachaInfo.transform.parent.gameObject.SetActive(false);
        GachaInfoTitle.gameObject.SetActive(false);
        gachaState = GachaState.Ani;
        MoterCardAnim.SetBool("Rotate", true);
        CameraController.SetBool("Rotate", true);
        StartCoroutine("MainCardColorChange");
        float time = 3.5f;
        StartCoroutine("CardPopSound", time);
        time = Aniclip[0].length;
        StartCoroutine("CardMotherObjAni", time);
    }

    /// <summary>
    /// Eases the featured card's emit color toward white for about one second. Each frame closes a
    /// Time.deltaTime × 2 share of the gap; at 60 fps about 13% of the starting gap remains when
    /// the loop ends.
    /// </summary>
    IEnumerator MainCardColorChange() {
        Color _color = CardSkinned.materials[(int)MainCardMesh.CARDBODY].GetColor("_Emit");
        Color NextColor = new Color(1.0f, 1.0f, 1.0f);
        float target = 0.0f;
        while(target < 1.0f) {
            _color = Color.Lerp(_color, NextColor, Time.deltaTime * 2.0f);
            CardSkinned.materials[(int)MainCardMesh.CARDBODY].SetColor("_Emit", _color);

            target += Time.deltaTime;
            yield return null;
        }

        yield return true;
    }

    /// <summary>
    /// The pop also hides the skip button, which ends the skippable part.
    /// </summary>
    IEnumerator CardPopSound(float time) {
        yield return new WaitForSeconds(time);
        if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.POP].SoundName))
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.POP].SoundName, false));
        GachaButtons[3].SetActive(false);
        yield return true;
    }

    /// <summary>
    /// When the rotation clip ends, the flags are cleared and the cards replace the bundle.
    /// </summary>
    IEnumerator CardMotherObjAni(float time) {
        yield return new WaitForSeconds(time);
        MoterCardAnim.SetBool("Rotate", false);
        CameraController.SetBool("Rotate", false);
        CardChange();
        yield return true;
    }

    /// <summary>
    /// Hides the bundle, moves the camera to the final position and shows the single card or starts
    /// the slide-out of all cards.
    /// </summary>
    void CardChange() {
        CardObjMother.SetActive(false);
        gachaCam.transform.position = CameraLastPos;
        if(curtype.Equals(GachaType.One)) {
            CardObj3D[0].SetActive(true);
            StartCoroutine(OneCardEnd());
        }
        else {
            StartCoroutine(CardMoveStart());
        }
    }

    /// <summary>
    /// Stacks cards 1–10 at the center, shows all 11 and slides them out one every 0.2 seconds,
    /// each with a slide sound.
    /// </summary>
    IEnumerator CardMoveStart() {
        for(int i = 1; i < 11; i++) {
            CardObj3D[i].transform.localPosition = new Vector3(0, 0, -1);
        }

        for(int i = 0; i < 11; i++) {
            CardObj3D[i].SetActive(true);
        }

        WaitForSeconds delay = new WaitForSeconds(0.2f);
        for(int i = 1; i < 11; i++) {
            yield return delay;

            if(!string.IsNullOrEmpty(lstGachaSound[(int)GachaSound.CARD_SLIDE].SoundName))
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(lstGachaSound[(int)GachaSound.CARD_SLIDE].SoundName, false));
            StartCoroutine(CardMove(i));
        }
        yield return true;
    }

    /// <summary>
    /// Eases a card toward its resting position, closing a Time.deltaTime × 5 share of the gap each
    /// frame. Each axis is done once the card is within 0.001 of the target on the side it
    /// approaches from; both flags latch, and the loop stops when both are set.
    /// </summary>
    IEnumerator CardMove(int num) {
        bool[] Check = new bool[2];
        float pivot = 0.001f;
        while(true) {
            CardObj3D[num].transform.localPosition = Vector3.Lerp(CardObj3D[num].transform.localPosition, CardPosition[num], Time.deltaTime * 5);

            if(CardPosition[num].x > 0) {
                if(CardObj3D[num].transform.localPosition.x + pivot >= CardPosition[num].x) {
                    Check[0] = true;
                }
            }
            else {
                if(CardObj3D[num].transform.localPosition.x - pivot <= CardPosition[num].x) {
                    Check[0] = true;
                }
            }

            if(CardPosition[num].y > 0) {
                if(CardObj3D[num].transform.localPosition.y + pivot >= CardPosition[num].y) {
                    Check[1] = true;
                }
            }
            else {
                if(CardObj3D[num].transform.localPosition.y - pivot <= CardPosition[num].y) {
                    Check[1] = true;
                }
            }

            if(Check[0] && Check[1]) {
                break;
            }
            yield return true;
        }
        // Card 10 is started last, and its arrival triggers CardMoveEnd.
        if(num.Equals(10)) {
            CardMoveEnd();
        }
        yield return true;
    }

    /// <summary>
    /// A single pull opens its card one second after it appears.
    /// </summary>
    IEnumerator OneCardEnd() {
        yield return new WaitForSeconds(1.0f);
        OpenAll();
        gachaState = GachaState.Open;
        IsGacha = true;
        GachaButtons[0].SetActive(false);
        GachaButtons[1].SetActive(false);
        GachaButtons[2].SetActive(false);
        GachaButtons[3].SetActive(false);
        GachaButtons[4].SetActive(false);
        yield return true;
    }

    /// <summary>
    /// Opens every card and enters Open with all buttons hidden; AllOpenCheck shows Close and Retry
    /// once the cards settle.
    /// </summary>
    void CardMoveEnd() {
        OpenAll();
        gachaState = GachaState.Open;
        IsGacha = true;
        GachaButtons[0].SetActive(false);
        GachaButtons[1].SetActive(false);
        GachaButtons[2].SetActive(false);
        GachaButtons[3].SetActive(false);
        GachaButtons[4].SetActive(false);
    }
     
    /// <summary>
    /// Resets effects, animators and buttons, restores the store panels and hides the gacha root
    /// one frame later through CloseUI. It does not clear the escape-button and animation flags;
    /// CloseGacha does that.
    /// </summary>
    void CloseGahcaEvent() {
        SupportManager.instance.SceneSetting(PopupName.Store, true);

        IsGacha = false;
        for(int i = 0; i < 3; i++) {
            StoneBreakEff[i].SetActive(false);
        }
        for(int i = 0; i < 4; i++) {
            MainCardEff[i].SetActive(false);
        }

        CameraController.Rebind();
        MoterCardAnim.Rebind();
        DragonTabletAnim.Rebind();

        GachaButtons[0].SetActive(false);
        GachaButtons[1].SetActive(false);
        GachaButtons[2].SetActive(false);
        GachaButtons[3].SetActive(false);
        GachaButtons[4].SetActive(false);

        top_menu.gameObject.SetActive(true);
        SelectMenu.SetActive(true);
        StoreItemsInfo.SetActive(true);
        GachaMenu.SetActive(false);
        Card2DLoot.SetActive(false);
        StoreBG.SetActive(true);
        for(int i = 0; i < 11; i++) {
            CardAnim[i].SetBool("Idle", false);
        }

        StartCoroutine(CloseUI());
    }

    /// <summary>
    /// Closes the reveal, informs the tutorial, and allows the escape button again.
    /// </summary>
    void CloseGacha() {
        CloseGahcaEvent();

        if(TutorialManager.instance != null)
            TutorialManager.instance.GachaCloseTuto();

        SupportManager.instance.EscapeButtonState = true;
        SupportManager.instance.IsAnimation = false;
    }

    IEnumerator CloseUI() {
        yield return null;
        GachaObj.SetActive(false);
        yield return true;
    }

    /// <summary>
    /// Jumps from the rotation straight to the final layout: it stops every running coroutine and
    /// sound of the rotation, places the cards at their stored positions, shows them and runs
    /// CardMoveEnd.
    /// </summary>
    public void AniSkip() {
        CameraController.Rebind();
        MoterCardAnim.Rebind();
        StopAllCoroutines();
        CardObjMother.SetActive(false);
        gachaCam.transform.position = CameraLastPos;
        GachaButtons[3].SetActive(false);
        MainCardEff[3].SetActive(false);
        SoundManager.instance.StopSFX(lstGachaSound[(int)GachaSound.ROTATION].SoundName);
        SoundManager.instance.StopSFX(lstGachaSound[(int)GachaSound.POP].SoundName);
        
        for(int i = 0; i < 11; i++) {
            CardObj3D[i].transform.localPosition = CardPosition[i];
        }
        if(curtype.Equals(GachaType.One)) {
            CardObj3D[0].SetActive(true);
        }
        else {
            for(int i = 0; i < 11; i++) {
                CardObj3D[i].SetActive(true);
            }
        }
        CardMoveEnd();
    }

    /// <summary>
    /// Returns the scene to the pre-reveal state before a retry result is shown, then clears
    /// RetryCheck so another retry is allowed.
    /// </summary>
    void retryInit() {
        IsGacha = false;
        gachaCam.transform.localPosition = Vector3.zero;
        for(int i = 0; i < 3; i++) {
            StoneBreakEff[i].SetActive(false);
        }
        for(int i = 0; i < 4; i++) {
            MainCardEff[i].SetActive(false);
        }

        CameraController.Rebind();
        MoterCardAnim.Rebind();
        DragonTabletAnim.Rebind();

        for(int i = 0; i < 11; i++) {
            CardAnim[i].SetBool("Idle", false);
        }
        for(int i = 0; i < 11; i++) {
            CardObj3D[i].SetActive(false);
        }
        GachaButtons[2].SetActive(false);
        GachaButtons[4].SetActive(false);
        RetryCheck = false;
    }

    /// <summary>
    /// Buys the same gacha again from the result screen. For cost_id 50000001 the gold balance and
    /// for 50000002 the crystal balance must cover the cost, or a tooltip is shown; the request
    /// then goes out with the same callback choice as BuyItem.
    /// </summary>
    public void ReTry() {
        // 재시도버튼 다시 체크
        if(RetryCheck)
            return;

        if(ShipItemInfo.cost_id.Equals(50000001)) {
            // 결과값은 발생했지만 재화를 차감 시키지 않았으므로 골드 재시도시에는 보유한 재화가 충분히 있는지 체크한 뒤 차감 시킨다.
            if(ShipItemInfo.cost > NetworkData.UserInfo.instance.GetGoods(WealthType.Gold)) {
                CommonMethod.CreateEventOpenTooltip("SysMsg_Short_of_Gold".ToLocalizeString());
                return;
            }
        }
        else if(ShipItemInfo.cost_id.Equals(50000002)) {
            if(ShipItemInfo.cost > NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal)) {
                CommonMethod.CreateEventOpenTooltip("IDS_System_Msg_BuyGem".ToLocalizeString());
                return;
            }
        }

        // Set before sending so a second tap is ignored until GachaDataSetting handles the reply.
        RetryCheck = true;

        StoreData.DelPacketResult = null;
        if(ShipItemInfo.play_open_scene.Equals(1)) {
            StoreData.DelPacketResult = PacketResultClickedBuyItemGacha;
        }
        else if(ShipItemInfo.play_open_scene.Equals(2)) {
            StoreData.DelPacketResult = PacketResultClickedBuyItemGachaGold;
        }
        else {
            StoreData.DelPacketResult = PacketResultClickedBuyItem;
        }


        if(StoreData.DelPacketResult != null) {
            //캐쉬형 상품이면
            if(ShipItemInfo.purchase_id != 0) {
                // Cash items are retried with a billing request carrying the login platform type
                // and the receipt stored by ResultInAppPurchase.
                if(WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy_Billing(WorldMap_CM_Protocol.CM_SHOP_BUY_BILLING, (uint)ShipItemInfo.id, (byte)ShipItemInfo.shop_type, byte.Parse(NetworkManager.instance.login_data.platformType), StoreData.receipt));
            }
            else {
                if(WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy(
                        WorldMap_CM_Protocol.CM_SHOP_BUY, (uint)StoreData.version, (uint)ShipItemInfo.id, (byte)ShipItemInfo.shop_type,
                        (byte)ShipItemInfo.GetCostType()));
            }
        }
    }

    /// <summary>
    /// Multi pulls send an auto-equip request with the upgrade ids from EquipItemChangeChecker;
    /// single pulls equip baseEquipItem. Both then close the reveal.
    /// </summary>
    public void EquipItemChangeBtnClick()
    {
        if(curtype.Equals(GachaType.Ten))
        {
            int slotIndex = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
            if(WorldMap_PacketManager.instance != null)
                WorldMap_PacketManager.instance.SendPacket(new Request_Equip_AutoEquip(WorldMap_CM_Protocol.CM_INVEN_EQUIP_AUTOEQUIP, slotIndex, listFind_));
            CloseGacha();
        }
        else
        {
            if(baseEquipItem == null) return;

            int slotIndex = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
            if(WorldMap_PacketManager.instance != null)
                WorldMap_PacketManager.instance.SendPacket(new Request_Equip_Equip(WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP, slotIndex, baseEquipItem.EquipType, baseEquipItem.ID));
            CloseGacha();
        }
        
    }
    #endregion

    #region 아웃겜 스토어 UI 처리
    /// <summary>
    /// Caches the balance labels and the category-currency icon and label of the top bar.
    /// </summary>
    void TopInfoObjSetting()
    {
        lbGold = StoreUI.transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum").GetComponent<UILabel>();
        lbCrystal = StoreUI.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum").GetComponent<UILabel>();
        lbCash = StoreUI.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2").GetComponent<UILabel>();

        sptWealth = StoreUI.transform.Find("Panel_TopMenu/InfoGroup/Group_Mileage/Icon_Mileage").GetComponent<UISprite>();
        lbWealth = StoreUI.transform.Find("Panel_TopMenu/InfoGroup/Group_Mileage/LB_MileageNum").GetComponent<UILabel>();
    }

    /// <summary>
    /// Writes the gold, cash and crystal balances with thousands separators, then shows or hides
    /// the extra currency slot for the selected category.
    /// </summary>
    public void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (lbGold != null)
            {
                lbGold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            }

            if (lbCash != null)
            {
                lbCash.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            }

            if (lbCrystal != null)
            {
                lbCrystal.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            }

            var tableData = TableManager.instance.tableDataShopCategory.GetEnumerator();

            TableDataShopCategory tableItemData = null;

            // Stops at the first row whose category_id matches selected_category.
            while(tableData.MoveNext() && tableItemData == null) {
                if(tableData.Current.Value.category_id == selected_category) {
                    tableItemData = tableData.Current.Value;
                }
            }

            if(tableItemData != null) {

                // A wealth_id of 0 means the category has no extra currency, so its slot is
                // hidden; otherwise the icon and the balance for that wealth id are shown.
                if(tableItemData.wealth_id == 0)
                {
                    if(sptWealth != null)
                    {
                        sptWealth.transform.parent.gameObject.SetActive(false);
                    }

                    if(lbWealth != null && lbWealth.parent.gameObject.activeSelf)
                    {
                        lbWealth.transform.parent.gameObject.SetActive(false);
                    }

                }
                else
                {
                    if(sptWealth != null)
                    {
                        sptWealth.transform.parent.gameObject.SetActive(true);
                        CommonMethod.SetSprite(sptWealth, GameItem.instance.GetItemIconPath(ProductType.Goods, tableItemData.wealth_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small));
                    }

                    if(lbWealth != null)
                    {
                        if(!lbWealth.transform.parent.gameObject.activeSelf)
                        {
                            lbWealth.transform.parent.gameObject.SetActive(true);
                        }

                        lbWealth.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods((WealthType)tableItemData.wealth_id));
                    }
                }
                
            }
        }
    }
    #endregion

    /// <summary>
    /// Moving the panel up by 85 and its clip offset down by 85 scrolls the category list content
    /// by 85 units while the visible window stays in place.
    /// </summary>
    void TutorialStoreSetting()
    {
        CategoryScr.transform.localPosition = new Vector3(0, CategoryScr.transform.localPosition.y + 85, 0);
        CategoryScr.panel.clipOffset = new Vector2(0, CategoryScr.panel.clipOffset.y - 85);
    }

}
