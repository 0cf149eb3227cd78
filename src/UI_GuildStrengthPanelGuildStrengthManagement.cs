/*
 * Opens and closes the guild attendance popup in response to UI events and keeps
 * SupportManager.IsGuildAttendance true only between opening and closing. EventOpen activates this
 * object and opens the popup with closeEvent as its close callback. EventClose and closeEvent both
 * deactivate the object and clear the flag.
 */
using UnityEngine;

public class UI_GuildStrengthPanelGuildStrengthManagement : MonoBehaviour
{
    void Awake()
    {
        EventManager.EventObject Panel_EventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)Event_UI.GUILD_STRENGTH__ATTENDANCE_OPEN, this.gameObject);
        // The open and close events register under the same manager key; the event id decides
        // which handler runs.
        Panel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_GUILDSTRENGTH_PANEL, EventOpen, true);
     
        EventManager.EventObject CloseEventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)Event_UI.GUILD_STRENGTH__ATTENDANCE_CLOSE, this.gameObject);
        CloseEventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_GUILDSTRENGTH_PANEL, EventClose, true);
    }

    private void EventOpen(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(true);

        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_ATTENDANCE,new EventDelegate(closeEvent), null);
        SupportManager.instance.IsGuildAttendance = true;
    }

    private void EventClose(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);

        // The flag gates CloseUI so it runs only while the popup counts as open; once closeEvent
        // has cleared the flag, this skips it.
        if(SupportManager.instance.IsGuildAttendance)
        {
            SupportManager.instance.CloseUI(1);
        }

        SupportManager.instance.IsGuildAttendance = false;
    }

    /// <summary>
    /// Acts as the popup's close callback: it starts chat for the guild lobby level, hides this
    /// object and clears the flag.
    /// </summary>
    void closeEvent()
    {
        UI_Chatting.instance.StartChat_UI("Level_GuildLobby_A");
        this.gameObject.SetActive(false);
        SupportManager.instance.IsGuildAttendance = false;
    }

    public void OnClickHelper()
    {
        CommonMethod.CallHelper(HelperType.GUILD_MANAGER);
    }
}
