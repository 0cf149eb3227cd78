/*
 * Keeps the scroll list of general-type mercenaries, and the panel's visibility, in step with
 * events from the guild strength manager. Awake loads the row prefab, finds the scroll view and
 * table, then registers the handlers. The open key shows the panel and its '!'-prefixed form hides
 * it. The enforce-mercenary-list event rebuilds the rows and the update-mercenary-list event
 * rewrites rows that already exist. Row GameObjects are pooled in lst_scroll_item and reused
 * across rebuilds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildStrengthPanelGeneralManagement : MonoBehaviour
{
    private GameObject prefab_scroll_item;
    private UIScrollView scroll_view;
    private UITable table;

    /// <summary>
    /// Holds the row objects created so far, in display order. The list only grows; rows past the
    /// current mercenary count are deactivated, not removed.
    /// </summary>
    private List<GameObject> lst_scroll_item = new List<GameObject>();

    void Awake()
    {
        this.transform.Find("SpriteFrameBG/SpriteFrame/SpriteBG/Label_Title").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Menu_ManageTroops");

        // Loaded once here; EventSetPanel copies it for every new row.
        prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/GuildStrength/GuildStrengthScrollItemGeneral", false) as GameObject;
        scroll_view = this.transform.Find("SpriteScrollViewFrame/Scroll View").GetComponent<UIScrollView>();
        table = this.transform.Find("SpriteScrollViewFrame/Scroll View/Table").GetComponent<UITable>();
		
        RegisterEvent();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject Panel_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__PANEL, this.gameObject);
        Panel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_GENERAL_PANEL).ToString(), EventOnPanel);
        // The same key with a leading '!' maps to the hide handler, so one event object drives
        // both showing and hiding.
        Panel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), "!" + ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_GENERAL_PANEL).ToString(), EventOffPanel);

        EventManager.EventObject SetPanel_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__ENFORCE_MERCENARY_LIST, this.gameObject);
        SetPanel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__ENFORCE_MERCENARY).ToString(), EventSetPanel);

        // Uses the same enforce-mercenary key as the rebuild but on the update-list event object,
        // so that event reaches EventUpdatePanel instead.
        EventManager.EventObject UpdatePanel_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__UPDATE_MERCENARY_LIST, this.gameObject);
        UpdatePanel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__ENFORCE_MERCENARY).ToString(), EventUpdatePanel);        
    }

    /// <summary>
    /// The panel is made active only for the two layout calls and then returned to its earlier
    /// state, so a rebuild while hidden does not leave it shown.
    /// </summary>
    private void RepositionScrollView()
    {
        bool is_active = this.gameObject.activeSelf;
        if(is_active == false)
        {
            this.gameObject.SetActive(true);
        }

        if (table != null)
            table.Reposition();

        if (scroll_view != null)
            scroll_view.ResetPosition();

        if (is_active == false)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Posts the open-injection-material event with no parameter.
    /// </summary>
    public void CreateEventClickedOpenReinforceMercenaryConfirmPanelButton()
    {
        EventManager.instance.CreateEventRegister(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__OPEN_INJECTION_MATERIAL);
    }

    private void EventOnPanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(true);
    }

    private void EventOffPanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the list. It hides every pooled row, then walks the general list, reusing pooled
    /// rows by index and creating and pooling new ones past the pool's end. With 3 pooled rows and
    /// 5 mercenaries, rows 0 to 2 are reused and two are added. With 5 pooled rows and 2
    /// mercenaries, rows 2 to 4 stay hidden.
    /// </summary>
    private void EventSetPanel(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> list_mercenary = manager.GetMercenaryList(GuildStrengthType.General);
        if (list_mercenary == null)
            return;

        for (int i = 0; i < lst_scroll_item.Count; i++)
        {
            lst_scroll_item[i].SetActive(false);
        }

        GameObject new_mercenary;
        for (int i = 0; i < list_mercenary.Count; i++)
        {
            if (i < lst_scroll_item.Count)
            {
                new_mercenary = lst_scroll_item[i];
            }
            else
            {
                new_mercenary = NGUITools.AddChild(table.gameObject, prefab_scroll_item);
                lst_scroll_item.Add(new_mercenary);
            }

            // A row without UI_GuildStrengthScrollItemGeneral stays inactive but keeps its pool
            // slot.
            if (new_mercenary.GetComponent<UI_GuildStrengthScrollItemGeneral>() != null)
            {
                new_mercenary.SetActive(true);
                new_mercenary.GetComponent<UI_GuildStrengthScrollItemGeneral>().SetInfo(list_mercenary[i]);
            }
        }

        RepositionScrollView();
    }

    /// <summary>
    /// Rewrites data only on rows that already exist for the first list entries. It does not hide,
    /// create or reposition rows, so entries past the pool's end get no row.
    /// </summary>
    private void EventUpdatePanel(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> list_mercenary = manager.GetMercenaryList(GuildStrengthType.General);
        if (list_mercenary == null)
            return;

        GameObject new_mercenary;
        for (int i = 0; i < list_mercenary.Count; i++)
        {
            if (i < lst_scroll_item.Count)
            {
                new_mercenary = lst_scroll_item[i];
                if (new_mercenary.GetComponent<UI_GuildStrengthScrollItemGeneral>() != null)
                {
                    new_mercenary.SetActive(true);
                    new_mercenary.GetComponent<UI_GuildStrengthScrollItemGeneral>().SetInfo(list_mercenary[i]);
                }
            }
        }
    }
}
