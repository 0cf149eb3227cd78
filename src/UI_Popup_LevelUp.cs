/*
 * Level-up popup: the open event shows the panel with before and after level and stats built from
 * the event param. The popup closes either when the panel raises levelupFinished or after three
 * seconds. Closing runs the optional confirm callback and raises the close event, whose handler
 * unsubscribes from the panel and hides the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventParamPopupLevelUp : EventManager.EventParam
{
  public UICommonEvent.OnClickConfirm onConfirmMethod;
  public int charId;
  public int beforeLv;
  public int afterLv;
  public List<StatV> beforeStat = new List<StatV>();
  public List<StatV> afterStat = new List<StatV>();
}

public class UI_Popup_LevelUp : MonoBehaviour
{
  private UI_PanelLevelUp panel_lvUp;

  private EventParamPopupLevelUp data;

  /// <summary>
  /// The panel is found and hidden in Awake, before Start registers the events, so it stays hidden
  /// until the first open.
  /// </summary>
  private void Awake()
  {
    panel_lvUp = transform.Find("Panel_levelUp").GetComponent<UI_PanelLevelUp>();
    if (panel_lvUp != null)
    {
      panel_lvUp.gameObject.SetActive(false);
    }
  }

  private void Start()
  {
    Initialize();
    RegisterEventObject();
  }

  private void Initialize()
  {
  }

  private void RegisterEventObject()
  {
    EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.OPEN_LEVELUP_POPUP, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopupLevelUp, true);

    event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.CLOSE_LEVELUP_POPUP, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopupLevelUp, true);
  }

  public void CreateEventClosePopupLevelUp()
  {
    EventManager.Event event_data = EventManager.instance.CreateEvent((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.CLOSE_LEVELUP_POPUP, EventManager.eEventDisseminate.None);
    event_data.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUp>();
    EventManager.instance.RegisterEvent(event_data);
  }

  private void EventOpenPopupLevelUp(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(true);

    if (panel_lvUp != null)
    {
      panel_lvUp.gameObject.SetActive(true);

      data = (EventParamPopupLevelUp)event_param_;

      CharacterStatus before = new CharacterStatus();
      before.Stats = ((EventParamPopupLevelUp)event_param_).beforeStat;
      before.Level = ((EventParamPopupLevelUp)event_param_).beforeLv;

      CharacterStatus after = new CharacterStatus();
      after.Stats = ((EventParamPopupLevelUp)event_param_).afterStat;
      after.Level = ((EventParamPopupLevelUp)event_param_).afterLv;
      panel_lvUp.InitLevelUp(((EventParamPopupLevelUp)event_param_).charId, before, after);

      // A handler is added on every open and removed once per close, so each open must be matched
      // by a close to avoid duplicate calls.
      panel_lvUp.levelupFinished += OnClick_ClosePopupLevelUp;
    }

    // Closes itself after 3 seconds unless the panel's finish event closes it first.
    CancelInvoke("OnClick_ClosePopupLevelUp");
    Invoke("OnClick_ClosePopupLevelUp", 3f);
  }

  private void EventClosePopupLevelUp(EventManager.EventParam event_param_)
  {
    if (panel_lvUp != null)
    {
      panel_lvUp.levelupFinished -= OnClick_ClosePopupLevelUp;
    }

    this.gameObject.SetActive(false);
  }

  public void OnClick_ClosePopupLevelUp()
  {
    // Cancelling the pending timer first keeps the confirm callback from running a second time
    // when the panel's finish event closed the popup before three seconds.
    CancelInvoke("OnClick_ClosePopupLevelUp");
    if (data.onConfirmMethod != null)
      data.onConfirmMethod();
    CreateEventClosePopupLevelUp();
  }
}
