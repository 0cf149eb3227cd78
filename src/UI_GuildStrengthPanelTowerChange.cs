/*
 * Lists the towers the clicked tower can be changed into, using four fixed slots found by name
 * under the frame, and shows the gold cost of the change. Visibility follows the TowerChangePanel
 * mode. The fill arrives on the tower change scroll channel with a MercenaryManager, whose tower
 * war unit list, clicked mercenary and change target drive the slots. The two buttons only raise
 * close and change click events.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildStrengthPanelTowerChange : MonoBehaviour
{
    private NGUIContainer ui_container;

    const string LB_COIN = "LabelCoin";

    List<GameObject> lst_scroll_item = new List<GameObject>();	    

    void Awake()
    {
        lst_scroll_item.Clear();
        // Slot children are named with an index in parentheses, from (0) to (3), in slot order.
        for (int i = 0; i < 4; i++)
            lst_scroll_item.Add(transform.Find("SpriteFrame/SpriteChangingTowerInfo (" + i + ")").gameObject);

        ui_container = new NGUIContainer(transform);
        ui_container.GetNGUI<UILabel>(LB_COIN);


        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerChangePanel).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerChangePanel).ToString(), EventOffPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Scroll_TowerChange, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.OnPanel).ToString(), EventSetPanel);
    }

    //! CreateEvent
    public void CreateEventClickedCloseChangeTowerPanelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_CloseChangeTowerPanelButton);
    }
    //! CreateEvent
    public void CreateEventClickedChangeTowerButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_ChangeTowerButton);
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

        int scroll_view_index = 0;
        for(int i = 0; i < manager.lst_tower_war_unit.Count; ++i)
        {
            // The clicked tower's own unit is skipped, so slots fill with the remaining units in
            // list order; e.g. units A, B, C, D, E with C clicked fill slots 0 to 3 with A, B, D,
            // E.
            if (manager.lst_tower_war_unit[i].reference_id == manager.GetClickedMercenary().GetTableID())
                continue;

            if (lst_scroll_item[scroll_view_index].GetComponent<UI_GuildStrengthScrollItemChangingTower>() != null)
            {
                // Each slot gets the unit, the clicked tower's level, and whether this unit is the
                // currently chosen change target.
                lst_scroll_item[scroll_view_index].GetComponent<UI_GuildStrengthScrollItemChangingTower>().SetInfo(
                    manager.lst_tower_war_unit[i], manager.GetClickedMercenary().GetLevel(), manager.lst_tower_war_unit[i].reference_id == manager.GetChangeTowerTargetID(), null);

                // The slot index advances only when a slot has the item component, so a slot
                // without it is reused for the next unit.
                ++scroll_view_index;
            }
        }

        //! SetValue
        ui_container.GetNGUI<UILabel>(LB_COIN).text = manager.GetClickedMercenary().GetNecessaryChangeGold().ToString();
    }
}
