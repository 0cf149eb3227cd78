/*
 * Defeat popup that shows itself on the open event, stores the event's param, and runs the param's
 * confirm callback when the exit button is pressed; the close event hides it.
 */
using UnityEngine;

public class EventParamPopupDefeat : EventManager.EventParam
{
  public UICommonEvent.OnClickConfirm onConfirmMethod;
}

public class UI_Popup_Defeat : MonoBehaviour
{
  private EventParamPopupDefeat data;

  private void Start()
  {
    RegisterEventObject();
  }

  private void RegisterEventObject()
  {
    EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.OPEN_DEFEAT_POPUP, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

    event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.CLOSE_DEFEAT_POPUP, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
  }

  private void EventOpenPopup(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(true);

    // The as cast leaves data null for any other param type, and in that case the exit button does
    // nothing.
    EventParamPopupDefeat eventParam = event_param_ as EventParamPopupDefeat;
    data = eventParam;
  }

  private void EventClosePopup(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(false);
  }

  /// <summary>
  /// Does not hide the popup itself; hiding happens only through the close event.
  /// </summary>
  public void ClickedExitButton()
  {
    if (data != null && data.onConfirmMethod != null)
    {
      data.onConfirmMethod();
    }
  }
}
