/*
 * Runs the market screen, which has three pages: buying (a category tree or a text search),
 * selling (the player's own listings) and settlement (the player's sold items). Start calls Init,
 * which loads the row prefabs and hooks every handler to an EventManager event, and then builds
 * the category page. User actions either change local UI state or send a request through
 * WorldMap_PacketManager. The server's answer comes back as a Success event, which rebuilds the
 * paged list and the page bar. The fields that link these steps are the category tree with its
 * Vector4 paths, the search type and page numbers, the values in the register popup, and the
 * curr*Data packets for the listing being acted on. Termi, run from OnDestroy, must release
 * exactly what EventSetting created.
 */
#define ENABLE_LOGS2

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static CommonClass;
using RENNOTIA;
using MMO;


/// <summary>
/// Every serialized array on this component is indexed by one of the private enums below. The
/// element order set in the inspector must therefore match the enum order, or labels and buttons
/// will be wired to the wrong slots. Both MarketClose and CloseEvent destroy this GameObject, and
/// OnDestroy then releases all events.
/// </summary>
public class UI_Market : MonoBehaviour
{    
    /// <summary>
    /// Serializable so it can be filled in the inspector. The outer Labels array is indexed by
    /// SUB_POPUP_LABEL. Each inner Label array is indexed by the enum for that popup section, for
    /// example COMPLETE1_LABEL for the settlement summary.
    /// </summary>
    [Serializable]
    public class LabelsData
    {
        public UILabel[] Label;
    }

    /// <summary>
    /// Payload of the Market_CategoryListItemClick event. Path is the clicked row's Node_Path and
    /// ListItemType gives its level. CategoryListitemClick may set parts of Path to -1 before using
    /// it, which turns the click into a collapse.
    /// </summary>
    public class MarketListItemData
    {
        public MARKET_CATEGORY_LIST_ITEM_TYPE ListItemType;
        public Vector4 Path;
    }

    /// <summary>
    /// 카테고리를 저장한 자료구조.
    /// 카테고리는 트리구조로 돼있다.
    /// 외부에서 사용하는 정보는 Body(선택시 켜지는 오브젝트), NameLabel(표시되는 라벨), Node_Path(4차원 배열, 부모 노드의 인덱스).
    /// </summary>
    class CategoryData
    {
        /// <summary>
        /// Holds the row's two_key from the trade-category table, which is also used as the
        /// GameObject's name.
        /// </summary>
        public int Idx = 0;
        public TableDataTradeCategory<int> TbData = null;

        /// <summary>
        /// Root instance of the row prefab. Its localPosition is what CategoryListObjInit and the
        /// TweenPosition move.
        /// </summary>
        public GameObject ListItemObj = null;
        public GameObject Body = null;
        /// <summary>
        /// Parent for the next row that CategoryListSetting creates. Every row is nested under the
        /// previous row's Child object, so moving one row also moves every row after it.
        /// </summary>
        public GameObject ChildObj = null;
        public UILabel NameLabel = null;
        public UISprite BodySprite = null;
        /// <summary>
        /// Played forward to slide children open and in reverse to close them. Its 'to.y' value is
        /// reused as the open offset by CategoryListInit.
        /// </summary>
        public TweenPosition twCom = null;

        public GameObject SelectObj = null;
        /// <summary>
        /// Children one level down. The tree is held only in these lists, not in the Transform
        /// hierarchy, which is a flat chain of rows in creation order.
        /// </summary>
        public List<CategoryData> NodeList = new List<CategoryData>();

        public MARKET_CATEGORY_LIST_ITEM_TYPE ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.NONE;

        //최대4개의 깊이. 찾아서 사용.
        public Vector4 Node_Path = new Vector4(-1, -1, -1, -1);
    }

    /// <summary>
    /// One row of the item list on the category page. It comes from the item-category table, either
    /// through a category click or through a local name search.
    /// </summary>
    class CategoryItemData
    {
        public int Idx = 0;
        public TableDataItemCategory<int> TbData = null;

        public GameObject Obj = null;
    }

    /// <summary>
    /// Search-box state. Category and Kind index lstCategoryData[0].NodeList and that node's own
    /// NodeList. Grade stays between the kind's Grade_Min and Grade_Max. Sort is 0 or 1 and is sent
    /// as nOrderBy.
    /// </summary>
    class SearchBoxData
    {
        public int Category = 0;
        public int Kind = 0;
        public int Grade = 0;
        public int Sort = 0;

        public string Name = string.Empty;
    }


    /// <summary>
    /// Payload of Market_SearchCategoryReq. CategoryItemSearch reads only
    /// tbData.ItemTable_Group_Idx and page.
    /// </summary>
    public class SearchCategoryData
    {
        public TableDataItemCategory<int> tbData;
        public SORT_COST_INFO sort;
        public ITEM_GRADE grade;

        public int page = 0;
    }

    /// <summary>
    /// Payload of Market_IteminfoPopup. The type chooses the button set, and it decides which
    /// packet field is filled: BUY fills netData, MINE fills netDataMy and SOLD fills netDataSold.
    /// IsDone is read only for MINE.
    /// </summary>
    public class ItemInfoData
    {
        public CommonClass.ItemInfo ItemInfo;
        public ITEM_POPUP_TYPE type;

        public bool IsDone = false;

        public CSPACKET_AUCTION_MYITEM_INFO netDataMy;
        public CSPACKET_AUCTION_ITEM_INFO netData;
        public CSPACKET_AUCTION_SOLDITEM_INFO netDataSold;
    }

    //재화표시 라벨
    private enum TOP_LABEL
    {
        /// <summary>
        /// Index into TopLabel. TopInfoSetting writes the Gold, Crystal and Cash balances, in that
        /// order.
        /// </summary>
        GOLD,
        DIA,
        DIA2
    }

    //메인 페이지(구매, 판매, 정산)버튼
    private enum TOP_BUTTON
    {
        /// <summary>
        /// Index into TopButton and TopButtonLable. MAX is only the loop bound in TopButtonSetting.
        /// </summary>
        BUY,
        SELL,
        RESULT,
        MAX
    }

    //현재 페이지가 어떻게 보여져야 하는지.
    private enum PAGE_TYPE
    {
        /// <summary>
        /// CATEGORY and SEARCH share one layout in PageSetting, and SELL and RESULT share the
        /// other.
        /// </summary>
        CATEGORY,
        SEARCH,
        SELL,
        RESULT
    }

    //전체 팝업
    private enum POPUP_TYPE
    {
        /// <summary>
        /// Index into Popups. Max bounds the loop in PageSetting that hides every popup. The
        /// literal Popups[2] used in InvenlistItemClick is ItemPopup.
        /// </summary>
        RegisterPopup,
        SubPopup,
        ItemPopup,
        Max
    }

    //메인 페이지
    private enum MAIN_PAGE
    {
        /// <summary>
        /// Index into MainPopup: the main panel and the inventory panel.
        /// </summary>
        MAIN = 0,
        INVEN = 1,
    }

    //전체적으로 사용되는 라벨
    private enum MAIN_LABELS
    {
        /// <summary>
        /// Index into MainLabels. MainLabelSetting fills these with localized text.
        /// </summary>
        TITLE,
        MAIN_BUY_BUTTON,
        MAIN_SELL_BUTTON,
        MAIN_SOLD_BUTTON,
        CATEGORY_BUTTON,
        SEARCH_BUTTON,

        ITEM_LIST_TITLE_LABEL,
        NICK_NAME_INPUT_TITLE,
        ITEM_NAME_TITLE,


        ITEM_GROUP_TITLE,
        ITEM_KIND_TITLE,
        ITEM_GRADE_TITLE,
        ITEM_SORT_TITLE,

        ITEM_SEARCH_BUTTON,

        ITEM_REGISTER_BUTTON,
        ITEM_INVEN_CLOSE,

        ITEM_SEARCH_NULL
    }

    //왼쪽 탭
    private enum MAIN_LEFT_TAB
    {
        /// <summary>
        /// Index into MainLeftTab. The buy tab holds the search controls and the sell tab holds the
        /// info boxes.
        /// </summary>
        BUY,
        SELL
    }

    //왼쪽 버튼
    private enum LEFT_BUTTON
    {
        /// <summary>
        /// Index into LeftButton and LeftButtonLabel. MAX is only a loop bound.
        /// </summary>
        CATEGORY,
        SEARCH,
        MAX
    }

    //왼쪽 버튼 버튼
    private enum MAIN_LEFT_BUY_TAB
    {
        /// <summary>
        /// Index into MainLeftBuyTab.
        /// </summary>
        SEARCH,
        CATEGORY
    }

    //거래소는 3개의 스크롤뷰를 사용한다.
    private enum SCROLL_VIEW_TYPE
    {
        /// <summary>
        /// CATEGORY holds the tree under ScrollTable. PAGE holds server results, one instantiated
        /// row per entry, under ScrollGrid[PAGE]. LIST holds the virtual CategorylistView of
        /// item-category rows.
        /// </summary>
        CATEGORY,
        PAGE,
        LIST
    }

    //카테고리를 검색할 수 있는 검색 상자
    private enum SEARCH_BOX
    {
        /// <summary>
        /// Index into SearchBoxValueLabel. SearchDataSetting writes one value per box.
        /// </summary>
        CATEGORY,
        KIND,
        GRADE,
        SORT,
    }

    //재화 아이콘
    private enum COSTTYPE_IMG
    {
        /// <summary>
        /// Index into costTypeSprite. The register popup uses the first two slots and the
        /// settlement popup uses the last three.
        /// </summary>
        POPUP_REGISTER_COST,
        POPUP_REGISTER_TOTALCOST,
        POPUP_SUB_SELLCOST,
        POPUP_SUB_COMMISSION,
        POPUP_SUB_TOTALCOST
    }

    //정산하기 팝업
    private enum COMPLETE1_LABEL
    {
        /// <summary>
        /// Index into Labels[COMPLETE1].Label, which SoldItemItemSuccess fills.
        /// </summary>
        SELL_COST,
        COMMISION,
        SOLD_COST
    }

    //수수료 팝업
    private enum COMMISION_LABEL
    {
        /// <summary>
        /// Index for the commission popup labels.
        /// </summary>
        COST,
        COMMISION
    }

    //등록하기 팝업의 버튼
    private enum POPUP_BUTTON
    {
        /// <summary>
        /// Index into both EquipItemPopupButton and EtcItemPopupButton, so both arrays must follow
        /// this order.
        /// </summary>
        REGISTER,
        Password,
        BUY,
        UnRegister,
        ReRegister,
        ItemFind,
        Sold,
    }

    /// <summary>
    /// Passed to UI_MarketListItem.SetlistItem so a row knows which kind of record it is showing.
    /// </summary>
    public enum MARKET_LIST_ITEM_TYPE
    {
        NONE = 0,
        CATEGORY,
        SEARCH,
        SELL,
        SOLD
    }

    /// <summary>
    /// Because NONE is -1, the levels are BASE=0, BOTTOM=1, MID=2 and TOP=3. Cast to int, this is
    /// the Step that OpenAnimation and CloseAnimation loop up to. For example, TOP gives 3, so they
    /// walk i=0..3 and act on the x-level node.
    /// </summary>
    public enum MARKET_CATEGORY_LIST_ITEM_TYPE
    {
        NONE = -1,
        BASE,
        BOTTOM,
        MID,
        TOP
    }

    /// <summary>
    /// Index into SubPopupObject. SubPopupOn turns on one content object per popup type and always
    /// turns COMMISSION off.
    /// </summary>
    enum SUB_POPUP_OBJECT
    {
        COMPLETE1,
        COMPLETE2,
        PASSWORD,
        COMMISSION,
        PASSWORD_INPUT
    }

    enum SUB_POPUP_BUTTON
    {
        /// <summary>
        /// Index into SubPopupButton and SubPopupButtonLabel. Complete is for one-button popups,
        /// and Button1 and Button2 are for two-button popups.
        /// </summary>
        Complete,
        Button1,
        Button2,
    }

    enum SUB_POPUP_LABEL
    {
        /// <summary>
        /// Index into the outer Labels array. TITLE is shared by every sub popup.
        /// </summary>
        TITLE,
        COMMISION,
        COMPLETE1,
        COMPLETE2,
        PASSWORD_CHECK
    }

    enum REGISTER_POPUP_LABEL
    {
        /// <summary>
        /// Index into RegisterPopupLabel. The first three values also index
        /// RegisterPopupLabelButton, whose sprite marks which field the number pad is editing.
        /// </summary>
        COUNT,
        COST,
        TOTAL_COST,
        COMMISSION,

        Title,
        TitleCount,
        TitleCost,
        TitleTotalCost,
        TitleCommision,
        Password,

        Register,
        Cancel
    }

    enum SUB_POPUP_TYPE
    {
        /// <summary>
        /// Stored in curSubPopuptype so that the shared handlers Complete, SubPopupButton1 and
        /// SubPopupButton2 know which flow they are closing.
        /// </summary>
        NONE,
        REGISTER_COMPLETE,
        UNREGISTER,
        PASSWORD_CHECK,
        PASSWORD_INPUT,

        SOLD,
        SOLD2,

        BUY_SUCCESS
    }

    public enum INPUT_TYPE
    {
        /// <summary>
        /// Kinds of text input.
        /// </summary>
        ID,
        ITEM_NAME,
    }

    public enum SEARCH_TYPE
    {
        /// <summary>
        /// Used twice. cursearchType records which query produced the page on screen, so page
        /// buttons and refreshes send the same kind of query again. cursearchBoxType records
        /// whether the text box searches by item name (ITEM) or by seller (ID).
        /// </summary>
        ID,
        ITEM,
        MINE_SELL,
        MINE_SOLD
    }

    public enum ITEM_POPUP_TYPE
    {
        /// <summary>
        /// Chooses the button set in InvenlistItemClick: INVEN shows register, BUY shows buy, MINE
        /// shows the own-listing actions and SOLD shows settle.
        /// </summary>
        INVEN,
        BUY,
        MINE,
        SOLD
    }

    private enum REGISTER_POPUP_INPUT_TYPE
    {
        /// <summary>
        /// Which register-popup field the number pad writes into. NONE turns NumberPadBlock on.
        /// </summary>
        NONE,
        COUNT,
        COST,
        TOTAL_COST
    }

    public enum SORT_INFO
    {
        /// <summary>
        /// Sort directions.
        /// </summary>
        ascending,
        descending
    }

    public enum SORT_COST_INFO
    {
        /// <summary>
        /// Cost sort directions.
        /// </summary>
        LOW,
        HIGH,
    }

    public enum ITEM_GRADE
    {
        /// <summary>
        /// Numbered 0 to 7, the same integers as the cases in GetGradeString.
        /// </summary>
        ALL,
        D,
        C,
        B,
        A,
        S,
        SS,
        SSS,
        MAX
    }

    enum CommonState
    {
        /// <summary>
        /// The only state used when registering events.
        /// </summary>
        Default = 0,
    }


    /// <summary>
    /// Indexed by TOP_LABEL. A null entry is skipped by TopInfoSetting.
    /// </summary>
    public UILabel[] TopLabel;

    /// <summary>
    /// Indexed by MAIN_PAGE. MainLeftTab and MainLeftBuyTab are indexed by their own enums.
    /// </summary>
    public GameObject[] MainPopup = null;
    public GameObject[] MainLeftTab = null;
    public GameObject[] MainLeftBuyTab = null;

    public UIButton[] TopButton = null;
    public UILabel[] TopButtonLable = null;

    public UIButton[] LeftButton = null;
    public UILabel[] LeftButtonLabel = null;

    /// <summary>
    /// Page bar. PageButtons and PageButtonLabels each need ten entries, because
    /// PageSetting(int,int) always loops over ten.
    /// </summary>
    public GameObject PageObject = null;
    public UIGrid PageGrid = null;
    public GameObject[] PageButtons = null;
    public UILabel[] PageButtonLabels = null;

    /// <summary>
    /// Sort control for the local item list (two_key order). It is shown on the category page.
    /// </summary>
    public GameObject SortButton = null;
    public UILabel SortButtonLabel = null;
    public UISprite SortButtonImg = null;

    /// <summary>
    /// Cost sort control for server search results. It is shown after a search reply arrives.
    /// </summary>
    public GameObject CostSortButton = null;
    public UILabel CostSortButtonLabel = null;
    public UISprite CostSortButtonImg = null;

    public GameObject RegisterButton = null;

    /// <summary>
    /// Both arrays are indexed by SCROLL_VIEW_TYPE. ScrollGrid[PAGE] is the parent of the rows
    /// built for server results.
    /// </summary>
    public UIScrollView[] ScrollView = null;
    public UIGrid[] ScrollGrid = null;
    /// <summary>
    /// Root of the category tree. It is repositioned every frame while a close tween runs, so rows
    /// below follow the collapsing rows.
    /// </summary>
    public UITable ScrollTable = null;

    public UILabel[] SearchBoxTitleLabel = null;
    public UILabel[] SearchBoxValueLabel = null;

    public UILabel SellInfoBoxTitle = null;
    public UILabel[] SellInfoBox = null;
    public UILabel[] SellInfoBoxValue = null;

    public GameObject InvenPopup = null;

    public GameObject[] Popups = null;

    /// <summary>
    /// Virtual list over lstItemData. listView is the virtual list over listInvenInfo in the
    /// inventory popup.
    /// </summary>
    public CUIListView CategorylistView = null;
    public CUIListView listView = null;

    public UI_InvenTap invenTabCom = null;
    public UILabel[] InvenTabCountLabel = null;

    public GameObject PopupBg = null;

    public GameObject invenEquipPopupObj = null;
    public UI_PopupItemInfo invenEquipPopupCom;
    public UI_PopupEtcItemInfo invenEtcPopupCom = null;

    /// <summary>
    /// Indexed by POPUP_BUTTON. The equipment set is used for ARMS, PROTECTOR and ACCESSORY items,
    /// and the etc set for everything else.
    /// </summary>
    public GameObject[] EquipItemPopupButton = null;
    public GameObject[] EtcItemPopupButton = null;

    public UI_ItemObjectSlot RegisterItemIcon = null;
    /// <summary>
    /// Active only while the register input type is NONE.
    /// </summary>
    public BoxCollider NumberPadBlock = null;
    public UILabel[] RegisterPopupLabel = null;
    public UIButton[] RegisterPopupLabelButton = null;
    public UILabel PasswordLabel = null;
    public UISprite PasswordSprite = null;

    /// <summary>
    /// Indexed by SUB_POPUP_OBJECT. SubPopupInput is the password field for buying a
    /// password-protected listing.
    /// </summary>
    public GameObject[] SubPopupObject = null;
    public UIButton[] SubPopupButton;
    public UILabel[] SubPopupButtonLabel = null;
    public UIInput SubPopupInput = null;
    public UILabel PassInfoLabel = null;

    /// <summary>
    /// Only textInput[0] is used. It serves both item-name and seller searches, depending on
    /// cursearchBoxType.
    /// </summary>
    public UIInput[] textInput;
    public LabelsData[] Labels = null;

    public UILabel[] MainLabels = null;

    public GameObject IDSearchButton = null;
    /// <summary>
    /// The levels are MARKET_CATEGORY_LIST_ITEM_TYPE values cast to int, and the paths are
    /// Node_Path vectors. The Befor copies keep the previously open branch, so CloseBodyOff can
    /// still hide it after its tween finishes, even though the Curr fields have already moved on.
    /// </summary>
    private int BeforCategoryOpenLevel = -1;
    private int CurrCategoryOpenLevel = -1;
    private Vector4 BeforCategoryOpenPath = new Vector4(-1, -1, -1, -1);
    private Vector4 CurrCategoryOpenPath = new Vector4(-1, -1, -1, -1);

    public UILabel SellInfo = null;

    public UIButton SearchTypeButon = null;
    public GameObject SearchTypeBox = null;
    public UIButton btn_SearchTypeA = null;
    public UILabel txt_SearchTypeA = null;
    public UIButton btn_SearchTypeB = null;
    public UILabel txt_SearchTypeB = null;

    public UISprite[] costTypeSprite = null;

    /// <summary>
    /// Prefabs loaded once in Init. ListItemObj is used both by the virtual list and by the
    /// instantiated result rows.
    /// </summary>
    GameObject CategoryListItemTopObj = null;
    GameObject CategoryListItemMidObj = null;
    GameObject CategoryListItemBottomObj = null;
    GameObject CategoryListItemBaseObj = null;
    GameObject ListItemObj = null;
    ItemSlotSize curSlotSize = ItemSlotSize.Big;
    
    /// <summary>
    /// Replaced with a fresh object by SearchDatainit, and set to null by Termi.
    /// </summary>
    SearchBoxData SearchBoxInfo = null;

    /// <summary>
    /// True from the moment CloseAnimation arms a finish callback until CloseBodyOff runs. While it
    /// is true, clicks on the tree are ignored and TableReset repositions the tree every frame.
    /// </summary>
    private bool AnimationStat = false;
    /// <summary>
    /// The last node clicked. BuyCategoryPage(true) rebuilds the item list from it without
    /// rebuilding the tree.
    /// </summary>
    MarketListItemData CurrCategoryItemData = null;

    private List<CategoryData> lstCategoryData = null;
    private List<CategoryItemData> lstItemData = null;
    /// <summary>
    /// Rows instantiated for server results. They are destroyed and rebuilt on every reply.
    /// </summary>
    private List<GameObject> lstSearchItemListObj = null;

    /// <summary>
    /// Tradable items of the current inventory tab only, after SortListData filters them.
    /// </summary>
    private List<CommonClass.ItemInfo> listInvenInfo = null;
    /// <summary>
    /// Item shown in the latest item popup. The register flow reads it, so it must be set before
    /// RegisterPopupOpen.
    /// </summary>
    private CommonClass.ItemInfo CurrItemInfo = null;
    private ItemCategory curInventabType = ItemCategory.ARMS;

    /// <summary>
    /// Register-popup values. COUNT is a stack size, COST is the unit price and TOTAL_COST is
    /// COST*COUNT, held at or below MAX_COST. REGISTER_COMMISSION comes from the total in
    /// CommissionSetting. REGISTER_PASS is sent as bNeedPassword.
    /// </summary>
    private int REGISTER_ITEM_COUNT = 0;
    private ulong REGISTER_ITEM_COST = 0;
    private ulong REGISTER_ITEM_TOTAL_COST = 0;
    private bool REGISTER_PASS = false;
    private int REGISTER_ITEM_BASE_COST = 0;
    private ulong REGISTER_COMMISSION = 0;
    private REGISTER_POPUP_INPUT_TYPE CurrRegisterInputType = REGISTER_POPUP_INPUT_TYPE.NONE;
    /// <summary>
    /// Which sub popup is open. It is read by the shared sub-popup handlers.
    /// </summary>
    private SUB_POPUP_TYPE curSubPopuptype = SUB_POPUP_TYPE.NONE;
    
    /// <summary>
    /// Last request or listing for each flow. They are kept so that page clicks, refreshes and the
    /// popup's follow-up actions can reuse the auction index or nickname.
    /// </summary>
    private CSPACKET_AUCTION_SEARCH_BYNICK_INFO currNickSerchData;
    private CSPACKET_AUCTION_ITEM_INFO currBuyItemData;
    private CSPACKET_AUCTION_MYITEM_INFO currSellItemData;
    private CSPACKET_AUCTION_SOLDITEM_INFO currSoldItemData;
    private CSPACKET_AUCTION_UNREGISTER_INFO currUnRegisterData;

    /// <summary>
    /// Upper bound for the listing total. It also stays below uint.MaxValue, so the (uint) cast in
    /// RegisterItem keeps the value.
    /// </summary>
    private ulong MAX_COST = 999999999;

    /// <summary>
    /// Paging state. currPageStartNum is the page just before the visible block of ten, so button k
    /// means page currPageStartNum+k. For example, page 23 of 40 gives a start of 20, with buttons
    /// 21 to 30.
    /// </summary>
    private int currPageStartNum = 0;
    private int currMaxPageNum = 0;
    private int CurrPageNum = 0;

    /// <summary>
    /// Item group ID of the last item-category search. It is reused by page clicks and by
    /// ItemBuyListReset.
    /// </summary>
    private uint CurrItemNameId = 0;
    private SEARCH_TYPE cursearchType = SEARCH_TYPE.ITEM;
    private SEARCH_TYPE cursearchBoxType = SEARCH_TYPE.ITEM;

    /// <summary>
    /// Keeps the item popup from being registered with SupportManager again when another item is
    /// clicked while it is open.
    /// </summary>
    private bool IsOpenItemPopup = false;
    /// <summary>
    /// true means ascending by two_key. CategoryItemListSetting resets it to true for every new
    /// list.
    /// </summary>
    private bool CategorySortType = true;
    /// <summary>
    /// The first inventory open calls listView.Init. Later opens call Reset.
    /// </summary>
    private bool InvenFirstOpen = true;

    /// <summary>
    /// Set for one second after SubPopupButton2. While it is set, UnRegisterItem ignores requests.
    /// </summary>
    private bool ButtonCheck = false;

    #region MonoBehaviour & 초기설정
    static EventManager.SetState bfm;
    /// <summary>
    /// If Init fails, the page is never built and the screen is never registered with
    /// SupportManager.
    /// </summary>
    void Start()
    {
        if (Init() == false)
            return;

        BuyCategoryPage();

        // CloseEvent is the delegate SupportManager is given for this screen. It destroys the
        // market object.
        SupportManager.instance.OpenUI(UI_STATE.MARKET, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Keeps the tree laid out while a collapse tween is running.
    /// </summary>
    void Update()
    {
        TableReset();
    }

    /// <summary>
    /// Termi must undo everything EventSetting registered, using the same event type/ID pairs and
    /// the same state key.
    /// </summary>
    void OnDestroy()
    {
        Termi();
    }

    /// <summary>
    /// 거래소 최초설정. 프리팹 로딩과 카테고리 설정, 리스트 설정.
    /// </summary>
    /// <returns></returns>
    private bool Init()
    {
        // The lists are created before any prefab load can fail. That way, the Clear calls in
        // Termi (run from OnDestroy) still have objects to work on when Init returns early.
        lstCategoryData = new List<CategoryData>();
        lstItemData = new List<CategoryItemData>();
        SearchBoxInfo = new SearchBoxData();
        listInvenInfo = new List<CommonClass.ItemInfo>();
        lstSearchItemListObj = new List<GameObject>();
        CategorySortType = true;
        SearchBoxInfo.Sort = 0;

        // Each row prefab is required. A missing one stops Init before events are registered.
        CategoryListItemTopObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_MarketCategoryListItemTop") as GameObject;
        if (CategoryListItemTopObj == null)
            return false;

        CategoryListItemMidObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_MarketCategoryListItemMid") as GameObject;
        if (CategoryListItemMidObj == null)
            return false;

        CategoryListItemBottomObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_MarketCategoryListItemBottom") as GameObject;
        if (CategoryListItemBottomObj == null)
            return false;

        CategoryListItemBaseObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_MarketCategoryListItemBase") as GameObject;
        if (CategoryListItemBaseObj == null)
            return false;


        ListItemObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Market/UI_MarketLietItem") as GameObject;
        if (ListItemObj == null)
            return false;

        // The equipment info component is added at runtime, replacing whatever was in the
        // serialized field, and is switched to market mode.
        invenEquipPopupCom = invenEquipPopupObj.AddComponent<UI_PopupItemInfo>();
        invenEquipPopupCom.popupType = eITEM_POPUP_TYPE.MARKET;

        // Must run before the page is built, so replies to the first requests already have
        // handlers.
        EventSetting();

        // The virtual category item list reuses ListItemObj rows under the LIST scroll view and
        // reads lstItemData through the two callbacks.
        if (CategorylistView != null)
        {
            CategorylistView.m_ItemList = ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject;
            CategorylistView.m_Item = ListItemObj;
            CategorylistView.OnUpdateItem = OnCategoryUpdateItem;
            CategorylistView.OnGetItemCount = OnCategoryGetItemCount;
            CategorylistView.Init();
        }

        // Labels are set after the list view so CategorySortButtonSetting can use the sort fields
        // Init has just reset.
        MainLabelSetting();

        InvenFirstOpen = true;
        // The dimming background starts hidden. InvenlistItemClick shows it and
        // ItemPopupCloseEvent hides it.
        PopupBg.SetActive(false);

        return true;
    }

    private void Termi()
    {
        // Each release mirrors one CreateEventObject call in EventSetting, using the same type and
        // ID.
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_CategoryListItemClick);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_IteminfoPopup);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchCategoryReq);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchCategorySuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchByNickNameSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchMineSellSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchMineSoldSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_BuyItem);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_BuyItemSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_RegisterSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_ReRegisterSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterReq);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterSuccess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SoldItemReq);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SoldItemSucess);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.GameStart_MarketClose);
        EventManager.instance.ReleaseEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SelllistReset);
        // The key is the same type hash that CreateEventState used.
        EventManager.instance.ReleaseEventState((int)typeof(UI_Market).GetHashCode());
        
        // Only clears the data lists. The row GameObjects are children of this object and go with
        // it.
        listInvenInfo.Clear();
        lstCategoryData.Clear();
        lstItemData.Clear();
        lstSearchItemListObj.Clear();

        SearchBoxInfo = null;
    }

    /// <summary>
    /// 이벤트 설정. 거래소는 이벤트 지옥임. 다 이유가 있으니까.
    /// </summary>
    private void EventSetting()
    {
        // Registers this class's event state, whose condition lambda always returns true. Every
        // handler below is attached under this key and CommonState.Default.
        EventManager.instance.CreateEventState((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, (int)CommonState.Default, () =>
        {
            return true;
        });

        // Each pair creates an event object bound to this GameObject and attaches one handler.
        // Request events are raised by other scripts or by this class itself: Market_IteminfoPopup
        // comes from BuyItemClick and SoldItem, and Market_UnRegisterReq comes from the item
        // popup. The Success events carry server replies.
        EventManager.EventObject eo = null;
        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_CategoryListItemClick, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, CategoryListitemClick, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_IteminfoPopup, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, InvenlistItemClick, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchCategoryReq, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, CategoryItemSearch, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchCategorySuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, CategoryItemSearchSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchByNickNameSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, CategoryItemSearchByNickSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchMineSellSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, SearchMineSellSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SearchMineSoldSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, SearchMineSoldSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_BuyItem, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, BuyItemClick, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_BuyItemSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, ItemBuySuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_RegisterSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, RegisterSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_ReRegisterSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, ReRegisterItemSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterReq, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, UnRegisterItem, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterSuccess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, UnRegisterItemSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SoldItemReq, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, SoldItem, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SoldItemSucess, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, SoldItemItemSuccess, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.GameStart_MarketClose, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, MarketClose, true);

        eo = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_SelllistReset, base.gameObject);
        eo.SetEventFunc((int)typeof(UI_Market).GetHashCode(), (int)CommonState.Default, SelllistReset, true);
    }

    /// <summary>
    /// Handler for GameStart_MarketClose. It does the same as CloseEvent but receives an event
    /// parameter.
    /// </summary>
    private void MarketClose(EventManager.EventParam event_param)
    {
        SupportManager.instance.MarketkClose();

        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Close delegate given to SupportManager in Start.
    /// </summary>
    private void CloseEvent()
    {
        SupportManager.instance.MarketkClose();

        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Started by SubPopupButton2. Clears ButtonCheck after one second, so UnRegisterItem accepts
    /// requests again.
    /// </summary>
    IEnumerator ButtonEnable()
    {
        yield return new WaitForSeconds(1f);

        ButtonCheck = false;
    }

    #endregion

    #region Label설정

    /// <summary>
    /// 라벨 설정. 스트링 테이블 사용해서 다국어 지원. 다국어 지원 추가될 때마다 이 함수 호출하면 됨.
    /// 즉, 현재지원하는 언어로 라벨텍스트 변경.
    /// </summary>
    private void MainLabelSetting()
    {
        // Each label is looked up by its MAIN_LABELS slot. A missing array entry throws here,
        // during Init.
        MainLabels[(int)MAIN_LABELS.TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Title");
        MainLabels[(int)MAIN_LABELS.MAIN_BUY_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Tab_Buy");
        MainLabels[(int)MAIN_LABELS.MAIN_SELL_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Tab_Sell");
        MainLabels[(int)MAIN_LABELS.MAIN_SOLD_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Tab_Total");

        MainLabels[(int)MAIN_LABELS.CATEGORY_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Tab_Category");
        MainLabels[(int)MAIN_LABELS.SEARCH_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Tab_Search");

        MainLabels[(int)MAIN_LABELS.ITEM_LIST_TITLE_LABEL].text = CommonMethod.GetLocalText("IDS_Trade_List");
        MainLabels[(int)MAIN_LABELS.ITEM_NAME_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Item_Name");
        MainLabels[(int)MAIN_LABELS.ITEM_GROUP_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Search_MainType");
        MainLabels[(int)MAIN_LABELS.ITEM_KIND_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Search_SubType");
        MainLabels[(int)MAIN_LABELS.ITEM_GRADE_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Search_Grade");
        MainLabels[(int)MAIN_LABELS.ITEM_SORT_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Search_Sort");
        MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Btn_Search");
        MainLabels[(int)MAIN_LABELS.ITEM_REGISTER_BUTTON].text = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy_Registers");
        MainLabels[(int)MAIN_LABELS.ITEM_INVEN_CLOSE].text = CommonMethod.GetLocalText("IDS_Trade_Withdraw");
        MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].text = CommonMethod.GetLocalText("SysMsg_Result_noting");

        // The sort button text depends on CategorySortType, so it is refreshed along with the
        // other labels.
        CategorySortButtonSetting();

        SellInfo.text = CommonMethod.GetLocalText("IDS_Trade_Notice");

        txt_SearchTypeA.text = CommonMethod.GetLocalText("IDS_Trade_Item_Name");
        txt_SearchTypeB.text = CommonMethod.GetLocalText("IDS_exchange_seller");
    }

    /// <summary>
    /// 페이지 설정. 거래소 메인에서 라벨(구매,판매,정산)에 따른 거래소 페이지 설정.
    /// 판매와 정산은 다른 스크롤뷰를 사용한다.
    /// </summary>
    /// <param name="type"></param>
    private void PageSetting(PAGE_TYPE type)
    {
        // The currency display is refreshed on every page switch.
        TopInfoSetting();
        
        // The "no results" label is hidden until a search reply with an empty list turns it on.
        MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].gameObject.SetActive(false);

        // Buy layout: tree and local LIST shown, paged results hidden. PAGE becomes visible only
        // when a search reply arrives.
        if (type.Equals(PAGE_TYPE.CATEGORY) || type.Equals(PAGE_TYPE.SEARCH))
        {
            bool search = true;
            MainPopup[(int)MAIN_PAGE.MAIN].SetActive(true);
            MainPopup[(int)MAIN_PAGE.INVEN].SetActive(false);

            MainLeftTab[(int)MAIN_LEFT_TAB.BUY].SetActive(true);
            MainLeftTab[(int)MAIN_LEFT_TAB.SELL].SetActive(false);

            SortButton.SetActive(true);
            CostSortButton.SetActive(false);
            // The page bar stays hidden until a server reply gives a page count.
            PageObject.SetActive(false);
            MainLeftBuyTab[(int)MAIN_LEFT_BUY_TAB.CATEGORY].SetActive(true);
            ScrollView[(int)SCROLL_VIEW_TYPE.CATEGORY].gameObject.SetActive(true);
            ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(false);
            ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(true);
            MainLabels[(int)MAIN_LABELS.NICK_NAME_INPUT_TITLE].gameObject.SetActive(true);
            SearchTypeButon.gameObject.SetActive(true);

            textInput[0].gameObject.SetActive(true);
            IDSearchButton.SetActive(true);
        }
        else if (type.Equals(PAGE_TYPE.SELL) || type.Equals(PAGE_TYPE.RESULT))
        {
            bool sell = true;

            MainPopup[(int)MAIN_PAGE.MAIN].SetActive(true);
            MainPopup[(int)MAIN_PAGE.INVEN].SetActive(false);

            MainLeftTab[(int)MAIN_LEFT_TAB.BUY].SetActive(false);
            MainLeftTab[(int)MAIN_LEFT_TAB.SELL].SetActive(true);

            SortButton.SetActive(false);
            CostSortButton.SetActive(false);

            // SELL shows two info boxes and RESULT shows three. The flag set here also decides
            // whether RegisterButton is visible.
            if (type.Equals(PAGE_TYPE.SELL))
            {
                SellInfoBox[0].transform.parent.gameObject.SetActive(true);
                SellInfoBox[1].transform.parent.gameObject.SetActive(true);
                SellInfoBox[2].transform.parent.gameObject.SetActive(false);
                SellInfoBox[3].transform.parent.gameObject.SetActive(false);

                sell = true;
            }
            else
            {
                SellInfoBox[0].transform.parent.gameObject.SetActive(true);
                SellInfoBox[1].transform.parent.gameObject.SetActive(true);
                SellInfoBox[2].transform.parent.gameObject.SetActive(true);
                SellInfoBox[3].transform.parent.gameObject.SetActive(false);

                sell = false;
            }

            // All three scroll views are hidden. The Success handler of the request sent next
            // turns PAGE back on.
            ScrollView[(int)SCROLL_VIEW_TYPE.CATEGORY].gameObject.SetActive(false);
            ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(false);
            ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(false);

            RegisterButton.SetActive(sell);
            MainLabels[(int)MAIN_LABELS.NICK_NAME_INPUT_TITLE].gameObject.SetActive(false);
            SearchTypeButon.gameObject.SetActive(false);

            textInput[0].gameObject.SetActive(false);
            IDSearchButton.SetActive(false);
        }

        if(type.Equals(PAGE_TYPE.SELL))
        {
            SellInfo.gameObject.SetActive(true);
        }
        else
        {
            SellInfo.gameObject.SetActive(false);
        }

        // Switching pages closes the inventory and every popup, so anything that should stay
        // visible, such as a sub popup, has to be opened after this call.
        InvenPopup.SetActive(false);

        for(int i=0; i<(int)POPUP_TYPE.Max; i++)
        {
            Popups[i].SetActive(false);
        }
        
    }

     /// <summary>
    /// 페이지 라벨 설정.
    /// </summary>
    /// <param name="type"></param>
    private void LabelSetting(PAGE_TYPE type)
    {
        // Only SELL and RESULT have info-box captions. Other types leave the labels unchanged.
        if (type.Equals(PAGE_TYPE.SELL))
        {
            SellInfoBoxTitle.text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info");
            SellInfoBox[0].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Ing");
            SellInfoBox[1].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Failure");
        }
        else if (type.Equals(PAGE_TYPE.RESULT))
        {
            SellInfoBoxTitle.text = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Item_Total_Item");
            SellInfoBox[0].text = CommonMethod.GetLocalText("IDS_Trade_Total_Item_Buy");
            SellInfoBox[1].text = CommonMethod.GetLocalText("IDS_Trade_Total_Item_Sell");
            SellInfoBox[2].text = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Item_Unit_Value_Wait");
        }
    }

    /// <summary>
    /// 판매 페이지 셋팅.
    /// </summary>
    private void SellPage()
    {
        // Layout first, then labels, then the tab highlight. The list request is sent last, and
        // its reply is handled later by SearchMineSellSuccess.
        PageSetting(PAGE_TYPE.SELL);
        LabelSetting(PAGE_TYPE.SELL);
        TopButtonSetting(TOP_BUTTON.SELL);

        SellDataSetting();

        // If a tutorial is running, opening this page counts as its next step.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    /// <summary>
    /// 정산 페이지 셋팅.
    /// </summary>
    private void ResultPage()
    {
        // Same order as SellPage. The reply is handled by SearchMineSoldSuccess.
        PageSetting(PAGE_TYPE.RESULT);
        LabelSetting(PAGE_TYPE.RESULT);
        TopButtonSetting(TOP_BUTTON.RESULT);

        ResultDataSetting();

        // If a tutorial is running, opening this page counts as its next step.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    /// <summary>
    /// 구매 > 검색 페이지 셋팅.
    /// </summary>
    private void BuySearchPage()
    {
        // SearchDatainit reads lstCategoryData[0].NodeList[0].NodeList[0], so the tree must
        // already have a first top row with a mid child that has a bottom child.
        PageSetting(PAGE_TYPE.SEARCH);
        TopButtonSetting(TOP_BUTTON.BUY);

        SearchDatainit();
        SearchDataSetting();

        //기존 검색 결과 리스트 지워주기.
        SearchItemListClesr();
    }

    /// <summary>
    /// 구매 > 카테고리 페이지 셋팅.
    /// </summary>
    /// <param name="value"></param>
    private void BuyCategoryPage(bool value = false)
    {
        // Called with false only from Start, where the tree is built and the first mid node is
        // selected. The tab handlers pass true, which keeps the tree and only rebuilds the item
        // list for CurrCategoryItemData.
        PageSetting(PAGE_TYPE.CATEGORY);
        TopButtonSetting(TOP_BUTTON.BUY);

        // Going back to the category page always puts the text box in item-name mode and empties
        // it.
        cursearchBoxType = SEARCH_TYPE.ITEM;
        SearchTypeBoxViewSetting();

        //검색 결과를 ID로 찾은 상태에서 카테고리로 다시 넘어왔을 때, 검색결과는 자체적으로 삭제시켜주고 List만 새로 초기화해준다.
        if (value)
        {
            CategoryItemListSetting(CurrCategoryItemData);
        }
        else
        {
            CategoryListSetting();
            CategoryListInit();
            CategoryItemListInit();
        }
    }

    /// <summary>
    /// TopButton 상태변경
    /// </summary>
    /// <param name="type"></param>
    private void TopButtonSetting(TOP_BUTTON type)
    {
        // The active tab gets the "on" sprite and a white label. The others get the "off" sprite
        // and a grey label.
        for (int i = 0; i < (int)TOP_BUTTON.MAX; i++)
        {
            if (i.Equals((int)type))
            {
                TopButton[i].normalSprite = "bg_tab_01_on";
                TopButtonLable[i].color = new Color(1, 1, 1);
            }
            else
            {
                TopButton[i].normalSprite = "bg_tab_01_off";
                TopButtonLable[i].color = new Color(0.5f, 0.5f, 0.5f);
            }
        }
    }

    /// <summary>
    /// LeftButton 상태변경.
    /// </summary>
    /// <param name="type"></param>
    private void LeftButtonSetting(LEFT_BUTTON type)
    {
        // Same scheme as TopButtonSetting, for the left buttons.
        for (int i = 0; i < (int)LEFT_BUTTON.MAX; i++)
        {
            if (i.Equals((int)type))
            {
                LeftButton[i].normalSprite = "btn_set_01";
                LeftButtonLabel[i].color = new Color(1, 1, 1);
            }
            else
            {
                LeftButton[i].normalSprite = "btn_set_02";
                LeftButtonLabel[i].color = new Color(0.5f, 0.5f, 0.5f);
            }
        }
    }

    /// <summary>
    /// 카테고리 리스트 설정. ( 구매 -> 카테고리 페이지 )
    /// 오브젝트를 생성함과 동시에 저장. 자료구조는 트리이다.
    /// 모든 카테고리 리스트의 아이템은 UI_MarketListItem.cs 가 담당하고 있다.
    /// 각 아이템의 특징은 자료구조인 CategoryData.Node_Path을 사용해 이전노드와의 연관성을 판단한다.
    /// 최대 4개의 깊이를 사용한다.
    /// </summary>
    private void CategoryListSetting()
    {
        // Destroys the previous row objects before building, so calling this again does not
        // duplicate the tree.
        CategoryListClear();

        // Parent for the next row. After each row it becomes that row's Child object, so rows nest
        // in creation order and a row's slide moves every row created after it.
        GameObject Tmp_Body = ScrollTable.gameObject;
        CategoryData Tmp_Data = null;
        UI_MarketListItem Tmp_ListCom = null;

        // Copies group 0 of the trade-category table. Rows are processed in this dictionary's
        // enumeration order, and a child can only be attached if its parent row was processed
        // before it.
        Dictionary<int, TableDataTradeCategory<int>> Tmp_Table = new Dictionary<int, TableDataTradeCategory<int>>();
        Dictionary<int, TableDataTradeCategory<int>>.Enumerator categoryEnumerator = TableManager.instance.tableDataTradeCategory.GetGroupData(0).GetEnumerator();
        while ( categoryEnumerator.MoveNext() )
        {
            if (Tmp_Table.ContainsKey(categoryEnumerator.Current.Key) == false)
            {
                Tmp_Table.Add(categoryEnumerator.Current.Key, categoryEnumerator.Current.Value);
            }
        }
        
        // depth is the NGUI draw-depth base for the next row. It starts at 200 for top rows, 100
        // for mid, 20 for bottom and 0 for base whenever the level changes from the previous row.
        // Within a run of siblings it is replaced by the last sibling's sprite depth.
        int depth = 0;
        int SortDepth = -1;

        // two_key of the most recent depth-0 row whose Category_Group is 0. Depth-1 rows have this
        // written into their Category_Group on the table row object.
        int Group = 0;
        Dictionary<int, TableDataTradeCategory<int>>.Enumerator tableDataTradeCategoryEnumerator = Tmp_Table.GetEnumerator();
        while (tableDataTradeCategoryEnumerator.MoveNext())
        {
            Tmp_Data = new CategoryData();

            Tmp_Data.Idx = tableDataTradeCategoryEnumerator.Current.Value.two_key;
            Tmp_Data.TbData = tableDataTradeCategoryEnumerator.Current.Value;

            // Rows switched off in the table are skipped before any object is created.
            if (Tmp_Data.TbData.OnOff.Equals(0))
                continue;

            // Each depth uses its own prefab and list-item type, and the draw-depth base resets
            // when the depth differs from the previous row's.
            if(tableDataTradeCategoryEnumerator.Current.Value.Category_Depth.Equals(0))
            {
                if (Tmp_Data.TbData.Category_Group.Equals(0))
                {
                    Group = Tmp_Data.TbData.two_key;
                }

                Tmp_Data.ListItemObj = NGUITools.AddChild(Tmp_Body, CategoryListItemTopObj);
                Tmp_ListCom = Tmp_Data.ListItemObj.GetComponent<UI_MarketListItem>();
                Tmp_ListCom.SetListItemType(MARKET_CATEGORY_LIST_ITEM_TYPE.TOP);

                // Only the first of a run of same-depth rows resets the depth base.
                if(SortDepth.Equals(0) == false)
                {
                    SortDepth = tableDataTradeCategoryEnumerator.Current.Value.Category_Depth;
                    depth = 200;
                }                
            }
            else if(tableDataTradeCategoryEnumerator.Current.Value.Category_Depth.Equals(1))
            {
                // Overwrites the mid row's parent key with the current top group, so the FindIndex
                // below matches it against top rows' Category.
                Tmp_Data.TbData.Category_Group = Group;

                Tmp_Data.ListItemObj = NGUITools.AddChild(Tmp_Body, CategoryListItemMidObj);
                Tmp_ListCom = Tmp_Data.ListItemObj.GetComponent<UI_MarketListItem>();
                Tmp_ListCom.SetListItemType(MARKET_CATEGORY_LIST_ITEM_TYPE.MID);

                if (SortDepth.Equals(1) == false)
                {
                    SortDepth = tableDataTradeCategoryEnumerator.Current.Value.Category_Depth;
                    depth = 100;
                }   
            }
            else if(tableDataTradeCategoryEnumerator.Current.Value.Category_Depth.Equals(2))
            {
                Tmp_Data.ListItemObj = NGUITools.AddChild(Tmp_Body, CategoryListItemBottomObj);
                Tmp_ListCom = Tmp_Data.ListItemObj.GetComponent<UI_MarketListItem>();
                Tmp_ListCom.SetListItemType(MARKET_CATEGORY_LIST_ITEM_TYPE.BOTTOM);

                if (SortDepth.Equals(2) == false)
                {
                    SortDepth = tableDataTradeCategoryEnumerator.Current.Value.Category_Depth;
                    depth = 20;
                }
            }
            else if(tableDataTradeCategoryEnumerator.Current.Value.Category_Depth.Equals(3))
            {
                Tmp_Data.ListItemObj = NGUITools.AddChild(Tmp_Body, CategoryListItemBaseObj);
                Tmp_ListCom = Tmp_Data.ListItemObj.GetComponent<UI_MarketListItem>();
                Tmp_ListCom.SetListItemType(MARKET_CATEGORY_LIST_ITEM_TYPE.BASE);

                if (SortDepth.Equals(3) == false)
                {
                    SortDepth = tableDataTradeCategoryEnumerator.Current.Value.Category_Depth;
                    depth = 0;
                }
            }
            else
                continue;

            // The prefabs must contain children named "Obj", "Child", "Select" and "txt_value", or
            // these lookups throw.
            Tmp_Data.Body = Tmp_Data.ListItemObj.transform.Find("Obj").gameObject;
            Tmp_Data.BodySprite = Tmp_Data.Body.transform.GetComponent<UISprite>();
            Tmp_Data.ChildObj = Tmp_Data.ListItemObj.transform.Find("Child").gameObject;
            Tmp_Data.SelectObj = Tmp_Data.Body.transform.Find("Select").gameObject;
            Tmp_Data.SelectObj.SetActive(false);

            Tmp_Data.twCom = Tmp_Data.ListItemObj.transform.GetComponent<TweenPosition>();
            // The tween takes 0.25 seconds and stays disabled until OpenAnimation or
            // CloseAnimation plays it.
            Tmp_Data.twCom.duration = 0.25f;
            Tmp_Data.twCom.enabled = false;

            Tmp_Data.NameLabel = Tmp_Data.Body.transform.Find("txt_value").GetComponent<UILabel>();
            Tmp_Data.NameLabel.text = CommonMethod.GetLocalText(Tmp_Data.TbData.Category_Name);
            // Grey means unselected. SelectSetting switches it to white.
            Tmp_Data.NameLabel.color = new Color(0.5f, 0.5f, 0.5f);

            // The next row, whatever its depth, becomes a child of this row's Child object.
            Tmp_Body = Tmp_Data.ChildObj;

            Tmp_Data.ListItemObj.transform.name = Tmp_Data.TbData.two_key.ToString();

            // Rows start hidden. CategoryListInit and OpenAnimation turn them on.
            Tmp_Data.Body.SetActive(false);

            // Works out Node_Path and appends the row to its parent's NodeList. The new index at
            // the row's own level is always the parent's current child count.
            switch (tableDataTradeCategoryEnumerator.Current.Value.Category_Depth)
            {
                case 0:
                    // A top row's path is its position in lstCategoryData, with -1 for every lower
                    // level.
                    Tmp_Data.Node_Path = new Vector4(lstCategoryData.Count, -1, -1, -1);
                    Tmp_ListCom.SetNodePath(Tmp_Data.Node_Path);
                    Tmp_Data.ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.TOP;
                    if (lstCategoryData.Count.Equals(0))
                    {
                    }
                    else
                    {
                        // Each later top row draws below the previous one. For example, a first
                        // top row at 200 gets label 199 and sprite 198, and the next one starts
                        // from 198 and gets 197 and 196.
                        depth = lstCategoryData[lstCategoryData.Count - 1].BodySprite.depth;
                    }
                    CategoryDepthSetting(Tmp_Data.BodySprite, Tmp_Data.NameLabel, depth, Tmp_Data.SelectObj);
                    lstCategoryData.Add(Tmp_Data);
                    break;

                case 1:
                    // The parent top row is the one whose Category equals this row's
                    // Category_Group. If there is none, the row keeps its object but is never
                    // added to a NodeList.
                    int TopIdx = lstCategoryData.FindIndex(item => item.TbData.Category == Tmp_Data.TbData.Category_Group);

                    if (TopIdx.Equals(-1))
                        break;

                    Tmp_Data.Node_Path = new Vector4(TopIdx, lstCategoryData[TopIdx].NodeList.Count, -1, -1);
                    Tmp_ListCom.SetNodePath(Tmp_Data.Node_Path);
                    Tmp_Data.ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.MID;
                    if (lstCategoryData[TopIdx].NodeList.Count.Equals(0))
                    {
                    }
                    else
                    {
                        depth = lstCategoryData[TopIdx].NodeList[lstCategoryData[TopIdx].NodeList.Count - 1].BodySprite.depth;
                    }
                    CategoryDepthSetting(Tmp_Data.BodySprite, Tmp_Data.NameLabel, depth, Tmp_Data.SelectObj);
                    lstCategoryData[TopIdx].NodeList.Add(Tmp_Data);
                    break;

                case 2:
                    // Bottom rows find their mid parent through the table (group 0, keyed by
                    // Category_Group) and then find the top row through the mid's Category_Group.
                    TableDataTradeCategory<int> sData = TableManager.instance.tableDataTradeCategory.GetData(0, Tmp_Data.TbData.Category_Group);
                    if(sData == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "{0}Index Data is Error", Tmp_Data.TbData.two_key);
                        break;
                    }

                    TopIdx = lstCategoryData.FindIndex(item => item.TbData.Category == sData.Category_Group);

                    if (TopIdx.Equals(-1))
                        break;

                    int MidIdx = lstCategoryData[TopIdx].NodeList.FindIndex(
                        item => item.TbData.Category == Tmp_Data.TbData.Category_Group);

                    if (MidIdx.Equals(-1))
                        break;

                    // Path (top, mid, next bottom index, -1). For example, the third bottom under
                    // top 0 mid 1 gets (0,1,2,-1).
                    Tmp_Data.Node_Path = new Vector4(TopIdx, MidIdx, lstCategoryData[TopIdx].NodeList[MidIdx].NodeList.Count, -1);
                    Tmp_ListCom.SetNodePath(Tmp_Data.Node_Path);
                    Tmp_Data.ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.BOTTOM;
                    if (lstCategoryData[TopIdx].NodeList[MidIdx].NodeList.Count.Equals(0))
                    {
                    }
                    else
                    {
                        depth = lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[lstCategoryData[TopIdx].NodeList[MidIdx].NodeList.Count - 1].BodySprite.depth;
                    }
                    CategoryDepthSetting(Tmp_Data.BodySprite, Tmp_Data.NameLabel, depth, Tmp_Data.SelectObj);
                    lstCategoryData[TopIdx].NodeList[MidIdx].NodeList.Add(Tmp_Data);
                    break;
                case 3:
                    // Base rows climb two table parents, first the bottom row and then the mid
                    // row, before resolving the three indices.
                    TableDataTradeCategory<int> fData = TableManager.instance.tableDataTradeCategory.GetData(0, Tmp_Data.TbData.Category_Group);
                    if (fData == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "{0}Index Data is Error", Tmp_Data.TbData.two_key);
                        break;
                    }
                    sData = TableManager.instance.tableDataTradeCategory.GetData(0, fData.Category_Group);
                    if (sData == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "{0}Index Data is Error", Tmp_Data.TbData.two_key);
                        break;
                    }
                    TopIdx = lstCategoryData.FindIndex(item => item.TbData.Category == sData.Category_Group);

                    if (TopIdx.Equals(-1))
                        break;

                    MidIdx = lstCategoryData[TopIdx].NodeList.FindIndex(
                        item => item.TbData.Category == fData.Category_Group);

                    if (MidIdx.Equals(-1))
                        break;

                    int BottomIdx = lstCategoryData[TopIdx].NodeList[MidIdx].NodeList.FindIndex(
                        item => item.TbData.Category == Tmp_Data.TbData.Category_Group);

                    if (BottomIdx.Equals(-1))
                        break;

                    // A full four-level path. The w component is the new base row's index under
                    // its bottom parent.
                    Tmp_Data.Node_Path = new Vector4(TopIdx, MidIdx, BottomIdx, lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[BottomIdx].NodeList.Count);
                    Tmp_ListCom.SetNodePath(Tmp_Data.Node_Path);
                    Tmp_Data.ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.BASE;
                    if (lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[BottomIdx].NodeList.Count.Equals(0))
                    {
                    }
                    else
                    {
                        // Base siblings step down from the previous sibling's label depth rather
                        // than its sprite depth.
                        depth = lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[BottomIdx].NodeList[lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[BottomIdx].NodeList.Count - 1].NameLabel.depth;
                    }
                    CategoryDepthSetting(Tmp_Data.BodySprite, Tmp_Data.NameLabel, depth, Tmp_Data.SelectObj);
                    lstCategoryData[TopIdx].NodeList[MidIdx].NodeList[BottomIdx].NodeList.Add(Tmp_Data);
                    break;
            }
        }
    }

    /// <summary>
    /// 카테고리 제일 상위노드의 활성화 & 비활성화 셋팅 함수.
    /// RootNode의 활성화.
    /// </summary>
    private void CategoryListInit()
    {
        // Shows every top row. It opens and selects the first top row and its first mid child,
        // shows that mid's children, and shows all mids under the first top. Every shown row
        // except the first is moved to its tween's open y.
        for (int i = 0; i < lstCategoryData.Count; i++)
        {
            GameObject Tmp_Body = lstCategoryData[i].Body;

            if (i.Equals(0))
            {
                CategoryListObjInit(Tmp_Body, true, 0);

                SelectSetting(lstCategoryData[0], true);

                for (int j = 0; j < lstCategoryData[i].NodeList.Count; j++)
                {
                    GameObject Tmp_Body2 = lstCategoryData[i].NodeList[j].Body;

                    if (j.Equals(0))
                    {
                        SelectSetting(lstCategoryData[i].NodeList[j], true);

                        for (int l = 0; l < lstCategoryData[i].NodeList[j].NodeList.Count; l++)
                        {
                            GameObject Tmp_Body3 = lstCategoryData[i].NodeList[j].NodeList[l].Body;
                            CategoryListObjInit(Tmp_Body3, true, lstCategoryData[i].NodeList[j].NodeList[l].twCom.to.y);
                        }
                    }

                    CategoryListObjInit(Tmp_Body2, true, lstCategoryData[i].NodeList[j].twCom.to.y);
                }
            }
            else
            {
                CategoryListObjInit(Tmp_Body, true, lstCategoryData[i].twCom.to.y);
            }
        }

        // Records (0,0,-1,-1) as the open branch, so the next click's CloseAnimation starts from
        // the first mid node.
        CurrCategoryOpenLevel = 1;
        CurrCategoryOpenPath.Set(0f, 0f, -1f, -1f);
    }

    /// <summary>
    /// 전체아이템 리스트 Init.
    /// </summary>
    private void CategoryItemListInit()
    {
        // Builds a click payload for the first mid node, so the initial item list matches the
        // branch that CategoryListInit opened.
        MarketListItemData data = new MarketListItemData();

        data.ListItemType = MARKET_CATEGORY_LIST_ITEM_TYPE.BOTTOM;
        data.Path.Set(0f, 0f, -1f, -1f);
        CurrCategoryItemData = data;

        CategoryItemListSetting(data);
    }

    /// <summary>
    /// 아이템 리스트 설정. 
    /// </summary>
    private void CategoryItemListSetting(MarketListItemData data)
    {
        // A new list always starts in ascending order, and the old rows are cleared before any
        // early return.
        CategorySortType = true;
        ItemListClear();

        TableDataTradeCategory<int> path = GetSelectCategoryData(data.Path);

        if (path == null)
        {
            return;
        }

        // A node with no item group leaves the item list empty.
        if (path.Item_Group_Idx.Equals(0))
        {
            return;
        }

        bool check = false;
        CategoryItemData Tmp_ItemData = null;
        Dictionary<int, TableDataItemCategory<int>> Tmp_Data = 
            TableManager.instance.tableDataItemCategory.GetGroupData(path.Item_Group_Idx);
        Dictionary<int, TableDataItemCategory<int>>.Enumerator itemCategoryEnumerator = Tmp_Data.GetEnumerator();
        while ( itemCategoryEnumerator.MoveNext() )
        {
            // Sub index 0 keeps every row of the group. Otherwise only rows with a matching
            // Item_Group_Sub are kept. For example, Sub_Idx 3 keeps only rows whose Item_Group_Sub
            // is 3.
            if (path.Item_Group_Sub_Idx.Equals(0))
            {
                check = true;
            }
            else
            {
                if (path.Item_Group_Sub_Idx.Equals(itemCategoryEnumerator.Current.Value.Item_Group_Sub))
                {
                    check = true;
                }
            }

            if (check)
            {
                Tmp_ItemData = new CategoryItemData();
                Tmp_ItemData.TbData = itemCategoryEnumerator.Current.Value;
                Tmp_ItemData.Idx = itemCategoryEnumerator.Current.Value.two_key;
                lstItemData.Add(Tmp_ItemData);
                check = false;
            }
        }

        // Makes the virtual list read lstItemData again through OnCategoryGetItemCount and
        // OnCategoryUpdateItem.
        CategorylistView.Reset();
        CategorySortButtonSetting();        
    }

    /// <summary>
    /// Destroys every top row's object. The lower rows are nested under these objects in the
    /// hierarchy.
    /// </summary>
    private void CategoryListClear()
    {
        for(int i=0; i<lstCategoryData.Count; i++)
        {
            if(lstCategoryData[i].ListItemObj != null)
            {
                lstCategoryData[i].ListItemObj.SetActive(false);
                UnityEngine.MonoBehaviour.Destroy(lstCategoryData[i].ListItemObj);
            }
        }

        lstCategoryData.Clear();
    }

    /// <summary>
    /// Only deactivates the row objects. The virtual list owns the actual list rows.
    /// </summary>
    private void ItemListClear()
    {
        for(int i=0; i<lstItemData.Count; i++)
        {
            if(lstItemData[i].Obj != null)
            {
                lstItemData[i].Obj.SetActive(false);
            }
        }

        lstItemData.Clear();
    }

    /// <summary>
    /// 카테고리 선택된 데이터 반환.
    /// </summary>
    /// <param name="path">
    /// x = top
    /// y = mid
    /// z = bottom
    /// w = base
    /// 최대 4개. 상위깊이 제일 오른쪽에서부터 채운다.
    /// </param>
    /// <returns></returns>
    private TableDataTradeCategory<int> GetSelectCategoryData(Vector4 path)
    {
        // There are two modes. If w is -1, the deepest component that is not -1 among z, y and x
        // is used, without bounds checks, and all -1 gives null. If w is set, each level is
        // bounds-checked, and an index that is out of range returns the nearest valid ancestor and
        // moves CurrCategoryOpenPath under index 0. For example, (0,1,2,5) with three base
        // children under that bottom row returns the bottom row and sets the path to (0,0,0,-1).
        TableDataTradeCategory<int> Tmp_Category = null;

        if (path.w.Equals(-1f))
        {
            if (path.z.Equals(-1f))
            {
                if (path.y.Equals(-1f))
                {
                    if (path.x.Equals(-1f))
                    {
                    }
                    else
                    {
                        Tmp_Category = lstCategoryData[(int)path.x].TbData;
                    }
                }
                else
                {
                    Tmp_Category = lstCategoryData[(int)path.x].NodeList[(int)path.y].TbData;
                }
            }
            else
            {
                Tmp_Category = lstCategoryData[(int)path.x].NodeList[(int)path.y].NodeList[(int)path.z].TbData;
            }
        }
        else
        {
            if (path.x >= lstCategoryData.Count)
            {
                CurrCategoryOpenPath = new Vector4(-1, -1, -1, -1);
                
                return null;
            }

            if (path.y >= lstCategoryData[(int)path.x].NodeList.Count)
            {
                CurrCategoryOpenPath = new Vector4(0, -1, -1, -1);
                
                return lstCategoryData[(int)path.x].TbData;
            }

            if (path.z >= lstCategoryData[(int)path.x].NodeList[(int)path.y].NodeList.Count)
            {
                CurrCategoryOpenPath = new Vector4(0, 0, -1, -1);
                
                return lstCategoryData[(int)path.x].NodeList[(int)path.y].TbData;
            }

            if (path.w >= lstCategoryData[(int)path.x].NodeList[(int)path.y].NodeList[(int)path.z].NodeList.Count)
            {
                CurrCategoryOpenPath = new Vector4(0, 0, 0, -1);
                
                return lstCategoryData[(int)path.x].NodeList[(int)path.y].NodeList[(int)path.z].TbData;
            }

            Tmp_Category = lstCategoryData[(int)path.x].NodeList[(int)path.y].NodeList[(int)path.z].NodeList[(int)path.w].TbData;
        }

        return Tmp_Category;
    }

    /// <summary>
    /// 라벨에 depth 설정.
    /// </summary>
    /// <param name="lb"></param>
    private void CategoryDepthSetting(UISprite sp, UILabel lb, int depth, GameObject SelectObj)
    {
        // The label draws one below the given depth and the body sprite two below. The select-mark
        // sprites are given the label's depth.
        if (lb != null)
            lb.depth = depth - 1;
        if (sp != null)
            sp.depth = depth - 2;

        if (SelectObj == null)
            return;

        UISprite[] sps = SelectObj.transform.GetComponentsInChildren<UISprite>();

        for (int i = 0; i < sps.Length; i++)
        {
            sps[i].depth = lb.depth;
        }
    }

    /// <summary>
    /// Moves the row's root, not the body. When shown, the root goes to y = dir. When hidden, it
    /// goes to y = 0, which collapses it onto its parent.
    /// </summary>
    private void CategoryListObjInit(GameObject obj, bool value, float dir)
    {
        obj.SetActive(value);

        Vector3 pos = obj.transform.parent.localPosition;

        if (value)
        {
            obj.transform.parent.localPosition = new Vector3(pos.x, dir, pos.z);
        }
        else
        {
            obj.transform.parent.localPosition = new Vector3(pos.x, 0, pos.z);
        }
    }


    /// <summary>
    /// true sorts ascending and false descending by two_key. Equal keys return 1 rather than 0.
    /// </summary>
    private int SortItem(CategoryItemData left_, CategoryItemData right_, bool check)
    {
        if(check)
        {
            if(left_.TbData.two_key < right_.TbData.two_key)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if(left_.TbData.two_key > right_.TbData.two_key)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// The flag is flipped before sorting, so the first press on a fresh (ascending) list sorts it
    /// descending.
    /// </summary>
    private void CategorySort()
    {
        CategorySortType = !CategorySortType;
        lstItemData.Sort( ( left_, right_ ) =>
        {
            return SortItem( left_, right_, CategorySortType );
        } );

        CategorylistView.Reset();
        CategorySortButtonSetting();
    }

    /// <summary>
    /// Flips the cost order, goes back to page 1 and asks the server again with the same query type
    /// through ItemBuyListReset.
    /// </summary>
    private void CostSortButtonClick()
    {
        if(SearchBoxInfo.Sort.Equals(0))
            {
                SearchBoxInfo.Sort = 1;
            }
            else
            {
                SearchBoxInfo.Sort = 0;
            }

        CostSortButtonSetting();
        CurrPageNum = 1;
        ItemBuyListReset();
    }

    /// <summary>
    /// Called by the virtual list for each visible row, with idx being a position in lstItemData.
    /// </summary>
    private void OnCategoryUpdateItem(int idx, GameObject obj)
    {
        obj.GetComponent<UI_MarketListItem>().SetlistItem(MARKET_LIST_ITEM_TYPE.CATEGORY, lstItemData[idx].TbData);
    }

    private int OnCategoryGetItemCount()
    {
        return lstItemData.Count;
    }

    /// <summary>
    /// 아이템 리스트 제일 위에 위치하는 정렬버튼 설정.
    /// </summary>
    private void CategorySortButtonSetting()
    {
        // Ascending shows the arrow rotated 180 degrees, and descending shows it unrotated.
        if (CategorySortType)
        {
            SortButtonImg.transform.localEulerAngles = new Vector3(0, 0, 180);
            SortButtonLabel.text = CommonMethod.GetLocalText("IDS_Trade_Search_Sort_Up");
        }
        else
        {
            SortButtonImg.transform.localEulerAngles = new Vector3(0, 0, 0);
            SortButtonLabel.text = CommonMethod.GetLocalText("IDS_Trade_Search_Sort_Down");
        }
    }

    /// <summary>
    /// 금액 정렬 버튼 설정.
    /// </summary>
    private void CostSortButtonSetting()
    {
        // Sort 0 (low first) rotates the arrow 180 degrees, and 1 (high first) leaves it
        // unrotated.
        if(SearchBoxInfo.Sort.Equals(0))
        {
            CostSortButtonImg.transform.localEulerAngles = new Vector3(0, 0, 180);
            CostSortButtonLabel.text = CommonMethod.GetLocalText("IDS_exchange_low");
        }
        else
        {
            CostSortButtonImg.transform.localEulerAngles = new Vector3(0, 0, 0);
            CostSortButtonLabel.text = CommonMethod.GetLocalText("IDS_exchange_high");
        }
    }

    /// <summary>
    /// 아이템 검색 설정.
    /// </summary>
    private void SearchDataSetting()
    {
        // The search boxes only browse under the first top row. Category picks a mid node and Kind
        // picks a bottom node under it.
        string Name = lstCategoryData[0].NodeList[SearchBoxInfo.Category].TbData.Category_Name;
        SearchBoxValueLabel[(int)SEARCH_BOX.CATEGORY].text = CommonMethod.GetLocalText(Name);
        Name = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Category_Name;
        SearchBoxValueLabel[(int)SEARCH_BOX.KIND].text = CommonMethod.GetLocalText(Name);
        SearchBoxValueLabel[(int)SEARCH_BOX.GRADE].text = GetGradeString(SearchBoxInfo.Grade);
        if (SearchBoxInfo.Sort.Equals(0))
        {
            SearchBoxValueLabel[(int)SEARCH_BOX.SORT].text = CommonMethod.GetLocalText("IDS_Trade_Search_Sort_Sell_Up");
        }
        else
        {
            SearchBoxValueLabel[(int)SEARCH_BOX.SORT].text = CommonMethod.GetLocalText("IDS_Trade_Search_Sort_Sell_Down");
        }
    }

    /// <summary>
    /// Grades 0 to 7 map to their localized keys. Any other value passes an empty key to
    /// GetLocalText.
    /// </summary>
    string GetGradeString(int Grade)
    {
        string temp = string.Empty;
        string Tmp_Ctxt = string.Empty;
        switch(Grade)
        {
            case 0:
                Tmp_Ctxt = "IDS_Item_Grade_0";
                break;
            case 1:
                Tmp_Ctxt = "IDS_Item_Grade_1";
                break;
            case 2:
                Tmp_Ctxt = "IDS_Item_Grade_2";
                break;
            case 3:
                Tmp_Ctxt = "IDS_Item_Grade_3";
                break;
            case 4:
                Tmp_Ctxt = "IDS_Item_Grade_4";
                break;
            case 5:
                Tmp_Ctxt = "IDS_Item_Grade_5";
                break;
            case 6:
                Tmp_Ctxt = "IDS_Item_Grade_6";
                break;
            case 7:
                Tmp_Ctxt = "IDS_Item_Grade_7";
                break;
        }

        temp = CommonMethod.GetLocalText(Tmp_Ctxt);
        return temp;
    }

    /// <summary>
    /// Always starts at the first category and kind, with the kind's lowest grade and Sort 0.
    /// </summary>
    private void SearchDatainit()
    {
        SearchBoxInfo = null;

        SearchBoxInfo = new SearchBoxData();

        SearchBoxInfo.Name = string.Empty;

        SearchBoxInfo.Category = 0;
        SearchBoxInfo.Kind = 0;

        SearchBoxInfo.Grade = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Grade_Min;
        SearchBoxInfo.Sort = 0;
    }

    /// <summary>
    /// true steps forward and false steps back, wrapping at both ends. For example, with four
    /// categories, 3+1 becomes 0 and 0-1 becomes 3. Kind resets to 0 and Grade to that kind's
    /// minimum.
    /// </summary>
    private void CategoryBox(bool value)
    {
        if (lstCategoryData[0].NodeList.Count.Equals(0))
        {
            return;
        }

        if (value)
        {
            // 증감
            SearchBoxInfo.Category++;

            if (SearchBoxInfo.Category >= lstCategoryData[0].NodeList.Count)
            {
                SearchBoxInfo.Category = 0;
            }
        }
        else
        {
            // 감소
            SearchBoxInfo.Category--;

            if (SearchBoxInfo.Category < 0)
            {
                SearchBoxInfo.Category = lstCategoryData[0].NodeList.Count - 1;
            }
        }

        SearchBoxInfo.Kind = 0;
        SearchBoxInfo.Grade = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Grade_Min;
    }

    /// <summary>
    /// Same wrap-around stepping within the current category's kinds. Grade resets to the new
    /// kind's minimum.
    /// </summary>
    private void KindBox(bool value)
    {
        if (lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList.Count.Equals(0))
        {
            return;
        }

        if (value)
        {
            // 증감
            SearchBoxInfo.Kind++;

            if (SearchBoxInfo.Kind >= lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList.Count)
            {
                SearchBoxInfo.Kind = 0;
            }
        }
        else
        {
            // 감소
            SearchBoxInfo.Kind--;

            if (SearchBoxInfo.Kind < 0)
            {
                SearchBoxInfo.Kind = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList.Count - 1;
            }
        }

        SearchBoxInfo.Grade = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Grade_Min;
    }

    /// <summary>
    /// Wraps inside the kind's inclusive range. For example, with Min 1 and Max 4, 4+1 becomes 1
    /// and 1-1 becomes 4.
    /// </summary>
    private void GradeBox(bool value)
    {
        if (lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList.Count.Equals(0))
        {
            return;
        }

        int Min = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Grade_Min;
        int Max = lstCategoryData[0].NodeList[SearchBoxInfo.Category].NodeList[SearchBoxInfo.Kind].TbData.Grade_Max;
        if (value)
        {
            // 증감
            SearchBoxInfo.Grade++;

            if (SearchBoxInfo.Grade > Max)
            {
                SearchBoxInfo.Grade = Min;
            }
        }
        else
        {
            // 감소
            SearchBoxInfo.Grade--;

            if (SearchBoxInfo.Grade < Min)
            {
                SearchBoxInfo.Grade = Max;
            }
        }
    }

    /// <summary>
    /// Either arrow flips between 0 and 1, because there are only two orders.
    /// </summary>
    private void SortBox(bool value)
    {
        if (SearchBoxInfo.Sort.Equals(0))
        {
            SearchBoxInfo.Sort = 1;
        }
        else
        {
            SearchBoxInfo.Sort = 0;
        }
    }

    /// <summary>
    /// Handler for Market_SearchCategoryReq. It stores the item group ID in CurrItemNameId so page
    /// buttons and refreshes can send the same query again. The reply arrives in
    /// CategoryItemSearchSuccess.
    /// </summary>
    private void CategoryItemSearch(EventManager.EventParam event_param)
    {
        SearchCategoryData data = (SearchCategoryData)event_param.param;

        if(data == null)
        {
            return;
        }

        CSPACKET_AUCTION_SEARCH_INFO Tmp_Data;

        Tmp_Data = new CSPACKET_AUCTION_SEARCH_INFO();

        Tmp_Data.nItemNameID = (uint)data.tbData.ItemTable_Group_Idx;
        CurrItemNameId = Tmp_Data.nItemNameID;
        Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
        Tmp_Data.nPage = (uint)data.page;

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearch(
            MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH, Tmp_Data));
    }

    /// <summary>
    /// 카테고리 검색.
    /// 구매 -> 검색쪽에서 검색버튼을 누르면 카테고리를 검색하여 반환한다.
    /// </summary>
    private void CategoryItemSearchName()
    {
        // Local search, with no server call. It matches localized item names against the typed
        // text and shows the matches in the LIST view.
        MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].gameObject.SetActive(false);
        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(false);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(true);

        string inputValue = textInput[0].value;

        if (string.IsNullOrEmpty(inputValue))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Item_name_typing"));
            return;
        }

        // The old list is cleared before results are checked, so an empty result leaves the
        // tooltip and no rows.
        ItemListClear();
        List<TableDataItemCategory<int>> Tmp_data = GetItemKeys(inputValue);
        CategoryItemData Tmp_ItemData = null;

        if (Tmp_data.Count <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Item_name_typing"));
            return;
        }

        for (int i = 0; i < Tmp_data.Count; i++)
        {
            Tmp_ItemData = new CategoryItemData();
            Tmp_ItemData.TbData = Tmp_data[i];
            Tmp_ItemData.Idx = Tmp_data[i].two_key;
            lstItemData.Add(Tmp_ItemData);
        }

        CategorylistView.Reset();
        CategorySortButtonSetting();

        // The local list sorts by two_key, so the two-key sort button replaces the cost sort
        // button.
        if(SortButton.activeSelf == false)
            SortButton.SetActive(true);
        if(CostSortButton.activeSelf)
            CostSortButton.SetActive(false);
    }

    /// <summary>
    /// Item mode searches locally. Seller mode asks the server for page 1 and keeps the request in
    /// currNickSerchData for later page clicks.
    /// </summary>
    private void SearchByNickName()
    {
        if (cursearchBoxType.Equals(SEARCH_TYPE.ITEM))
        {
            CategoryItemSearchName();
        }
        else
        {
            string inputValue = textInput[0].value;

            if (string.IsNullOrEmpty(inputValue))
            {
                string Tmp_Str = CommonMethod.GetLocalText("IDS_Friend_Message_08");
                CommonMethod.CreateEventOpenTooltip(Tmp_Str);
                return;
            }

            CSPACKET_AUCTION_SEARCH_BYNICK_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_BYNICK_INFO();
            Tmp_Data.wstrNickName = inputValue;
            Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
            Tmp_Data.nPage = 1;
            currNickSerchData = Tmp_Data;

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchByNick(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_BYNICK, Tmp_Data));
        }
    }

    /// <summary>
    /// true means previous and false means next. The offset is relative to the block start. For
    /// example, at page 23 with start 20, previous sends offset 2 (page 22) and next sends offset 4
    /// (page 24). From page 21, previous sends page 20, and the reply moves the bar to the earlier
    /// block.
    /// </summary>
    private void PageDirButtonClick(bool value)
    {
        if (value)
        {
            if (CurrPageNum <= 0)
            {
                return;
            }

            PageButtonClick(CurrPageNum - currPageStartNum - 1);
        }
        else
        {
            if (CurrPageNum >= currMaxPageNum)
            {
                return;
            }

            PageButtonClick(CurrPageNum - currPageStartNum + 1);
        }
    }

    /// <summary>
    /// The requested page is currPageStartNum + pageOffset and must be between 1 and
    /// currMaxPageNum. The query type is taken from cursearchType. The page bar is only redrawn
    /// when the reply arrives.
    /// </summary>
    private void PageButtonClick(int pageOffset)
    {
        if (currPageStartNum + pageOffset <= 0)
        {
            return;
        }

        if (currPageStartNum + pageOffset > currMaxPageNum)
        {
            return;
        }

        if (cursearchType.Equals(SEARCH_TYPE.ITEM))
        {
            CSPACKET_AUCTION_SEARCH_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_INFO();
            Tmp_Data.nItemNameID = CurrItemNameId;
            Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
            Tmp_Data.nPage = (uint)(currPageStartNum + pageOffset);

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearch(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH, Tmp_Data));
        }
        else if (cursearchType.Equals(SEARCH_TYPE.ID))
        {
            CSPACKET_AUCTION_SEARCH_BYNICK_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_BYNICK_INFO();
            Tmp_Data.wstrNickName = currNickSerchData.wstrNickName;
            Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
            Tmp_Data.nPage = (uint)(currPageStartNum + pageOffset);
            currNickSerchData = Tmp_Data;

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchByNick(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_BYNICK, Tmp_Data));
        }
        else if (cursearchType.Equals(SEARCH_TYPE.MINE_SELL))
        {
            CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO();
            Tmp_Data.nPage = (uint)(currPageStartNum + pageOffset);

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchMineSell(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SELL, Tmp_Data));
        }
        else if (cursearchType.Equals(SEARCH_TYPE.MINE_SOLD))
        {
            CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO();
            Tmp_Data.nPage = (uint)(currPageStartNum + pageOffset);

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchMineSold(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SOLD, Tmp_Data));
        }
    }

    /// <summary>
    /// Switches to the paged result view with the cost sort button, then records ITEM so later page
    /// clicks send the item query again.
    /// </summary>
    private void CategoryItemSearchSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionSearch data = (Receive_AuctionSearch)event_param.param;
        
        if (data == null)
            return;
        
        CostSortButtonSetting();
        PageSetting((int)data.sinfo.nTotalPage, (int)data.sinfo.nPage);

        if (SortButton.activeSelf)
            SortButton.SetActive(false);
        if (CostSortButton.activeSelf == false)
            CostSortButton.SetActive(true);

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(true);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(false);

        SearchItemListSetting(data.listAuctionItem);
        
        cursearchType = SEARCH_TYPE.ITEM;
    }

    /// <summary>
    /// Same as the item reply, but records ID so page clicks send the seller query again with the
    /// stored nickname.
    /// </summary>
    private void CategoryItemSearchByNickSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionSearchByNick data = (Receive_AuctionSearchByNick)event_param.param;

        if (data == null)
            return;

        CostSortButtonSetting();

        PageSetting((int)data.sinfo.nTotalPage, (int)data.sinfo.nPage);
        
        if(SortButton.activeSelf)
            SortButton.SetActive(false);
        if(CostSortButton.activeSelf == false)
            CostSortButton.SetActive(true);

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(true);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(false);

        SearchItemListSetting(data.listAuctionItem);

        cursearchType = SEARCH_TYPE.ID;
    }

    /// <summary>
    /// Destroys the previous result rows and instantiates one row per entry. A null list returns
    /// right after clearing, without changing the no-result label. An empty list shows that label.
    /// </summary>
    private void SearchItemListSetting(List<CSPACKET_AUCTION_ITEM_INFO> lst)
    {
        SearchItemListClesr();

        if (lst == null)
            return;

        if (lst.Count > 0)
        {
            MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].gameObject.SetActive(false);
        }
        else
        {
            MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].gameObject.SetActive(true);
        }

        for (int idx = 0; idx < lst.Count; idx++)
        {
            GameObject TmpObj = NGUITools.AddChild(ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].gameObject, ListItemObj);
            TmpObj.GetComponent<UI_MarketListItem>().SetlistItem(MARKET_LIST_ITEM_TYPE.SEARCH, lst[idx]);
            lstSearchItemListObj.Add(TmpObj);
            TmpObj.SetActive(true);
        }

        // Resets the scroll view and repositions the grid after adding rows, so the new rows are
        // laid out from the top.
        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].ResetPosition();
        ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].Reposition();
    }

    /// <summary>
    /// Destroys every instantiated result row. It is shared by the search, sell and sold lists.
    /// </summary>
    private void SearchItemListClesr()
    {
        for (int i = 0; i < lstSearchItemListObj.Count; i++)
        {
            lstSearchItemListObj[i].SetActive(false);
            UnityEngine.MonoBehaviour.Destroy(lstSearchItemListObj[i]);
        }

        lstSearchItemListObj.Clear();
    }

    /// <summary>
    /// Pages are shown in blocks of ten. The highlighted button is Num-1, and only the last partial
    /// block shows fewer buttons. For example, with max 23 and current 22, there are 3 buttons (21,
    /// 22, 23) and the second is highlighted. With max 23 and current 20, step drops to 1, so the
    /// buttons are 11 to 20 and the tenth is highlighted.
    /// </summary>
    private void PageSetting(int MaxPage, int curPage)
    {
        currMaxPageNum = MaxPage;
        CurrPageNum = curPage;

        if (MaxPage <= 0)
        {
            PageObject.SetActive(false);
        }
        else
        {
            int Tmp_LastPage = MaxPage % 10;

            int PageCount = 0;

            int step = curPage / 10;
            int Num = curPage % 10;
            if (Num.Equals(0))
            {
                step--;
                Num = 10;
            }

            currPageStartNum = step * 10;

            // Only pages after the last full block of ten show MaxPage % 10 buttons. When MaxPage
            // is a multiple of ten, this case never applies.
            if (curPage > MaxPage - Tmp_LastPage)
            {
                PageCount = Tmp_LastPage;
            }
            else
            {
                PageCount = 10;
            }

            for (int i = 0; i < 10; i++)
            {
                if (i < PageCount)
                {
                    PageButtons[i].SetActive(true);
                    PageButtonLabels[i].text = (step * 10 + (i + 1)).ToString();

                    if (i.Equals(Num - 1))
                    {
                        PageButtonLabels[i].color = new Color(1, 1, 1);
                    }
                    else
                    {
                        PageButtonLabels[i].color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }
                else
                {
                    PageButtons[i].SetActive(false);
                }
            }

            PageObject.SetActive(true);
            PageGrid.Reposition();
        }
    }

    /// <summary>
    /// Removes only trailing ' ' characters, not tabs or leading spaces. It returns the same string
    /// when nothing is removed, and an empty string when the input is all spaces.
    /// </summary>
    public string RemoveLastSpaceBar(string _message)
    {
        char[] Tmp_Chars = _message.ToCharArray();
        int RealLength = Tmp_Chars.Length;

        for (int i = Tmp_Chars.Length - 1; i >= 0; i--)
        {
            if (Tmp_Chars[i].Equals(' '))
            {
                RealLength--;
            }
            else
            {
                break;
            }
        }

        if (RealLength != Tmp_Chars.Length)
            return new string(Tmp_Chars, 0, RealLength);
        else
            return _message;
    }

    /// <summary>
    /// Exact match on the localized name, restricted to rows whose Req_Job is 0. Returns the first
    /// matching ItemTable_Group_Idx, or -1 if there is none.
    /// </summary>
    private int GetItemKey(string Name)
    {
        int Tmp_Int = -1;
        string Tmp_Str = string.Empty;
        Name = RemoveLastSpaceBar(Name);
        List<TableDataItemCategory<int>> Tmp_Data = TableManager.instance.tableDataItemCategory.GetAllList();

        if (Tmp_Data != null)
        {
            for (int i = 0; i < Tmp_Data.Count; i++)
            {
                Tmp_Str = CommonMethod.GetLocalText(Tmp_Data[i].Name_Kor);
                if (Name.Equals(Tmp_Str) && Tmp_Data[i].Req_Job.Equals(0))
                {
                    Tmp_Int = Tmp_Data[i].ItemTable_Group_Idx;
                    break;
                }
            }
        }
        
        return Tmp_Int;
    }

    /// <summary>
    /// Substring match on localized names, using string.Contains, which is case-sensitive. Input
    /// made only of spaces passes the IsNullOrEmpty check upstream, becomes empty here and then
    /// matches every row.
    /// </summary>
    private List<TableDataItemCategory<int>> GetItemKeys(string Name)
    {
        List<TableDataItemCategory<int>> Tmp_List = new List<TableDataItemCategory<int>>();

        string Tmp_Str = string.Empty;
        Name = RemoveLastSpaceBar(Name);
        List<TableDataItemCategory<int>> Tmp_Data = TableManager.instance.tableDataItemCategory.GetAllList();

        if (Tmp_Data != null)
        {
            for (int i = 0; i < Tmp_Data.Count; i++)
            {
                Tmp_Str = CommonMethod.GetLocalText(Tmp_Data[i].Name_Kor);
                if (Tmp_Str.Contains(Name))
                {
                    Tmp_List.Add(Tmp_Data[i]);
                }
            }
        }

        return Tmp_List;
    }

    /// <summary>
    /// Toggles the dropdown that chooses between searching by item name and by seller.
    /// </summary>
    private void SearchTypeBoxActive()
    {
        if(SearchTypeBox.activeSelf)
        {
            SearchTypeBox.SetActive(false);
        }
        else
        {
            SearchTypeBox.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the text so a term typed in one mode is not sent in the other.
    /// </summary>
    private void SearchTypeBoxViewSetting()
    {
        if(cursearchBoxType.Equals(SEARCH_TYPE.ITEM))
        {
            MainLabels[(int)MAIN_LABELS.NICK_NAME_INPUT_TITLE].text = CommonMethod.GetLocalText("IDS_Trade_Item_Name");
        }
        else
        {
            MainLabels[(int)MAIN_LABELS.NICK_NAME_INPUT_TITLE].text = CommonMethod.GetLocalText("IDS_exchange_seller");
        }

        textInput[0].value = string.Empty;
    }

    /// <summary>
    /// Always asks for page 1 of the player's own listings. The reply is handled by
    /// SearchMineSellSuccess.
    /// </summary>
    private void SellDataSetting()
    {
        CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO Tmp_Data;
        Tmp_Data = new CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO();
        Tmp_Data.nPage = 1;

        WorldMap_PacketManager.instance.SendPacket(new Request_AuctionSearchMineSell(
            WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SELL, Tmp_Data));
    }

    /// <summary>
    /// Fills the two sell info boxes from the summary counts, using the same localized template for
    /// both, then lays out the page bar and rows and records MINE_SELL for paging.
    /// </summary>
    private void SearchMineSellSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionSearchMineSell data = (Receive_AuctionSearchMineSell)event_param.param;
        
        if (data == null)
            return;

        string[] param1 = new string[1];
        string[] param2 = new string[1];

        param1[0] = data.sinfo.nSellItemQuy.ToString();
        SellInfoBoxValue[0].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Value", param1);
        param2[0] = data.sinfo.nExpiredSellItemQty.ToString();
        SellInfoBoxValue[1].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Value", param2);

        PageSetting((int)data.sinfo.nTotalPage, (int)data.sinfo.nPage);

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(true);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(false);

        SellListSetting(data.listAuctionItem);

        cursearchType = SEARCH_TYPE.MINE_SELL;
    }

    /// <summary>
    /// Handler for Market_SelllistReset. It reloads page 1 of the player's listings.
    /// </summary>
    private void SelllistReset(EventManager.EventParam event_param)
    {
        SellDataSetting();
    }

    /// <summary>
    /// Same pattern as SearchItemListSetting, but the rows are SELL rows and the no-result label is
    /// not touched.
    /// </summary>
    private void SellListSetting(List<CSPACKET_AUCTION_MYITEM_INFO> lst)
    {
        SearchItemListClesr();

        if (lst == null)
            return;

        for (int idx = 0; idx < lst.Count; idx++)
        {
            GameObject TmpObj = NGUITools.AddChild(ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].gameObject, ListItemObj);
            TmpObj.GetComponent<UI_MarketListItem>().SetlistItem(MARKET_LIST_ITEM_TYPE.SELL, lst[idx]);
            lstSearchItemListObj.Add(TmpObj);
            TmpObj.SetActive(true);
        }

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].ResetPosition();
        ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].Reposition();
    }

    /// <summary>
    /// After a successful re-list, the item popup is closed and the sell page is rebuilt, which
    /// requests page 1 again.
    /// </summary>
    private void ReRegisterItemSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionReRegister data = (Receive_AuctionReRegister)event_param.param;
        
        if (data == null)
            return;
        
        //팝업창 닫아주기
        if (IsOpenItemPopup)
        {
            ItemPopupClose();
        }

        SellPage();
    }

    /// <summary>
    /// Handler for Market_UnRegisterReq. It is ignored while ButtonCheck is set. The request is
    /// stored in currUnRegisterData so the confirm popup's Button2 can send it.
    /// </summary>
    private void UnRegisterItem(EventManager.EventParam event_param)
    {
        if (ButtonCheck)
            return;

        CSPACKET_AUCTION_MYITEM_INFO data = (CSPACKET_AUCTION_MYITEM_INFO)event_param.param;

        CSPACKET_AUCTION_UNREGISTER_INFO Tmp_Data;
        Tmp_Data = new CSPACKET_AUCTION_UNREGISTER_INFO();
        Tmp_Data.nAuctionIdx = data.nAuctionIdx;
        currUnRegisterData = Tmp_Data;

        // Seconds since the Unix epoch, to compare with the listing's expiry. For example, expiry
        // 1000 and now 1200 gives -200, so the request is sent without asking. A listing that has
        // not expired shows the UNREGISTER confirm popup instead.
        TimeSpan timeSpanSinceEpoch = DateTime.UtcNow - new DateTime(1970,1,1,0,0,0);
        double unixTimestamp = timeSpanSinceEpoch.TotalSeconds;

        if (data.nExpireDatatime - unixTimestamp <= 0)
        {            
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionUnRegister(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_UNREGISTER, currUnRegisterData));
        }
        else
        {
            SubPopupOn(SUB_POPUP_TYPE.UNREGISTER);
        }
    }

    /// <summary>
    /// The withdrawn item is added back to the local inventory from whichever of the equipment or
    /// skill-book records has a nonzero ID. If neither does, null is passed.
    /// </summary>
    private void UnRegisterItemSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionUnRegister data = (Receive_AuctionUnRegister)event_param.param;
        
        if (data == null)
            return;

        //등록을 취소한 아이템이 다시 인벤으로 가니까 인벤에 추가해준다.
        CommonClass.ItemInfo TempItemInfo = null;
        if (data.equipItemInfo.itemID.Equals(0) == false)
        {
            TempItemInfo = new CommonClass.ItemInfo( data.equipItemInfo );
        }
        else if (data.skillbookItemInfo.nID.Equals(0) == false)
        {
            TempItemInfo = new CommonClass.ItemInfo( data.skillbookItemInfo );
        }
        GameItem.instance.AddInventoryItemData( TempItemInfo );

        //팝업창 닫아주기
        if (IsOpenItemPopup)
        {
            ItemPopupClose();
        }

        SellPage();
    }

    /// <summary>
    /// Always asks for page 1 of sold items. The reply is handled by SearchMineSoldSuccess.
    /// </summary>
    private void ResultDataSetting()
    {
        CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO Tmp_Data;
        Tmp_Data = new CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO();
        Tmp_Data.nPage = 1;

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchMineSold(
            MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SOLD, Tmp_Data));
    }

    /// <summary>
    /// 정산 페이지 데이터 설정.
    /// </summary>
    /// <param name="event_param"></param>
    private void SearchMineSoldSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionSearchMineSold data = (Receive_AuctionSearchMineSold)event_param.param;
        if (data == null)
            return;

        // Fills the three settlement info boxes from the summary counts, then lays out the page
        // bar and rows and records MINE_SOLD for paging.
        string[] param1 = new string[1];
        string[] param2 = new string[1];
        string[] param3 = new string[1];

        param1[0] = data.sinfo.nRecentSoldItemQuy.ToString();
        SellInfoBoxValue[0].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Value", param1);
        param2[0] = data.sinfo.nRecentBuyItmQty.ToString();
        SellInfoBoxValue[1].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Value", param2);
        param3[0] = data.sinfo.nNeedSettleupItemQuy.ToString();
        SellInfoBoxValue[2].text = CommonMethod.GetLocalText("IDS_Trade_Sell_Info_Value", param3);

        PageSetting((int)data.sinfo.nTotalPage, (int)data.sinfo.nPage);

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(true);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(false);

        SoldListSetting(data.listAuctionItem);

        cursearchType = SEARCH_TYPE.MINE_SOLD;
    }

    /// <summary>
    /// Same pattern as SellListSetting, but with SOLD rows.
    /// </summary>
    private void SoldListSetting(List<CSPACKET_AUCTION_SOLDITEM_INFO> lst)
    {
        SearchItemListClesr();

        if (lst == null)
            return;

        for (int idx = 0; idx < lst.Count; idx++)
        {
            GameObject TmpObj = NGUITools.AddChild(ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].gameObject, ListItemObj);
            TmpObj.GetComponent<UI_MarketListItem>().SetlistItem(MARKET_LIST_ITEM_TYPE.SOLD, lst[idx]);
            lstSearchItemListObj.Add(TmpObj);
            TmpObj.SetActive(true);
        }

        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].ResetPosition();
        ScrollGrid[(int)SCROLL_VIEW_TYPE.PAGE].Reposition();
    }

    /// <summary>
    /// Handler for Market_SoldItemReq. It keeps the record in currSoldItemData for the settle
    /// button and builds ItemInfo from the first record with a nonzero ID, in the order count,
    /// equipment, skill book. If none has one, it keeps a default ItemInfo. It then raises
    /// Market_IteminfoPopup with type SOLD.
    /// </summary>
    private void SoldItem(EventManager.EventParam event_param)
    {
        CSPACKET_AUCTION_SOLDITEM_INFO data = (CSPACKET_AUCTION_SOLDITEM_INFO)event_param.param;
        currSoldItemData = data;

        CommonClass.ItemInfo Tmp_InfoData = new CommonClass.ItemInfo();

        if (data.countItemInfo.item_id.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.countItemInfo);
        }
        else if (data.equipItemInfo.nItemId.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.equipItemInfo);
        }
        else if (data.skillbookItemInfo.nItemId.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.skillbookItemInfo);
        }

        ItemInfoData Tmp_Data2 = new ItemInfoData();
        Tmp_Data2.ItemInfo = Tmp_InfoData;
        Tmp_Data2.type = ITEM_POPUP_TYPE.SOLD;
        Tmp_Data2.netDataSold = data;

        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_IteminfoPopup,
            EventManager.eEventDisseminate.None);

        e.event_param.param = Tmp_Data2;
    }

    /// <summary>
    /// Reply to a settle request. It closes the item popup and rebuilds the settlement page before
    /// filling the summary popup, because PageSetting hides every popup.
    /// </summary>
    private void SoldItemItemSuccess(EventManager.EventParam event_param)
    {
        Receive_AuctionSettleup data = (Receive_AuctionSettleup)event_param.param;

        if (data == null)
            return;
        
        if (IsOpenItemPopup)
        {
            ItemPopupClose();
        }

        ResultPage();

        Labels[(int)SUB_POPUP_LABEL.COMPLETE1].Label[(int)COMPLETE1_LABEL.SELL_COST].text
            = string.Format("{0:#,##0}", currSoldItemData.nSellPrice);

        // For example, a price of 1000 with nGetCrystalRed 50 writes 950 into the COMMISION label
        // and 50 into the SOLD_COST label.
        int tax = (int)data.sinfo.nGetCrystalRed;
        int SoldCost = ((int)currSoldItemData.nSellPrice - tax);

        Labels[(int)SUB_POPUP_LABEL.COMPLETE1].Label[(int)COMPLETE1_LABEL.COMMISION].text
            = string.Format("{0:#,##0}", SoldCost);
        Labels[(int)SUB_POPUP_LABEL.COMPLETE1].Label[(int)COMPLETE1_LABEL.SOLD_COST].text
            = string.Format("{0:#,##0}", tax);

        //재화별 세팅
        TableDataSystemVariable Tmp_Table = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (Tmp_Table != null)
        {
            TableDataWealth Tmp_Table2 = TableManager.instance.tableDataWealth.GetData(Tmp_Table.value);

            if (Tmp_Table2 != null)
            {
                string path = Tmp_Table2.IconImage;

                if (Tmp_Table.value == (int)WealthType.Cash)
                {
                    path = "UI/prefab/ATL_Common/indicator_money_icon_3";
                }
                else if (Tmp_Table.value == (int)WealthType.Crystal)
                {
                    path = "UI/prefab/ATL_Common/indicator_money_icon_2";
                }

                CommonMethod.SetSprite(costTypeSprite[(int)COSTTYPE_IMG.POPUP_SUB_SELLCOST], path);
                CommonMethod.SetSprite(costTypeSprite[(int)COSTTYPE_IMG.POPUP_SUB_COMMISSION], path);
                CommonMethod.SetSprite(costTypeSprite[(int)COSTTYPE_IMG.POPUP_SUB_TOTALCOST], path);
            }
        }

        // Opened last, so it is not hidden by the PageSetting call inside ResultPage.
        SubPopupOn(SUB_POPUP_TYPE.SOLD);
    }

    /// <summary>
    /// 인벤토리 팝업
    /// </summary>
    private void OpenInven()
    {
        // Every open starts on the weapon tab.
        curInventabType = ItemCategory.ARMS;

        InvenPopup.SetActive(true);

        InvenPopupSetting();

        // InvenPopupCloseEvent is the close delegate handed to SupportManager. CloseInven never
        // hides the popup directly; it only calls CloseUI.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_INVEN, new EventDelegate(InvenPopupCloseEvent));
    }

    private void CloseInven()
    {
        // An open item popup is closed first, so two CloseUI(0) calls can happen in a row.
        if (IsOpenItemPopup)
        {
            ItemPopupClose();
        }
        SupportManager.instance.CloseUI(0);
    }

    private void InvenPopupCloseEvent()
    {
        InvenPopup.SetActive(false);
    }

    private void InvenPopupSetting()
    {
        // The tab sprites are set before the list callbacks are wired and before the first update.
        invenTabCom.InitTab("bg_tab_02_on", "bg_tab_02_off");

        listInvenInfo = UI_CharManagement.instance.SortListData((int)curInventabType);

        if (listView != null)
        {
            listView.OnUpdateItem = OnUpdateItem;
            listView.OnGetItemCount = OnGetItemCount;
        }

        // The virtual list is initialised only the first time and reset after that.
        if (InvenFirstOpen)
        {
            InvenFirstOpen = false;
            UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.INIT);
        }
        else
        {
            UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
        }
    }

    /// <summary>
    /// Switching tabs rebuilds the filtered list and resets the scroll view.
    /// </summary>
    private void InvenTabClick(ItemCategory type)
    {
        curInventabType = type;
        UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
    }

    void UpdateInventory(INVEN_SCROLL_UPDATE_TYPE _update_type = INVEN_SCROLL_UPDATE_TYPE.REFRESH)
    {
        // The tab index is the category's numeric value minus one.
        invenTabCom.SetInvenTab((int)(curInventabType - 1));

        // Must run before the list view update, because the callbacks read listInvenInfo.
        SortListData(curInventabType);

        if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.INIT))
        {
            listView.Init();
        }
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.REFRESH))
        {
            listView.Refresh();
        }
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.RESET))
        {
            listView.Reset();
        }

        UpdateItemTabCount();
    }

    /// <summary>
    /// Called by the inventory list view for each visible slot. index is a position in
    /// listInvenInfo.
    /// </summary>
    private void OnUpdateItem(int index, GameObject go)
    {
        UI_ItemObjectSlot slot = go.GetComponent<UI_ItemObjectSlot>();
        SetSlotData(listInvenInfo[index], slot);
    }

    private int OnGetItemCount()
    {
        return listInvenInfo.Count;
    }

    private void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        // Slots use the reinforce layout. The select mark follows UI_CharManagement's
        // multi-selection list.
        slot.SettingSlot(CHAR_MANAGEMENT_TAB.REINFORCE);
        slot.SetSlotData(itemInfo, curSlotSize);

        bool isSelected = UI_CharManagement.instance.listMultiSelectedItems.Contains(itemInfo);
        slot.ShowSelectMark(isSelected);
    }

    /// <summary>
    /// Rebuilds listInvenInfo with only the items whose isTrade is set.
    /// </summary>
    private void SortListData(ItemCategory tabType)
    {
        List<CommonClass.ItemInfo> _infos = UI_CharManagement.instance.SortListData((int)tabType);
        listInvenInfo.Clear();
        for (int i = 0; i < _infos.Count; i++)
        {
            if(_infos[i].isTrade)
            {
                listInvenInfo.Add(_infos[i]);
            }
        }
    }
    /// <summary>
    /// Label i shows the tradable count for tab category i+1. Null labels are skipped.
    /// </summary>
    private void UpdateItemTabCount()
    {
        for (int i = 0; i < InvenTabCountLabel.Length; i++)
        {
            if (InvenTabCountLabel[i] == null)
            {
                continue;
            }
            int count = GameItem.instance.GetTradeItemCount(i + 1);
            InvenTabCountLabel[i].text = count.ToString();
        }
    }

    #endregion

    #region 아이템 팝업
    /// <summary>
    /// Only asks SupportManager to close. ItemPopupCloseEvent, the registered delegate, does the
    /// hiding and clears IsOpenItemPopup.
    /// </summary>
    private void ItemPopupClose()
    {
        SupportManager.instance.CloseUI(0);
    }

    /// <summary>
    /// Also hides the dimming background that InvenlistItemClick turned on.
    /// </summary>
    private void ItemPopupCloseEvent()
    {
        Popups[(int)POPUP_TYPE.ItemPopup].SetActive(false);
        IsOpenItemPopup = false;
        if(PopupBg.activeSelf)
        {
            PopupBg.SetActive(false);
        }
    }
    #endregion

    #region 등록하기 팝업
    /// <summary>
    /// Password protection starts off. RegisterPopupDataSetting ends by setting the input type to
    /// NONE, so COST is selected only after it, which leaves the number pad editing the unit price.
    /// </summary>
    private void RegisterPopupOpen()
    {
        REGISTER_PASS = false;
        PasswordLabel.text = CommonMethod.GetLocalText("IDS_Trade_Buy_Register_Wait_Desc");

        RegisterPopupDataSetting();
        Popups[(int)POPUP_TYPE.RegisterPopup].SetActive(true);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_REGISTER_POPUP, new EventDelegate(RegisterPopupCloseEvent));
        RegisterInputChange(REGISTER_POPUP_INPUT_TYPE.COST);
    }

    private void RegisterPopupClose()
    {
        SupportManager.instance.CloseUI(0);
    }

    private void RegisterPopupCloseEvent()
    {
        Popups[(int)POPUP_TYPE.RegisterPopup].SetActive(false);
    }

    /// <summary>
    /// If no item is current, the popup opens with the values from the previous use.
    /// </summary>
    private void RegisterPopupDataSetting()
    {
        if (CurrItemInfo == null)
            return;

        REGISTER_ITEM_BASE_COST = GetItemCost();

        RegisterItemIcon.SetSlotData(CurrItemInfo, ItemSlotSize.Big);

        RegisterItemIcon.SetViewOnly(true);

        //소비 아이템 개수
        RegisterItemIcon.SetItemCount(false, 0, ItemSlotSize.Big);

        // Defaults are the full stack and the minimum trade price. For example, a stack of 5 with
        // a minimum of 100 gives a total of 500.
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COUNT].text = 
            string.Format("{0:#,##0}", CurrItemInfo.item_amount);
        REGISTER_ITEM_COUNT = CurrItemInfo.item_amount;

        REGISTER_ITEM_COST = (ulong)GetNeedTradeMinCost();
        REGISTER_ITEM_TOTAL_COST = REGISTER_ITEM_COST * (ulong)REGISTER_ITEM_COUNT;

        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text = 
            string.Format("{0:#,##0}", REGISTER_ITEM_COST);
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text = 
            string.Format("{0:#,##0}", REGISTER_ITEM_TOTAL_COST);

        //재화별 세팅
        TableDataSystemVariable Tmp_Table = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (Tmp_Table != null)
        {
            TableDataWealth Tmp_Table2 = TableManager.instance.tableDataWealth.GetData(Tmp_Table.value);

            if (Tmp_Table2 != null)
            {
                string path = Tmp_Table2.IconImage;

                if(Tmp_Table.value == (int)WealthType.Cash)
                {
                    path = "UI/prefab/ATL_Common/indicator_money_icon_3";
                }
                else if(Tmp_Table.value == (int)WealthType.Crystal)
                {
                    path = "UI/prefab/ATL_Common/indicator_money_icon_2";
                }

                CommonMethod.SetSprite(costTypeSprite[(int)COSTTYPE_IMG.POPUP_REGISTER_COST], path);
                CommonMethod.SetSprite(costTypeSprite[(int)COSTTYPE_IMG.POPUP_REGISTER_TOTALCOST], path);
            }
        }

        //수수료 설정.
        RegisterInputChange(REGISTER_POPUP_INPUT_TYPE.NONE);
        RegisterPopupTextLabelSetting();
        CommissionSetting();

        // Whether the password row is shown comes from the first parameter of a client-command
        // table row. A value of 1 shows it.
        TableDataSystemClientCommand Tmp_Data = TableManager.instance.tableDataSystemClientCommand.GetData(3);

        if(Tmp_Data != null)
        {
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.Password].parent.gameObject.SetActive(
                Tmp_Data.listParams[0] == 1 ? true : false);
        }
    }

    /// <summary>
    /// Commission is the total multiplied by an integer from the system-variable table, and it is 0
    /// when the total is 0. For example, a total of 500 with a value of 5 gives 2500.
    /// </summary>
    private void CommissionSetting()
    {
        if (REGISTER_ITEM_TOTAL_COST > 0)
        {
            int TmpInt = TableManager.instance.tableDataSystemVariable.GetData(4001).value;
            REGISTER_COMMISSION = REGISTER_ITEM_TOTAL_COST * (ulong)TmpInt;
        }
        else
        {
            REGISTER_COMMISSION = 0;
        }

        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COMMISSION].text = string.Format("{0:#,##0}", REGISTER_COMMISSION);
    }

    private void RegisterPopupTextLabelSetting()
    {
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.Title].text = CommonMethod.GetLocalText("IDS_Trade_Sales_item_registration");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TitleCount].text = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Total_Value");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TitleCost].text = CommonMethod.GetLocalText("IDS_Trade_Total");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TitleTotalCost].text = CommonMethod.GetLocalText("IDS_Trade_Total_Message");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TitleCommision].text = CommonMethod.GetLocalText("IDS_Trade_Exchange_Commission");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.Password].text = CommonMethod.GetLocalText("IDS_Trade_Buy_Register_Wait_Failure");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.Register].text = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy_Registers");
        RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.Cancel].text = CommonMethod.GetLocalText("IDS_System_Button_Cancel");
    }

    /// <summary>
    /// Each press appends a digit to the selected field and then makes the other fields agree with
    /// it.
    /// </summary>
    private void NumberPadClick(int digit)
    {
        if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COUNT))
        {
            // The count is capped at the stack size. For example, count 1 and a press of 2 gives
            // 12, which is capped to 10 on a stack of 10.
            REGISTER_ITEM_COUNT = REGISTER_ITEM_COUNT * 10 + digit;

            if (CurrItemInfo.item_amount < REGISTER_ITEM_COUNT)
            {
                REGISTER_ITEM_COUNT = CurrItemInfo.item_amount;
            }

            // If the unit price is 0, it is derived from the total. Otherwise the total is
            // recomputed from the unit price.
            if (REGISTER_ITEM_COST.Equals(0) && REGISTER_ITEM_TOTAL_COST.Equals(0))
            {
                REGISTER_ITEM_COST = 0;
                REGISTER_ITEM_TOTAL_COST = 0;
            }
            else if (REGISTER_ITEM_COST.Equals(0))
            {
                REGISTER_ITEM_COST = (ulong)(REGISTER_ITEM_TOTAL_COST / (ulong)REGISTER_ITEM_COUNT);
            }
            else
            {
                REGISTER_ITEM_TOTAL_COST = REGISTER_ITEM_COST * (ulong)REGISTER_ITEM_COUNT;
            }

            // A total over the cap lowers the unit price instead. For example, count 3 gives a
            // unit price of 333333333 and a total equal to MAX_COST.
            if (REGISTER_ITEM_TOTAL_COST > MAX_COST)
            {
                REGISTER_ITEM_COST = MAX_COST / (ulong)REGISTER_ITEM_COUNT;
                REGISTER_ITEM_TOTAL_COST = MAX_COST;
            }

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COUNT].text 
                = string.Format("{0:#,##0}", REGISTER_ITEM_COUNT);
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_COST);
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_TOTAL_COST);

            CommissionSetting();

        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COST))
        {
            // Capping the price at MAX_COST before the next press keeps price*10 and price*count
            // well inside ulong.
            REGISTER_ITEM_COST = (REGISTER_ITEM_COST * 10) + (uint)digit;

            if (REGISTER_ITEM_COST > MAX_COST)
            {
                REGISTER_ITEM_COST = MAX_COST;
            }

            // For example, with count 3 and a typed price of 400000000, the total would be 1.2e9,
            // so the price drops to 333333333.
            if ((REGISTER_ITEM_COST * (ulong)REGISTER_ITEM_COUNT) > MAX_COST)
            {
                REGISTER_ITEM_COST = MAX_COST / (ulong)REGISTER_ITEM_COUNT;
            }

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                = string.Format("{0:#,##0}", REGISTER_ITEM_COST);
            REGISTER_ITEM_TOTAL_COST = REGISTER_ITEM_COST * (ulong)REGISTER_ITEM_COUNT;
            if (REGISTER_ITEM_COUNT.Equals(0))
            {
                RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text = "0";
            }
            else
            {
                RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                    = string.Format("{0:#,##0.##}", REGISTER_ITEM_TOTAL_COST);
            }

            CommissionSetting();
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.TOTAL_COST))
        {
            // The unit price is the total divided by the count with integer division. For example,
            // a total of 1000 with count 3 gives a price of 333, while the total stays 1000.
            REGISTER_ITEM_TOTAL_COST = (REGISTER_ITEM_TOTAL_COST * 10) + (uint)digit;

            if (REGISTER_ITEM_TOTAL_COST > MAX_COST)
            {
                REGISTER_ITEM_TOTAL_COST = MAX_COST;
            }

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                = string.Format("{0:#,##0}", REGISTER_ITEM_TOTAL_COST);

            if (REGISTER_ITEM_COUNT > 0)
            {
                REGISTER_ITEM_COST = (REGISTER_ITEM_TOTAL_COST / (ulong)REGISTER_ITEM_COUNT);
            }
            else
            {
                REGISTER_ITEM_COST = 0;
            }
            if (REGISTER_ITEM_COUNT.Equals(0))
            {
                RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text = "0";
            }
            else
            {
                RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                    = string.Format("{0:#,##0.##}", REGISTER_ITEM_COST);
            }
        }
    }

    /// <summary>
    /// Clears the whole field, not just the last digit. Clearing the count also clears the total
    /// but keeps the unit price. Clearing either price clears both prices.
    /// </summary>
    private void NumberBackSpace()
    {
        if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COUNT))
        {
            REGISTER_ITEM_COUNT = 0;
            REGISTER_ITEM_TOTAL_COST = 0;

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COUNT].text = REGISTER_ITEM_COUNT.ToString();
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_COST);
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_TOTAL_COST);

            CommissionSetting();
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COST))
        {
            REGISTER_ITEM_COST = 0;
            REGISTER_ITEM_TOTAL_COST = 0;

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                = string.Format("{0:#,##0}", REGISTER_ITEM_COST);
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_TOTAL_COST);
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.TOTAL_COST))
        {
            REGISTER_ITEM_COST = 0;
            REGISTER_ITEM_TOTAL_COST = 0;

            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.COST].text 
                = string.Format("{0:#,##0}", REGISTER_ITEM_COST);
            RegisterPopupLabel[(int)REGISTER_POPUP_LABEL.TOTAL_COST].text 
                = string.Format("{0:#,##0.##}", REGISTER_ITEM_TOTAL_COST);
        }
    }

    /// <summary>
    /// The selected field gets the highlighted background. NumberPadBlock is turned on only when no
    /// field is selected.
    /// </summary>
    private void RegisterInputChange(REGISTER_POPUP_INPUT_TYPE type)
    {
        CurrRegisterInputType = type;

        if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COUNT))
        {
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COUNT].normalSprite = "text_bg_15";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COST].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.TOTAL_COST].normalSprite = "text_bg_13";

            NumberPadBlock.gameObject.SetActive(false);
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.COST))
        {
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COUNT].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COST].normalSprite = "text_bg_15";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.TOTAL_COST].normalSprite = "text_bg_13";

            NumberPadBlock.gameObject.SetActive(false);
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.TOTAL_COST))
        {
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COUNT].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COST].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.TOTAL_COST].normalSprite = "text_bg_15";

            NumberPadBlock.gameObject.SetActive(false);
        }
        else if (CurrRegisterInputType.Equals(REGISTER_POPUP_INPUT_TYPE.NONE))
        {
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COUNT].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.COST].normalSprite = "text_bg_13";
            RegisterPopupLabelButton[(int)REGISTER_POPUP_LABEL.TOTAL_COST].normalSprite = "text_bg_13";

            NumberPadBlock.gameObject.SetActive(true);
        }
    }

    private void RegisterItem()
    {
        // Checks, in this order: a positive count, a positive total, enough gold for the
        // commission, and a total of at least the minimum price times the count. For example, a
        // minimum of 100, count 5 and total 450 fails, and the tooltip shows 100.
        if (REGISTER_ITEM_COUNT <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_Foronceitemonly_msg"));
            return;
        }

        if (REGISTER_ITEM_TOTAL_COST <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_Plsitemcost_msg"));
            return;
        }

        if (REGISTER_COMMISSION > (ulong)NetworkData.UserInfo.instance.GetGoods(WealthType.Gold))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_tooshortcost_msg"));
            return;
        }

        int TCost = GetNeedTradeMinCost();

        if ((ulong)(TCost * REGISTER_ITEM_COUNT) > REGISTER_ITEM_TOTAL_COST)
        {
            string Tmp_Str = CommonMethod.GetLocalText("IDS_Trade_GreenRuby_Minimum").Replace("[n]",TCost.ToString());
            CommonMethod.CreateEventOpenTooltip(Tmp_Str);
            return;
        }

        CSPACKET_AUCTION_REGISTER_INFO sendData;
        sendData = new CSPACKET_AUCTION_REGISTER_INFO();

        // Equipment and secret books are sent by unique DB index. Other items are sent by table
        // ID.
        if (CurrItemInfo.item_category == ItemCategory.ARMS || CurrItemInfo.item_category == ItemCategory.PROTECTOR ||
            CurrItemInfo.item_category == ItemCategory.ACCESSORY)
        {
            sendData.nItemDBIndex = (ulong)CurrItemInfo.unique_id;
            sendData.nItemDb = 0;
        }
        else if (CurrItemInfo.item_type.Equals(ProductType.SecretBook))
        {
            sendData.nItemDBIndex = (ulong)CurrItemInfo.unique_id;
            sendData.nItemDb = 0;
        }
        else
        {
            sendData.nItemDBIndex = 0;
            sendData.nItemDb = (uint)CurrItemInfo.table_id;
        }

        sendData.bNeedPassword = REGISTER_PASS;
        // MAX_COST is below uint.MaxValue, so the capped total survives the cast.
        sendData.nItemQty = (ushort)REGISTER_ITEM_COUNT;
        sendData.nUserSellPrice = (uint)REGISTER_ITEM_TOTAL_COST;

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionRegister(
            MMO.WorldMap_CM_Protocol.CM_AUCTION_REGISTER, sendData));
    }

    /// <summary>
    /// The minimum listing price per unit comes from the item's own table. Types without a table
    /// here give 0, so the minimum-price check in RegisterItem always passes for them.
    /// </summary>
    private int GetNeedTradeMinCost()
    {
        int temp = 0;

        switch (CurrItemInfo.item_type)
        {
            case ProductType.MaterialItem:
                TableDataMaterialItem Tmp_Material = TableManager.instance.tableMaterialItem.GetData(CurrItemInfo.table_id);
                if (Tmp_Material != null)
                    temp = Tmp_Material.needTrade_Greenruby;
                break;
            case ProductType.UpgradeItem:
                TableDataUpgradeItem Tmp_Grade = TableManager.instance.tableDataUpgradeItem.GetData(CurrItemInfo.table_id);
                if (Tmp_Grade != null)
                    temp = Tmp_Grade.needTrade_Greenruby;
                break;
            case ProductType.Equip:
                TableDataBaseItem Tmp_Base = TableManager.instance.tableBaseItemInfo.GetData(CurrItemInfo.table_id);
                if (Tmp_Base != null)
                    temp = Tmp_Base.needTrade_Greenruby;
                break;
        }

        return temp;
    }

    /// <summary>
    /// Only equipment and secret books are removed from the local inventory here. Closing happens
    /// before SellPage, and the complete popup is opened after it, because PageSetting hides every
    /// popup.
    /// </summary>
    private void RegisterSuccess(EventManager.EventParam event_param)
    {
        if (CurrItemInfo.item_type == ProductType.Equip || CurrItemInfo.item_type == ProductType.SecretBook)
        {
            GameItem.instance.RemoveInventoryItemData(CurrItemInfo);
        }

        CloseInven();
        RegisterPopupClose();
        SellPage();

        SubPopupOn(SUB_POPUP_TYPE.REGISTER_COMPLETE);
    }

    /// <summary>
    /// Flips the password flag and swaps the lock sprite and the description text, then recomputes
    /// the commission.
    /// </summary>
    private void PassWordSetting()
    {
        if (REGISTER_PASS)
        {
            PasswordLabel.text = CommonMethod.GetLocalText("IDS_Trade_Buy_Register_Wait_Desc");
            PasswordSprite.spriteName = "btn_lock_item_01";
            REGISTER_PASS = false;
        }
        else
        {
            PasswordLabel.text = CommonMethod.GetLocalText("IDS_Trade_Buy_Register_Waiting_Message");
            PasswordSprite.spriteName = "btn_lock_item_02";
            REGISTER_PASS = true;
        }

        CommissionSetting();
    }

    /// <summary>
    /// The base price comes from the table that matches the product type. Types that are not listed
    /// give 0. RegisterPopupDataSetting stores the result in REGISTER_ITEM_BASE_COST.
    /// </summary>
    private int GetItemCost()
    {
        int temp = 0;

        int type = (int)GameItem.instance.GetItemType_ProductType(CurrItemInfo.table_id);

        if (type == 1) //==장비품 종류
        {
            TableDataBaseItem Tmp_Base = TableManager.instance.tableBaseItemInfo.GetData(CurrItemInfo.table_id);

            if (Tmp_Base != null)
            {
                temp = Tmp_Base.price;
            }
        }
        else if (type == 3) //=== 강화 재료 종류
        {
            TableDataUpgradeItem Tmp_Upgrade = TableManager.instance.tableDataUpgradeItem.GetData(CurrItemInfo.table_id);

            if (Tmp_Upgrade != null)
            {
                temp = Tmp_Upgrade.price;
            }
        }
        else if (type == 2) //=== 재료(소비품) 종류
        {
            TableDataMaterialItem Tmp_Material = TableManager.instance.tableMaterialItem.GetData(CurrItemInfo.table_id);

            if (Tmp_Material != null)
            {
                temp = Tmp_Material.cost_gold;
            }
        }
        else if (type == 7) //=== 스킬북 종류 (팔 때 스킬북은 이쪽을 참조합니다.)
        {
            TableDataSkillSecretBook Tmp_Book = TableManager.instance.tableDataSkillSecretBook.GetData(CurrItemInfo.table_id);

            if (Tmp_Book != null)
            {
                temp = Tmp_Book.sell_value;
            }
        }

        return temp;
    }
    #endregion
    
    /// <summary>
    /// 구매하기. 아이템정보팝업을 셋팅(구매버튼의 정보로)해준다.
    /// </summary>
    /// <param name="event_param"></param>
    private void BuyItemClick(EventManager.EventParam event_param)
    {
        // Kept for ItemBuy and for the password purchase in SubPopupButton1.
        CSPACKET_AUCTION_ITEM_INFO data = (CSPACKET_AUCTION_ITEM_INFO)event_param.param;
        currBuyItemData = data;

        CommonClass.ItemInfo Tmp_InfoData = new CommonClass.ItemInfo();

        // Builds the popup's ItemInfo from the first record with a nonzero ID, in the order count,
        // equipment, skill book. It then raises Market_IteminfoPopup with type BUY, which
        // InvenlistItemClick handles.
        if (data.countItemInfo.item_id.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.countItemInfo);
        }
        else if (data.equipItemInfo.nItemId.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.equipItemInfo);
        }
        else if (data.skillbookItemInfo.nItemId.Equals(0) == false)
        {
            Tmp_InfoData = new CommonClass.ItemInfo(data.skillbookItemInfo);
        }

        ItemInfoData Tmp_Data2 = new ItemInfoData();
        Tmp_Data2.ItemInfo = Tmp_InfoData;
        Tmp_Data2.type = ITEM_POPUP_TYPE.BUY;
        Tmp_Data2.netData = data;

        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_IteminfoPopup,
            EventManager.eEventDisseminate.None);

        e.event_param.param = Tmp_Data2;
    }
    
    /// <summary>
    /// 구매하기
    /// </summary>
    private void ItemBuy()
    {
        // The purchase currency is a value from the system-variable table. If the row is missing,
        // the balance check is skipped.
        TableDataSystemVariable tsv = TableManager.instance.tableDataSystemVariable.GetData(5019);

        if (tsv != null && (long)( currBuyItemData.nSellPrice ) > NetworkData.UserInfo.instance.GetGoods( (WealthType)tsv.value ) )
        {
            if (tsv.value == (int)WealthType.Cash)
            {
                CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "IDS_System_Msg_BuyGem" ) );
            }
            else
            {
                CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "SysMsg_Short_of_Redruby" ) );
            }
            
            return;
        }

        // A password-protected listing asks for the password first. Otherwise the buy request is
        // sent at once with password 0.
        if (currBuyItemData.bPassword)
        {
            SubPopupOn(SUB_POPUP_TYPE.PASSWORD_INPUT);
        }
        else
        {
            CSPACKET_AUCTION_BUY_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_BUY_INFO();
            Tmp_Data.nAuctionIdx = currBuyItemData.nAuctionIdx;
            Tmp_Data.nPassword = 0;

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionBuy(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_BUY, Tmp_Data));
        }
    }

    private void ItemBuySuccess(EventManager.EventParam event_param)
    {
        // The bought item is added to the local inventory from whichever record has a nonzero ID.
        // The current result page is then requested again, so the sold listing drops out of it.
        Receive_AuctionBuy data = (Receive_AuctionBuy)event_param.param;
        if (data == null)
            return;

        CommonClass.ItemInfo TmpItemInfo = null;
        if (data.sinfo.equipItemInfo.itemID.Equals(0) == false)
        {
            TmpItemInfo = new CommonClass.ItemInfo(data.sinfo.equipItemInfo);
        }
        else if( data.sinfo.skillbookItemInfo.nID.Equals( 0 ) == false )
        {
            TmpItemInfo = new CommonClass.ItemInfo( data.sinfo.skillbookItemInfo );
        }
        GameItem.instance.AddInventoryItemData( TmpItemInfo );

        ItemBuyListReset();

        //팝업창 닫아주기
        if (IsOpenItemPopup)
        {
            ItemPopupClose();
        }

        TopInfoSetting();
        // Opened after the refresh request and the popup close, so it is the last popup shown.
        SubPopupOn(SUB_POPUP_TYPE.BUY_SUCCESS);
    }

    /// <summary>
    /// Sends the current ITEM or ID query again at CurrPageNum. Any other search type sends
    /// nothing.
    /// </summary>
    private void ItemBuyListReset()
    {
        if (cursearchType.Equals(SEARCH_TYPE.ITEM))
        {
            CSPACKET_AUCTION_SEARCH_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_INFO();
            Tmp_Data.nItemNameID = CurrItemNameId;
            Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
            Tmp_Data.nPage = (uint)CurrPageNum;

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearch(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH, Tmp_Data));
        }
        else if (cursearchType.Equals(SEARCH_TYPE.ID))
        {
            CSPACKET_AUCTION_SEARCH_BYNICK_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_SEARCH_BYNICK_INFO();
            Tmp_Data.wstrNickName = currNickSerchData.wstrNickName;
            Tmp_Data.nOrderBy = (byte)SearchBoxInfo.Sort;
            Tmp_Data.nPage = (uint)CurrPageNum;
            currNickSerchData = Tmp_Data;

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSearchByNick(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_SEARCH_BYNICK, Tmp_Data));
        }
    }

    #region 서브 팝업창
    private void SubPopupOn(SUB_POPUP_TYPE type)
    {
        // Set first, so the delegates registered below know which flow they belong to. The
        // SubPopup root is activated at the end for every type.
        curSubPopuptype = type;

        if (type.Equals(SUB_POPUP_TYPE.REGISTER_COMPLETE))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy_Register");
            Labels[(int)SUB_POPUP_LABEL.COMPLETE2].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy_Register_Waiting_Message");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(false);

            // One-button popups register Complete as their close delegate.
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_POPUP_ONEBUTTON, new EventDelegate(Complete));
        }
        else if (type.Equals(SUB_POPUP_TYPE.UNREGISTER))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Sell_Cancel_Title");
            Labels[(int)SUB_POPUP_LABEL.COMPLETE2].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Sell_Cancel_Message");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(true);
            // Close is on the left and withdraw on the right. Withdraw sends the stored unregister
            // request in SubPopupButton2.
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].transform.localPosition = new Vector3(-110, -150, 0);
            SubPopupButtonLabel[(int)SUB_POPUP_BUTTON.Button1].text = CommonMethod.GetLocalText("IDS_System_Button_Close");
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].transform.localPosition = new Vector3(110, -150, 0);
            SubPopupButtonLabel[(int)SUB_POPUP_BUTTON.Button2].text = CommonMethod.GetLocalText("IDS_Trade_Withdraw");

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON, 
                new EventDelegate(SubPopupButton1), new EventDelegate(SubPopupButton2));

        }
        else if (type.Equals(SUB_POPUP_TYPE.PASSWORD_CHECK))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Btn_Password_Check");
            // Shows the stored password of the player's own listing from currSellItemData.
            Labels[(int)SUB_POPUP_LABEL.PASSWORD_CHECK].Label[0].text 
                = currSellItemData.nPassword.ToString();

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(false);

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_POPUP_ONEBUTTON, new EventDelegate(Complete));
        }
        else if (type.Equals(SUB_POPUP_TYPE.PASSWORD_INPUT))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(true);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Password_Input");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(true);
            // The button order is the reverse of UNREGISTER: confirm (Button1) on the right and
            // cancel (Button2) on the left. The input is emptied each time.
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].transform.localPosition = new Vector3(110, -150, 0);
            SubPopupButtonLabel[(int)SUB_POPUP_BUTTON.Button1].text = CommonMethod.GetLocalText("IDS_System_Msg_BuyWelth");
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].transform.localPosition = new Vector3(-110, -150, 0);
            SubPopupButtonLabel[(int)SUB_POPUP_BUTTON.Button2].text = CommonMethod.GetLocalText("IDS_System_Button_Cancel");
            SubPopupInput.value = string.Empty;
            PassInfoLabel.text = CommonMethod.GetLocalText("IDS_Trade_Password_Input_Message");

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMONE_POPUP_TWO_BUTTON,
                new EventDelegate(SubPopupButton1), new EventDelegate(SubPopupButton2));
        }
        else if (type.Equals(SUB_POPUP_TYPE.SOLD))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Charge_Value");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(false);

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_POPUP_ONEBUTTON, new EventDelegate(Complete));
        }
        else if (type.Equals(SUB_POPUP_TYPE.SOLD2))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Total_Sell_Charge_Value");
            Labels[(int)SUB_POPUP_LABEL.COMPLETE2].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Buy_Register_Wait_Success");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(false);

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_POPUP_ONEBUTTON, new EventDelegate(Complete));
        }
        else if (type.Equals(SUB_POPUP_TYPE.BUY_SUCCESS))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);

            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE1].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMPLETE2].SetActive(true);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.PASSWORD_INPUT].SetActive(false);

            Labels[(int)SUB_POPUP_LABEL.TITLE].Label[0].text
                = CommonMethod.GetLocalText("IDS_Trade_Right_Away_Success");

            Labels[(int)SUB_POPUP_LABEL.COMPLETE2].Label[0].text 
                = CommonMethod.GetLocalText("IDS_Shop_Infor_Message_001");

            SubPopupButton[(int)SUB_POPUP_BUTTON.Complete].gameObject.SetActive(true);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button1].gameObject.SetActive(false);
            SubPopupButton[(int)SUB_POPUP_BUTTON.Button2].gameObject.SetActive(false);

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_POPUP_ONEBUTTON, new EventDelegate(Complete));
        }
        
        Popups[(int)POPUP_TYPE.SubPopup].SetActive(true);
    }

    private void Complete()
    {
        // Hides the sub popup and refreshes the currency display.
        Popups[(int)POPUP_TYPE.SubPopup].SetActive(false);

        curSubPopuptype = SUB_POPUP_TYPE.NONE;
        TopInfoSetting();

        if(curSubPopuptype.Equals(SUB_POPUP_TYPE.REGISTER_COMPLETE) || 
            curSubPopuptype.Equals(SUB_POPUP_TYPE.PASSWORD_CHECK) || 
            curSubPopuptype.Equals(SUB_POPUP_TYPE.SOLD2) ||
            curSubPopuptype.Equals(SUB_POPUP_TYPE.BUY_SUCCESS))
        {
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);
        }
        else if(curSubPopuptype.Equals(SUB_POPUP_TYPE.SOLD))
        {
            SubPopupOn(SUB_POPUP_TYPE.SOLD2);
        }
    }

    /// <summary>
    /// For UNREGISTER this is the close button. For PASSWORD_INPUT it validates the password and
    /// sends the buy.
    /// </summary>
    private void SubPopupButton1()
    {
        if (curSubPopuptype.Equals(SUB_POPUP_TYPE.UNREGISTER))
        {
            Popups[(int)POPUP_TYPE.SubPopup].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);
            curSubPopuptype = SUB_POPUP_TYPE.NONE;
        }
        else if (curSubPopuptype.Equals(SUB_POPUP_TYPE.PASSWORD_INPUT))
        {
            // The popup is hidden and the type reset before validation, so invalid input shows a
            // tooltip and the user must start the purchase again.
            Popups[(int)POPUP_TYPE.SubPopup].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);
            curSubPopuptype = SUB_POPUP_TYPE.NONE;

            CSPACKET_AUCTION_BUY_INFO Tmp_Data;
            Tmp_Data = new CSPACKET_AUCTION_BUY_INFO();

            string tmp = SubPopupInput.value;

            bool bCheck = true;

            if (string.IsNullOrEmpty(tmp))
            {
                bCheck = false;
            }

            if (bCheck == false)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_plspassword_msg"));
                return;
            }

            // Only digits are accepted. For example, "12a4" is rejected and "0042" is sent as 42.
            char[] tmpC = tmp.ToCharArray();

            for (int i = 0; i < tmpC.Length; i++)
            {
                if (char.IsDigit(tmpC[i]) == false)
                {
                    bCheck = false;
                    break;
                }
            }

            if (bCheck == false)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_PasswordOnlyNumber_msg"));
                return;
            }

            Tmp_Data.nAuctionIdx = currBuyItemData.nAuctionIdx;
            Tmp_Data.nPassword = uint.Parse(SubPopupInput.value);

            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionBuy(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_BUY, Tmp_Data));
        }
    }

    /// <summary>
    /// For UNREGISTER it sends the withdraw request stored by UnRegisterItem. For PASSWORD_INPUT it
    /// only cancels.
    /// </summary>
    private void SubPopupButton2()
    {
        if (curSubPopuptype.Equals(SUB_POPUP_TYPE.UNREGISTER))
        {
            Popups[(int)POPUP_TYPE.SubPopup].SetActive(false);
            //등록취소
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionUnRegister(
                MMO.WorldMap_CM_Protocol.CM_AUCTION_UNREGISTER, currUnRegisterData));    
        }
        else if(curSubPopuptype.Equals(SUB_POPUP_TYPE.PASSWORD_INPUT))
        {
            Popups[(int)POPUP_TYPE.SubPopup].SetActive(false);
            SubPopupObject[(int)SUB_POPUP_OBJECT.COMMISSION].SetActive(false);
            curSubPopuptype = SUB_POPUP_TYPE.NONE;
        }
        // Any Button2 press blocks UnRegisterItem for one second through ButtonEnable.
        ButtonCheck = true;

        StartCoroutine(ButtonEnable());
    }
    #endregion

    /// <summary>
    /// 비밀번호 확인하기.
    /// </summary>
    private void PasswordCheck()
    {
        // Shows the listing's password in a one-button popup.
        SubPopupOn(SUB_POPUP_TYPE.PASSWORD_CHECK);
    }

    /// <summary>
    /// 정산하기.
    /// </summary>
    private void ItemPopupSoldButton()
    {
        // Settles the listing chosen in SoldItem. The reply is handled by SoldItemItemSuccess.
        CSPACKET_AUCTION_SETTLEUP_INFO Tmp_Data;
        Tmp_Data = new CSPACKET_AUCTION_SETTLEUP_INFO();
        Tmp_Data.nAuctionIdx = currSoldItemData.nAuctionIdx;

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_AuctionSettleup(
            MMO.WorldMap_CM_Protocol.CM_AUCTION_SETTLEUP, Tmp_Data));
    }

    /// <summary>
    /// 판매 취소하기.
    /// </summary>
    private void ItemPopupUnRegister()
    {
        // Goes through the Market_UnRegisterReq event rather than calling UnRegisterItem directly,
        // so the ButtonCheck guard and the expiry check both apply.
        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterReq,
            EventManager.eEventDisseminate.None);

        e.event_param.param = currSellItemData;
    }

    /// <summary>
    /// 재등록 하기.
    /// </summary>
    private void ItemPopupReRegister()
    {
        // Lists the same auction again and keeps its password flag. The reply is handled by
        // ReRegisterItemSuccess.
        CSPACKET_AUCTION_REREGISTER_INFO Tmp_Data;
        Tmp_Data = new CSPACKET_AUCTION_REREGISTER_INFO();
        Tmp_Data.nAuctionIdx = currSellItemData.nAuctionIdx;
        Tmp_Data.bNeedPassword = currSellItemData.bPassword;

        WorldMap_PacketManager.instance.SendPacket(new Request_AuctionReRegister(
            WorldMap_CM_Protocol.CM_AUCTION_REREGISTER, Tmp_Data));
    }

    private void ItemPopupFindItem()
    {
        // Sends the same Market_UnRegisterReq event as the withdraw button, with the same listing.
        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.eEventType.EventType_World,
            (int)EventManager.eEventNetWork.Market_UnRegisterReq,
            EventManager.eEventDisseminate.None);

        e.event_param.param = currSellItemData;
    }

    #region 카테고리 트리 메커니즘
    /// <summary>
    /// 애니메이션 시작하기.
    /// </summary>
    /// <param name="data"></param>
    private void StartAnimation(MarketListItemData data)
    {
        // The old path is saved first, because CloseAnimation works on CurrCategoryOpenPath and
        // CloseBodyOff runs later using the saved copy. After closing, the clicked node becomes
        // current and its branch is opened.
        if (data == null)
        {
            return;
        }

        BeforCategoryOpenPath = CurrCategoryOpenPath;

        BeforCategoryOpenLevel = (int)data.ListItemType;

        CloseAnimation(BeforCategoryOpenLevel);

        CurrCategoryOpenLevel = BeforCategoryOpenLevel;
        CurrCategoryOpenPath = data.Path;

        OpenAnimation(CurrCategoryOpenLevel);
    }

    /// <summary>
    /// 자식 카테고리 이어담기.
    /// </summary>
    /// <param name="data"></param>
    private void BottomTabSub(MarketListItemData data)
    {
        // Sets the open level and path from the payload, then greys out and deselects the children
        // of each node along the path. i=0 is the base-level node, 1 the bottom, 2 the mid and 3
        // the top.
        if (data == null)
        {
            return;
        }

        CurrCategoryOpenLevel = (int)data.ListItemType;
        CurrCategoryOpenPath = data.Path;

        CategoryData Tmp_Data = null;

        for (int i = 0; i <= CurrCategoryOpenLevel; i++)
        {
            data = null;

            if (i.Equals(0))
            {
                if (CurrCategoryOpenPath.w.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z].NodeList[(int)CurrCategoryOpenPath.w];
            }
            else if (i.Equals(1))
            {
                if (CurrCategoryOpenPath.z.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z];
            }
            else if (i.Equals(2))
            {
                if (CurrCategoryOpenPath.y.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y];
            }
            else if (i.Equals(3))
            {
                Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x];
            }

            if (Tmp_Data != null)
            {
                for (int j = 0; j < Tmp_Data.NodeList.Count; j++)
                {
                    Tmp_Data.NodeList[j].SelectObj.SetActive(false);
                    Tmp_Data.NodeList[j].NameLabel.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Loop index i maps to path components from the deepest up: 0 is w, 1 is z, 2 is y and 3 is x.
    /// Only the node at i == Step is acted on. It is selected, and its children are shown,
    /// deselected and slid open.
    /// </summary>
    private void OpenAnimation(int Step)
    {
        CategoryData Tmp_Data = null;

        for (int i = 0; i <= Step; i++)
        {
            Tmp_Data = null;

            if (i.Equals(0))
            {
                if (CurrCategoryOpenPath.w.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z].NodeList[(int)CurrCategoryOpenPath.w];
                }
            }
            else if (i.Equals(1))
            {
                if (CurrCategoryOpenPath.z.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z];
                }
            }
            else if (i.Equals(2))
            {
                if (CurrCategoryOpenPath.y.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y];
                }
            }
            else if (i.Equals(3))
            {
                if (CurrCategoryOpenPath.x.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x];
                }
            }

            // If the clicked level's component was set to -1 by a collapse click, no node is found
            // and nothing opens. For example, a MID click with (0,1,-1,-1) opens the children of
            // mid 1 under top 0.
            if (i.Equals(Step))
            {
                if (Tmp_Data != null)
                {
                    SelectSetting(Tmp_Data, true);

                    for (int j = 0; j < Tmp_Data.NodeList.Count; j++)
                    {
                        Tmp_Data.NodeList[j].Body.SetActive(true);

                        SelectSetting(Tmp_Data.NodeList[j], false);

                        AnimationStart(Tmp_Data.NodeList[j].twCom, true);
                    }
                }
            }
        }

        // After opening a top-level branch, the category scroll view goes back to its start
        // position.
        if(CurrCategoryOpenLevel.Equals(3))
        {
            ScrollView[(int)SCROLL_VIEW_TYPE.CATEGORY].ResetPosition();
        }
    }

    /// <summary>
    /// Runs before CurrCategoryOpenPath changes, so it works on the previously open branch from its
    /// deepest node up to Step. Each node is deselected and, above the base level, its children
    /// slide closed. For example, with an old path of (0,1,2,-1) and a MID click, both the bottom
    /// node's children and the mid node's children reverse.
    /// </summary>
    private void CloseAnimation(int Step)
    {
        CategoryData Tmp_Data = null;

        for (int i = 0; i <= Step; i++)
        {
            Tmp_Data = null;

            if (i.Equals(0))
            {
                if (CurrCategoryOpenPath.w.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z].NodeList[(int)CurrCategoryOpenPath.w];
                }
            }
            else if (i.Equals(1))
            {
                if (CurrCategoryOpenPath.z.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y].NodeList[(int)CurrCategoryOpenPath.z];
                }
            }
            else if (i.Equals(2))
            {
                if (CurrCategoryOpenPath.y.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x].NodeList[(int)CurrCategoryOpenPath.y];
                }
            }
            else if (i.Equals(3))
            {
                if (CurrCategoryOpenPath.x.Equals(-1f) == false)
                {
                    Tmp_Data = lstCategoryData[(int)CurrCategoryOpenPath.x];
                }
            }

            if (Tmp_Data != null)
            {
                //#############remove됐다가 바로 이벤트 등록하면 안먹히는 문제 해결###################
                SelectSetting(Tmp_Data, false);
                //############################################################################


                if (i.Equals(0))
                {
                    continue;
                }

                for (int j = 0; j < Tmp_Data.NodeList.Count; j++)
                {
                    // Only the first child of the node at Step gets the finish callback, so
                    // CloseBodyOff runs once per close. AnimationStat stays true until then.
                    if (j.Equals(0) && i.Equals(Step))
                    {
                        AnimationStat = true;
                        EventDelegate ED = new EventDelegate(CloseBodyOff);
                        Tmp_Data.NodeList[j].twCom.SetOnFinished(ED);
                    }

                    AnimationStart(Tmp_Data.NodeList[j].twCom, false);
                }
            }
        }
    }

    /// <summary>
    /// Runs when the armed reverse tween finishes. It hides the children of the nodes on the saved
    /// previous path, clears AnimationStat and removes the callback that CloseAnimation added.
    /// </summary>
    private void CloseBodyOff()
    {
        CategoryData Tmp_Data = null;

        for (int i = 0; i <= BeforCategoryOpenLevel; i++)
        {
            Tmp_Data = null;

            if (i.Equals(0))
            {
                if (BeforCategoryOpenPath.w.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)BeforCategoryOpenPath.x].NodeList[(int)BeforCategoryOpenPath.y].NodeList[(int)BeforCategoryOpenPath.z].NodeList[(int)BeforCategoryOpenPath.w];
            }
            else if (i.Equals(1))
            {
                if (BeforCategoryOpenPath.z.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)BeforCategoryOpenPath.x].NodeList[(int)BeforCategoryOpenPath.y].NodeList[(int)BeforCategoryOpenPath.z];
            }
            else if (i.Equals(2))
            {
                if (BeforCategoryOpenPath.y.Equals(-1f))
                {
                    continue;
                }

                Tmp_Data = lstCategoryData[(int)BeforCategoryOpenPath.x].NodeList[(int)BeforCategoryOpenPath.y];
            }
            else if (i.Equals(3))
            {
                Tmp_Data = lstCategoryData[(int)BeforCategoryOpenPath.x];
            }

            if (Tmp_Data != null)
            {
                // Base-level nodes have no children to hide.
                if (i.Equals(0))
                {
                    continue;
                }

                for (int j = 0; j < Tmp_Data.NodeList.Count; j++)
                {
                    if (j.Equals(0) && i.Equals(BeforCategoryOpenLevel))
                    {
                        AnimationStat = false;
                        EventDelegate ED = new EventDelegate(CloseBodyOff);
                        Tmp_Data.NodeList[j].twCom.RemoveOnFinished(ED);
                    }
                    Tmp_Data.NodeList[j].Body.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Forward slides children to their open position, and reverse slides them back to the parent.
    /// </summary>
    private void AnimationStart(TweenPosition twCom, bool value)
    {
        if (value)
        {
            twCom.PlayForward();
        }
        else
        {
            twCom.PlayReverse();
        }
    }

    /// <summary>
    /// Selected rows get a white label and the select mark, and unselected rows a grey label.
    /// Bottom rows (depth 2) also swap their frame sprite and show the mark only if they have
    /// children.
    /// </summary>
    private void SelectSetting(CategoryData data, bool value)
    {
        float color = 0f;

        if (value)
        {
            color = 1f;
        }
        else
        {
            color = 0.5f;
        }

        data.NameLabel.color = new Color(color, color, color);
        data.SelectObj.SetActive(value);

        if (data.TbData.Category_Depth.Equals(2))
        {
            if (data.NodeList.Count.Equals(0))
            {
                data.SelectObj.SetActive(false);
            }
            else
            {
                data.SelectObj.SetActive(value);
            }

            if (value)
            {
                data.Body.GetComponent<UIButton>().normalSprite = "frame_32_ON";
            }
            else
            {
                data.Body.GetComponent<UIButton>().normalSprite = "frame_32";
            }
        }
    }

    /// <summary>
    /// While a close tween is running, the table is laid out every frame so the following rows
    /// track the moving ones.
    /// </summary>
    private void TableReset()
    {
        if (AnimationStat == true)
        {
            ScrollTable.Reposition();
        }
    }
    #endregion

    #region 리스트 아이템 클릭
    private void CategoryListitemClick(EventManager.EventParam event_param)
    {
        MainLabels[(int)MAIN_LABELS.ITEM_SEARCH_NULL].gameObject.SetActive(false);
        
        // Clicks are dropped while a collapse is running, because CloseBodyOff still depends on
        // the saved previous path.
        if (AnimationStat == true)
        {
            return;
        }
        ScrollView[(int)SCROLL_VIEW_TYPE.PAGE].gameObject.SetActive(false);
        ScrollView[(int)SCROLL_VIEW_TYPE.LIST].gameObject.SetActive(true);

        MarketListItemData data = (MarketListItemData)event_param.param;

        if (data == null)
        {
            return;
        }

        // Clicking the already-open index at the clicked level sets that component and all deeper
        // ones to -1. OpenAnimation then finds no node, so the click only closes the branch.
        if (data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.BASE) && data.Path.w.Equals(CurrCategoryOpenPath.w))
        {
            if (data.Path.w != -1)
                data.Path.w = -1;
        }
        else if (data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.BOTTOM) && data.Path.z.Equals(CurrCategoryOpenPath.z))
        {
            if (data.Path.z != -1)
            {
                data.Path.z = -1;
                data.Path.w = -1;
            }
        }
        else if (data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.MID) && data.Path.y.Equals(CurrCategoryOpenPath.y))
        {
            if (data.Path.y != -1)
            {
                data.Path.y = -1;
                data.Path.z = -1;
                data.Path.w = -1;
            }
        }
        else if (data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.TOP) && data.Path.x.Equals(CurrCategoryOpenPath.x))
        {
            if (data.Path.x != -1)
            {
                data.Path.x = -1;
                data.Path.y = -1;
                data.Path.z = -1;
                data.Path.w = -1;
            }
        }

        CurrCategoryItemData = data;
        StartAnimation(data);

        // Only bottom and base clicks change the item list. Top and mid clicks only open or close
        // the tree.
        if (data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.BASE) || 
            data.ListItemType.Equals(MARKET_CATEGORY_LIST_ITEM_TYPE.BOTTOM))
        {
            CategoryItemListSetting(data);
        }
    }

    /// <summary>
    /// Handler for Market_IteminfoPopup. It records CurrItemInfo, chooses the button set by item
    /// category and type, shows the equipment or etc info popup at the chosen pivot, and registers
    /// the popup with SupportManager only if it is not already open.
    /// </summary>
    private void InvenlistItemClick(EventManager.EventParam event_param)
    {
        ItemInfoData data = (ItemInfoData)event_param.param;
        
        if (data == null)
        {
            return;
        }
        
        CurrItemInfo = data.ItemInfo;
        
        Transform BasicPivot = Popups[2].transform.Find("PivotCenter");

        // Inventory items open at the left pivot, next to the inventory panel. Every other type
        // opens centered.
        if (data.type.Equals(ITEM_POPUP_TYPE.INVEN))
        {
            BasicPivot = Popups[(int)POPUP_TYPE.ItemPopup].transform.Find("PivotLeft");
            if (data.ItemInfo.item_category == ItemCategory.ARMS || data.ItemInfo.item_category == ItemCategory.PROTECTOR ||
                data.ItemInfo.item_category == ItemCategory.ACCESSORY)
            {
                EquipItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(true);
                EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
            }
            else
            {
                EtcItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(true);
                EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
            }
        }
        else if (data.type.Equals(ITEM_POPUP_TYPE.BUY))
        {
            BasicPivot = Popups[2].transform.Find("PivotCenter");
            if (data.ItemInfo.item_category == ItemCategory.ARMS || data.ItemInfo.item_category == ItemCategory.PROTECTOR ||
                data.ItemInfo.item_category == ItemCategory.ACCESSORY)
            {
                EquipItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                // The buy button is centered and hidden on the player's own listing, found by
                // comparing nicknames. If UserInfo is missing, its visibility is left as it was.
                EquipItemPopupButton[(int)POPUP_BUTTON.BUY].transform.localPosition = new Vector3(0, 0, 0);

                if (NetworkData.UserInfo.instance != null)
                {
                    string NickName = NetworkData.UserInfo.instance.data.NickName;

                    if (data.netData.wstrNickName.Equals(NickName))
                    {
                        EquipItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                    }
                    else
                    {
                        EquipItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(true);
                    }
                }
            }
            else
            {
                EtcItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.BUY].transform.localPosition = new Vector3(0, 0, 0);

                if (NetworkData.UserInfo.instance != null)
                {
                    string NickName = NetworkData.UserInfo.instance.data.NickName;

                    if (data.netData.wstrNickName.Equals(NickName))
                    {
                        EtcItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                    }
                    else
                    {
                        EtcItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(true);
                    }
                }
            }
        }
        else if (data.type.Equals(ITEM_POPUP_TYPE.MINE))
        {
            // Kept for the password, withdraw, re-list and find handlers.
            currSellItemData = data.netDataMy;

            BasicPivot = Popups[2].transform.Find("PivotCenter");
            if (data.ItemInfo.item_category == ItemCategory.ARMS || data.ItemInfo.item_category == ItemCategory.PROTECTOR ||
                data.ItemInfo.item_category == ItemCategory.ACCESSORY)
            {
                EquipItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);

                // A finished listing offers re-list and find. An active one offers withdraw, which
                // moves right by 120 to make room when the password button is shown.
                if (data.IsDone)
                {
                    EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                    EquipItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(true);
                    EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                    EquipItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(true);
                }
                else
                {
                    EquipItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                    EquipItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);

                    if (data.netDataMy.bPassword)
                    {
                        EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(true);
                        EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(true);
                        EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].transform.localPosition = new Vector3(120, 0, 0);
                    }
                    else
                    {
                        EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                        EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(true);
                        EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                EtcItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);

                if (data.IsDone)
                {
                    EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                    EtcItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(true);
                    EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                    EtcItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(true);
                }
                else
                {
                    EtcItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                    EtcItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);

                    if (data.netDataMy.bPassword)
                    {
                        EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(true);
                        EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(true);
                        EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].transform.localPosition = new Vector3(120, 0, 0);
                    }
                    else
                    {
                        EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                        EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(true);
                        EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
            }
        }
        else if (data.type.Equals(ITEM_POPUP_TYPE.SOLD))
        {
            // Sold items offer only the settle button.
            BasicPivot = Popups[2].transform.Find("PivotCenter");
            if (data.ItemInfo.item_category == ItemCategory.ARMS || data.ItemInfo.item_category == ItemCategory.PROTECTOR ||
                data.ItemInfo.item_category == ItemCategory.ACCESSORY)
            {
                EquipItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EquipItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(true);
            }
            else
            {
                EtcItemPopupButton[(int)POPUP_BUTTON.REGISTER].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.Password].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.BUY].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.UnRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ReRegister].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.ItemFind].SetActive(false);
                EtcItemPopupButton[(int)POPUP_BUTTON.Sold].SetActive(true);
            }
        }

        if (data.ItemInfo.item_category == ItemCategory.ARMS || data.ItemInfo.item_category == ItemCategory.PROTECTOR ||
            data.ItemInfo.item_category == ItemCategory.ACCESSORY)
        {
            invenEquipPopupCom.InitPopup(data.ItemInfo, eITEM_POPUP_TYPE.MARKET);
            invenEquipPopupCom.transform.localPosition = BasicPivot.localPosition;
            invenEquipPopupCom.gameObject.SetActive(true);
            invenEtcPopupCom.gameObject.SetActive(false);
        }
        else
        {
            invenEtcPopupCom.InitPopup(data.ItemInfo);
            invenEtcPopupCom.transform.localPosition = BasicPivot.localPosition;
            invenEtcPopupCom.gameObject.SetActive(true);
            invenEquipPopupCom.gameObject.SetActive(false);
        }

        // Opening another item while the popup is open reuses the existing SupportManager entry.
        if (!IsOpenItemPopup)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MARKET_ITEM_POPUP, new EventDelegate(ItemPopupCloseEvent));
        }
        IsOpenItemPopup = true;
        PopupBg.SetActive(true);
        Popups[(int)POPUP_TYPE.ItemPopup].SetActive(true);
    }
    #endregion

    #region 버튼 이벤트 처리
    /// <summary>
    /// 뒤로가기 버튼.
    /// </summary>
    public void BackButtonClick()
    {
        // Closes through SupportManager, which calls this screen's CloseEvent.
        SupportManager.instance.CloseUI(0);
    }

    public void HelpButtonClick()
    {
        CommonMethod.CallHelper(HelperType.MARKET_MANAGER);
    }

    /// <summary>
    /// The buy tab and the category tab both keep the tree and rebuild only the item list.
    /// </summary>
    public void BuyTabClick()
    {
        BuyCategoryPage( true );
    }

    public void SellTablClick()
    {
        SellPage();
    }

    public void ResultTabClick()
    {
        ResultPage();
    }

    /// <summary>
    /// Goes by cursearchBoxType: a local name search in item mode, a server query in seller mode.
    /// </summary>
    public void IDSearchClick()
    {
        SearchByNickName();
    }

    public void SearchTabClick()
    {
        BuySearchPage();
    }

    public void CategoryTabClick()
    {
        BuyCategoryPage( true );
    }

    public void CategorySortButtonClick()
    {
        CategorySort();
    }

    public void SearchCostSortButtonClick()
    {
        CostSortButtonClick();
    }

    public void SearchCategoryLeftClick()
    {
        CategoryBox(false);
        SearchDataSetting();
    }

    public void SearchCategoryRightClick()
    {
        CategoryBox(true);
        SearchDataSetting();
    }

    public void SearchKindLeftClick()
    {
        KindBox(false);
        SearchDataSetting();
    }

    public void SearchKindRightClick()
    {
        KindBox(true);
        SearchDataSetting();
    }

    public void SearchGradeLeftClick()
    {
        GradeBox(false);
        SearchDataSetting();
    }

    public void SearchGradeRightClick()
    {
        GradeBox(true);
        SearchDataSetting();
    }

    public void SearchSortLeftClick()
    {
        SortBox(false);
        SearchDataSetting();
    }

    public void SearchSortRightClick()
    {
        SortBox(true);
        SearchDataSetting();
    }

    public void SearchIDButtonClick()
    {
        SearchByNickName();
    }

    /// <summary>
    /// Always the local item-name search, whatever the dropdown shows.
    /// </summary>
    public void SearchButtonClick()
    {
        CategoryItemSearchName();
    }

    public void RegisterButtonClick()
    {
        OpenInven();
    }

    public void CloseInvenButtonClick()
    {
        CloseInven();
    }

    public void PageLeftButtonClick()
    {
        PageDirButtonClick(true);
    }

    public void PageRightButtonClick()
    {
        PageDirButtonClick(false);
    }

    /// <summary>
    /// The number is an offset from currPageStartNum. For example, in the block that starts at 20,
    /// button 3 asks for page 23.
    /// </summary>
    public void PageButtonClick1()
    {
        PageButtonClick(1);
    }

    public void PageButtonClick2()
    {
        PageButtonClick(2);
    }

    public void PageButtonClick3()
    {
        PageButtonClick(3);
    }

    public void PageButtonClick4()
    {
        PageButtonClick(4);
    }

    public void PageButtonClick5()
    {
        PageButtonClick(5);
    }

    public void PageButtonClick6()
    {
        PageButtonClick(6);
    }

    public void PageButtonClick7()
    {
        PageButtonClick(7);
    }

    public void PageButtonClick8()
    {
        PageButtonClick(8);
    }

    public void PageButtonClick9()
    {
        PageButtonClick(9);
    }

    public void PageButtonClick10()
    {
        PageButtonClick(10);
    }

    /// <summary>
    /// Each tab passes its item category. UpdateInventory turns it into a tab index by subtracting
    /// one.
    /// </summary>
    public void InvenWeaponTabClick()
    {
        InvenTabClick(ItemCategory.ARMS);
    }

    public void InvenArmorTabClick()
    {
        InvenTabClick(ItemCategory.PROTECTOR);
    }

    public void InvenAccessoryTabClick()
    {
        InvenTabClick(ItemCategory.ACCESSORY);
    }

    public void InvenGemTabClick()
    {
        InvenTabClick(ItemCategory.GEM);
    }

    public void InvenStoneTabClick()
    {
        InvenTabClick(ItemCategory.STONE);
    }

    public void InvenConsumeTabClick()
    {
        InvenTabClick(ItemCategory.CONSUM);
    }

    public void InvenEtcItemTabClick()
    {
        InvenTabClick(ItemCategory.ETC);
    }

    public void ItemPopupCloseButtonClick()
    {
        ItemPopupClose();
    }

    /// <summary>
    /// Each digit button appends its digit to whichever field RegisterInputChange selected.
    /// </summary>
    public void RegisterPopupNumberPadButtonClick0()
    {
        NumberPadClick(0);
    }

    public void RegisterPopupNumberPadButtonClick1()
    {
        NumberPadClick(1);
    }

    public void RegisterPopupNumberPadButtonClick2()
    {
        NumberPadClick(2);
    }

    public void RegisterPopupNumberPadButtonClick3()
    {
        NumberPadClick(3);
    }

    public void RegisterPopupNumberPadButtonClick4()
    {
        NumberPadClick(4);
    }

    public void RegisterPopupNumberPadButtonClick5()
    {
        NumberPadClick(5);
    }

    public void RegisterPopupNumberPadButtonClick6()
    {
        NumberPadClick(6);
    }

    public void RegisterPopupNumberPadButtonClick7()
    {
        NumberPadClick(7);
    }

    public void RegisterPopupNumberPadButtonClick8()
    {
        NumberPadClick(8);
    }

    public void RegisterPopupNumberPadButtonClick9()
    {
        NumberPadClick(9);
    }

    /// <summary>
    /// Clears the selected field entirely.
    /// </summary>
    public void RegisterPopupNumberPadBackButtonClick()
    {
        NumberBackSpace();
    }

    public void RegisterPopupCountLabelClick()
    {
        RegisterInputChange(REGISTER_POPUP_INPUT_TYPE.COUNT);
    }

    public void RegisterPopupCostLabelClick()
    {
        RegisterInputChange(REGISTER_POPUP_INPUT_TYPE.COST);
    }

    public void RegisterPopupTotalCostLabelClick()
    {
    }

    public void RegisterPopupPasswordButtonClick()
    {
        PassWordSetting();
    }

    /// <summary>
    /// RegisterItem validates everything before sending. Failures only show a tooltip.
    /// </summary>
    public void RegisterPopupEnterButtonClick()
    {
        RegisterItem();
    }

    public void RegisterPopupCloseButtonClick()
    {
        RegisterPopupClose();
    }

    public void ItemPopupRegisterButtonClick()
    {
        // Opens the register popup for CurrItemInfo, which InvenlistItemClick set.
        RegisterPopupOpen();
    }

    public void ItemPopupPasswordButtonClick()
    {
        PasswordCheck();
    }

    public void ItemPopupBuyButtonClick()
    {
        ItemBuy();
    }

    public void ItemPopupUnRegisterButtonClick()
    {
        ItemPopupUnRegister();
    }

    public void ItemPopupReRegisterButtonClick()
    {
        ItemPopupReRegister();
    }

    public void ItemPopupFindItemButtonClick()
    {
        ItemPopupFindItem();
    }

    public void ItemPopupSoldButtonClick()
    {
        ItemPopupSoldButton();
    }

    public void SubPopupCompleteButtonClick()
    {
        // The sub-popup buttons close through SupportManager. Button2 passes 1 and the others pass
        // 0.
        SupportManager.instance.CloseUI(0);
    }

    public void SubPopupButton1Click()
    {
        SupportManager.instance.CloseUI(0);
    }

    public void SubPopupButton2Click()
    {
        SupportManager.instance.CloseUI(1);
    }

    public void SearchTypeButtonClick()
    {
        SearchTypeBoxActive();
    }

    /// <summary>
    /// Item-name mode. The dropdown is closed by toggling it, since it is open when this button is
    /// clicked.
    /// </summary>
    public void SearchTypeAButtonClick()
    {
        cursearchBoxType = SEARCH_TYPE.ITEM;
        SearchTypeBoxViewSetting();
        SearchTypeBoxActive();
    }

    public void SearchTypeBButtonClick()
    {
        // Seller mode. The label and the emptied input switch to seller search.
        cursearchBoxType = SEARCH_TYPE.ID;
        SearchTypeBoxViewSetting();
        SearchTypeBoxActive();
    }

    public void SerchTypeBoxBGClick()
    {
        SearchTypeBoxActive();
    }
    #endregion

    #region topbutton
    /// <summary>
    /// Writes each balance with comma grouping. Null label slots are skipped, and nothing is
    /// updated while UserInfo has no data.
    /// </summary>
    private void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (TopLabel[(int)TOP_LABEL.GOLD] != null)
            {
                TopLabel[(int)TOP_LABEL.GOLD].text
                    = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            }
            if (TopLabel[(int)TOP_LABEL.DIA] != null)
            {
                TopLabel[(int)TOP_LABEL.DIA].text
                    = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            }
            if (TopLabel[(int)TOP_LABEL.DIA2] != null)
            {
                TopLabel[(int)TOP_LABEL.DIA2].text
                    = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            }
        }
    }

    public void GoldButtonClick()
	{
        // Closes every open UI, including this screen, then sets the shop category value and opens
        // the shop.
        SupportManager.instance.AllClose();
        CommonMethod.showshopcategory = 5;
        SupportManager.instance.OpenShop();
	}

	public void GreenCashButtonClick()
	{
        // Same as GoldButtonClick, with a different shop category value.
        SupportManager.instance.AllClose();
        CommonMethod.showshopcategory = 2;
        SupportManager.instance.OpenShop();
	}
    #endregion
}
