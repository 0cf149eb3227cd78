/*
 * Runs a crafting window. It builds a three-level menu (top tabs, left sub tabs, recipe rows) from
 * the make-item table rows whose Npc_Id matches the number passed to Open, shows the chosen
 * recipe's cost, materials, success rate and make limit, and sends a make request to the server.
 * Open registers event handlers, then Init loads the row prefabs and data, and SelectTopMenu
 * cascades through SelectSubMenu and SelectItemMenu into SelectItem; all of these share the
 * _currSelect* indices into lstMakeItem. Server replies arrive as events: ItemMakeSuccess starts a
 * gauge coroutine whose end builds the result popup and reveals its rows one by one, and
 * MakeItemQuantitySetting refreshes per-recipe limits. Material popups list where a material comes
 * from, and can move the player, open a dungeon, jump to another recipe or open the shop.
 */
using MMO;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity serializes the public fields and they are assigned on the prefab. Many of them are read
/// without null checks, so a reference left empty fails at its first use rather than at load.
/// </summary>
public class UI_NormalMakeItem : MonoBehaviour
{
    //0 gold 1.dia 2.dia
    public UILabel[] TopLabel;

	/// <summary>
	/// Indexed by SCROLL_VIEW (TOP, LEFT, ITEM, RESULT). The LEFT and ITEM views are scrolled by
	/// hand when a linked entry sits far down the list, and RESULT is scrolled by the reveal
	/// coroutine.
	/// </summary>
	public UIScrollView[] ScrollView = new UIScrollView[(int)SCROLL_VIEW.MAX];

	/// <summary>
	/// Each grid is the parent for rows spawned with NGUITools.AddChild. Reposition is called after
	/// a batch of rows is added, so the rows are laid out in one pass.
	/// </summary>
	public UIGrid[] Grid = new UIGrid[(int)SCROLL_VIEW.MAX];

	/// <summary>
	/// Index 0 is for the protect rune and index 1 for the success rune. SelectItem rewrites both
	/// labels with a localized name and the count owned, read from GameItem.
	/// </summary>
	public UILabel[] RuneCount = new UILabel[2];

	/// <summary>
	/// These act as check marks. RuneSetting shows entry i only while _runeCheck[i] is true.
	/// </summary>
	public UISprite[] Rune = new UISprite[2];

	/// <summary>
	/// Both effects are switched on when the gauge reaches 1, and both are switched off again in
	/// ClosePopup.
	/// </summary>
	public GameObject[] MakeEff = new GameObject[2];

	public GameObject ResultPopup;

	public UISprite MakeItemBG;

	public UISprite MakeItemIcon;

	public UISprite MakeItemGrade;

	public UILabel MakeItemName;

	public UILabel MakeItemCount;

	public UILabel CurrItemCount;

	/// <summary>
	/// The four material arrays are indexed together with _materialCheck and Material_idx by the
	/// 0..3 loop in SelectItem, so each one needs at least four entries.
	/// </summary>
	public UISprite[] MaterialItemBG;
	
	public UISprite[] MaterialItemIcon;
	
	public UILabel[] MaterialItemName;
	
	public UILabel[] MaterialItemCount;

    public UIButton[] MaterialItemInfoButton;

	/// <summary>
	/// SelectItem resets the gauge to 0, and GaugeAnimation raises it by 0.02 per step until it
	/// reaches 1.
	/// </summary>
	public UIProgressBar Gauge;

	public UISprite GaugeBar;

	public UILabel Cost;

    /// <summary>
    /// Shows the success rate as a percentage. The rate is stored in hundredths of a percent.
    /// </summary>
    public UILabel Range;

    /// <summary>
    /// Shows either the no-limit text or the remaining and total counts filled in by
    /// LimitCountSetting.
    /// </summary>
    public UILabel Limit;

	public UILabel ItemCount;

	public UIButton MakeButton;

    /// <summary>
    /// The collider is disabled together with the button colors when the recipe can't be made, so
    /// taps on a greyed button do nothing.
    /// </summary>
    public BoxCollider MakeButtonCol;

	/// <summary>
	/// Active only while the gauge animation runs. It is switched on in GaugeAnimationStart and off
	/// in GaugeAnimationEnd.
	/// </summary>
	public GameObject AnimationProtect;

	/// <summary>
	/// The skip button is shown while result rows are being revealed, and the close button is shown
	/// once the reveal ends or is skipped.
	/// </summary>
	public GameObject PopupSkip;

	public GameObject PopupCloseButton;
	
	/// <summary>
	/// Indexed by TXT_LABEL. Entry 0 holds the window title, which Init writes after
	/// MainLabelSetting according to the window type.
	/// </summary>
	public UILabel[] txt_label;

    public GameObject ItemPopup;

    public GameObject ItemIconPosition;

    public UILabel ItemPopupItemName;

    public UISprite ItemPopupItemNameBG;

    /// <summary>
    /// Indexed by ItemPopupType (EQUIP, ETC, QUEST). OpenItemPopup hides all three first, and each
    /// info routine turns its own section back on.
    /// </summary>
    public GameObject[] ItemPopupInfoObj = new GameObject[3];

    /// <summary>
    /// Sized ATTRIBUTE_VALUE + 1, which is seven labels, one for each EquipInfoLabel entry.
    /// </summary>
    public UILabel[] ItemPopupEquipInfoLabel = new UILabel[(int)EquipInfoLabel.ATTRIBUTE_VALUE + 1];

    public UILabel ItemPopupEtcInfolabel;

    public UILabel ItemPopupQuestInfoLabel;

    /// <summary>
    /// obj_quest_reward is the parent of the pooled reward slots. SetQuestRewardItem moves it to
    /// the odd or even pivot depending on how many slots there are.
    /// </summary>
    public GameObject obj_quest_reward;

    public GameObject obj_reward_pivot_odd;

    public GameObject obj_reward_pivot_even;

    public GameObject SubItemPopup;

    public GameObject SubItemIconPosition;

    public UILabel SubItemPopupItemName;

    public UISprite SubItemPopupItemNameBG;

    public UILabel SubItemPopupEtcInfoLabel;

    public UILabel SubItemPopupDropInfoTitle;

    /// <summary>
    /// DropInfoSetting renames each button's GameObject to its slot index, and DropInfoButton0..2
    /// parse that name back into the index passed to DropInfoclick.
    /// </summary>
    public UIButton[] SubItemPopupDropInfo = new UIButton[3];

    public UILabel[] SubItemPopupDropInfoLabel = new UILabel[3];

    public GameObject MovePopup;

    public UILabel MovePopupTitle;

    public UILabel MovePopupInfo;

    public UILabel BaseMoveButton;

    public UILabel WarpMoveButton;

    /// <summary>
    /// Shows material_type_count of the chosen move point, which is the number of tickets WarpMove
    /// checks against.
    /// </summary>
    public UILabel WarpTicketCount;

    public UI_ItemSetOption ItemPopupEquipSetOption;

    public GameObject ItemPopupEtcOptionInfo;

    /// <summary>
    /// The two_key of the selected recipe. SelectItem sets it, and it is the id sent in
    /// Request_MakeItem.
    /// </summary>
    private int SelectItemId = 0;

	/// <summary>
	/// Entry 0 is the protect rune toggle and entry 1 the success rune toggle. Each is flipped by
	/// its button and sent as a 0/1 byte in NetItemMakeSend.
	/// </summary>
	private bool[] _runeCheck = new bool[2];

	/// <summary>
	/// The quantity to make. Init and ListItemClick set it to 1, ItemCountSetting cycles it between
	/// 1 and a cap, and LimitCountSetting can lower it to the remaining limit.
	/// </summary>
	private int _itemCount = 0;

	/// <summary>
	/// The quantity cap ItemCountSetting uses when a recipe has MakeLimit 0, meaning no server
	/// limit.
	/// </summary>
	private int MAX_ITEM_COUNT = 9;

	/// <summary>
	/// One flag per material slot. An empty slot counts as satisfied, and ItemMake refuses to send
	/// if any flag is false.
	/// </summary>
	private bool[] _materialCheck = new bool[4];
	
	private bool _costCheck = false;
	
	/// <summary>
	/// Cached in PopupOpen. The reveal coroutine shifts its clipOffset together with the result
	/// scroll view's position.
	/// </summary>
	private UIPanel ScrollPanel;
	
	/// <summary>
	/// Set only when the reveal itself turned the escape button off, so the reveal's end restores
	/// escape only in that case.
	/// </summary>
	private bool AniCheck = false;

	/// <summary>
	/// How far the result view scrolls before each row past the fourth is revealed. At 5 units per
	/// frame, 100 takes 20 frames, which matches the 100-unit row spacing in
	/// PopupSuccessAnimationStart.
	/// </summary>
	private float resultAniPivot = 100;

	/// <summary>
	/// Success rates are in hundredths of a percent. For example, 7500 plus a rune bonus of 1500
	/// gives 9000, shown as "90.00%", and any sum of 10000 or more is shown as "100.00%".
	/// </summary>
	private int SuccessRate = 0;

	private int SuccessUpRate = 0;

	/// <summary>
	/// Indices into lstMakeItem at each level, with -1 meaning nothing is selected. The indices are
	/// nested: the sub index is only meaningful within the current top tab, and the item index
	/// within the current sub tab.
	/// </summary>
	private int _currSelectTopMenu =-1;
	
	private int _currSelectSubMenu =-1;
	
	private int _currSelectItemMenu =-1;
	
	/// <summary>
	/// Rows currently spawned for each menu level. A Select* method rebuilds its rows only when its
	/// list is empty; otherwise it just moves the highlight.
	/// </summary>
	List<MenuData> lstTopMenu;
	
	List<MenuData> lstSubMenu;
	
	List<MenuData> lstItemMenu;
	
	/// <summary>
	/// Row prefabs loaded once by ObjectSetting and instantiated for each menu level and for each
	/// result row.
	/// </summary>
	private GameObject ListItemTop;
	
	private GameObject ListItemSub;
	
	private GameObject ListItemMain;
	
	private GameObject listItemResult;
	
	/// <summary>
	/// The menu tree built by DataSetting: main tabs contain sub tabs, and sub tabs contain recipe
	/// rows.
	/// </summary>
	List<MakeItemMainTab> lstMakeItem;
	
	List<MakeItemResult> lstResultItem;
	
	/// <summary>
	/// Created on first use by OpenItemPopup and OpenSubItemPopup, then reused for every later
	/// popup.
	/// </summary>
	private UI_ItemObjectSlot itemSlot;
	
	private UI_ItemObjectSlot subItemSlot;

    private Receive_MakeItem ResultData;

    /// <summary>
    /// True for three seconds after a make request is sent, so repeated taps within that time are
    /// ignored by ItemMake.
    /// </summary>
    private bool MakeButtonCh =false;
    
    /// <summary>
    /// Chooses the help page in HelpButtonClick: true for the normal window, false for the special
    /// one.
    /// </summary>
    private bool isGeneralSt = true;
    
    /// <summary>
    /// The material row whose guide entries DropInfoclick reads. It is set by DropInfoSetting when
    /// the sub popup opens.
    /// </summary>
    private TableDataMaterialItem currDropItem;
    
    /// <summary>
    /// Positions of SupportManager.MakeItemLinkId found by LinkNodeSetting, with -1 when not found.
    /// The sub and item indices are reset to -1 right after the cascade uses them, so later
    /// selections default to index 0.
    /// </summary>
    private int linkTopMenuId = -1;
    
    private int linkSubMenuId = -1;
    
    private int linkItemMenuId = -1;
    
    /// <summary>
    /// The map object chosen from a MOVE guide entry. BaseMove and WarpMove read it after the move
    /// popup opens.
    /// </summary>
    private TableDataBaseMapObject<int> currMovePoint;
    
    private enum MakeItemType
    {
        Normal = 0,
        Special
    }
    
    private MakeItemType MakeType;
    
    /// <summary>
    /// Kept between DropInfoclick and the confirm callback DungeonUIOpen, which has no parameters.
    /// </summary>
    private int dungeionId;
    
    /// <summary>
    /// A pool of reward slot objects. It only grows; extra slots are hidden instead of destroyed.
    /// </summary>
    private List<GameObject> list_reward_items = new List<GameObject>();

    private List<CSPACKET_MAKEITEM_LIMIT_INFO> MakeItemQuantityList = new List<CSPACKET_MAKEITEM_LIMIT_INFO>();
    
    /// <summary>
    /// Becomes true on the first limit-info reply, which triggers one full SelectItem refresh.
    /// </summary>
    private bool isInit = false;
    
	private enum SCROLL_VIEW
	{
		TOP =0,
		LEFT,
		ITEM,
		RESULT,
		MAX,
	}

    /// <summary>
    /// Public because the list row component sends it back through MakeListItemData, telling
    /// ListItemClick which menu level was tapped.
    /// </summary>
    public enum NORMAL_MAKEITEM_LIST_TYPE
    {
        TOP = 0,
        SUB,
        ITEM
    }

    /// <summary>
    /// Item ids passed to GameItem.GetItemAmount_UniqueID to count the two rune kinds the player
    /// owns.
    /// </summary>
    private enum RuneNum
    {
        ProtectRune = 54005101,
        SuccessRune = 54005102
    }
    
    /// <summary>
    /// The only state used. It is used both for the event state machine in EventSetting and as the
    /// argument to SupportManager.CloseUI.
    /// </summary>
    private enum CommonState
    {
        Default = 0,
    }
    
    private enum TXT_LABEL
        {
            TOP_LABEL = 0,
            MAKE_ITEM_TITLE,
            MATERIAL_ITEM_TITLE,
            MAKE_COST_TITLE,
            SUCCESS_RATE_TITLE,
            MAKE_BUTTON,
            MAKE_RESUlT_TITLE,
            MAKE_RESULT_CLOSE_BUTTON,
            LIMIT_TITLE,
        }
        
        private enum TOP_LABEL
        {
            GOLD =0,
            DIA,
            DIA2,
        }

        private enum EquipInfoLabel
        {
            STATUS_TITLE = 0,
            STATUS_VALUE,
            OPTION1,
            OPTION2,
            OPTION3,
            ATTRIBUTE_TITLE,
            ATTRIBUTE_VALUE
        }

        private enum ItemPopupType
        {
            EQUIP =0,
            ETC,
            QUEST,
            MAX,
        }

        /// <summary>
        /// Compared with entries of a material row's GuildType array. The values start at 1, so a 0
        /// entry matches no branch and is skipped.
        /// </summary>
        private enum DROP_TYPE
        {
            MOVE = 1,
            DUNGEON,
            MAKEITEM,
            SHOPCATEGORY,
        }

        /// <summary>
        /// Compared with a recipe's Main_tap value in MainTabIconSetting to choose the top tab
        /// icon.
        /// </summary>
        private enum MAIN_TAB_ID
        {
            WEAPON = 100000,
            ARMOR = 200000,
            ACCESSORY = 300000,
        }
        
        /// <summary>
        /// Id is the two_key of the row that opened the tab, and the first sub tab gets the same
        /// Id. LinkNodeSetting relies on this to find a linked id.
        /// </summary>
        public  class MakeItemMainTab
        {
            public int Id;
            
            public string TabName;
         
            public List<MakeItemSubTab> lst = new List<MakeItemSubTab>();
        }
        /// <summary>
        /// Holds recipe rows in table order. The OnOff value of the first row decides whether the
        /// whole sub tab row is shown.
        /// </summary>
        public  class MakeItemSubTab
        {
            public int Id;
            
            public string TabName;
         
            public List<TableDataNormal_MakeItem<int>> lst = new List<TableDataNormal_MakeItem<int>>();
        }
        
        private class MenuData
        {
            public int Id;
            
            public GameObject select;
            
            public GameObject obj;
        }

		/// <summary>
		/// Payload sent by a list row. num is the row's index within its own level, not a table id.
		/// </summary>
		public class MakeListItemData
		{
			public NORMAL_MAKEITEM_LIST_TYPE type;

			public int num;
		}

		/// <summary>
		/// Ch becomes true once the row has been revealed, so PopupSkipAnimation only reveals rows
		/// still hidden. result is the server's result byte for that attempt.
		/// </summary>
		public class MakeItemResult
		{
			public GameObject obj;
			
			public TweenPosition tw;
			
			public bool Ch;
			
			public int result;
		}
		/// <summary>
		/// Releases the event objects and the state registered in EventSetting, so handlers stop
		/// firing on a destroyed window.
		/// </summary>
		void OnDestroy()
		{
			EventManager.instance.ReleaseEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.LIST_ITEM_CLICK);
			EventManager.instance.ReleaseEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.ITEM_MAKE_SUCCESS);
            EventManager.instance.ReleaseEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.MAKEITEM_QUANTITY);
            EventManager.instance.ReleaseEventState(typeof(UI_NormalMakeItem).GetHashCode());
		}
        
        /// <summary>
        /// Handlers are registered before the limit-info request goes out, so the reply reaches
        /// MakeItemQuantitySetting. The object is deactivated here and Init activates it again.
        /// </summary>
        public void Open(int num)
        {
            EventSetting();
            this.gameObject.SetActive(false);
            Init(num);
            WorldMap_PacketManager.instance.SendPacket(new Request_MakeItemLimitInfo(WorldMap_CM_Protocol.CM_MAKE_ITEM_LIMIT_INFO));
        }

		/// <summary>
		/// npcId 0 means the normal window and anything else the special one. The same id filters
		/// table rows in DataSetting. Returns false when a prefab fails to load; DataSetting as
		/// written always returns true.
		/// </summary>
		private bool Init(int npcId)
		{
            //0 일반 1 특별
            MakeType = (MakeItemType)(npcId == 0 ? 0 : 1);

			this.gameObject.SetActive(true);

            TopInfoSetting();
			lstMakeItem = new List<MakeItemMainTab>();
			lstResultItem = new List<MakeItemResult>();

			//Object Setting
			if(!ObjectSetting())
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - ObjectSetting Fail");
				return false;
			}
			
			//Init
			lstTopMenu = new List<MenuData>();
			lstSubMenu = new List<MenuData>();
			lstItemMenu = new List<MenuData>();

			// The selections are reset and the count is set to 1 before the cascade at the end,
			// which reads these values.
			_currSelectTopMenu =-1;
			_currSelectSubMenu =-1;
			_currSelectItemMenu =-1;
			_itemCount = 1;
			_runeCheck[0] = false;	//룬 무결성
			_runeCheck[1] = false; //룬 성공
			ResultPopup.SetActive(false);
			AnimationProtect.SetActive(false);
			PopupSkip.SetActive(false);
            ItemPopup.SetActive(false);
            SubItemPopup.SetActive(false);
            MovePopup.SetActive(false);
            //Close Event
            if (SupportManager.instance != null)
            {
                SupportManager.instance.OpenUI(UI_STATE.MAKE_NORMAL_ITEM,
                                               new EventDelegate(new EventDelegate.Callback(CloseMakeItem)));
            }
			// Both rune flags were just cleared, so this hides both check marks and rewrites the
			// rate text without a bonus.
			RuneSetting();
			MainLabelSetting();
			//자료 셋팅
			if(!DataSetting(npcId))
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - DataSetting Fail");
				return false;
			}

            if (MakeType.Equals(MakeItemType.Normal))
            {
                txt_label[0].text = CommonMethod.GetLocalText("IDS_System_Menu_NormalMakeItem");
                isGeneralSt = true;
            }
            else
            {
                txt_label[0].text = CommonMethod.GetLocalText("IDS_Special_Make");
                isGeneralSt = false;
            }
            // Must run before SelectTopMenu, because the cascade reads the link indices to choose
            // the starting tab, sub tab and recipe.
            LinkNodeSetting();
            if (linkTopMenuId.Equals(-1))
            {
                SelectTopMenu(0);
            }
            else
            {
                SelectTopMenu(linkTopMenuId);
            }
			return true;
		}

		/// <summary>
		/// Creates one state whose condition always passes, then binds each event id (list click,
		/// make success, info click, limit info) to its handler under that state.
		/// </summary>
		private void EventSetting()
		{
			EventManager.instance.CreateEventState(typeof(UI_NormalMakeItem).GetHashCode(),(int)CommonState.Default,(int)CommonState.Default,() => true);

			EventManager.EventObject eo= EventManager.instance.CreateEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.LIST_ITEM_CLICK,this.gameObject);
			eo.SetEventFunc(typeof(UI_NormalMakeItem).GetHashCode(),(int)CommonState.Default, ListItemClick);
			
			eo = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.ITEM_MAKE_SUCCESS,this.gameObject);
			eo.SetEventFunc(typeof(UI_NormalMakeItem).GetHashCode(),(int)CommonState.Default, ItemMakeSuccess);
			
			eo = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.LIST_ITEM_INFO_CLICK,this.gameObject);
			eo.SetEventFunc(typeof(UI_NormalMakeItem).GetHashCode(), (int)CommonState.Default, ListItemItemInfoClick);
			
            eo = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.MAKEITEM_QUANTITY, this.gameObject);
            eo.SetEventFunc(typeof(UI_NormalMakeItem).GetHashCode(), (int)CommonState.Default, MakeItemQuantitySetting);


        }
        
        /// <summary>
        /// Looks up SupportManager.MakeItemLinkId in three ways, stopping at the first hit: as a
        /// main tab id, then as a sub tab id in any main tab, then as a recipe two_key inside each
        /// sub tab. For example, an id matching the third recipe of sub tab 1 in main tab 0 yields
        /// 0, 1 and 2.
        /// </summary>
        private void LinkNodeSetting()
        {
            int _makeItemId = SupportManager.instance.MakeItemLinkId;
            linkTopMenuId = -1;
            linkSubMenuId = -1;
            linkItemMenuId = -1;
            
            
            // FindIndex returns -1 when no main tab carries this id, which sends the search on to
            // the loop below.
            linkTopMenuId = lstMakeItem.FindIndex(item => item.Id == _makeItemId);
            if (!linkTopMenuId.Equals(-1))
            {
                TableDataNormal_MakeItem<int> findData = TableManager.instance.tableDataNormalMakeItem.GetData(0, _makeItemId);
                if (findData != null)
                {
                    // A main tab's first sub tab shares its Id, so this usually finds sub index 0.
                    // The recipe index comes from the row whose two_key is the same id.
                    linkSubMenuId = lstMakeItem[linkTopMenuId].lst.FindIndex(item => item.Id == _makeItemId);
                    linkItemMenuId =
                        lstMakeItem[linkTopMenuId].lst[linkSubMenuId].lst.FindIndex(item => item.two_key == _makeItemId);
                    return;
                }
            }

            for (int i = 0; i < lstMakeItem.Count; i++)
            {
                // Checks sub tab ids first. If this main tab has none that match, the else branch
                // searches each sub tab's recipes by two_key.
                linkSubMenuId = lstMakeItem[i].lst.FindIndex(item => item.Id == _makeItemId);
                if (!linkSubMenuId.Equals(-1))
                {
                    TableDataNormal_MakeItem<int> findData = TableManager.instance.tableDataNormalMakeItem.GetData(0, _makeItemId);
                    if (findData != null)
                    {
                        linkTopMenuId = i;
                        linkItemMenuId = lstMakeItem[linkTopMenuId].lst[linkSubMenuId].lst.FindIndex(item => item.two_key == _makeItemId);
                        return;
                    }
                }
                else
                {
                    for (int j = 0; j < lstMakeItem[i].lst.Count; j++)
                    {
                        linkItemMenuId = lstMakeItem[i].lst[j].lst.FindIndex(item => item.two_key == _makeItemId);
                        if (!linkItemMenuId.Equals(-1))
                        {
                            linkTopMenuId = i;
                            linkSubMenuId = j;
                            return;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Loads the four row prefabs through the asset bundle manager. It stops and returns false
        /// at the first one that fails to load, so Init aborts before any rows are built.
        /// </summary>
        private bool ObjectSetting()
		{
			ListItemTop = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NormalMakeItem/UI_MakeItemTopList") as GameObject;
			if (ListItemTop == null)
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - ObjectSettiing  - ListItemTop is null");
				return false;
			}
			
			ListItemSub = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NormalMakeItem/UI_MakeItemLeftList") as GameObject;
			if (ListItemSub == null)
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - ObjectSettiing  - ListItemSub is null");
				return false;
			}
			
			ListItemMain = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NormalMakeItem/UI_MakeItemListItem") as GameObject;
			if (ListItemMain == null)
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - ObjectSettiing  - ListItemMain is null");
				return false;
			}
			
			listItemResult = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NormalMakeItem/UI_MakeItemResult") as GameObject;
			if (listItemResult == null)
			{
				LogMgr.LogError(LogEnum.Default,"UI_NormalMakeItem - Init - ObjectSettiing  - listItemResult is null");
				return false;
			}

			
            return true;
		}

        /// <summary>
        /// Rows for the leader's class group are walked first, then the shared group 0, and only
        /// rows whose Npc_Id equals the given id are kept. A row with a nonzero Main_tap opens a
        /// new main tab and its first sub tab. A row with Main_tap 0 and a nonzero Category opens a
        /// new sub tab in the current main tab. A row with both 0 joins the current sub tab.
        /// </summary>
        private bool DataSetting(int id)
        {
            lstMakeItem.Clear();
            int leaderClass = NetworkData.UserInfo.instance.data.LeaderCharater;
            TableDataNormal_MakeItem<int> findData;
            MakeItemMainTab findMain = null;
            MakeItemSubTab findSub = null;
            int mainTopIdx = -1;
            // For example, rows A (Main_tap set), B (Main_tap 0, Category set) and C (both 0) in
            // that order give one main tab with sub tabs [A] and [B, C]. mainTopIdx and subLeftIdx
            // carry over into the shared pass, so shared rows with Main_tap 0 join the last class
            // tab.
            int subLeftIdx = 0;
            var table = TableManager.instance.tableDataNormalMakeItem.GetGroupData(leaderClass);
            if (table != null)
            {
                // The result depends on the order the dictionary enumerator returns rows, because
                // each row is attached to whichever tab was opened last.
                Dictionary<int, TableDataNormal_MakeItem<int>>.Enumerator e = table.GetEnumerator();
                while (e.MoveNext())
                {
                    findData = e.Current.Value;
                    if (findData.Npc_Id.Equals(id))
                    {
                        if (findData.Main_tap.Equals(0))
                        {
                            if (findData.Category.Equals(0))
                            {
                                lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                                continue;
                            }

                            findSub = new MakeItemSubTab();
                            findSub.Id = findData.two_key;
                            findSub.TabName = CommonMethod.GetLocalText(findData.Category_desc);
                            lstMakeItem[mainTopIdx].lst.Add(findSub);
                            subLeftIdx++;
                            lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                        }
                        else
                        {
                            findMain = new MakeItemMainTab();
                            findMain.Id = findData.two_key;
                            findMain.TabName = CommonMethod.GetLocalText(findData.Main_tap_desc);
                            lstMakeItem.Add(findMain);
                            mainTopIdx++;
                            findSub = new MakeItemSubTab();
                            findSub.Id = findData.two_key;
                            findSub.TabName = CommonMethod.GetLocalText(findData.Category_desc);
                            lstMakeItem[mainTopIdx].lst.Add(findSub);
                            subLeftIdx = 0;
                            lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                        }
                    }
                }
            }
            
            // Same classification as the loop above, applied to the group 0 rows. Their main tabs
            // are appended after the class-specific ones.
            var sharedTable = TableManager.instance.tableDataNormalMakeItem.GetGroupData(0);
            var sharedEnumerator = sharedTable.GetEnumerator();
            while (sharedEnumerator.MoveNext())
            {
                findData = sharedEnumerator.Current.Value;
                if (findData.Npc_Id.Equals(id))
                {
                    if (findData.Main_tap.Equals(0))
                    {
                        if (findData.Category.Equals(0))
                        {
                            lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                            continue;
                        }

                        findSub = new MakeItemSubTab();
                        findSub.Id = findData.two_key;
                        findSub.TabName = CommonMethod.GetLocalText(findData.Category_desc);
                        lstMakeItem[mainTopIdx].lst.Add(findSub);
                        subLeftIdx++;
                        lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                    }
                    else
                    {
                        findMain = new MakeItemMainTab();
                        findMain.Id = findData.two_key;
                        findMain.TabName = CommonMethod.GetLocalText(findData.Main_tap_desc);
                        lstMakeItem.Add(findMain);
                        mainTopIdx++;
                        findSub = new MakeItemSubTab();
                        findSub.Id = findData.two_key;
                        findSub.TabName = CommonMethod.GetLocalText(findData.Category_desc);
                        lstMakeItem[mainTopIdx].lst.Add(findSub);
                        subLeftIdx = 0;
                        lstMakeItem[mainTopIdx].lst[subLeftIdx].lst.Add(findData);
                    }
                }
            }

            return true;
        }

        ////////////////////////////////////////////////////////////////////////////////////////
		//Select
        ////////////////////////////////////////////////////////////////////////////////////////
		
		private void SelectTopMenu(int num)
		{
			// Top rows are built only on the first call. Later calls just move the highlight and
			// refresh the red dots, because the top tab list never changes while the window is
			// open.
			_currSelectTopMenu = num;
			MenuData data = null;

            if (lstTopMenu.Count <= 0)
            {
				for (int i = 0; i < lstMakeItem.Count; i++)
				{
					GameObject obj = NGUITools.AddChild(Grid[(int) SCROLL_VIEW.TOP].gameObject, ListItemTop);
					data = new MenuData();
					data.Id = i;
					data.obj = obj;
					data.select = obj.transform.Find("Select").gameObject;
					lstTopMenu.Add(data);


					// The tab icon comes from the Main_tap of the first recipe in the tab's first
					// sub tab. That recipe is the row that opened the tab in DataSetting.
					obj.transform.Find("img_Icon").GetComponent<UISprite>().spriteName = MainTabIconSetting(lstMakeItem[i].lst[0].lst[0].Main_tap);
                    obj.transform.Find("txt_Name").GetComponent<UILabel>().text = lstMakeItem[i].TabName;

					obj.transform.GetComponent<UI_NormalMakeItemListItem>().SetlistItem(UI_NormalMakeItem.NORMAL_MAKEITEM_LIST_TYPE.TOP, i);
					
					 Transform search = obj.transform.Find("img_Dot");
					 if (search != null)
					 {
						 search.gameObject.SetActive(IsShowRedDot(SCROLL_VIEW.TOP, lstMakeItem[i].Id));
					 }
					 
					if (i.Equals(_currSelectTopMenu))
					{
						data.select.SetActive(true);
					}
					else
					{
						data.select.SetActive(false);
					}
				}
				ScrollView[(int) SCROLL_VIEW.TOP].ResetPosition();

                Grid[(int)SCROLL_VIEW.TOP].Reposition();
            }
            else
            {
				for (int i = 0; i < lstTopMenu.Count; i++)
				{
					//bg select
					if (i.Equals(_currSelectTopMenu))
					{
						lstTopMenu[i].select.SetActive(true);
					}
					else
					{
						lstTopMenu[i].select.SetActive(false);
					}

					
					 Transform search = lstTopMenu[i].obj.transform.Find("img_Dot");
					 if (search != null)
					 {
						 search.gameObject.SetActive(IsShowRedDot(SCROLL_VIEW.TOP, lstMakeItem[i].Id));
					 }
				}
			}

            // The sub rows are destroyed so that SelectSubMenu's empty-list check rebuilds them
            // for the newly chosen top tab.
            _currSelectSubMenu = -1;
			SubMenuClear();
            if (linkSubMenuId.Equals(-1))
            {
                SelectSubMenu(0);
            }
            else
            {
                SelectSubMenu(linkSubMenuId);
                // The link is consumed after one use, so later top tab clicks start at sub tab 0.
                linkSubMenuId = -1;
            }
		}
        
		/// <summary>
		/// Builds sub rows for the current top tab when none exist, hiding rows whose first recipe
		/// has OnOff 0, and otherwise only moves the highlight. It then clears the recipe rows and
		/// continues to SelectItemMenu.
		/// </summary>
		private void SelectSubMenu(int num)
		{
            _currSelectSubMenu = num;
			MenuData data = null;

			if (lstSubMenu.Count <= 0)
			{
				for (int i = 0; i < lstMakeItem[_currSelectTopMenu].lst.Count; i++)
				{
					GameObject obj = NGUITools.AddChild(Grid[(int)SCROLL_VIEW.LEFT].gameObject, ListItemSub);
					data = new MenuData();
					data.Id = i;
					data.obj = obj;
					data.select = obj.transform.Find("Select").gameObject;
					lstSubMenu.Add(data);

                    obj.transform.Find("txt_Name").GetComponent<UILabel>().text = lstMakeItem[_currSelectTopMenu].lst[i].TabName;
					obj.transform.GetComponent<UI_NormalMakeItemListItem>().SetlistItem(UI_NormalMakeItem.NORMAL_MAKEITEM_LIST_TYPE.SUB, i);

					 Transform search = obj.transform.Find("img_Dot");
					 if (search != null)
					 {
						 search.gameObject.SetActive(IsShowRedDot(SCROLL_VIEW.LEFT, lstMakeItem[_currSelectTopMenu].lst[i].Id));
					 }

					if (i.Equals(_currSelectSubMenu))
					{
						data.select.SetActive(true);
					}
					else
					{
						data.select.SetActive(false);
					}
					
					if (lstMakeItem[_currSelectTopMenu].lst[i].lst[0].OnOff.Equals(0))
					{
						obj.SetActive(false);
					}
				}
				ScrollView[(int)SCROLL_VIEW.LEFT].ResetPosition();

                Grid[(int)SCROLL_VIEW.LEFT].Reposition();
            }
            else
            {
                for (int i = 0; i < lstSubMenu.Count; i++)
                {
                    //bg select
                    if (i.Equals(_currSelectSubMenu))
                    {
                        lstSubMenu[i].select.SetActive(true);
                    }
                    else
                    {
                        lstSubMenu[i].select.SetActive(false);
                    }
                }
            }

            _currSelectItemMenu = -1;
			ItemMenuClear();
            // When the linked sub tab is below the sixth row, the view is scrolled by 80 units per
            // row past the fifth. For example, link index 8 moves it by 240. Moving the panel up
            // while lowering its clipOffset by the same amount scrolls the content without moving
            // the visible window.
            if (!linkSubMenuId.Equals(-1) && linkSubMenuId > 5)
            {
                var addVal = (linkSubMenuId - 5) * 80f;
                ScrollView[(int)SCROLL_VIEW.LEFT].transform.localPosition = new Vector3(ScrollView[(int)SCROLL_VIEW.LEFT].transform.localPosition.x,
                                                ScrollView[(int)SCROLL_VIEW.LEFT].transform.localPosition.y + addVal,
																						ScrollView[(int)SCROLL_VIEW.LEFT].transform.localPosition.z);
                
                var panel = ScrollView[(int) SCROLL_VIEW.LEFT].transform.GetComponent<UIPanel>();
                panel.clipOffset = new Vector2(panel.clipOffset.x, panel.clipOffset.y - addVal);
            } 
            // linkItemMenuId still holds the linked recipe here. It is cleared after use, so later
            // sub tab clicks start at recipe 0.
            if (linkItemMenuId.Equals(-1))
            {
                SelectItemMenu(0);
            }
            else
            {
                SelectItemMenu(linkItemMenuId);
                linkItemMenuId = -1;
            }
        }
        
		/// <summary>
		/// Builds the recipe rows of the current sub tab, showing each product's background, icon,
		/// grade and name. Rows with OnOff 0 are hidden. It then calls SelectItem to fill the
		/// detail panel.
		/// </summary>
		private void SelectItemMenu(int num)
        {
            _currSelectItemMenu = num;
			MenuData data = null;

		    if (lstItemMenu.Count <= 0)
		    {
			    for (int i = 0; i < lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst.Count; i++)
			    {
				    GameObject obj = NGUITools.AddChild(Grid[(int)SCROLL_VIEW.ITEM].gameObject, ListItemMain);
				    data = new MenuData();
				    data.Id = i;
				    data.obj = obj;
				    data.select = obj.transform.Find("Select").gameObject;
				    lstItemMenu.Add(data);
				    
				    obj.transform.GetComponent<UI_NormalMakeItemListItem>().SetlistItem(UI_NormalMakeItem.NORMAL_MAKEITEM_LIST_TYPE.ITEM, i);

				    // The row's product type chooses which table GetItemBG, GetItemIcon and
				    // GetItemGrade read. Item_Idx is the key within that table.
				    int productType = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[i].Product_itemType;
				    int id = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[i].Item_Idx;

				    string bg = GetItemBG(productType, id);
				    string icon = GetItemIcon(productType, id);
				    string grade = GetItemGrade(productType, id);
                    string name = CommonMethod.GetLocalText(lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[i].Category_group_desc);
								    
				    CommonMethod.SetSprite(data.select.transform.parent.Find("itemBg").GetComponent<UISprite>(), bg);
				    CommonMethod.SetSprite(data.select.transform.parent.Find("itemBg/Icon").GetComponent<UISprite>(), icon);
				    CommonMethod.SetSprite(data.select.transform.parent.Find("itemBg/Grade").GetComponent<UISprite>(), grade);
				    data.select.transform.parent.Find("txt_Name").GetComponent<UILabel>().text = name;
				    
				    Transform search = data.select.transform.parent.Find("img_Dot");
				    if (search != null)
				    {
					    search.gameObject.SetActive(IsShowRedDot(SCROLL_VIEW.ITEM, lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[i].two_key));
				    }

				    if (i.Equals(_currSelectItemMenu))
				    {
					    data.select.SetActive(true);
				    }
				    else
				    {
					    data.select.SetActive(false);
				    }
				    
				    if (lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[i].OnOff.Equals(0))
				    {
					    obj.SetActive(false);
				    }
			    }
			    ScrollView[(int)SCROLL_VIEW.ITEM].ResetPosition();
			    
			    Grid[(int)SCROLL_VIEW.ITEM].Reposition();
		    }
		    else
		    {
			    for (int i = 0; i < lstItemMenu.Count; i++)
			    {
				    //bg select
				    if (i.Equals(_currSelectItemMenu))
				    {
					    lstItemMenu[i].select.SetActive(true);
				    }
				    else
				    {
					    lstItemMenu[i].select.SetActive(false);
				    }
			    }
		    }

            // Same hand scroll as the sub list, but it starts after the fifth row and uses 100
            // units per row. For example, link index 6 moves the view by 200.
            if (!linkItemMenuId.Equals(-1) && linkItemMenuId > 4)
            {
                var addVal = (linkItemMenuId - 4) * 100f;
                ScrollView[(int)SCROLL_VIEW.ITEM].transform.localPosition = new Vector3(ScrollView[(int)SCROLL_VIEW.ITEM].transform.localPosition.x,
                                                ScrollView[(int)SCROLL_VIEW.ITEM].transform.localPosition.y + addVal,
                                                ScrollView[(int)SCROLL_VIEW.ITEM].transform.localPosition.z);
                
                var panel = ScrollView[(int) SCROLL_VIEW.ITEM].transform.GetComponent<UIPanel>();
                panel.clipOffset = new Vector2(panel.clipOffset.x, panel.clipOffset.y - addVal); 
            }
		    
		    SelectItem();
        }
        
        /// <summary>
        /// Refreshes the detail panel for the selected recipe and decides whether the make button
        /// is enabled. Gold, every material slot and the make limit must all pass. It also records
        /// the flags ItemMake checks later.
        /// </summary>
        private void SelectItem()
        {
            GaugeBar.gameObject.SetActive(false);
            Gauge.value = 0;
            TableDataNormal_MakeItem<int> item = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[_currSelectItemMenu];
            
            // LimitCountSetting can lower the count to 0 when no makes remain. The count is put
            // back to 1 so the cost and material totals are computed for one item.
            if (_itemCount == 0)
            {
                _itemCount = 1;
            }
            
            int productType = item.Product_itemType;
            int id = item.Item_Idx;

            SelectItemId = item.two_key;
            string bg = GetItemBG(productType, id);
            string icon = GetItemIcon(productType, id);
            string grade = GetItemGrade(productType, id);
            string name = CommonMethod.GetLocalText(item.Category_group_desc);

            CommonMethod.SetSprite(MakeItemBG, bg);
			CommonMethod.SetSprite(MakeItemIcon, icon);
			MakeItemCount.text = string.Format("x{0}",item.Item_Value);
			CommonMethod.SetSprite(MakeItemGrade, grade);
			MakeItemName.text = name;
			SuccessRate = item.Success_Rate;
			SuccessUpRate = item.Success_ItemRate;
			
			bool itemCheck = true;
			
			//cost
			long cost = item.Cost_Value * _itemCount;
			Cost.text = cost.ToString();
			long currMoney = NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
			if (cost > currMoney)
			{
				Cost.color = Color.red;
				itemCheck = false;
			}
			else
			{
				Cost.color = new Color(1f,0.9607843f,0.6666667f); //255 245 170
			}
			
			
			//success rate
			if (_runeCheck[1])
			{
				int successRate = SuccessRate + SuccessUpRate;
				if (successRate >= 10000)
				{
					successRate = 10000;
				}
				Range.text = string.Format("{0:#.00}%", successRate / 100f);
			}
			else
			{
				Range.text = string.Format("{0:#.00}%", SuccessRate / 100f);
			}
			
			// The rune labels always show the current owned counts, whether or not the rune is
			// toggled on.
			RuneCount[0].text = string.Format("{0} ({1})", CommonMethod.GetLocalText("IDS_Trade_Category_Detail_1040801"), GameItem.instance.GetItemAmount_UniqueID((int)RuneNum.ProtectRune));
			RuneCount[1].text = string.Format("{0} ({1})", CommonMethod.GetLocalText("IDS_Trade_Category_Detail_1040802"), GameItem.instance.GetItemAmount_UniqueID((int)RuneNum.SuccessRune));

            // Repeats the gold comparison above to store the result for ItemMake, which checks it
            // again before sending.
            if (item.Cost_Value * _itemCount <= NetworkData.UserInfo.instance.GetGoods(WealthType.Gold))
            {
                _costCheck = true;
            }
            else
            {
                _costCheck = false;
            }

			ItemCount.text = _itemCount.ToString();
			
			for (int i = 0; i < 4; i++)
			{
				// A material id of 0 marks an empty slot. Its slot is shown as a plain frame and
				// counts as satisfied.
				if (item.Material_idx[i].Equals(0))
				{
                    MaterialItemBG[i].spriteName = "item_bg_grade_01";
					MaterialItemIcon[i].gameObject.SetActive(false);
					MaterialItemName[i].gameObject.SetActive(false);
					MaterialItemCount[i].gameObject.SetActive(false);
                    MaterialItemInfoButton[i].gameObject.SetActive(false);
                    _materialCheck[i] = true;
				}
				else
				{
					MaterialItemIcon[i].gameObject.SetActive(true);
					MaterialItemName[i].gameObject.SetActive(true);
					MaterialItemCount[i].gameObject.SetActive(true);
                    MaterialItemInfoButton[i].gameObject.SetActive(true);
                    
					bg = GetItemBG((int)GameItem.instance.GetItemType_ProductType(item.Material_idx[i]), item.Material_idx[i]);
					icon = GetItemIcon((int)GameItem.instance.GetItemType_ProductType(item.Material_idx[i]), item.Material_idx[i]);
					name = GetItemName((int)GameItem.instance.GetItemType_ProductType(item.Material_idx[i]), item.Material_idx[i]);
					//count check
					int ownedCount = GameItem.instance.GetItemAmount_UniqueID(item.Material_idx[i]);
                    int reqCount = item.Material_value[i];

                    CommonMethod.SetSprite(MaterialItemBG[i], bg);
					CommonMethod.SetSprite(MaterialItemIcon[i], icon);
					MaterialItemName[i].text = name;
					// The requirement scales with quantity. For example, Material_value 5 and a
					// count of 3 need 15, so owning 12 shows "12 / 15" in red, clears the flag and
					// disables the button.
					MaterialItemCount[i].text = string.Format("{0} / {1}", ownedCount, reqCount * _itemCount);
					if (ownedCount >= reqCount * _itemCount)
					{
						_materialCheck[i] = true;
					}
					else
					{
						_materialCheck[i] = false;
					}
					if(ownedCount < reqCount * _itemCount)
					{
						MaterialItemCount[i].color = Color.red;
						itemCheck = false;
					}
					else
					{
						MaterialItemCount[i].color = new Color(1f,0.9607843f,0.8235294f);
					}
				}
			}

            // LimitCountSetting is the left operand, so it always runs: the limit label and any
            // clamp of the count are refreshed even when another check has already failed.
            itemCheck = LimitCountSetting() && itemCheck;

			//make
			if (MakeButton != null && MakeButtonCol != null)
			{
				if (itemCheck)
				{
					MakeButton.defaultColor = new Color(0.5882353f, 0.6862745f, 0.78431374f);
					MakeButtonCol.enabled = true;
					txt_label[(int)TXT_LABEL.MAKE_BUTTON].color = new Color(1f,1f,1f);
					MakeButton.GetComponent<UISprite>().spriteName = "btn_regular_01";
				}
				else
				{
					MakeButton.defaultColor = new Color(0.29411766f, 0.34509805f, 0.39215687f);
					MakeButtonCol.enabled = false;
					txt_label[(int)TXT_LABEL.MAKE_BUTTON].color = new Color(0.5f, 0.5f, 0.5f);
					MakeButton.GetComponent<UISprite>().spriteName = "btn_regular_03";
				}
			}

			// Refreshes the "owned" count of the product shown next to the recipe name.
			CurrItemCountSetting(productType ,id);
		}

		/// <summary>
		/// The cap is MAX_ITEM_COUNT when the recipe has no limit, otherwise the remaining limit,
		/// and never less than 1. Up wraps from the cap to 1 and down wraps from 1 to the cap. For
		/// example, MakeLimit 5 with 2 already made gives a cap of 3, so pressing up at 3 gives 1.
		/// </summary>
		private void ItemCountSetting(bool value)
		{
            TableDataNormal_MakeItem<int> data = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[_currSelectItemMenu];
            int check = MAX_ITEM_COUNT;
            if (data.MakeLimit != 0)
            {
                // Reads how many of this recipe the server reports as made, from the last
                // limit-info reply.
                uint currentQuantity = MakeItemQuantityList.Find(item => item.MakeItemIndex == data.two_key).MakeQuantity;
                check = (int)currentQuantity < data.MakeLimit ? data.MakeLimit - (int)currentQuantity : 1;
            }
			if (value)
			{
				if (_itemCount >= check)
				{
					_itemCount = 1;
				}
				else
				{
					_itemCount++;
				}
			}
			else
			{
				if (_itemCount <= 1)
				{
                    _itemCount = check;
				}
				else
				{
					_itemCount--;
				}
			}

			SelectItem();
		}

        /// <summary>
        /// Checks run in this order, and each failure shows its own one-button popup: a send still
        /// pending, materials, gold, a full inventory, then one protect rune per item and one
        /// success rune per item when those are toggled on. Only if every check passes is the
        /// request sent.
        /// </summary>
        private void ItemMake()
        {
			if (MakeButtonCh)
			{
				return;
			}

			bool check = true;
			
			for (int i = 0; i < _materialCheck.Length; i++)
			{
				if (!_materialCheck[i])
				{
					check = false;
				}
			}
			
			//재료
			if (!check)
			{
				string strTitle = CommonMethod.GetLocalText("IDS_NMake_Failpop");
				string strDesc = CommonMethod.GetLocalText("IDS_NMake_Fail Desc");
				CommonMethod.CreateEventOpenTitlePopup_OneBtn(strDesc, strTitle, null, null);
				return;
			}
			
			//Gold
			if (!_costCheck)
			{
				string strTitle = CommonMethod.GetLocalText("IDS_MakeItem_Gold_Fail_Title");
				string strDesc = CommonMethod.GetLocalText("IDS_MakeItem_Gold_Fail_Desc");
				CommonMethod.CreateEventOpenTitlePopup_OneBtn(strDesc, strTitle, null, null);
				return;
			}
			
			//인벤
			int val = GameItem.instance.GetInvenSizePercent();
			// GetInvenSizePercent returning 100 or more is treated as a full inventory, so the
			// make is refused before any request is sent.
			if (val >= 100)
			{
				string strTitle = CommonMethod.GetLocalText("IDS_MakeItem_inven_Fail_Title");
				string strDesc = CommonMethod.GetLocalText("IDS_MakeItem_inven_Fail_Desc");
				CommonMethod.CreateEventOpenTitlePopup_OneBtn(strDesc, strTitle, null, null);
				return;
			}
			
			//룬
			int ProtectCount = GameItem.instance.GetItemAmount_UniqueID((int) RuneNum.ProtectRune);
			int SuccessCount = GameItem.instance.GetItemAmount_UniqueID((int) RuneNum.SuccessRune);

			if (_runeCheck[0])
			{
				// A toggled rune is needed once per item. For example, making 3 with 2 protect
				// runes owned is refused.
				if (_itemCount > ProtectCount)
				{
					string strTitle = CommonMethod.GetLocalText("IDS_NMake_Emptypop");
					string strDesc = CommonMethod.GetLocalText("IDS_NMake_EmptyShield");

					CommonMethod.CreateEventOpenTitlePopup_OneBtn(strDesc, strTitle, null, null);
					return;
				}
			}

			if (_runeCheck[1])
			{
				if (_itemCount > SuccessCount)
				{
					string strTitle = CommonMethod.GetLocalText("IDS_NMake_Emptypop");
					string strDesc = CommonMethod.GetLocalText("IDS_NMake_EmptyRate");

					CommonMethod.CreateEventOpenTitlePopup_OneBtn(strDesc, strTitle, null, null);
					return;
				}
			}
			
			NetItemMakeSend();

			// When a tutorial is running, a successful send also moves the tutorial to its next
			// step.
			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())                      
            	TutorialManager.instance.TouchTutorialNextStep();
        }

		/// <summary>
		/// Handler for the make-success event. It stores the server result, removes the previous
		/// result rows and starts the gauge; the popup is only built once the gauge finishes.
		/// </summary>
		private void ItemMakeSuccess(EventManager.EventParam event_param)
		{
			Receive_MakeItem receiveData = (Receive_MakeItem)event_param.param;

			if (receiveData == null)
			{
				return;
			}

            ResultData = receiveData;

			ItemResultClear();
			
			GaugeAnimationStart();
		}

		/// <summary>
		/// Looks the recipe up in the leader's class group first and then in shared group 0, and
		/// gives up silently if neither has it. It builds one result row per entry in listResult,
		/// adds the received equipment and books to the local inventory, then opens the reveal
		/// popup.
		/// </summary>
		private void MakeResutPopupOn()
		{
            Receive_MakeItem Data = ResultData;

            int leaderClass = NetworkData.UserInfo.instance.data.LeaderCharater;
            int makeItemIds = (int)Data.nID;
            TableDataNormal_MakeItem<int> tableItemData = TableManager.instance.tableDataNormalMakeItem.GetData(leaderClass, makeItemIds);
            if (tableItemData == null)
            {
                tableItemData = TableManager.instance.tableDataNormalMakeItem.GetData(0, makeItemIds);
                if (tableItemData == null)
                {
                    return;
                }
            }

            int productType = tableItemData.Product_itemType;
            int id = tableItemData.Item_Idx;
            
            string bg = GetItemBG(productType, id);
            string icon = GetItemIcon(productType, id);
            string grade = GetItemGrade(productType, id);
            string name = CommonMethod.GetLocalText(tableItemData.Category_group_desc);

			MakeItemResult mi  = null;
			
			//lstResult
			for (int i = 0; i < Data.listResult.Count; i++)
			{
				GameObject obj = NGUITools.AddChild(Grid[(int)SCROLL_VIEW.RESULT].gameObject, listItemResult);
				
				UISprite ibg = obj.transform.Find("itemBg").GetComponent<UISprite>();
				UISprite iIcon = obj.transform.Find("itemBg/Icon").GetComponent<UISprite>();
				UISprite iGrade = obj.transform.Find("itemBg/Grade").GetComponent<UISprite>();
				UILabel iName = obj.transform.Find("txt_Name").GetComponent<UILabel>();
				
				UISprite RIcon = obj.transform.Find("GradeIcon").GetComponent<UISprite>();
				UILabel GradeText = obj.transform.Find("GradeText").GetComponent<UILabel>();
				
				CommonMethod.SetSprite(ibg,bg);
				CommonMethod.SetSprite(iIcon,icon);
				CommonMethod.SetSprite(iGrade,grade);
				iName.text = name;
				
				// Each result byte is compared with the MakeResult values. A byte matching none of
				// the three leaves the row's icon and text as they are in the prefab.
				if (Data.listResult[i].Equals((byte)MakeResult.MAKEITEM_FAIL))
				{
					RIcon.spriteName = "Icon_Craft_Fail";
					RIcon.color = new Color(1f,	25/255f,25/255f);
					GradeText.text = CommonMethod.GetLocalText("IDS_NMake_Fail");
					GradeText.color = new Color(1f,	25/255f,25/255f);
				}
				else if (Data.listResult[i].Equals((byte)MakeResult.MAKEITEM_SUCCESS))
				{
					RIcon.spriteName = "Icon_Craft_Success";
					RIcon.color = new Color(0/255f, 160/255f, 1f);
					GradeText.text = CommonMethod.GetLocalText("IDS_NMake_Success");
					GradeText.color = new Color(0/255f, 160/255f, 1f);
				}
				else if (Data.listResult[i].Equals((byte)MakeResult.MAKEITEM_BIGSUCCESS))
				{
					RIcon.spriteName = "Icon_Craft_Great";
					RIcon.color = new Color(1f,175/255f,75/255f);
					GradeText.text = CommonMethod.GetLocalText("IDS_NMake_Psuccess");
					GradeText.color = new Color(1f,175/255f,75/255f);
				}
				
				mi = new MakeItemResult();
				mi.obj= obj;
				// The prefab's TweenPosition is kept so the reveal coroutines can set its from and
				// to points and play it.
				mi.tw = obj.GetComponent<TweenPosition>();
				mi.Ch = false;
				mi.result = Data.listResult[i];
				
				lstResultItem.Add(mi);
			}
			ScrollView[(int)SCROLL_VIEW.RESULT].ResetPosition();
            Grid[(int)SCROLL_VIEW.RESULT].Reposition();

			CommonClass.ItemInfo itemInfo = null;
			//Equip
			for (int i = 0; i < Data.listEquips.Count; i++)
			{
                itemInfo = new CommonClass.ItemInfo(Data.listEquips[i]);
				GameItem.instance.AddInventoryItemData(itemInfo, true);
			}
			//book
			itemInfo = null;
			for (int i = 0; i < Data.listBooks.Count; i++)
			{
				itemInfo = new CommonClass.ItemInfo(Data.listBooks[i]);
				GameItem.instance.AddInventoryItemData(itemInfo, true);
			}

            PopupOpen();
            
            // Re-running the cascade on the current top tab refreshes the red dots and rebuilds
            // the sub and recipe rows. With no link pending, this returns the selection to sub tab
            // 0 and recipe 0.
            SelectTopMenu(_currSelectTopMenu);
            TopInfoSetting();
            CurrItemCountSetting(productType, id);
            
            // Asks for fresh limit info after a make, because the server's made counts have
            // changed. The reply updates the limit label through MakeItemQuantitySetting.
            WorldMap_PacketManager.instance.SendPacket(new Request_MakeItemLimitInfo(WorldMap_CM_Protocol.CM_MAKE_ITEM_LIMIT_INFO));
		}

		/// <summary>
		/// Fills the fixed labels and popup texts from localization keys. The window title
		/// (txt_label 0) is written separately in Init.
		/// </summary>
		private void MainLabelSetting()
		{
			txt_label[(int) TXT_LABEL.MAKE_ITEM_TITLE].text = CommonMethod.GetLocalText("IDS_NMake_ItemTitle");
			txt_label[(int) TXT_LABEL.MATERIAL_ITEM_TITLE].text = CommonMethod.GetLocalText("IDS_NMake_MItemTitle");
			txt_label[(int) TXT_LABEL.MAKE_COST_TITLE].text = CommonMethod.GetLocalText("IDS_NMake_ItemCost");
			txt_label[(int) TXT_LABEL.SUCCESS_RATE_TITLE].text = CommonMethod.GetLocalText("IDS_NMake_SuccessRate");
			txt_label[(int) TXT_LABEL.MAKE_BUTTON].text = CommonMethod.GetLocalText("IDS_Make_SpecialEnter");
			txt_label[(int) TXT_LABEL.MAKE_RESUlT_TITLE].text = CommonMethod.GetLocalText("SysMsg_Make_Result");
			txt_label[(int) TXT_LABEL.MAKE_RESULT_CLOSE_BUTTON].text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
            txt_label[(int)TXT_LABEL.LIMIT_TITLE].text = CommonMethod.GetLocalText("IDS_MakeItem_Limit");
            
            SubItemPopupDropInfoTitle.text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");
            MovePopupTitle.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            MovePopupInfo.text = CommonMethod.GetLocalText("IDS_MAP_Select_locate");
            BaseMoveButton.text = CommonMethod.GetLocalText("IDS_MAP_Select_teleport");
            WarpMoveButton.text = CommonMethod.GetLocalText("IDS_MAP_Select_instantteleport");
		}

		/// <summary>
		/// Blocks touches and the escape button while the gauge runs. The coroutine is started by
		/// name so it can be addressed by name.
		/// </summary>
		private void GaugeAnimationStart()
		{
			AnimationProtect.SetActive(true);
			SupportManager.instance.EscapeButtonState = false;
			SupportManager.instance.IsAnimation = true;
			StartCoroutine("GaugeAnimation");
		}

		private IEnumerator GaugeAnimation()
		{
			// A zero-second wait suspends the coroutine until the next frame, so each loop step
			// advances the gauge once per frame. At 0.02 per step, it fills in roughly 50 frames.
			yield return new WaitForSeconds(0f);
			GaugeBar.gameObject.SetActive(true);
			//사운드 재생 MAKE DOING
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_MAKE_DOING), 0f);
			WaitForSeconds delay = new WaitForSeconds(0f);
			while (true)
			{
				Gauge.value += 0.02f;
				yield return delay;
				if (Gauge.value >= 1)
				{
					MakeEff[0].SetActive(true);
					MakeEff[1].SetActive(true);
					break;
				}
			}
			
			GaugeAnimationEnd();
			yield return true;
		}

		/// <summary>
		/// Undoes the input block from GaugeAnimationStart before the result popup opens. The popup
		/// then disables escape again for its own reveal.
		/// </summary>
		private void GaugeAnimationEnd()
		{
			AnimationProtect.SetActive(false);
			SupportManager.instance.EscapeButtonState = true;
			SupportManager.instance.IsAnimation = false;
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_MAKE_FINISH), 0f);
			MakeResutPopupOn();
		}

		/// <summary>
		/// The two rune flags are sent as bytes 1 or 0 along with the recipe id and quantity.
		/// makeButtonCheck then blocks repeat sends.
		/// </summary>
		private void NetItemMakeSend()
        {
			byte protectItem = 0;
			byte successItem = 0;
			
			//룬
			if (_runeCheck[0])
			{
				protectItem = 1; 
			}
			else
			{
				protectItem = 0;
			}

			if (_runeCheck[1])
			{
				successItem = 1;
			}
			else
			{
				successItem = 0;
			}
            WorldMap_PacketManager.instance.SendPacket(new Request_MakeItem(WorldMap_CM_Protocol.CM_MAKE_ITEM, SelectItemId, _itemCount, protectItem, successItem));
            StartCoroutine(makeButtonCheck());
		}
		
        /// <summary>
        /// Holds MakeButtonCh true for three seconds. ItemMake returns early during that time, even
        /// if the server reply arrives sooner.
        /// </summary>
        private IEnumerator makeButtonCheck()
        {
			MakeButtonCh = true;
			yield return new WaitForSeconds(3f);
			MakeButtonCh = false;
		}

        //sprite
        ////////////////////////////////////////////////////////////////////////////////////////
		private string MainTabIconSetting(int id)
		{
			string result = string.Empty;
			
			switch (id)
			{
				case (int)MAIN_TAB_ID.WEAPON:
					result = "Icon_Category_Weapon";
					break;
				case (int)MAIN_TAB_ID.ARMOR:
					result = "Icon_Category_Armor";
					break;
				case (int)MAIN_TAB_ID.ACCESSORY:
					result = "Icon_Category_Accessory";
					break;
				default:
					result = "Icon_Category_Junk";
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Picks the table by product type and returns its small background sprite. NONE and
		/// unlisted types return an empty string. The table row is used without a null check.
		/// </summary>
		private string GetItemBG(int type, int id)
		{
			string result = string.Empty;
			
			if (type.Equals((int)ProductType.NONE))
			{
				
			}else if (type.Equals((int)ProductType.Equip))
			{
				TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(id);
				result = table.bg_small;
			}else if (type.Equals((int)ProductType.MaterialItem))
			{
				TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(id);
				result = table.sprite_name_bg_small;
			}
			else if (type.Equals((int)ProductType.UpgradeItem))
			{
				TableDataUpgradeItem table = TableManager.instance.tableDataUpgradeItem.GetData(id);
				result = table.sprite_bg_small;
			}
			else if (type.Equals((int)ProductType.SecretBook))
			{
				TableDataSkillSecretBook table =
					TableManager.instance.tableDataSkillSecretBook.GetData(id);
				result = table.bg_small;
			}
			
			return result;
		}
		
		/// <summary>
		/// Same table dispatch as GetItemBG, returning each table's icon field. Upgrade items
		/// supply a full sprite path rather than a sprite name.
		/// </summary>
		private string GetItemIcon(int type, int id)
		{
			string result = string.Empty;
			
			if (type.Equals((int)ProductType.NONE))
			{
				
			}else if (type.Equals((int)ProductType.Equip))
			{
				TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(id);
				result = table.spriteName;
			}else if (type.Equals((int)ProductType.MaterialItem))
			{
				TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(id);
				result = table.spriteName;
			}
			else if (type.Equals((int)ProductType.UpgradeItem))
			{
				TableDataUpgradeItem table =
					TableManager.instance.tableDataUpgradeItem.GetData(id);
				result = table.sprite_fullpath;
			}
			else if (type.Equals((int)ProductType.SecretBook))
			{
				TableDataSkillSecretBook table =
					TableManager.instance.tableDataSkillSecretBook.GetData(id);
				result = table.icon_name;
			}
			
			return result;
		}

        /// <summary>
        /// Same dispatch, returning the localized name. Used for material slots, where the product
        /// type is looked up from the material id.
        /// </summary>
        private string GetItemName(int type, int id)
        {
            string result = string.Empty;

            if (type.Equals((int)ProductType.NONE))
            {

            }
            else if (type.Equals((int)ProductType.Equip))
            {
                TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(id);
                result = CommonMethod.GetLocalText(table.name_kor);
            }
            else if (type.Equals((int)ProductType.MaterialItem))
            {
                TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(id);
                result = CommonMethod.GetLocalText(table.name_kor);
            }
            else if (type.Equals((int)ProductType.UpgradeItem))
            {
                TableDataUpgradeItem table = TableManager.instance.tableDataUpgradeItem.GetData(id);
                result = CommonMethod.GetLocalText(table.name_kor);
            }
            else if (type.Equals((int)ProductType.SecretBook))
            {
                TableDataSkillSecretBook table =
                    TableManager.instance.tableDataSkillSecretBook.GetData(id);
                result = CommonMethod.GetLocalText(table.local_name);
            }
            return result;
        }
		
		/// <summary>
		/// Only equipment and secret books have a grade rank sprite, so material and upgrade items
		/// return an empty string.
		/// </summary>
		private string GetItemGrade(int type, int id)
		{
			string result = string.Empty;
			
			if (type.Equals((int)ProductType.NONE))
			{
				
			}
			else if (type.Equals((int)ProductType.Equip))
			{
				TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(id);
				result = GameItem.instance.GetItemGradeRankSpriteName(table.grade);
			}
			else if (type.Equals((int)ProductType.MaterialItem))
			{
				result = string.Empty;
			}
			else if (type.Equals((int)ProductType.UpgradeItem))
			{
				result = string.Empty;
			}
			else if (type.Equals((int)ProductType.SecretBook))
			{
				TableDataSkillSecretBook table =
					TableManager.instance.tableDataSkillSecretBook.GetData(id);
				result = GameItem.instance.GetItemGradeRankSpriteName(table.grade);
			}
			
			return result;
		}
        
        ////////////////////////////////////////////////////////////////////////////////////////
		//clear
        ////////////////////////////////////////////////////////////////////////////////////////
		private void SubMenuClear()
		{
			for (int i = 0; i < lstSubMenu.Count; i++)
			{
				lstSubMenu[i].obj.SetActive(false);
				Destroy(lstSubMenu[i].obj);
			}
			lstSubMenu.Clear();
		}
		
		private void ItemMenuClear()
		{
			for (int i = 0; i < lstItemMenu.Count; i++)
			{
				lstItemMenu[i].obj.SetActive(false);
				Destroy(lstItemMenu[i].obj);
			}
			lstItemMenu.Clear();
		}

        /// <summary>
        /// The close callback registered in Init. It restores the escape and animation flags in
        /// case the window closes during an animation. Destroying the object runs OnDestroy, which
        /// releases the events.
        /// </summary>
        private void CloseMakeItem()
        {
            if (SupportManager.instance != null)
            {
                 SupportManager.instance.EscapeButtonState = true;
				SupportManager.instance.IsAnimation = false;
				
                 SupportManager.instance.NormalMakeItemClose();
            }
            Destroy(this.gameObject);
        }
        
        /// <summary>
        /// Syncs the two check marks with _runeCheck and rewrites the rate text. The success bonus
        /// is added only while the success rune is on, and the sum is capped at 10000. For example,
        /// 9500 + 1000 shows "100.00%".
        /// </summary>
        private void RuneSetting()
        {
            if (_runeCheck[0])
            {
				Rune[0].gameObject.SetActive(true);
            }
            else
            {
				Rune[0].gameObject.SetActive(false);
            }

            if (_runeCheck[1])
            {
				Rune[1].gameObject.SetActive(true);
            }
            else
            {
                Rune[1].gameObject.SetActive(false);
            }
            
            if (_runeCheck[1])
			{
				int successRate = SuccessRate + SuccessUpRate;
				if (successRate >= 10000)
				{
					successRate = 10000;
				}
				Range.text = string.Format("{0:#.00}%", successRate / 100f);
			}
			else
			{
				Range.text = string.Format("{0:#.00}%", SuccessRate / 100f);
			}
        }
        
        private void ItemResultClear()
        {
            for (int i = 0; i < lstResultItem.Count; i++)
            {
                lstResultItem[i].obj.SetActive(false);
                Destroy(lstResultItem[i].obj);
            }
            lstResultItem.Clear();
        }
        
        /// <summary>
        /// Shows how many of the product the player already owns, counted by GameItem for the given
        /// product type and id.
        /// </summary>
        private void CurrItemCountSetting(int productType, int id)
        {
            string countTitle = CommonMethod.GetLocalText("MakeItemCount_01");
            int itemCount = GameItem.instance.GetItemCount((ProductType)productType, id);
            CurrItemCount.text = string.Format("({0} : {1})", countTitle, itemCount);
            
        }

        /// <summary>
        /// Returns true when the limit allows making. MakeLimit 0 means no limit and always passes.
        /// Otherwise the label fills [n2] with the remaining count and [n1] with the total, and the
        /// count is clamped to the remaining count. For example, limit 10 with 7 made leaves 3, so
        /// a count of 5 becomes 3. With 10 made, 0 remain and the method returns false.
        /// </summary>
        private bool LimitCountSetting()
        {
            var data = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[_currSelectItemMenu];
            bool check = false;
            var currentQuantity = MakeItemQuantityList.Find(item => item.MakeItemIndex == data.two_key).MakeQuantity;
            int calcLimitCount = data.MakeLimit - (int)currentQuantity;
            if (data.MakeLimit == 0)
            {
                Limit.text = CommonMethod.GetLocalText("IDS_MakeItem_No_Limit");
                check = false;
            }
            else
            {
                string str = CommonMethod.GetLocalText("IDS_MakeItem_Limit_value");
                str = str.Replace("[n2]", calcLimitCount.ToString());
                str = str.Replace("[n1]", data.MakeLimit.ToString());
                Limit.text = str;
                if (_itemCount > calcLimitCount)
                {
                    _itemCount = calcLimitCount;
                    ItemCount.text = _itemCount.ToString();
                }

                check = calcLimitCount <= 0 ? true: false ;
            }
            return !check;
        }

        /// <summary>
        /// Handler for the limit-info reply. It replaces the stored list, runs one full SelectItem
        /// on the first reply so the button reflects the limits, and on later replies only
        /// refreshes the limit label and clamp.
        /// </summary>
        private void MakeItemQuantitySetting(EventManager.EventParam param)
        {
            Receive_MakeItemLimitInfo info = param.param as Receive_MakeItemLimitInfo;
            MakeItemQuantityList = info.listInfo;
            
            if (!isInit)
            {
                isInit = true;
                SelectItem();
            }

            LimitCountSetting();
        }
        
        ////////////////////////////////////////////////////////////////////////////////////////
        //button
        ////////////////////////////////////////////////////////////////////////////////////////
		
        
		public void BackButton()
		{
			// Closing goes through SupportManager, which runs the close callback registered for
			// the window rather than destroying it here.
			SupportManager.instance.CloseUI((int)CommonState.Default);
		}
        
        public void ItemCountUpButton()
        {
            ItemCountSetting(true);
        }

        public void ItemCountDownButton()
        {
            ItemCountSetting(false);
        }
        
        public void RuneButtonClick0()
        {
			// Flips the rune choice. Only the check mark and rate text update here; the owned-rune
			// check happens in ItemMake.
			_runeCheck[0] = !_runeCheck[0];
			RuneSetting();
        }
        
        public void RuneButtonClick1()
        {
			_runeCheck[1] = !_runeCheck[1];
			RuneSetting();
        }
		
		/// <summary>
		/// Handler for taps on list rows. The count goes back to 1, then the level in the payload
		/// chooses where the cascade starts: a top tab click rebuilds everything below it.
		/// </summary>
		public void ListItemClick(EventManager.EventParam event_param)
		{
			MakeListItemData temp = (MakeListItemData) event_param.param;
            
            if (temp != null)
			{
                _itemCount = 1;
				if (temp.type.Equals(NORMAL_MAKEITEM_LIST_TYPE.TOP))
				{
					SelectTopMenu(temp.num);
				}
				else if(temp.type.Equals(NORMAL_MAKEITEM_LIST_TYPE.SUB))
				{
					SelectSubMenu(temp.num);
				}
				else if(temp.type.Equals(NORMAL_MAKEITEM_LIST_TYPE.ITEM))
				{
					SelectItemMenu(temp.num);
				}
            }
		}
        
        public void MakeButtonClick()
        {
            ItemMake();
        }

        public void PopupCloseButtonClick()
        {
            if (SupportManager.instance != null)
            {
                SupportManager.instance.CloseUI((int) CommonState.Default);
            }
        }
        
        public void PopupSkipButtonClick()
        {
			PopupSkip.SetActive(false);
            // Stops the timed reveal by the name it was started with, then reveals the remaining
            // rows faster.
            StopCoroutine("PopupSuccessAnimation");
            StartCoroutine("PopupSkipAnimation");
        }
        
        public void DropInfoButton0()
        {
            // The button's GameObject name holds the slot index written by DropInfoSetting.
            // DropInfoclick uses that index for the guide arrays.
            DropInfoclick(int.Parse(SubItemPopupDropInfo[0].name));
        }

        public void DropInfoButton1()
        {
            DropInfoclick(int.Parse(SubItemPopupDropInfo[1].name));
        }

        public void DropInfoButton2()
        {
            DropInfoclick(int.Parse(SubItemPopupDropInfo[2].name));
        }

        public void MaterialItemInfo0()
        {
            MaterialItemClick(0);
        }
        public void MaterialItemInfo1()
        {
            MaterialItemClick(1);
        }
        public void MaterialItemInfo2()
        {
            MaterialItemClick(2);
        }
        public void MaterialItemInfo3()
        {
            MaterialItemClick(3);
        }
        
        ////////////////////////////////////////////////////////////////////////////////////////
		//popup
        ////////////////////////////////////////////////////////////////////////////////////////
        
        private void PopupOpen()
        {
            GaugeBar.gameObject.SetActive(false);
            ScrollPanel = ScrollView[(int)SCROLL_VIEW.RESULT].transform.GetComponent<UIPanel>();
            if (SupportManager.instance != null)
            {
                SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NORMAL_MAKE_ITEM_POPUP, new EventDelegate(new EventDelegate.Callback(ClosePopup)));
            }

            PopupSuccessAnimationStart();
        }

        /// <summary>
        /// Places result rows 100 units apart going down, and tweens each up from 400 units below
        /// its place. For example, row 2 sits at y -200 and starts at -600. All rows are hidden
        /// until the reveal turns them on.
        /// </summary>
        private void PopupSuccessAnimationStart()
        {
            float rePivot = 0f;
            
            for (int i = 0; i < lstResultItem.Count; i++)
            {
                lstResultItem[i].obj.transform.localPosition = new Vector3(0f, -rePivot, 0f);
                lstResultItem[i].tw.to = lstResultItem[i].obj.transform.localPosition;
                Vector3 from = new Vector3(lstResultItem[i].obj.transform.localPosition.x, lstResultItem[i].obj.transform.localPosition.y - 400f,
                    lstResultItem[i].obj.transform.localPosition.z);
                lstResultItem[i].tw.from = from;
                lstResultItem[i].obj.SetActive(false);
                rePivot += 100;
            }
            
			PopupCloseButton.SetActive(false);
			PopupSkip.SetActive(true);
			ResultPopup.SetActive(true);
			
			
			// GaugeAnimationEnd has just restored escape, so this normally disables it again and
			// marks AniCheck so the reveal's end can restore it.
			if (SupportManager.instance != null && SupportManager.instance.EscapeButtonState)//esc 연출중 esc 체크
			{
				AniCheck = true;
				SupportManager.instance.EscapeButtonState = false;
                SupportManager.instance.IsAnimation = true;
            }
			StartCoroutine("PopupSuccessAnimation");
        }

        /// <summary>
        /// Reveals the first four rows 0.5 seconds apart, each with a result sound. Each later row
        /// first scrolls the result view by resultAniPivot in steps of 5 units per frame, so the
        /// new row comes into view before it appears.
        /// </summary>
        private IEnumerator PopupSuccessAnimation()
        {
            yield return new WaitForSeconds(0f);
			WaitForSeconds delay0 = new WaitForSeconds(0f);
			WaitForSeconds delay1 = new WaitForSeconds(0.5f);
            
            for (int i = 0; i < lstResultItem.Count; i++)
            {
                if (i < 4)
                {
                    lstResultItem[i].obj.SetActive(true);
                    lstResultItem[i].tw.PlayForward();
                    lstResultItem[i].Ch = true;
                
                    PlayMakeResultSound(lstResultItem[i].result);
                    
					yield return delay1;
                }
				else //스크롤하며 보여줌
				{
					float _pivot = 0f;
					Vector3 pos = ScrollView[(int)SCROLL_VIEW.RESULT].transform.localPosition;
					Vector2 p_pos = ScrollPanel.clipOffset;
					while (true)
					{
						pos.y += 5f;
						p_pos.y -= 5f;
						ScrollView[(int)SCROLL_VIEW.RESULT].transform.localPosition = pos;
                    	ScrollPanel.clipOffset = p_pos;
                    	
						_pivot += 5f;
						yield return delay0;
                    	if (_pivot >= resultAniPivot)
                    	{
                    		_pivot = 0;
                    		break;
                    	}
					}
					
					lstResultItem[i].obj.SetActive(true);
                    lstResultItem[i].tw.PlayForward();
                    lstResultItem[i].Ch = true;
                
                    PlayMakeResultSound(lstResultItem[i].result);
                    
					yield return delay1;
				}
            }            
            PopupSuccessAnimationStop();
            yield return true;
        }
        
        /// <summary>
        /// Reveals only the rows the timed reveal has not reached, 0.2 seconds apart, then shows
        /// the close button and restores escape if the reveal had turned it off.
        /// </summary>
        private IEnumerator PopupSkipAnimation()
        {
            yield return new WaitForSeconds(0f);
            WaitForSeconds delay = new WaitForSeconds(0.2f);
            
            for (int i = 0; i < lstResultItem.Count; i++)
            {
                if (!lstResultItem[i].Ch)
                {
                    lstResultItem[i].obj.SetActive(true);
                    lstResultItem[i].tw.PlayForward();
                    lstResultItem[i].Ch = true;
                    yield return delay;
                }
            }

            PopupCloseButton.SetActive(true);
            
			if (AniCheck && SupportManager.instance != null)
            {
                AniCheck = false;
                SupportManager.instance.EscapeButtonState = true;
                SupportManager.instance.IsAnimation = false;
            }
	        yield return true;
        }
        
        /// <summary>
        /// Normal end of the timed reveal. It swaps the skip button for the close button and
        /// restores escape only if AniCheck shows the reveal disabled it.
        /// </summary>
        private void PopupSuccessAnimationStop()
        {
			PopupSkip.SetActive(false);
			PopupCloseButton.SetActive(true);
			
            if (AniCheck && SupportManager.instance != null)
            {
                AniCheck = false;
                SupportManager.instance.EscapeButtonState = true;
                SupportManager.instance.IsAnimation = false;
            }
		}
        
        /// <summary>
        /// Result 0 plays the fail sound, 1 the success sound and 2 the big success sound. Any
        /// other value plays nothing.
        /// </summary>
        private void PlayMakeResultSound(int _result)
        {
            string soundname = string.Empty;
			switch (_result)
			{
				case 0:
					//사운드 재생 MAKERESULT_FAIL
					soundname = SoundDefine.FX.IMPACT_MAKE_FAIL;
					break;
				case 1:
					//사운드 재생 MAKERESULT_SUCCESS
					soundname = SoundDefine.FX.IMPACT_MAKE_SUCCESS;
					break;
				case 2:
					//사운드 재생 MAKERESULT_BIGSUCCESS
					soundname = SoundDefine.FX.IMPACT_MAKE_BIGSUCCESS;
					break;
			}
			if (string.IsNullOrEmpty(soundname))
			{
				return;
			}
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundname), 0f);
		}
		
        /// <summary>
        /// Close callback of the result popup. SelectItem runs again because owned materials, gold
        /// and the limit have changed. The result rows stay under the grid until the next
        /// ItemResultClear.
        /// </summary>
        private void ClosePopup()
        {
            MakeEff[0].SetActive(false);
            MakeEff[1].SetActive(false);
            ScrollView[(int)SCROLL_VIEW.RESULT].ResetPosition();
            Grid[(int)SCROLL_VIEW.RESULT].Reposition();
			SelectItem();
            ResultPopup.SetActive(false);
        }
        
		private void ListItemItemInfoClick(EventManager.EventParam event_param)
		{
            MakeListItemData temp = (MakeListItemData) event_param.param;
            
			if (temp != null)
			{
                // num is a row index within the current sub tab. The popup describes the recipe's
                // product, built from its product type and Item_Idx with a count of 1.
                TableDataNormal_MakeItem<int> itemData = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[temp.num];
                    
                CommonClass.ItemInfo item = new CommonClass.ItemInfo(itemData.Product_itemType, itemData.Item_Idx, itemData.Item_Idx, 1);
				OpenItemPopup(item);
            }
		}
        
		/// <summary>
		/// Creates the icon slot on first use, parented under ItemIconPosition with a reset
		/// transform, and reuses it afterwards. Equipment gets the stat section; material, secret
		/// book and upgrade items get the etc section.
		/// </summary>
		private void OpenItemPopup(CommonClass.ItemInfo iteminfo)
		{
            if (itemSlot == null)
            {
                itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
                itemSlot.gameObject.SetActive(true);

                if (ItemIconPosition != null)
                {
                    itemSlot.gameObject.transform.parent = ItemIconPosition.transform;    //슬롯 월드 변환
                }
			    itemSlot.gameObject.transform.localPosition = Vector3.zero;
                itemSlot.gameObject.transform.localRotation = Quaternion.identity;
                itemSlot.gameObject.transform.localScale = Vector3.one;
            }
    
            if (itemSlot != null)
            {
				itemSlot.SetSlotData(iteminfo, ItemSlotSize.Small);        			
				itemSlot.SetViewOnly(true);
                itemSlot.SetItemCount(false, 0, ItemSlotSize.Big);
				itemSlot.SetTrade(false);
			}
            
            for (int i = 0; i < 3; i++)
            {
                ItemPopupInfoObj[i].SetActive(false);
            }

            if (iteminfo.item_type.Equals(ProductType.Equip))
            {
                EquipinfoSetting(iteminfo);
            }
            else if (iteminfo.item_type.Equals(ProductType.MaterialItem) || iteminfo.item_type.Equals(ProductType.SecretBook) || iteminfo.item_type == ProductType.UpgradeItem)
            {
                EtcinfoSetting(iteminfo);
            }

            ItemPopup.SetActive(true);
            
            // Registers CloseItemPopupEvent, so the close button's CloseUI call hides this popup
            // rather than the whole window.
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NORMAL_MAKE_ITEM_INFO_POPUP, new EventDelegate(new EventDelegate.Callback(CloseItemPopupEvent)));
            
		}

        public void CloseItemPopupButton()
        {
            SupportManager.instance.CloseUI((int)CommonState.Default);
        }

        private void CloseItemPopupEvent()
        {
            ItemPopup.SetActive(false);
        }
        
        public void CloseSubItemPopupButton()
        {
            SupportManager.instance.CloseUI((int)CommonState.Default);
        }

        private void CloseSubItemPopupEvent()
        {
            SubItemPopup.SetActive(false);
        }
        
        public void CloseMovePopup()
        {
            SupportManager.instance.CloseUI((int)CommonState.Default);            
        }
        
        private void CloseMovePopupEvent()
        {
            MovePopup.SetActive(false);
        }

        /// <summary>
        /// Fills the name, headline and stats from the base item table. Grade 1 and up colors the
        /// name with grade - 1, while grade 0 keeps the label's current color. Each of the three
        /// option rows is hidden when the item has fewer abilities.
        /// </summary>
        private void EquipinfoSetting(CommonClass.ItemInfo iteminfo)
        {
            ItemPopupInfoObj[(int)ItemPopupType.EQUIP].SetActive(true);
            int grade = 0;
            string name = string.Empty;
            //데이터 가져오기
            TableDataBaseItem baseData = TableManager.instance.tableBaseItemInfo.GetData(iteminfo.table_id);
            if (baseData == null)
            {
                return;
            }
            grade = baseData.grade;
            name = CommonMethod.GetLocalText(baseData.name_kor);
            
            if (ItemPopupItemNameBG != null)
            {
                CommonMethod.SetSprite(ItemPopupItemNameBG, GameItem.instance.GetItemGradeHeadLineSpriteName(grade));    
            }

            if (ItemPopupItemName != null)
            {
                if (grade >= 1)
                {
                    ItemPopupItemName.color = GameItem.instance.GetItemGradeColor(grade - 1);
                }
			ItemPopupItemName.text = name;
            }
			
			TableDataBaseItem tableItemData = TableManager.instance.tableBaseItemInfo.GetData(iteminfo.equip_item.ItemID);

			if (tableItemData != null)
			{
				 if (baseData.option_main_type >= 0)
				 {
					 TableDataStatusID opIdTable =
						 TableManager.instance.tableDataStatusID.GetData(baseData.option_main_type);
					 ItemPopupEquipInfoLabel[(int)EquipInfoLabel.STATUS_TITLE].text =
						 CommonMethod.GetLocalText(opIdTable.name_kor);
					 ItemPopupEquipInfoLabel[(int)EquipInfoLabel.STATUS_VALUE].text =
						 GameItem.instance.GetItemOptionText(baseData.option_main_type,
							 iteminfo.equip_item.MainAbility.Value, false);
					 ItemPopupEquipInfoLabel[(int) EquipInfoLabel.STATUS_VALUE].AssumeNaturalSize();
				 }

				 // A null ability list is replaced with an empty one, so the Count checks below
				 // hide all three option rows instead of failing.
				 if (iteminfo.equip_item.Abilitys == null)
				 {
					 iteminfo.equip_item.Abilitys = new List<StatV>();
				 }

				 if (iteminfo.equip_item.Abilitys.Count > 0)
				 {
					 StatLabelSetting(ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION1],
						 iteminfo.equip_item.Abilitys[0]);
				 }
				 else
				 {
					 ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION1].transform.parent.gameObject.SetActive(false);
				 }

				 if (iteminfo.equip_item.Abilitys.Count > 1)
				 {
					 StatLabelSetting(ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION2],
						 iteminfo.equip_item.Abilitys[1]);
				 }
				 else
				 {
					 ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION2].transform.parent.gameObject.SetActive(false);
				 }

				 if (iteminfo.equip_item.Abilitys.Count > 2)
				 {
					 StatLabelSetting(ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION3],
						 iteminfo.equip_item.Abilitys[2]);
				 }
				 else
				 {
					 ItemPopupEquipInfoLabel[(int) EquipInfoLabel.OPTION3].transform.parent.gameObject.SetActive(false);
				 }


				 AttributeSetting(iteminfo.equip_item.Attribute);
				 if (ItemPopupEquipSetOption != null)
				 {
					 ItemPopupEquipSetOption.InitItemSetOption(iteminfo);
				 }
			}
        }

        /// <summary>
        /// A stat with ID 0 or below hides its whole row (the label's parent); otherwise the row
        /// shows the option text sized to fit.
        /// </summary>
        private void StatLabelSetting(UILabel lb, StatV info)
        {
			if (info.ID > 0)
			{
				lb.transform.parent.gameObject.SetActive(true);
				lb.text = GameItem.instance.GetItemOptionText(info.ID, info.Value);
				lb.AssumeNaturalSize();
			}
			else
			{
				lb.transform.parent.gameObject.SetActive(false);
			}
        }
		
		/// <summary>
		/// Hides the attribute row for a null stat or ID 0. An ID missing from the status table
		/// only logs, leaving the row shown with its previous text.
		/// </summary>
		private void AttributeSetting(StatV info)
		{
			//data가 없을 때, 0일 때 비활성화
            //info 가 null 일 때..
            if (info == null)
            {
                ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_TITLE].transform.parent.gameObject.SetActive(false);
            }
			else if (info.ID.Equals(0))
			{
				ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_TITLE].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_TITLE].transform.parent.gameObject.SetActive(true);
				TableDataStatusID attributeTable = TableManager.instance.tableDataStatusID.GetData(info.ID);
				if (attributeTable == null)
				{
					LogMgr.Log(LogEnum.Default,"UI_ItemStatusInfo - AttributeSetting - TableDataStatusID is null {0}",info.ID);
					return;
				}
				
				ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_TITLE].text = CommonMethod.GetLocalText(attributeTable.name_kor);
                SetAttributeNameColor(ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_TITLE], info.ID);
                ItemPopupEquipInfoLabel[(int)EquipInfoLabel.ATTRIBUTE_VALUE].text =  string.Format("+{0}", info.Value);
            }
		}

        /// <summary>
        /// Ids are grouped in pairs, and each pair gets one color. Any id outside the six listed
        /// falls to the default color.
        /// </summary>
        private void SetAttributeNameColor(UILabel _uiLabel, int id)
        {
            switch (id)
            {
                case 3201:
                case 3211:
                    _uiLabel.color = new Color(1, 94 / 255f, 94 / 255f);//화염
                    break;
                case 3202:
                case 3212:
                    _uiLabel.color = new Color(122 / 255f, 219 / 255f, 1);//냉기
                    break;
                case 3203:
                case 3213:
                    _uiLabel.color = new Color(1, 226 / 255f, 148 / 255f);//신성
                    break;
                default://암흑
                    _uiLabel.color = new Color(207 / 255f, 195 / 255f, 230 / 255f);
                    break;
            }
        }
        
        /// <summary>
        /// Used for material types 10 and 11. It shows the scroll's description and item text, then
        /// builds rewards: two fixed entries carrying the scroll's exp and gold amounts, plus a
        /// third when reward1_id is above 0.
        /// </summary>
        private void QuestInfoSetting(CommonClass.ItemInfo iteminfo)
        {
			ItemPopupInfoObj[(int)ItemPopupType.QUEST].SetActive(true);
			//파라메터 : iteminfo.table_id
			//정보 : 양피지 스크롤 테이터 id를 인벤토리에 보유중.
			//데이터 가져오기
			TableDataMaterialItem materelData = TableManager.instance.tableMaterialItem.GetData(iteminfo.table_id);
			if (materelData == null)
			{
				return;
			}

			TableDataQuestScroll scrollData =
				TableManager.instance.tableDataQuestScroll.GetData(materelData.questID);
			if (scrollData == null)
			{
				return;
			}

			ItemPopupEtcInfolabel.text = CommonMethod.GetQuestLocalText(scrollData.localize_description);
			if (ItemPopupQuestInfoLabel != null)
			{
				ItemPopupQuestInfoLabel.text = GameItem.instance.GetItemDesc(materelData.reference_id);
			}

            List<UI_PopupEtcItemInfo.RewardInfo> rewardInfo = new List<UI_PopupEtcItemInfo.RewardInfo>();
            
            rewardInfo.Add(new UI_PopupEtcItemInfo.RewardInfo(0, 50000006, scrollData.rewardExp));
            rewardInfo.Add(new UI_PopupEtcItemInfo.RewardInfo(0, 50000001, scrollData.rewardGold));

			if (scrollData.reward1_id > 0)
			{
                rewardInfo.Add(new UI_PopupEtcItemInfo.RewardInfo(scrollData.reward1_type, scrollData.reward1_id, scrollData.reward1_conunt));
			}
            SetQuestRewardItem(rewardInfo);
        }
        
        /// <summary>
        /// Grows the slot pool to the reward count and lays the slots out only when the counts
        /// differ. It then shows exactly as many slots as rewards. Type 1 ids are converted to a
        /// base item id first, and the original id is kept when the conversion returns -1.
        /// </summary>
        private void SetQuestRewardItem(List<UI_PopupEtcItemInfo.RewardInfo> _info)
        {
            if (_info == null || _info.Count == 0)
            {
               return;
            }

            if (_info.Count != list_reward_items.Count)
            {
                if (_info.Count > list_reward_items.Count)
                {
                    int add_count = _info.Count - list_reward_items.Count;
                    for(int i=0; i< add_count; ++i)
                    {
                        GameObject obj = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Reward_slot_FX", false)) as GameObject;
                        if( obj == null )		continue;
                        obj.transform.parent = obj_quest_reward.transform;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                        obj.layer = gameObject.layer;
                        list_reward_items.Add(obj);
                    }
                }

                int dir = 1;
                for(int i=0; i< list_reward_items.Count; ++i)
                {
                    if( list_reward_items[i] == null )		continue;

                    if ( i%2 == 0)	dir = 1;
                    else	dir = -1;
                    // Slots alternate around the centre: index 0 at x 0, 1 at -100, 2 at 100, 3 at
                    // -200, 4 at 200. The parent then moves to the odd or even pivot so the group
                    // stays centred.
                    float _x = dir*((i+1)/2) * 100;
                    list_reward_items[i].transform.localPosition = new Vector3(_x, 0, 0);
                }

                if( obj_quest_reward != null )
                {
                    if( list_reward_items.Count%2 == 0 )	obj_quest_reward.transform.localPosition = obj_reward_pivot_even.transform.localPosition;
                    else	obj_quest_reward.transform.localPosition = obj_reward_pivot_odd.transform.localPosition;
                }
            }

            for (int i = 0; i < list_reward_items.Count; ++i)
            {
                if (i >= _info.Count)
                {
                    list_reward_items[i].SetActive(false);
                }
                else
                {
                    list_reward_items[i].SetActive(true);
                }
            }

            for (int i = 0; i < _info.Count; ++i)
            {

                UI_Quest_RewardSlot q_rslot = list_reward_items[i].GetComponent<UI_Quest_RewardSlot>();
                if( q_rslot == null ){
                    continue;
                }

                // 2종류가 아닌아이템은 기본아이템으로 바뀐다.	
                 int itemType = _info[i].type;
                if(itemType == 1)
                {
                    int baseID = GlobalUtil.Convert_BaseInfoItem((_info[i].id).ToString());
                    if( baseID != -1 )
                        _info[i].id = baseID;
                }

                q_rslot.initUI(_info[i].id, _info[i].type, _info[i].count, GameItem.instance.GetIconSpritePath(_info[i].type, _info[i].id),-1, false, LayerMask.LayerToName (gameObject.layer));
            }
        }


        /// <summary>
        /// Material types 10 and 11 go to the quest scroll layout; other materials, secret books
        /// and upgrade items show their description and hide the option info. All of them set the
        /// name and headline from the grade, as the equipment popup does.
        /// </summary>
        private void EtcinfoSetting(CommonClass.ItemInfo iteminfo)
        {
            ItemPopupInfoObj[(int)ItemPopupType.ETC].SetActive(true);
			int grade = 0;
			string name = string.Empty;
			
			if (iteminfo.item_type == ProductType.MaterialItem)
			{
				//데이터 가져오기
				TableDataMaterialItem materelData = TableManager.instance.tableMaterialItem.GetData(iteminfo.table_id);
				if (materelData != null)
				{
					if (materelData.type == 10 || materelData.type == 11)
					{
						QuestInfoSetting(iteminfo);
					}
					else
					{
						if (ItemPopupEtcInfolabel != null)
						{
							ItemPopupEtcInfolabel.gameObject.SetActive(true);
							ItemPopupEtcInfolabel.text = GameItem.instance.GetItemDesc(materelData.reference_id);
						}
						if (ItemPopupEtcOptionInfo != null)
						{
							ItemPopupEtcOptionInfo.gameObject.SetActive(false);
						}
					}

					grade = materelData.level;
					name = CommonMethod.GetLocalText(materelData.name_kor);
				}
			}else if (iteminfo.item_type == ProductType.SecretBook)
			{
				//데이터 가져오기
				TableDataSkillSecretBook skillData = TableManager.instance.tableDataSkillSecretBook.GetData(iteminfo.table_id);
				if (skillData != null)
				{
					if (ItemPopupEtcInfolabel != null)
					{
						ItemPopupEtcInfolabel.gameObject.SetActive(true);
						string str = CommonMethod.GetLocalText(skillData.item_desc);
                        if (!string.IsNullOrEmpty(str))
                        {
                            // Placeholders [n1], [n2], [n5] and [n6] get their values divided by
                            // 100 with two decimals; for example, status_per_min 1250 becomes
                            // "12.50". [n3] and [n4] get the lifetimes unchanged.
                            str = str.Replace(string.Format("[n{0}]", 1), string.Format("{0:F2}", skillData.status_per_min*0.01f));
                            str = str.Replace(string.Format("[n{0}]", 2), string.Format("{0:F2}", skillData.status_per_max * 0.01f));
                            str = str.Replace(string.Format("[n{0}]", 3), skillData.status_lifeTime_min.ToString());
                            str = str.Replace(string.Format("[n{0}]", 4), skillData.status_lifeTime_max.ToString());
                            str = str.Replace(string.Format("[n{0}]", 5), string.Format("{0:F2}", skillData.status_value_min * 0.01f));
                            str = str.Replace(string.Format("[n{0}]", 6), string.Format("{0:F2}", skillData.status_value_max * 0.01f));
                        }
                        ItemPopupEtcInfolabel.text = str;
                    }
					if (ItemPopupEtcOptionInfo != null)
					{
						ItemPopupEtcOptionInfo.gameObject.SetActive(false);
					}
					grade = skillData.grade;
					name = CommonMethod.GetLocalText(skillData.local_name);
				}
			}else if (iteminfo.item_type == ProductType.UpgradeItem)
			{
				//데이터 가져오기
				TableDataUpgradeItem upgradeData = TableManager.instance.tableDataUpgradeItem.GetData(iteminfo.table_id);
				if (upgradeData != null)
				{
					if (ItemPopupEtcInfolabel != null)
					{
						ItemPopupEtcInfolabel.gameObject.SetActive(true);
						ItemPopupEtcInfolabel.text = CommonMethod.GetLocalText(upgradeData.item_desc);
					}
					if (ItemPopupEtcOptionInfo != null)
					{
						ItemPopupEtcOptionInfo.gameObject.SetActive(false);
					}
					grade = upgradeData.grade;
					name = CommonMethod.GetLocalText(upgradeData.name_kor);
				}
			}
			
            if (ItemPopupItemNameBG != null)
            {
                CommonMethod.SetSprite(ItemPopupItemNameBG, GameItem.instance.GetItemGradeHeadLineSpriteName(grade));    
            }

            if (ItemPopupItemName != null)
            {
                if (grade >= 1)
                {
                    ItemPopupItemName.color = GameItem.instance.GetItemGradeColor(grade - 1);
                }
                ItemPopupItemName.text = name;
            }
        }
		
		/// <summary>
		/// num is the material slot 0..3 of the selected recipe. An empty slot (id 0) opens
		/// nothing, and the product type is looked up from the material id.
		/// </summary>
		private void MaterialItemClick(int num)
		{
			TableDataNormal_MakeItem<int> itemData = lstMakeItem[_currSelectTopMenu].lst[_currSelectSubMenu].lst[_currSelectItemMenu];
			
			 if (!itemData.Material_idx[num].Equals(0))
			 {
				CommonClass.ItemInfo item = new CommonClass.ItemInfo((int)GameItem.instance.GetItemType_ProductType(itemData.Material_idx[num]), (long)itemData.Material_idx[num], itemData.Material_idx[num], 1);
				//iteminfo 에 item_type 추가 되어 있음.
                OpenSubItemPopup(item);
            }
		}

        /// <summary>
        /// Mirrors OpenItemPopup for materials: the slot is created once and reused, the name and
        /// description labels are filled, the where-to-get buttons are built, and
        /// CloseSubItemPopupEvent is registered as the close callback.
        /// </summary>
        private void OpenSubItemPopup(CommonClass.ItemInfo iteminfo)
        {
            if (subItemSlot == null)
            {
                subItemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
                subItemSlot.gameObject.SetActive(true);

                if (SubItemIconPosition != null)
                {
                    subItemSlot.gameObject.transform.parent = SubItemIconPosition.transform;    //슬롯 월드 변환
                }
                subItemSlot.gameObject.transform.localPosition = Vector3.zero;
                subItemSlot.gameObject.transform.localRotation = Quaternion.identity;
                subItemSlot.gameObject.transform.localScale = Vector3.one;
            }

            if (subItemSlot != null)
            {
                subItemSlot.SetSlotData(iteminfo, ItemSlotSize.Small);
                subItemSlot.SetViewOnly(true);
                subItemSlot.SetItemCount(false, 0, ItemSlotSize.Big);
                subItemSlot.SetTrade(false);
            }
            
            SubItemPopupLabelSetting(iteminfo);
            DropInfoSetting(iteminfo);
            SubItemPopup.SetActive(true);

            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NORMAL_MAKE_ITEM_MATERIAL_INFO_POPUP, new EventDelegate(new EventDelegate.Callback(CloseSubItemPopupEvent)));
            
        }


        private void SubItemPopupLabelSetting(CommonClass.ItemInfo iteminfo)
        {
            if (iteminfo != null)
            {
                if (SubItemPopupItemName != null)
                {
                    SubItemPopupItemName.text = GameItem.instance.GetItemName(iteminfo.item_type, iteminfo.table_id);
                }

                if (SubItemPopupEtcInfoLabel != null)
                {
                    SubItemPopupEtcInfoLabel.text = GameItem.instance.GetItemDesc(iteminfo.table_id);
                }
            }
        }

        /// <summary>
        /// Resets the name color and headline, hides all three guide buttons, then fills them in
        /// order from the material's guide entries. MOVE and DUNGEON entries appear only if their
        /// target row exists, while MAKEITEM and SHOPCATEGORY entries always appear.
        /// </summary>
        private void DropInfoSetting(CommonClass.ItemInfo iteminfo)
        {
            SubItemPopupItemName.color = GameItem.instance.GetItemGradeColor(0);
            SubItemPopupItemNameBG.spriteName = "headline_bg_01";
            //드랍처
            for (int i = 0; i < 3; i++)
            {
                SubItemPopupDropInfo[i].gameObject.SetActive(false);
            }

            TableDataMaterialItem materelData = TableManager.instance.tableMaterialItem.GetData(iteminfo.table_id);
            if (materelData != null)
            {
                currDropItem = materelData;
                if (materelData.level >= 1)
                {
                    SubItemPopupItemName.color = GameItem.instance.GetItemGradeColor(materelData.level - 1);
                }

                if (SubItemPopupItemNameBG != null)
                {
                    CommonMethod.SetSprite(SubItemPopupItemNameBG, GameItem.instance.GetItemGradeHeadLineSpriteName(materelData.level));    
                }
                int DropInfoLabelNum = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (materelData.GuildType[i].Equals((int) DROP_TYPE.MOVE))
                    {
                        TableDataBaseMapObject<int> table = TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(materelData.GuildValue[i]);
                        if (table != null)
                        {
                            SubItemPopupDropInfoLabel[DropInfoLabelNum].text = CommonMethod.GetLocalText(table.name);
                            SubItemPopupDropInfo[DropInfoLabelNum].gameObject.SetActive(true);
                            SubItemPopupDropInfo[DropInfoLabelNum].transform.name = DropInfoLabelNum.ToString();
                            DropInfoLabelNum++;
                        }
                    }
                    else if (materelData.GuildType[i].Equals((int) DROP_TYPE.DUNGEON))
                    {
                        TableDataSingleDungeon table =
                            TableManager.instance.tableDataSingleDungeon.GetData(materelData.GuildValue[i]);
                        if (table != null)
                        {
                            SubItemPopupDropInfoLabel[DropInfoLabelNum].text =
                                CommonMethod.GetLocalText(table.localize_name);
                            SubItemPopupDropInfo[DropInfoLabelNum].gameObject.SetActive(true);
                            SubItemPopupDropInfo[DropInfoLabelNum].transform.name = DropInfoLabelNum.ToString();
                            DropInfoLabelNum++;
                        }
                    }
                    else if (materelData.GuildType[i].Equals((int) DROP_TYPE.MAKEITEM))
                    {
                        SubItemPopupDropInfoLabel[DropInfoLabelNum].text =
                            CommonMethod.GetLocalText("IDS_MAKEITEM_SUBNAME_2");
                        SubItemPopupDropInfo[DropInfoLabelNum].gameObject.SetActive(true);
                        SubItemPopupDropInfo[DropInfoLabelNum].transform.name = DropInfoLabelNum.ToString();
                        DropInfoLabelNum++;
                    }
                    else if (materelData.GuildType[i].Equals((int) DROP_TYPE.SHOPCATEGORY))
                    {
                        SubItemPopupDropInfoLabel[DropInfoLabelNum].text =
                            CommonMethod.GetLocalText("IDS_System_Button_Store");
                        SubItemPopupDropInfo[DropInfoLabelNum].gameObject.SetActive(true);
						SubItemPopupDropInfo[DropInfoLabelNum].transform.name = DropInfoLabelNum.ToString();
						DropInfoLabelNum++;
                    }
                }
            }
        }

        /// <summary>
        /// num indexes the material's GuildType and GuildValue arrays. MOVE opens the move popup,
        /// DUNGEON confirms and opens the dungeon screen, MAKEITEM links to another recipe, and
        /// SHOPCATEGORY opens the shop at that category.
        /// </summary>
        private void DropInfoclick(int num)
        {
            if (currDropItem != null)
            {
                if (currDropItem.GuildType[num].Equals((int) DROP_TYPE.MOVE))
                {
                    //NPC 이동하기
                    currMovePoint = TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(currDropItem.GuildValue[num]);
                    if (currMovePoint != null)
                    {
                        WarpTicketCount.text = currMovePoint.material_type_count.ToString();
                        MovePopup.SetActive(true);
                    
                        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NORMAL_MAKE_ITEM_MOVE_POPUP, new EventDelegate(new EventDelegate.Callback(CloseMovePopupEvent)));
                    }
                }
                else if (currDropItem.GuildType[num].Equals((int)DROP_TYPE.DUNGEON))
                {
                    bool guildwarNowPlay = false;
                    // Inside a guild raid or guild lobby the dungeon is not opened; the window
                    // closes and the player is sent out of the special map instead.
                    if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID || GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
                    {
                        guildwarNowPlay = true;
                    }

                    if (guildwarNowPlay)
                    {
                        SupportManager.instance.CloseUI(0);
                        if (guildwarNowPlay) UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
                        if (UI_Shortcut_MMO.instance != null) UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
                    }
                    else
                    {
                        dungeionId = currDropItem.GuildValue[num];
                        CommonMethod.CreateEventOpenTitlePopup_OneBtn(
                        CommonMethod.GetLocalText("IDS_Guide_Move_Decs"),
                        CommonMethod.GetLocalText("IDS_Party_Teleport_Btn"), new UICommonEvent.OnClickConfirm(DungeonUIOpen));
                    }
                }
                else if (currDropItem.GuildType[num].Equals((int) DROP_TYPE.MAKEITEM))
                {
                    // The linked id is stored on SupportManager so either path can read it. The
                    // normal window re-links in place, while the special window closes and opens
                    // the normal window, whose Init reads the link.
                    SupportManager.instance.MakeItemLinkId = currDropItem.GuildValue[num];
                    CloseSubItemPopupButton();
                    if (MakeType == MakeItemType.Normal)
                    {
                        LinkNodeSetting();
                        if (!linkTopMenuId.Equals(-1))
                        {
                            _currSelectTopMenu = -1;
                            SelectTopMenu(linkTopMenuId);
                        }
                    }
                    else
                    {
                        BackButton();
                        SupportManager.instance.OpenMakeItem(0);
                    }
                }
                else if (currDropItem.GuildType[num].Equals((int) DROP_TYPE.SHOPCATEGORY))
                {
                    if (SupportManager.instance != null)
                    {
                        SupportManager.instance.AllClose();
                        CommonMethod.showshopcategory = currDropItem.GuildValue[num];
                        SupportManager.instance.OpenShop();
                    }
                }
            }
        }

        /// <summary>
        /// Confirm callback for a dungeon guide entry. It opens the matching mode through the
        /// shortcut UI and closes all windows when the dungeon type is open. Otherwise it closes
        /// this UI and shows a no-entry tooltip. Nothing happens if the dungeon screen has no
        /// instance.
        /// </summary>
        private void DungeonUIOpen()
        {
            TableDataSingleDungeon table = TableManager.instance.tableDataSingleDungeon.GetData(dungeionId);
            if (table != null)
            {
                if (UI_SingleDungeon.instance != null)
                {
                    SingleDungeonType seletedtype = (SingleDungeonType)table.type;
                    if (CommonMethod.GetSingleDungeonOpenState(seletedtype))
                    {
                        switch (seletedtype)
                        {
                            case SingleDungeonType.STORY:
                                UI_Shortcut_MMO.instance.OnClickStory();
                                break;
                            case SingleDungeonType.DAYDUNGEON:
                                UI_Shortcut_MMO.instance.OnClickWayOfTraning();
                                break;
                            case SingleDungeonType.HEROCOMBAT:
                                UI_Shortcut_MMO.instance.OnClickColosseum();
                                break;
                            case SingleDungeonType.SEALSTONE:
                                UI_Shortcut_MMO.instance.OnClickSealedMemory();
                                break;
                            case SingleDungeonType.TRIALTOWER:
                                UI_Shortcut_MMO.instance.OnClickProminenceHell();
                                break;
                            case SingleDungeonType.MINE:
                                UI_Shortcut_MMO.instance.OnClickMine();
                                break;
                            case SingleDungeonType.PVP:
                                UI_Shortcut_MMO.instance.OnClickPvp();
                                break;
                            case SingleDungeonType.CASTLE_AUCTION:
                                UI_WorldMap.instance.SendCastleAuction();
                                break;
                            default:
                                break;
                        }
                        SupportManager.instance.AllClose();
                    }
                    else
                    {
                        SupportManager.instance.CloseUI(0);
                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guide_Move_Noentry"));
                    }
                }
            }
        }

        /// <summary>
        /// Walks to the move point. In mine, PvP or castle sub-scenes, and in guild scenes, it
        /// leaves the special map instead. Otherwise it sets up pathfinding to the portal's end
        /// position in the target scene, and if pathfinding fails it returns and leaves the popup
        /// open.
        /// </summary>
        public void BaseMove()
        {
            bool _isOxaenSceneType = false;
            switch (GlobalUtil.GetApplicationLoaded_SubSceneType())
            {
                case E_FIELDSCENE_SUBTYPE.MINE:
                case E_FIELDSCENE_SUBTYPE.PVP:
                case E_FIELDSCENE_SUBTYPE.CASTLE:
                    _isOxaenSceneType = true;
                    break;
                default:
                break;
            }

            bool guildwarNowPlay = false;
            if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID || GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
            {
                guildwarNowPlay = true;
            }

            if (_isOxaenSceneType || guildwarNowPlay)
            {
                SupportManager.instance.CloseUI(0);
                if (guildwarNowPlay) UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
                if (UI_Shortcut_MMO.instance != null) UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
            }
            else
            {
				TableDataBaseMap _table = TableManager.instance.tableDataBaseMap.GetData(currMovePoint.reference_id);
		        if (_table != null)
		        {
			        PathGoTo pTemp = new PathGoTo();
			       
			        pTemp.destSceneName =  _table.scene_name.ToString();
			        int portId = currMovePoint.world_potal_id;
			        TableDataPortal tempPort = TableManager.instance.tableDataPortal.GetData(portId);
			        pTemp.position = tempPort.endPos;
			       
			        if( !QuestGuideManager.instance.Call_PathFind(pTemp) )
			        {
				        return;
			        }
					SupportManager.instance.MoveButtonClick(currMovePoint.two_key);
		            SupportManager.instance.CloseUIAll();
		        }
            }
        }

        /// <summary>
        /// Teleports to the move point when the player holds at least material_type_count tickets.
        /// The packet type depends on the current scene, and scene types not listed send nothing.
        /// Navigation is stopped and all windows close in every case past the ticket check.
        /// </summary>
        public void WarpMove()
        {
            if (currMovePoint.material_type_count > SupportManager.instance.GetTicketCount())
            {
                string str = CommonMethod.GetLocalText("IDS_System_TeleportFail");
                CommonMethod.CreateEventOpenTooltip(str);
                return;
            }
            switch (GlobalUtil.GetApplicationLoaded_SceneType())
            {
				case E_SceneType.FIELD:
					WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE, currMovePoint.two_key));
					break;
                case E_SceneType.PRIVATELOBBY:
                case E_SceneType.LOBBY:
                case E_SceneType.GUILDLOBBY:
                case E_SceneType.BASE:
                    WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, currMovePoint.two_key));
                    break;
            }
            
            QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1, false);
            
            SupportManager.instance.CloseUIAll();
        }
        
        ////////////////////////////////////////////////////////////////////////////////////////
		//common
		////////////////////////////////////////////////////////////////////////////////////////
        
		private void TopInfoSetting()
        {
			if (NetworkData.UserInfo.instance.data != null)
			{
				if (TopLabel[(int) TOP_LABEL.GOLD] != null)
					TopLabel[(int) TOP_LABEL.GOLD].text =
						CommonMethod.GetCommaText(
							NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
				if (TopLabel[(int) TOP_LABEL.DIA] != null)
					TopLabel[(int) TOP_LABEL.DIA].text =
						CommonMethod.GetCommaText(
							NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
				if (TopLabel[(int) TOP_LABEL.DIA2] != null)
					TopLabel[(int) TOP_LABEL.DIA2].text =
						CommonMethod.GetCommaText(
							NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            }
        }

        /// <summary>
        /// Closes all windows and opens the shop at a fixed category number set through
        /// CommonMethod.showshopcategory.
        /// </summary>
        public void GoldButtonClick()
        {
            SupportManager.instance.AllClose();
            CommonMethod.showshopcategory = 5;
            SupportManager.instance.OpenShop();
        }
        
        public void GreenCashButtonClick()
        {
            SupportManager.instance.AllClose();
			CommonMethod.showshopcategory = 2;
            SupportManager.instance.OpenShop();
        }
        
        public void HelpButtonClick()
        {
            if (isGeneralSt)
            {
                CommonMethod.CallHelper(HelperType.GENERAL_ITEMMAKE);    
            }
            else
            {
                CommonMethod.CallHelper(HelperType.SPECIAL_ITEMMAKE);
            }
        }
		
        /// <summary>
        /// Decides the red dot from SupportManager's list of recipe ids that can currently be made.
        /// A top tab shows it when any of its sub tabs shares a category group with a makeable id.
        /// A sub tab shows it when a makeable id is in its group, and a recipe row when its own id
        /// is in the list.
        /// </summary>
        private bool IsShowRedDot(SCROLL_VIEW tabType, int checkValue)
        {
	       bool showRedDot = false;

           if (SupportManager.instance != null)
           {
               List<int> find = SupportManager.instance.GetCanMakeItemList();
               int findCategoryGroupId = 0;
	           switch (tabType)
	           {
		           case SCROLL_VIEW.TOP:
               {
                   MakeItemMainTab getData = lstMakeItem.Find(item => item.Id == checkValue);
                   if (getData != null)
                   {
                       for (int i = 0; i < find.Count; i++)
                       {
                           findCategoryGroupId =
                               GetMakeItemData(find[i]).Category_group;
                           if (getData.lst.Find(item =>
                               GetMakeItemData(item.Id)
                                   .Category_group == findCategoryGroupId) != null)
                           {
                               showRedDot = true;
                               break;
                           }
                       }
                   }
               }
			           break;
		           case SCROLL_VIEW.LEFT:
                       findCategoryGroupId = GetMakeItemData(checkValue).Category_group;
                       // List<int>.Find returns 0 when nothing matches, so a result of 0 is read
                       // as no match.
                       showRedDot = find.Find(itemIdx =>
                           GetMakeItemData(itemIdx).Category_group ==
                           findCategoryGroupId) != 0 ?true : false;
			           break;
		           case SCROLL_VIEW.ITEM:
                       showRedDot = find.Find(itemIdx => itemIdx == checkValue) != 0 ? true : false;
			           break;
	           }
           }
           return showRedDot;
        }

        /// <summary>
        /// Tries the leader's class group first and falls back to a lookup by two_key alone, which
        /// covers shared rows. The result can be null when neither finds the key.
        /// </summary>
        private TableDataNormal_MakeItem<int> GetMakeItemData(int key)
        {
            int leaderClass = NetworkData.UserInfo.instance.data.LeaderCharater;
            TableDataNormal_MakeItem<int> data = TableManager.instance.tableDataNormalMakeItem.GetData(leaderClass, key);
            if (data == null)
            {
                data = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(key);
            }
            return data;
        }
}
