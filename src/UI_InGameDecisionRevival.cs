/*
 * Shows or hides the revive-decision popup from in-game events and turns its two buttons into
 * events. OK and Cancel clicks each register an InGame event through EventManager. Initialize and
 * RevivalRefreshOff hide the popup, and RevivalRefreshOn shows it.
 */
using UnityEngine;

public class UI_InGameDecisionRevival : MonoBehaviour
{
	private NGUIContainer ui_container = null;

	private const string BT_OK = "OkButton";
	private const string BT_CANCEL = "CancelButton";

	private void Awake()
	{
		ui_container = new NGUIContainer(this.transform);

		// Each click only raises its event with eEventDisseminate.None; the popup does not hide
		// itself here and waits for RevivalRefreshOff or Initialize.
		ui_container.GetNGUI<UIButton>(BT_OK).onClick.Add(new EventDelegate(() => {
            EventManager.instance.CreateEventRegister(EventGroup.InGame, EventID.Event_InGamePopup_ResultReviveOK, EventManager.eEventDisseminate.None);
        }));
	
		ui_container.GetNGUI<UIButton>(BT_CANCEL).onClick.Add(new EventDelegate(() => {
            EventManager.instance.CreateEventRegister(EventGroup.InGame, EventID.Event_InGamePopup_ResultRevicveCancel, EventManager.eEventDisseminate.None);
        }));
	
		///////////////////////////////////
		// Events
		///////////////////////////////////
		
		EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_Initialize, this.gameObject);
		// Initialize shares the Off handler, so each in-game initialize leaves the popup hidden.
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventRefreshOff), true);
		event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_RevivalRefreshOn, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventRefreshOn), true);
		event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_RevivalRefreshOff, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventRefreshOff), true);
	}
	
	private void EventRefreshOn( EventManager.EventParam param_ )
	{
        LogMgr.Log( LogEnum.Default , "EventRefreshOn()" );
        this.gameObject.SetActive(true);

	}
	
	private void EventRefreshOff( EventManager.EventParam param_ )
	{
        LogMgr.Log( LogEnum.Default , "EventRefreshOff()" );
		// SetActive(false) hides the whole popup hierarchy, both buttons included.
		this.gameObject.SetActive(false);
	}
}
