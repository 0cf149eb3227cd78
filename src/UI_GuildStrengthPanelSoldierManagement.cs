/*
 * Lists the soldier mercenaries in a scrolling table, reusing a pool of item objects built from a
 * prefab loaded at wake. Visibility follows the Soldier state on the panel container channel. A
 * full rebuild arrives on the soldier management scroll channel and an in-place refresh on the
 * update channel, both carrying a MercenaryManager. The rebuild grows the pool as needed and lays
 * out the table again, while the update only rewrites items that already exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildStrengthPanelSoldierManagement : MonoBehaviour
{
    GameObject prefab_scroll_item;

    UIScrollView scroll_view;
    UITable table;

    /// <summary>
    /// Pool of item objects under the table; it only grows, and surplus items are hidden rather
    /// than destroyed.
    /// </summary>
    List<GameObject> lst_scroll_item = new List<GameObject>();

    void Awake()
    {
        transform.Find("SpriteFrameBG/SpriteFrame/SpriteBG/Label_Title ").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Menu_ManageTroops");

        //! ResourceLoad
        prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/GuildStrength/GuildStrengthScrollItemSoldier", false) as GameObject;

        scroll_view = transform.Find("SpriteScrollViewFrame/Scroll View").GetComponent<UIScrollView>();
        table = transform.Find("SpriteScrollViewFrame/Scroll View/Table").GetComponent<UITable>();

        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        // Shown in the soldier tab's state (GuildStrengthState.Soldier, which the manager registers; the tab type's number names another state).
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.GuildStrengthState.Soldier).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.GuildStrengthState.Soldier).ToString(), EventOffPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Scroll_SoldierManagement, gameObject);
        // A full rebuild and a data-only refresh come in on separate channels, both keyed by the
        // OnPanel mode.
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.OnPanel).ToString(), EventSetPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Scroll_UpdateSoldierManagement, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.OnPanel).ToString(), EventUpdatePanel);
    }

    void RepositionScrollView()
    {
        // Layout is done with the panel forced active, since NGUI lays out and measures only
        // active objects; the earlier state is restored afterward so a hidden panel stays hidden.
        bool old_state = gameObject.activeSelf;

        if (old_state == false)
            gameObject.SetActive(true);

        if (table)
            table.Reposition();

        if (scroll_view)
            scroll_view.ResetPosition();

        if (old_state == false)
            gameObject.SetActive(false);
    }

    //! CreateEvent
    public void CreateEventClickedOpenReinforceMercenaryConfirmPanelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_OpenReinforceMercenaryConfirmPanelButton);
    }

    //! Event
    void EventOnPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);
    }
    //! Event
    void EventOffPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }
    //! Event
    void EventSetPanel(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        // Every pooled item is hidden first so leftovers from a longer previous list do not stay
        // visible, e.g. five items followed by a three-soldier list leaves items 3 and 4 hidden.
        for (int i = 0; i < lst_scroll_item.Count; i++)
        {
            lst_scroll_item[i].SetActive(false);
        }

        GameObject item;

        List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> mercenary_list = manager.GetMercenaryList(GuildStrengthType.Soldier);
        if (mercenary_list == null)
            return;

        for (int i = 0; i < mercenary_list.Count; i++)
        {
            // Existing pool slots are reused by index; a new item is created under the table only
            // when the list is longer than the pool.
            if (i < lst_scroll_item.Count)
            {
                item = lst_scroll_item[i];
            }
            else
            {
                item = NGUITools.AddChild(table.gameObject, prefab_scroll_item);
                lst_scroll_item.Add(item);
            }

            // An item without the soldier component stays hidden but still occupies its slot.
            if (item.GetComponent<UI_GuildStrengthScrollItemSoldier>() != null)
            {
                item.SetActive(true);
                item.GetComponent<UI_GuildStrengthScrollItemSoldier>().SetInfo(mercenary_list[i]);
            }
        }

        RepositionScrollView();
    }
    //! Event
    void EventUpdatePanel(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        GameObject item;

        List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> mercenary_list = manager.GetMercenaryList(GuildStrengthType.Soldier);
        // Only indices already in the pool are rewritten, so this relies on an earlier full
        // rebuild; soldiers beyond the pool size are skipped and nothing is hidden or laid out
        // again.
        for (int i = 0; i < mercenary_list.Count; i++)
        {
            if (i < lst_scroll_item.Count)
            {
                item = lst_scroll_item[i];
                if (item.GetComponent<UI_GuildStrengthScrollItemSoldier>() != null)
                {
                    item.SetActive(true);
                    item.GetComponent<UI_GuildStrengthScrollItemSoldier>().SetInfo(mercenary_list[i]);
                }
            }
        }
    }
}
