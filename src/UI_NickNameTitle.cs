/*
 * Drives the nickname-title screen: it groups title table rows by grade, marks each with the
 * player's owned, equipped and progress state, and shows one grade at a time in a recycling list
 * view under seven grade tabs. LoadTableData fills dicTitleData, InitData refreshes the per-player
 * flags and sorts each grade, and OnGetItemCount and OnUpdateItem read from it through
 * GetTabGrade(tab_index). Picking a title by id (select_id, 0 meaning none) fills the name,
 * acquisition-condition and option labels. InitObjectLink must run before the other methods,
 * because every label, tab and button reference is looked up there. OpenNickNameTitle makes sure
 * of this, registers the screen with SupportManager and then calls InitNickNameTitle.
 */
#define ENABLE_LOGS2
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 라벨 text에 로컬라이징 key값이 들어가 있는 열:name, title_desc
/// </summary>
public class UI_NickNameTitle : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake. Other code reaches the open screen through it, for example
    /// to call SetEquip or SelectSlot.
    /// </summary>
    public static UI_NickNameTitle instance;

    /// <summary>
    /// Tab strip with one tab per grade. Its child buttons "Tab_1" to "Tab_7" are wired to the
    /// OnClick_Tab_N handlers in InitObjectLink.
    /// </summary>
    UI_InvenTap inven_tab;

    GameObject obj_option;
    UILabel lb_main_info_name;		// 등급 - 닉네임 칭호 이름
    UILabel lb_main_info_needcondition;	// 획득 조건 설명

    UILabel lb_option_frame_name;	// 등급 - 닉네임 칭호 이름
    UILabel lb_option_frame_desc;	// 닉네임 칭호 설명
    /// <summary>
    /// Ten option labels, LB_option_1 to LB_option_10, filled by SetSelectDetailOption. Entries
    /// past the selected title's option count are hidden.
    /// </summary>
    UILabel[] arrSelectTitleOption = null;

    UILabel lbGold;
    UILabel lbCrystal;
    UILabel lbCash;

    /// <summary>
    /// Set to true only when InitObjectLink reaches its last line. Any early return there leaves it
    /// false, so the lookup runs again on the next Awake or OpenNickNameTitle.
    /// </summary>
    bool isInit = false;
    
    public CUIListView listView;
    UnityEngine.GameObject slot_data;
    
    /// <summary>
    /// Number of grade tabs. Tab index i shows grade GRADE_COUNT - i, so tab 0 is grade 7 and tab 6
    /// is grade 1.
    /// </summary>
    static int GRADE_COUNT = 7;

    /// <summary>
    /// Titles keyed by grade. LoadTableData appends to each list, and InitData re-sorts each list
    /// in place. List positions are the indices that OnUpdateItem receives, so they are only valid
    /// after sorting.
    /// </summary>
    Dictionary<int , List<NickTitleInfo>> dicTitleData = new Dictionary<int, List<NickTitleInfo>>();

    /// <summary>
    /// Id of the selected title. Zero means nothing is selected: the "not chosen" text is shown and
    /// the option frame is hidden.
    /// </summary>
    int select_id = 0;

    /// <summary>
    /// Index of the active tab, 0 to 6. GetTabGrade turns it into the grade whose list the list
    /// view shows.
    /// </summary>
    public int tab_index { get; set; }

    /// <summary>
    /// Keeps the first instance as the singleton. A later duplicate destroys only this component,
    /// because Destroy(this) removes the component and not its GameObject. Object links are
    /// resolved here when they have not been resolved yet.
    /// </summary>
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            GameObject.Destroy(this);
        }

        if(isInit == false)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Full refresh of the screen: per-player flags, currency labels, cleared selection, tab
    /// labels, list view and new marks. Tab labels and the list view are set up after InitData,
    /// because OnGetItemCount and OnUpdateItem read the sorted lists.
    /// </summary>
    public void InitNickNameTitle(int _tab_index = -1)
    {
        // Only the default -1 resets the tab to 0. Any other argument leaves tab_index at the
        // value it already holds.
        if(_tab_index == -1)
        {
            tab_index = 0;
        }

        InitData();

        TopInfoSetting();

        // The selection is cleared on every init, so SetSelectInfo(0) shows the "not chosen" text
        // and hides the option frame.
        select_id = 0;
        SetSelectInfo(select_id);
        
        if(inven_tab != null)
        {
            inven_tab.InitTab("bg_tab_01_on", "bg_tab_01_off");
            for(int i = 0; i < GRADE_COUNT; ++i)
            {
                // Tab i gets the localized name of grade GetTabGrade(i). For example, tab 0 uses
                // "IDS_Item_Grade_7".
                inven_tab.SetTabLabel(i, CommonMethod.GetLocalText("IDS_Item_Grade_" + GetTabGrade(i)));
            }
            inven_tab.SetInvenTab(tab_index);

        }

        if (listView != null)
        {
            // The slot prefab is loaded and instantiated only the first time. The copy is parented
            // under this screen and becomes the template the list view clones.
            if(listView.m_Item == null)
            {
                GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/NickTitle/NickTitle_Slot") as GameObject;
                if (slotPrefab != null)
                {
                    GameObject inst = GameObject.Instantiate(slotPrefab);
                    if (inst != null)
                    {
                        inst.transform.parent = this.transform;
                        listView.m_Item = inst;
                    }
                }
            }

            if(listView.m_Item != null)
            {
                // The callbacks are assigned before Init, so the list view can ask for the item
                // count and fill slots for the current tab.
                listView.OnUpdateItem = OnUpdateItem;
                listView.OnGetItemCount = OnGetItemCount;
                listView.Init();
            }
        }

        UpdateNewMark();
    }

    /// <summary>
    /// Refreshes after the player's title data changes. It recomputes the flags and sort order,
    /// rebuilds the visible slots and reapplies the current selection, but keeps the current tab.
    /// </summary>
    public void UpdateNickNameTitleData()
    {
        InitData();
        TopInfoSetting();

        if (listView != null)
        {
            listView.Reset();
        }

        // SelectSlot runs after Reset, so the highlight lands on the rebuilt slots. It also
        // refreshes the info panel for select_id, which may show new progress.
        SelectSlot(select_id);
        UpdateNewMark();
    }

    /// <summary>
    /// Switches the visible grade. select_id is kept across tabs. If the selected title is not in
    /// the new grade, no slot is highlighted, but the info panel still describes it.
    /// </summary>
    void UpdateNickNameTitle(int _tab_index)
    {
        tab_index = _tab_index;

        if(inven_tab != null)
        {
            inven_tab.SetInvenTab(tab_index);
        }

        if (listView != null)
        {
            listView.Reset();
        }
        
        SelectSlot(select_id);
    }

    //새로운 닉네임 리스트를 클릭하면 삭제
    void ClearNewMark(int _tab_index)
    {
        // Clears the new flag for the grade shown on that tab. For example, tab 2 clears grade 5.
        NickTitleData.ClearNewTitle(GetTabGrade(_tab_index));
        UpdateNewMark();
        // The main category's title badge stays on only while some title in any grade is still
        // marked new.
        if (NickTitleData.CheckNewTitle() == true)
        {
            UI_MainCategory.instance.SetDirty(eEventDelegate.CALL_TITLE, true);
        }
        else
        {
            UI_MainCategory.instance.SetDirty(eEventDelegate.CALL_TITLE, false);
        }
    }

    //New 마크 갱신
    void UpdateNewMark()
    {
        if (inven_tab == null)
        {
            return;
        }

        for (int i = 0; i < GRADE_COUNT; ++i )
        {
            bool isNew = NickTitleData.CheckNewTitle_Grade(GetTabGrade(i));
            inven_tab.SetNewMark(i, isNew);
        }
    }

    /// <summary>
    /// Builds dicTitleData from the title table, one entry per non-null row, grouped by grade.
    /// Entries are appended to any existing lists, because nothing is cleared here. Names and
    /// descriptions are stored already localized, so later lookups skip the localization step.
    /// </summary>
    public void LoadTableData()
    {
        int nCount = TableManager.instance.tableDataBaseTitle.GetCount();
        for(int i = 0; i < nCount; ++i)
        {
            TableDataBaseTitle data = TableManager.instance.tableDataBaseTitle.GetDataByIndex(i);
            if (data == null)
            {
                continue;
            }
            int grade = data.grade;
            
            NickTitleInfo info = new NickTitleInfo();
            info.id = data.id;
            info.name = CommonMethod.GetLocalText(data.name);
            info.grade = data.grade;
            info.Title_Type_Job_Condition = data.Title_Type_Job_Condition;
            info.Title_Type_Condition = data.Title_Type_Condition;
            info.Title_Type_Count = data.Title_Type_Count;
            info.title_desc = CommonMethod.GetLocalText(data.title_desc);
            info.title_get_desc = CommonMethod.GetLocalText(data.title_get_desc);
            info.type_get_desc = data.type_get_desc;

            // The option arrays are cloned, so each NickTitleInfo holds its own int arrays,
            // separate from the table row.
            info.option_type = (int[])data.option_type.Clone();
            info.option_value = (int[])data.option_value.Clone();

            if(dicTitleData.ContainsKey(grade) == false)
            {
                dicTitleData.Add(grade, new List<NickTitleInfo>());
            }

            dicTitleData[grade].Add(info);
        }
    }

    /// <summary>
    /// Recomputes the per-player state of every title from NickTitleData. isGet is set when the id
    /// is in listTitles, isEquip when it equals equip_id, and nProgressValue is taken from the
    /// first matching entry in listTitleConditions.
    /// </summary>
    public void InitData()
    {
        foreach(KeyValuePair<int, List<NickTitleInfo>> tempList in dicTitleData)
        {
            if(tempList.Value == null)
            {
                continue;   
            }

            for(int i = 0; i < tempList.Value.Count; ++i)
            {
                if(tempList.Value[i] == null)
                {
                    continue;
                }

                // isGet is reset before the search, so a title that left the owned list is shown
                // as not owned.
                tempList.Value[i].isGet = false;
                for(int z = 0; z < NickTitleData.title_info.listTitles.Count; ++z)
                {
                    if(tempList.Value[i].id == (int)NickTitleData.title_info.listTitles[z])
                    {
                        tempList.Value[i].isGet = true;
                        break;
                    }
                }

                if(tempList.Value[i].id == NickTitleData.equip_id)
                {
                    tempList.Value[i].isEquip = true;
                }
                else
                {
                    tempList.Value[i].isEquip = false;
                }

                // If no condition entry matches, nProgressValue is not reset here and keeps
                // whatever value the entry already had.
                for (int j = 0; j < NickTitleData.title_info.listTitleConditions.Count; ++j)
                {
                    if(tempList.Value[i].id == (int)NickTitleData.title_info.listTitleConditions[j].nTitleID)
                    {
                        tempList.Value[i].nProgressValue = NickTitleData.title_info.listTitleConditions[j].nValue;
                        break;
                    }
                }
            }

            // Each grade list is sorted after its flags are set, because Compare_ID orders by
            // isGet. Owned titles come first, then higher ids first within each group.
            tempList.Value.Sort(delegate (NickTitleInfo left_, NickTitleInfo right_)
            {
                return Compare_ID(left_, right_);
            });
        }
        
    }

    /// <summary>
    /// Writes comma-formatted gold, cash and crystal amounts when user data exists, and always sets
    /// the page title label.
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
        }

        // The page-name label is found again on every call, not cached, and the lookup assumes the
        // child path exists.
        UILabel pageName = transform.Find("Panel_TopMenu/BackGroup/LB_PageName").GetComponent<UILabel>();
        if (pageName != null)
        {
            pageName.text = CommonMethod.GetLocalText("IDS_Title_Btn");
        }
    }

    /// <summary>
    /// Resolves every child label and tab and wires the button handlers. Each missing tab or
    /// top-menu button is logged and makes the method return at once. In that case isInit stays
    /// false and the later lookups, including the currency labels, are skipped for that run.
    /// </summary>
    void InitObjectLink()
    {
        // 획득한 칭호 보여주는 곳
        inven_tab = transform.Find("Frame/Panel_Scroll/InvenTab_Group").GetComponent<UI_InvenTap>();

        // 닉네임 칭호 설명 Frame
        obj_option = transform.Find("Frame/Panel_Info/Option").gameObject;
        lb_main_info_name = transform.Find("Frame/Panel_Info/Main/LB_nick_title_name").GetComponent<UILabel>();
        lb_main_info_needcondition = transform.Find("Frame/Panel_Info/Main/LB_nick_need_condition").GetComponent<UILabel>();
        
        // 닉네임 칭호 설명 Frame
        lb_option_frame_name = transform.Find("Frame/Panel_Info/Option/LB_nick_title_name").GetComponent<UILabel>();
        lb_option_frame_desc = transform.Find("Frame/Panel_Info/Option/LB_nick_title_desc").GetComponent<UILabel>();
        // The fixed length of 10 must match the LB_option_1 to LB_option_10 children. Index i uses
        // the name suffix i + 1.
        arrSelectTitleOption = new UILabel[10]; // 옵션 슬롯 총 10개
        for (int i = 0; i < arrSelectTitleOption.Length; ++i)
        {
            arrSelectTitleOption[i] = transform.Find("Frame/Panel_Info/Option/Group_Option/LB_option_" + (i + 1)).GetComponent<UILabel>();
        }

        #region 각 탭별 버튼 체크 부분
        // Each tab button gets its own handler. The handler fixes the tab index, so clicking Tab_N
        // calls UpdateNickNameTitle(N - 1).
        EventDelegate btn_tab_1 = new EventDelegate(OnClick_Tab_1);
        Transform btn_tab_1_transform = null;
        UIButton btn_tab_1_component = null;
        btn_tab_1_transform = inven_tab.transform.Find("Tab_1");
        if (btn_tab_1_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_1 is null");
            return;
        }
        btn_tab_1_component = btn_tab_1_transform.GetComponent<UIButton>();
        if (btn_tab_1_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_1 - UIButton Component is null");
            return;
        }
        btn_tab_1_component.onClick.Add(btn_tab_1);

        EventDelegate btn_tab_2 = new EventDelegate(OnClick_Tab_2);
        Transform btn_tab_2_transform = null;
        UIButton btn_tab_2_component = null;
        btn_tab_2_transform = inven_tab.transform.Find("Tab_2");
        if (btn_tab_2_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_2 is null");
            return;
        }
        btn_tab_2_component = btn_tab_2_transform.GetComponent<UIButton>();
        if (btn_tab_2_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_2 - UIButton Component is null");
            return;
        }
        btn_tab_2_component.onClick.Add(btn_tab_2);

        EventDelegate btn_tab_3 = new EventDelegate(OnClick_Tab_3);
        Transform btn_tab_3_transform = null;
        UIButton btn_tab_3_component = null;
        btn_tab_3_transform = inven_tab.transform.Find("Tab_3");
        if (btn_tab_3_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_3 is null");
            return;
        }
        btn_tab_3_component = btn_tab_3_transform.GetComponent<UIButton>();
        if (btn_tab_3_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_3 - UIButton Component is null");
            return;
        }
        btn_tab_3_component.onClick.Add(btn_tab_3);

        EventDelegate btn_tab_4 = new EventDelegate(OnClick_Tab_4);
        Transform btn_tab_4_transform = null;
        UIButton btn_tab_4_component = null;
        btn_tab_4_transform = inven_tab.transform.Find("Tab_4");
        if (btn_tab_4_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_4 is null");
            return;
        }
        btn_tab_4_component = btn_tab_4_transform.GetComponent<UIButton>();
        if (btn_tab_4_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_4 - UIButton Component is null");
            return;
        }
        btn_tab_4_component.onClick.Add(btn_tab_4);

        EventDelegate btn_tab_5 = new EventDelegate(OnClick_Tab_5);
        Transform btn_tab_5_transform = null;
        UIButton btn_tab_5_component = null;
        btn_tab_5_transform = inven_tab.transform.Find("Tab_5");
        if (btn_tab_5_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_5 is null");
            return;
        }
        btn_tab_5_component = btn_tab_5_transform.GetComponent<UIButton>();
        if (btn_tab_5_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_5 - UIButton Component is null");
            return;
        }
        btn_tab_5_component.onClick.Add(btn_tab_5);

        EventDelegate btn_tab_6 = new EventDelegate(OnClick_Tab_6);
        Transform btn_tab_6_transform = null;
        UIButton btn_tab_6_component = null;
        btn_tab_6_transform = inven_tab.transform.Find("Tab_6");
        if (btn_tab_6_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_6 is null");
            return;
        }
        btn_tab_6_component = btn_tab_6_transform.GetComponent<UIButton>();
        if (btn_tab_6_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_6 - UIButton Component is null");
            return;
        }
        btn_tab_6_component.onClick.Add(btn_tab_6);

        EventDelegate btn_tab_7 = new EventDelegate(OnClick_Tab_7);
        Transform btn_tab_7_transform = null;
        UIButton btn_tab_7_component = null;
        btn_tab_7_transform = inven_tab.transform.Find("Tab_7");
        if (btn_tab_7_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_7 is null");
            return;
        }
        btn_tab_7_component = btn_tab_7_transform.GetComponent<UIButton>();
        if (btn_tab_7_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - InitObjectLink - Tab_7 - UIButton Component is null");
            return;
        }
        btn_tab_7_component.onClick.Add(btn_tab_7);
        #endregion

        // The currency labels are only assigned when all seven tabs were wired, because the
        // earlier failures return before reaching this point.
        lbGold = transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum").GetComponent<UILabel>();
        lbCrystal = transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum").GetComponent<UILabel>();
        lbCash = transform.Find("Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2").GetComponent<UILabel>();

        // 골드 충전
        Transform toptmenu_gold_transform = null;
        UIButton toptmenu_gold_button_component = null;
        toptmenu_gold_transform = transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/Btn_Gold");
        if (toptmenu_gold_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Gold is null");
            return;
        }
        toptmenu_gold_button_component = toptmenu_gold_transform.GetComponent<UIButton>();
        if (toptmenu_gold_button_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Gold - UIbutton Component is null");
            return;
        }
        EventDelegate eventSimple_toptmenu_gold = new EventDelegate(OnClick_TopMenu_Gold);
        toptmenu_gold_button_component.onClick.Add(eventSimple_toptmenu_gold);

        // 그린루비 충전
        Transform toptmenu_greenruby_transform = null;
        UIButton toptmenu_greenruby_button_component = null;
        toptmenu_greenruby_transform = transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/Btn_Cash");
        if (toptmenu_greenruby_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Cash is null");
            return;
        }
        toptmenu_greenruby_button_component = toptmenu_greenruby_transform.GetComponent<UIButton>();
        if (toptmenu_greenruby_button_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Cash - UIbutton Component is null");
            return;
        }
        EventDelegate eventSimple_toptmenu_greenruby = new EventDelegate(OnClick_TopMenu_GreenRuby);
        toptmenu_greenruby_button_component.onClick.Add(eventSimple_toptmenu_greenruby);

        //우측 서브 버튼
        Transform toptmenu_helper_transform = null;
        UIButton toptmenu_helper_button_component = null;
        toptmenu_helper_transform = transform.Find("Panel_TopMenu/InfoGroup/Group_Helper/Btn_Helper");
        if (toptmenu_helper_transform == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Helper is null");
            return;
        }
        toptmenu_helper_button_component = toptmenu_helper_transform.GetComponent<UIButton>();
        if (toptmenu_helper_button_component == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_NickNameTitle - Initialize - InitObjectLink - Btn_Helper - UIbutton Component is null");
            return;
        }
        EventDelegate eventSimple_toptmenu_helper = new EventDelegate(OnClick_TopMenu_Helper);
        toptmenu_helper_button_component.onClick.Add(eventSimple_toptmenu_helper);
        
        // Reached only when every lookup above succeeded. This stops Awake and OpenNickNameTitle
        // from wiring the handlers a second time.
        isInit = true;
    }

    /// <summary>
    /// 닉네임/칭호 UI 열기.
    /// </summary>
    public void OpenNickNameTitle()
    {
        // Links are resolved before OpenUI and InitNickNameTitle, because both rely on the labels
        // and the tab strip.
        if(isInit ==false)
        {
            InitObjectLink();
        }

        // Registers the screen with SupportManager and gives it CloseEvent as the callback to run
        // when the screen is closed.
        SupportManager.instance.OpenUI(UI_STATE.NICKNAME_TITLE, new EventDelegate(CloseEvent));
        InitNickNameTitle();
    }
    /// <summary>
    /// 닉네임/칭호 UI 닫힐 때 처리.
    /// </summary>
    void CloseEvent()
    {
        // Raises a notice event that carries CALL_TITLE as its parameter. Then it tells
        // SupportManager the screen closed and destroys the whole screen object, so a later open
        // starts from a fresh instance.
        EventManager.instance.CreateEventRegister(EventManager.eEvent.NOTICE, (int)NoticeManager.eNoticeEvent.Current_CallTitle, EventManager.eEventDisseminate.None).event_param.param = NoticeType.CALL_TITLE;

        SupportManager.instance.CloseNickNameTitle();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Marks _id as the one equipped title. Every other title is cleared, both in dicTitleData and
    /// on the slot objects the list view currently holds.
    /// </summary>
    public void SetEquip(int _id)
    {
        #region 칭호 데이터에서 isEquip 셋팅
        foreach (KeyValuePair<int, List<NickTitleInfo>> tempList in dicTitleData)
        {
            if (tempList.Value == null)
            {
                continue;
            }

            for (int i = 0; i < tempList.Value.Count; ++i)
            {
                if (tempList.Value[i].id == _id)
                {
                    tempList.Value[i].isEquip = true;
                }
                else
                {
                    tempList.Value[i].isEquip = false;
                }
            }
        }
        #endregion

        #region 리스트에서 IsEquip 셋팅
        // Only slots the list view holds right now are updated here. Slots filled later get their
        // data from dicTitleData through OnUpdateItem.
        LinkedList<CListViewItem> items = listView.GetList();
        LinkedList<CListViewItem>.Enumerator itr = items.GetEnumerator();
        while (itr.MoveNext())
        {
            if (itr.Current != null)
            {
                UI_NickTitleSlot slot = itr.Current.m_GameObject.GetComponent<UI_NickTitleSlot>();

                if (slot != null)
                {
                    if (slot.id == _id)
                    {
                        slot.SetEquip(true);
                    }
                    else
                    {
                        slot.SetEquip(false);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Clears the equipped flag only for _id. It stops at the first matching title in the data and
    /// at the first matching slot, and leaves every other title's flag as it is.
    /// </summary>
    public void SetUnEquip(int _id)
    {
        #region 칭호 데이터에서 isEquip 셋팅
        bool isCheck = false;
        foreach (KeyValuePair<int, List<NickTitleInfo>> tempList in dicTitleData)
        {
            if (tempList.Value == null)
            {
                continue;
            }

            for (int i = 0; i < tempList.Value.Count; ++i)
            {
                if (tempList.Value[i].id == _id)
                {
                    tempList.Value[i].isEquip = false;
                    isCheck = true;
                    break;
                }
            }

            if (isCheck == true)
            {
                break;
            }
        }
        #endregion

        #region 리스트에서 IsEquip 셋팅
        isCheck = false;

        LinkedList<CListViewItem> items = listView.GetList();
        LinkedList<CListViewItem>.Enumerator itr = items.GetEnumerator();
        while (itr.MoveNext())
        {
            if (itr.Current != null)
            {
                UI_NickTitleSlot slot = itr.Current.m_GameObject.GetComponent<UI_NickTitleSlot>();

                if (slot != null && slot.id == _id)
                {
                    slot.SetEquip(false);
                    isCheck = true;
                }
            }

            if (isCheck == true)
            {
                break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Removes the selection: resets select_id to 0, clears every current slot's highlight and
    /// shows the empty info state.
    /// </summary>
    public void ClearSelect()
    {
        select_id = 0;

        LinkedList<CListViewItem> items = listView.GetList();
        LinkedList<CListViewItem>.Enumerator itr = items.GetEnumerator();
        while (itr.MoveNext())
        {
            if (itr.Current != null)
            {
                UI_NickTitleSlot slot = itr.Current.m_GameObject.GetComponent<UI_NickTitleSlot>();

                if (slot != null)
                {
                    slot.SetSelect(false);
                }
            }
        }

        SetSelectInfo(select_id);
    }

    /// <summary>
    /// Stores _id as the selection, highlights only the matching current slot, and refreshes the
    /// info panel for _id. This happens even when no visible slot has that id.
    /// </summary>
    public void SelectSlot(int _id)
    {
        select_id = _id;

        LinkedList<CListViewItem> items = listView.GetList();
        LinkedList<CListViewItem>.Enumerator itr = items.GetEnumerator();
        while (itr.MoveNext())
        {
            if (itr.Current != null)
            {
                UI_NickTitleSlot slot = itr.Current.m_GameObject.GetComponent<UI_NickTitleSlot>();

                if (slot != null)
                {
                    if (slot.id == _id)
                    {
                        slot.SetSelect(true);
                    }
                    else
                    {
                        slot.SetSelect(false);
                    }
                }
            }
        }

        SetSelectInfo(select_id);
    }

    /// <summary>
    /// Returns the title at position _index in the sorted list for _grade. It returns null when the
    /// grade has no list or _index is not below the list count. For example, a grade with 3 titles
    /// returns null for index 3.
    /// </summary>
    public NickTitleInfo GetNickData(int _grade, int _index)
    {

        if (dicTitleData != null && dicTitleData.ContainsKey(_grade) == true && dicTitleData[_grade].Count > _index &&  dicTitleData[_grade] != null)
        {        
            return dicTitleData[_grade][_index];
        }

        return null;
    }

    /// <summary>
    /// Number of titles in _grade, or 0 when the grade has no list. The list view uses it as its
    /// item count.
    /// </summary>
    public int GetNickDataCount(int _grade)
    {
        if (dicTitleData != null && dicTitleData.ContainsKey(_grade) == true && dicTitleData[_grade] != null)
        {
            return dicTitleData[_grade].Count;
        }

        return 0;
    }

    /// <summary>
    /// Builds the localized acquisition text for a title. type_get_desc picks a format key and
    /// decides which entries of Title_Type_Job_Condition, Title_Type_Condition, nProgressValue and
    /// Title_Type_Count fill it. It returns an empty string for null data or an unlisted type.
    /// </summary>
    public string GetNickNeedCondition(NickTitleInfo _data)
    {
        string needCondition = string.Empty;
        if(_data != null)
        {
            // For an owned title, the required counts are copied over nProgressValue, so the text
            // reads as complete. For example, a required count of 10 shows as 10/10, whatever
            // progress was stored.
            if(_data.isGet == true)
            {
                uint[] requiredCounts = System.Array.ConvertAll<int, uint>(_data.Title_Type_Count, delegate (int x) { return (uint)x; });
                System.Array.Copy(requiredCounts, _data.nProgressValue, _data.nProgressValue.Length);
            }

            switch (_data.type_get_desc)
            {
                case 0:   //0: 설명X
                    // Type 0 uses the title's own localized get-description, with no progress
                    // numbers.
                    needCondition = _data.title_get_desc;
                    break;
                case 1:   //1: 지정 직업 지정 몬스터 N마리 사살
                    {
                        string job_name = string.Empty;
                        // Job ids are looked up in the character table. If the lookup fails, the
                        // job name stays empty and the text is still built.
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if(charData !=null)
                        {
                            job_name = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_1", job_name, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString());
                    }
                    break;
                case 2:   //2: 지정 직업 N번 이상 지정 칭호 획득
                    {
                        string title_name = string.Empty;
                        TableDataBaseTitle titleData = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (titleData != null)
                        {
                            title_name = CommonMethod.GetLocalText(titleData.name);
                        }

                        string job_name = string.Empty;
                        // Type 2 reads slot 0 of Title_Type_Condition for the prerequisite title,
                        // but slot 1 of the job, progress and count arrays.
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[1]);
                        if (charData != null)
                        {
                            job_name = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_2", title_name, job_name, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString());
                    }
                    break;
                case 3:   //3: 지정 직업 N마리, 지정 직업 N마리 사냥
                    {
                        string job_name1 = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if (charData != null)
                        {
                            job_name1 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name2 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[1]);
                        if (charData != null)
                        {
                            job_name2 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_3", job_name1, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString()
                            , job_name2, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString());
                    }
                    break;
                case 4:   //4: N칭호 직업 N마리, 직업 N마리, 직업 N마리, 직업 N마리, 직업 N마리 사냥(최대 5마리)
                    {
                        string title_name = string.Empty;
                        // Type 4 uses slot 0 for the prerequisite title and slots 1 to 4 for the
                        // four job, progress and count triples.
                        TableDataBaseTitle titleData = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (titleData != null)
                        {
                            title_name = CommonMethod.GetLocalText(titleData.name);
                        }

                        string job_name1 = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[1]);
                        if (charData != null)
                        {
                            job_name1 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name2 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[2]);
                        if (charData != null)
                        {
                            job_name2 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name3 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[3]);
                        if (charData != null)
                        {
                            job_name3 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name4 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[4]);
                        if (charData != null)
                        {
                            job_name4 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_4", title_name, job_name1, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString()
                            , job_name2, _data.nProgressValue[2].ToString(), _data.Title_Type_Count[2].ToString()
                            , job_name3, _data.nProgressValue[3].ToString(), _data.Title_Type_Count[3].ToString()
                            , job_name4, _data.nProgressValue[4].ToString(), _data.Title_Type_Count[4].ToString());
                    }
                    break;
                case 5:   //5: 지정 직업 던전 클리어 N회
                    {
                        string job_name = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if (charData != null)
                        {
                            job_name = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_5", job_name, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString());
                    }
                    break;
                case 6:   //6: 직업 몬스터 Boss? 사냥
                    {
                        string job_name = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if (charData != null)
                        {
                            job_name = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string mon_name = string.Empty;
                        // Type 6 looks up Title_Type_Condition[0] in the world monster table, not
                        // in the title table.
                        TableDataWorldMonster worldMonsterData = TableManager.instance.tableDataWorldMonster.GetData(_data.Title_Type_Condition[0]);
                        if (worldMonsterData != null)
                        {
                            mon_name = CommonMethod.GetLocalText(worldMonsterData.localizeName);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_6", job_name, mon_name, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString());
                    }
                    break;
                case 7:   //7: N칭호 N,N,N,N마리, 직업 잡기
                    {
                        string title_name_01 = string.Empty;
                        TableDataBaseTitle title1Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (title1Data != null)
                        {
                            title_name_01 = CommonMethod.GetLocalText(title1Data.name);
                        }

                        string title_name_02 = string.Empty;
                        TableDataBaseTitle title2Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[1]);
                        if (title2Data != null)
                        {
                            title_name_02 = CommonMethod.GetLocalText(title2Data.name);
                        }

                        string title_name_03 = string.Empty;
                        TableDataBaseTitle title3Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[2]);
                        if (title3Data != null)
                        {
                            title_name_03 = CommonMethod.GetLocalText(title3Data.name);
                        }

                        string title_name_04 = string.Empty;
                        TableDataBaseTitle title4Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[3]);
                        if (title4Data != null)
                        {
                            title_name_04 = CommonMethod.GetLocalText(title4Data.name);
                        }

                        // Type 7 reads the mob class from Title_Type_Condition[4] and adds that
                        // number to a localization key. For example, a value of 2 uses
                        // "IDS_Title_MobClass_2". Progress and count come from slot 4.
                        string job_name = CommonMethod.GetLocalText("IDS_Title_MobClass_" + _data.Title_Type_Condition[4]);
                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_7", title_name_01, title_name_02, title_name_03, title_name_04, job_name, _data.nProgressValue[4].ToString(), _data.Title_Type_Count[4].ToString());
                    }
                    break;
                case 8:   //8: N칭호, N칭호, N칭호, 직업 잡기
                    {
                        string title_name_01 = string.Empty;
                        TableDataBaseTitle title1Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (title1Data != null)
                        {
                            title_name_01 = CommonMethod.GetLocalText(title1Data.name);
                        }

                        string title_name_02 = string.Empty;
                        TableDataBaseTitle title2Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[1]);
                        if (title2Data != null)
                        {
                            title_name_02 = CommonMethod.GetLocalText(title2Data.name);
                        }

                        string title_name_03 = string.Empty;
                        TableDataBaseTitle title3Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[2]);
                        if (title3Data != null)
                        {
                            title_name_03 = CommonMethod.GetLocalText(title3Data.name);
                        }

                        // Type 8 follows the same pattern as type 7, but with three prerequisite
                        // titles, so the class, progress and count come from slot 3.
                        string job_name = CommonMethod.GetLocalText("IDS_Title_MobClass_" + _data.Title_Type_Condition[3]);
                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_8", title_name_01, title_name_02, title_name_03, job_name, _data.nProgressValue[3].ToString(), _data.Title_Type_Count[3].ToString());
                    }
                    break;
                case 9:   //9: N칭호, 몹 잡기 N번, 몹 잡기 N번, 몹 잡기 N번
                    {
                        string title_name = string.Empty;
                        TableDataBaseTitle titleData = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (titleData != null)
                        {
                            title_name = CommonMethod.GetLocalText(titleData.name);
                        }

                        string mon_name_01 = string.Empty;
                        // Type 9 reads slot 0 as a title and slots 1 to 3 as world monsters, each
                        // paired with the same slot's progress and count.
                        TableDataWorldMonster worldMonsterData = TableManager.instance.tableDataWorldMonster.GetData(_data.Title_Type_Condition[1]);
                        if (worldMonsterData != null)
                        {
                            mon_name_01 = CommonMethod.GetLocalText(worldMonsterData.localizeName);
                        }

                        string mon_name_02 = string.Empty;
                        worldMonsterData = TableManager.instance.tableDataWorldMonster.GetData(_data.Title_Type_Condition[2]);
                        if (worldMonsterData != null)
                        {
                            mon_name_02 = CommonMethod.GetLocalText(worldMonsterData.localizeName);
                        }

                        string mon_name_03 = string.Empty;
                        worldMonsterData = TableManager.instance.tableDataWorldMonster.GetData(_data.Title_Type_Condition[3]);
                        if (worldMonsterData != null)
                        {
                            mon_name_03 = CommonMethod.GetLocalText(worldMonsterData.localizeName);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_9", title_name, mon_name_01, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString()
                            , mon_name_02, _data.nProgressValue[2].ToString(), _data.Title_Type_Count[2].ToString()
                            , mon_name_03, _data.nProgressValue[3].ToString(), _data.Title_Type_Count[3].ToString());
                    }
                    break;
                case 10:   //10: 골드 총 생성량 N만
                    {
                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_10", _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString());
                    }
                    break;
                case 11:   //11: 3직업 * N마리 사냥
                    {
                        string job_name01 = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if (charData != null)
                        {
                            job_name01 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name02 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[1]);
                        if (charData != null)
                        {
                            job_name02 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name03 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[2]);
                        if (charData != null)
                        {
                            job_name03 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_11", job_name01, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString()
                            , job_name02, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString()
                            , job_name03, _data.nProgressValue[2].ToString(), _data.Title_Type_Count[2].ToString());
                    }
                    break;
                case 12:   //12: 지정 직업 * N마리 
                    {
                        string job_name01 = string.Empty;
                        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[0]);
                        if (charData != null)
                        {
                            job_name01 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name02 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[1]);
                        if (charData != null)
                        {
                            job_name02 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name03 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[2]);
                        if (charData != null)
                        {
                            job_name03 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        string job_name04 = string.Empty;
                        charData = TableManager.instance.tableBaseCharacter.GetData(_data.Title_Type_Job_Condition[3]);
                        if (charData != null)
                        {
                            job_name04 = CommonMethod.GetLocalText(charData.name_kor);
                        }

                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_12", job_name01, _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString()
                            , job_name02, _data.nProgressValue[1].ToString(), _data.Title_Type_Count[1].ToString()
                            , job_name03, _data.nProgressValue[2].ToString(), _data.Title_Type_Count[2].ToString()
                            , job_name04, _data.nProgressValue[3].ToString(), _data.Title_Type_Count[3].ToString());
                    }
                    break;
                case 13:   //13: 여성+남성+완전체+반마신 종류별로 획득
                    {
                        string title_name_01 = string.Empty;
                        TableDataBaseTitle title1Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[0]);
                        if (title1Data != null)
                        {
                            title_name_01 = CommonMethod.GetLocalText(title1Data.name);
                        }

                        string title_name_02 = string.Empty;
                        TableDataBaseTitle title2Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[1]);
                        if (title2Data != null)
                        {
                            title_name_02 = CommonMethod.GetLocalText(title2Data.name);
                        }

                        string title_name_03 = string.Empty;
                        TableDataBaseTitle title3Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[2]);
                        if (title3Data != null)
                        {
                            title_name_03 = CommonMethod.GetLocalText(title3Data.name);
                        }

                        string title_name_04 = string.Empty;
                        TableDataBaseTitle title4Data = TableManager.instance.tableDataBaseTitle.GetData(_data.Title_Type_Condition[3]);
                        if (title4Data != null)
                        {
                            title_name_04 = CommonMethod.GetLocalText(title4Data.name);
                        }

                        // Type 13 lists four prerequisite titles and shows no progress numbers.
                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_13", title_name_01, title_name_02, title_name_03, title_name_04);
                    }
                    break;
                case 14:  //14 : 골드 총 생성량 N만 (만 단위 이용)
                    {
                        needCondition = CommonMethod.GetLocalText("IDS_Title_Get_Desc_14", _data.nProgressValue[0].ToString(), _data.Title_Type_Count[0].ToString());
                    }
                    break;
            }
        }

        return needCondition;
    } 
    #region 로컬 메서드

    /// <summary>
    /// Maps a tab index to its grade by counting down from GRADE_COUNT. For example, tab 0 gives
    /// grade 7 and tab 6 gives grade 1.
    /// </summary>
    int GetTabGrade(int _tab_index)
    {
        return GRADE_COUNT - _tab_index;
    }

    void SetMainInfoName(string _name)
    {
        if(lb_main_info_name != null)
        {
            lb_main_info_name.text = _name;
        }
    }

    /// <summary>
    /// Fills the name and condition labels for _id, then shows the option frame only for a real id
    /// (greater than 0).
    /// </summary>
    void SetSelectInfo(int _id)
    {
        SetOptionFrameName(_id);
        if (_id > 0)
        {
            if (obj_option != null)
            {
                obj_option.SetActive(true);
                SetSelectDetailOption(_id);
            }
        }
        else
        {
            // For id 0 the frame is hidden. SetOptionFrameName has already put the "not chosen"
            // text into the main name label.
            obj_option.SetActive(false);
        }

    }

    /// <summary>
    /// Searches every grade for _id and shows its name and acquisition text. An id above 0 that no
    /// title has leaves both labels empty.
    /// </summary>
    void SetOptionFrameName(int _id)
    {
        string nickname = string.Empty;
        string needCondition = string.Empty;

        if (_id > 0)
        {
            bool isCheck = false;
            foreach (KeyValuePair<int, List<NickTitleInfo>> tempList in dicTitleData)
            {
                if (tempList.Value == null)
                {
                    continue;
                }

                for (int i = 0; i < tempList.Value.Count; ++i)
                {
                    if (tempList.Value[i].id == _id)
                    {
                        isCheck = true;
                        nickname = tempList.Value[i].name;
                        needCondition = GetNickNeedCondition(tempList.Value[i]);
                        break;
                    }
                }

                if (isCheck == true)
                {
                    break;
                }
            }
        }
        else
        {
            nickname = CommonMethod.GetLocalText("SysMsg_not_choice");
        }

        if (lb_main_info_name != null)
        {
            lb_main_info_name.text = nickname;
        }

        if (lb_main_info_needcondition != null)
        {
            lb_main_info_needcondition.text = needCondition;
        }
    }

    /// <summary>
    /// Fills the option frame for _id: name, description and one label per stat option. When the id
    /// is not found, it hides all option labels and leaves the name and description as they were.
    /// </summary>
    void SetSelectDetailOption(int _id)
    {
        NickTitleInfo findData = null;
        bool isCheck = false;
        foreach (KeyValuePair<int, List<NickTitleInfo>> tempList in dicTitleData)
        {
            if (tempList.Value == null)
            {
                continue;
            }

            for (int i = 0; i < tempList.Value.Count; ++i)
            {
                if (tempList.Value[i].id == _id)
                {
                    isCheck = true;
                    findData = tempList.Value[i];
                    break;
                }
            }

            if (isCheck == true)
            {
                break;
            }
        }

        if (findData == null)
        {
            for (int i = 0; i < arrSelectTitleOption.Length; ++i)
            {
                if (arrSelectTitleOption[i] == null)
                    continue;

                arrSelectTitleOption[i].gameObject.SetActive(false);
            }

            return;
        }

        // Counts the leading positive entries of option_type and stops at the first value of 0 or
        // below. For example, [12, 7, 0, 4] gives a count of 2, so the trailing 4 is never shown.
        int count = 0;
        for (int i = 0; i < findData.option_type.Length; ++i)
        {
            if (findData.option_type[i] > 0)
            {
                ++count;
            }
            else
            {
                break;
            }
        }

        if (lb_option_frame_name != null)
        {
            lb_option_frame_name.text = findData.name;
        }

        if (lb_option_frame_desc != null)
        {
            lb_option_frame_desc.text = findData.title_desc;
        }

        for (int i = 0; i < arrSelectTitleOption.Length; ++i)
        {
            if (arrSelectTitleOption[i] == null)
            {
                continue;
            }

            if (i < count)
            {
                // Each option type is looked up in the status table. An option whose status row is
                // missing gets its label hidden.
                TableDataStatusID statusIDData = TableManager.instance.tableDataStatusID.GetData(findData.option_type[i]);
                if (statusIDData != null)
                {
                    arrSelectTitleOption[i].gameObject.SetActive(true);

                    float value = findData.option_value[i];
                    // Rate-type values are stored as hundredths. For example, a stored 150 is
                    // passed to the notation format as 1.5.
                    if (statusIDData.type == "rate")
                    {
                        value *= 0.01f;
                    }

                    arrSelectTitleOption[i].text = CommonMethod.GetLocalText(statusIDData.name_kor) + " " + CommonMethod.GetLocalText(statusIDData.ui_notation, value.ToString());
                }
                else
                {
                    arrSelectTitleOption[i].gameObject.SetActive(false);
                }
            }
            else
            {
                arrSelectTitleOption[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// List view callback that binds the slot at index to the title at that position in the current
    /// tab's grade. If the index has no title, the slot keeps its old data, but its highlight is
    /// still set against select_id.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        UI_NickTitleSlot slot = go.GetComponent<UI_NickTitleSlot>();

        NickTitleInfo info = GetNickData(GetTabGrade(tab_index), index);
        if (info != null)
        {
            slot.InitData(index, info);
        }

        if (slot.id == select_id)
        {
            slot.SetSelect(true);
        }
        else
        {
            slot.SetSelect(false);
        }
    }

    /// <summary>
    /// List view callback that returns the item count for the current tab's grade. It returns 0
    /// when that grade has no list.
    /// </summary>
    public int OnGetItemCount()
    {
        return GetNickDataCount(GetTabGrade(tab_index));
    }

    /// <summary>
    /// Sort comparer. Owned titles come before unowned ones. Within the same ownership, the higher
    /// id comes first. For example, owned 5 sorts before unowned 9, and owned 8 sorts before owned
    /// 3.
    /// </summary>
    public int Compare_ID(NickTitleInfo left_, NickTitleInfo right_)
    {
        if (left_.isGet == true && right_.isGet == false)
        {
            return -1;
        }
        else if (left_.isGet == false && right_.isGet == true)
        {
            return 1;
        }

        if (left_.id > right_.id)
        {
            return -1;
        }
        else if (left_.id < right_.id)
        {
            return 1;
        }

        return 0; //같은 값
    }

    #endregion

    public void BackButtonClick()
    {
        SupportManager.instance.CloseUI();
    }

    #region Tab Click Event
    /// <summary>
    /// Each tab handler switches the list first and then clears that grade's new flags, so the tab
    /// marks refresh after the list has changed.
    /// </summary>
    public void OnClick_Tab_1()
    {
        UpdateNickNameTitle(0);
        ClearNewMark(0);
    }

    public void OnClick_Tab_2()
    {
        UpdateNickNameTitle(1);
        ClearNewMark(1);
    }

    public void OnClick_Tab_3()
    {
        UpdateNickNameTitle(2);
        ClearNewMark(2);
    }

    public void OnClick_Tab_4()
    {
        UpdateNickNameTitle(3);
        ClearNewMark(3);
    }

    public void OnClick_Tab_5()
    {
        UpdateNickNameTitle(4);
        ClearNewMark(4);
    }

    public void OnClick_Tab_6()
    {
        UpdateNickNameTitle(5);
        ClearNewMark(5);
    }

    public void OnClick_Tab_7()
    {
        UpdateNickNameTitle(6);
        ClearNewMark(6);

        // The last tab, grade 1, also moves the tutorial to its next step while a tutorial is
        // running.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    #endregion

    #region TopMenu Event
    // 골드충전 이벤트
    public void OnClick_TopMenu_Gold()
    {
        if (SupportManager.instance != null)
        {
            // Calls AllClose and sets the shop category value before opening the shop. Gold uses 5
            // here, and the green ruby handler below uses 2.
            SupportManager.instance.AllClose();
            CommonMethod.showshopcategory = 5;
            SupportManager.instance.OpenShop();
        }
    }
    // 그린루비 충전 이벤트
    public void OnClick_TopMenu_GreenRuby()
    {
        if (SupportManager.instance != null)
        {
            SupportManager.instance.AllClose();
            CommonMethod.showshopcategory = 2;
            SupportManager.instance.OpenShop();
        }
    }
    // 도움말 이벤트
    public void OnClick_TopMenu_Helper()
    {
        CommonMethod.CallHelper(HelperType.NICKNAMETITLE);
    }
    #endregion
}
