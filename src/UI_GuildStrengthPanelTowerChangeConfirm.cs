/*
 * Confirmation dialog for a tower change. It holds no data of its own, shows and hides on the
 * TowerChangeConfirmPanel mode key and its "!" counterpart, and its OK and Cancel buttons each
 * raise one click event on the guild strength management event type.
 */
using UnityEngine;

public class UI_GuildStrengthPanelTowerChangeConfirm : MonoBehaviour
{
    void Awake()
    {
        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerChangeConfirmPanel).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerChangeConfirmPanel).ToString(), EventOffPanel);
    }

    //! CreateEvent
    public void CreateEventClickedTowerChangeOKButton()
    {
        // The event carries no parameter, and nothing on this panel changes until a mode event
        // arrives.
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_TowerChangeOKButton);
    }
    //! CreateEvent
    public void CreateEventClickedTowerChangeCancelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_TowerChangeCancelButton);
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
}
