/*
 * Shows the grade guide popup: the player's name, level and power at the top, a tab list with one
 * entry per guide group, and an info list with the entries of the chosen group. Awake groups the
 * guide table by group id once and registers Set_TabInfoScrollView under the grade guide info
 * event, which list items raise to switch tabs. OpenGradeGuide fills the labels and list views
 * before opening the popup. CloseEvent releases the event object and destroys the popup.
 */
using MMO;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_GradeGuide : MonoBehaviour
{
    private enum GradeGuideEventState
    {
        Default,
    }

    private static EventManager.SetState setStateHandler;

    public UILabel lbl_name;
    public UILabel lbl_level;
    public UILabel lbl_power;
       
    public UIScrollView Tab_Scroll;
    public GameObject TabObj;
    public UIScrollView TabInfo_Scroll;
    public GameObject TabInfoObj;
    public GameObject ArrowObj;

    private CUIListView Tab_listView = new CUIListView(); 
    private CUIListView Info_listView = new CUIListView(); 

    /// <summary>
    /// Values are guide group ids from the table, so a TabType cast to int is a key of
    /// dic_GradeGuide.
    /// </summary>
    enum TabType
    {
        NONE = 0,
        POWERUP = 1001,
        EXP = 1002,
        GOLD = 1003,
        EQUIP = 1004,
        COLLECTIONBOOK = 1005,
        GEM = 1006,
        REDRUBY = 1007,
    }

    private TabType currTabType;
    /// <summary>
    /// Maps each group id to the guide row ids in that group, in table order.
    /// </summary>
    private Dictionary<int, List<int>> dic_GradeGuide = new Dictionary<int, List<int>>();

    private void Awake()
    {
        // Table data is grouped first, since every list callback reads dic_GradeGuide.
        SetTableData();

        // Registers the Default state for this type's hash with a condition that always returns
        // true; the event function below is set under the same hash and state.
        EventManager.instance.CreateEventState((int)typeof(UI_GradeGuide).GetHashCode(), (int)GradeGuideEventState.Default, 0, () =>
        {
            return true;
        });

        // Ties the grade guide info event to this game object; tab items raise this event to reach
        // Set_TabInfoScrollView, and CloseEvent releases it.
        EventManager.EventObject ScrollInfoEventObj = EventManager.instance.CreateEventObject((int)EventManager.EVENT_CATEGORY.TYPE_SUPPORT, (int)EventManager.EVENT_INDEX_SUPPORT.GRADE_GUIDE_SETINFO_SCROLLVIEW, this.gameObject);
        ScrollInfoEventObj.SetEventFunc((int)typeof(UI_GradeGuide).GetHashCode(), (int)GradeGuideEventState.Default, this.Set_TabInfoScrollView);
    }

    public void OpenGradeGuide()
    {
        // Labels and list views are filled before the popup opens, and CloseEvent is handed over
        // as the popup's close callback.
        InitUI();
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GRADE_GUIDE, new EventDelegate(CloseEvent));
    }

    public void CloseEvent()
    {
        SupportManager.instance.CloseGradeGuide();
        EventManager.instance.ReleaseEventObject((int)EventManager.EVENT_CATEGORY.TYPE_SUPPORT, (int)EventManager.EVENT_INDEX_SUPPORT.GRADE_GUIDE_SETINFO_SCROLLVIEW);
        Destroy(this.gameObject);
    }

    public void OnClick_Close()
    {
        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
        CloseEvent();
    }

    void SetTableData()
    {
        // Returns early if the dictionary is already filled, so grouping happens once per
        // instance.
        if (dic_GradeGuide.Count != 0)
            return;

        int dataCount = TableManager.instance.tableDataGradeGuide.GetCount();
        TableDataGradeGuide tableData = null;

        for (int i = 0; i < dataCount; i++)
        {
            tableData = TableManager.instance.tableDataGradeGuide.GetDataByIndex(i);

            // Example: rows (id 1, group 1001), (id 2, group 1001) and (id 3, group 1002) give
            // {1001: [1, 2], 1002: [3]}.
            if (dic_GradeGuide.ContainsKey(tableData.group_id))
            {
                dic_GradeGuide[tableData.group_id].Add(tableData.id);
            }
            else
            {
                List<int> list = new List<int>();
                list.Add(tableData.id);
                dic_GradeGuide.Add(tableData.group_id, list);
            }
        }
    }

    void InitUI()
    {
        SetCharacterInfo();
        currTabType = TabType.POWERUP;
        InitScroll();
    }

    void InitScroll()
    {
        if (Tab_listView != null)
        {
            Tab_listView.m_ItemList = Tab_Scroll.gameObject;
            Tab_listView.m_Item = TabObj;
            Tab_listView.OnUpdateItem = OnUpdateTabItem;
            Tab_listView.OnGetItemCount = OnGetTabItemCount;
            Tab_listView.Init();
        }

        if (Info_listView != null)
        {
            Info_listView.m_ItemList = TabInfo_Scroll.gameObject;
            Info_listView.m_Item = TabInfoObj;
            Info_listView.OnUpdateItem = OnUpdateInfoItem;
            Info_listView.OnGetItemCount = OnGetInfoItemCount;
            Info_listView.m_ItemPadding = new Vector2(0, 5f);
            Info_listView.Init();
        }
    }

    void SetCharacterInfo()
    {
        lbl_name.text = CommonMethod.GetLocalText("IDS_Grade_Guide_Character");
        // The localized text carries an [n1] placeholder that is replaced with the nickname; level
        // and power follow the same pattern, with power comma-formatted.
        lbl_name.text = lbl_name.text.Replace("[n1]", NetworkData.UserInfo.instance.data.NickName);

        lbl_level.text = CommonMethod.GetLocalText("IDS_Grade_Guide_Level");
        lbl_level.text = lbl_level.text.Replace("[n1]", NetworkData.UserInfo.instance.Character.Level.ToString());

        lbl_power.text = CommonMethod.GetLocalText("IDS_Grade_Guide_Power");
        lbl_power.text = lbl_power.text.Replace("[n1]", CommonMethod.GetCommaText(NetworkData.UserInfo.instance.Character.TotalPower));
    }

    int OnGetTabItemCount()
    {
        return dic_GradeGuide?.Count ?? 0;
    }

    int OnGetInfoItemCount()
    {
        // A group with no table rows gives an empty info list instead of a lookup error.
        if (dic_GradeGuide.ContainsKey((int)currTabType))
            return dic_GradeGuide[(int)currTabType].Count;

        return 0;
    }

    void OnUpdateTabItem(int index, GameObject obj)
    {
        UI_GradeGuideListItem list = obj.GetComponent<UI_GradeGuideListItem>();
        // Tab index maps to group id by offset from POWERUP: index 0 is 1001 and index 2 is 1003.
        // The table's groups must run without gaps from 1001 for this key to exist. The tab shows
        // the first row of its group.
        int group_id = index + (int)TabType.POWERUP;

        list.SetTabItem(dic_GradeGuide[group_id][0]);
    }

    void OnUpdateInfoItem(int index, GameObject obj)
    {
        UI_GradeGuideListItem list = obj.GetComponent<UI_GradeGuideListItem>();
        int id = dic_GradeGuide[(int)currTabType][index];
        list.SetTabInfoItem(id);


        // The arrow is hidden while the last entry of the group is being filled and shown for any
        // other index; with 4 entries, index 3 hides it.
        if (index == dic_GradeGuide[(int)currTabType].Count - 1)
        {
            ArrowObj.SetActive(false);
        }
        else
        {
            ArrowObj.SetActive(true);
        }
    }

    public void Set_TabInfoScrollView(EventManager.EventParam _param)
    {
        // The param is the group id sent by a tab item's OnClick_Tab. currTabType is set before
        // Reset because the info count and update callbacks read it.
        currTabType = (TabType)_param.param;

        if (Info_listView != null)
        {
            Info_listView.Reset();
        }
    }

    public void OnClickItemGuide()
    {
        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
        SupportManager.instance.ItemCollectionBookOpen();
    }
}
