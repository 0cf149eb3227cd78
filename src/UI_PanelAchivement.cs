/*
 * Shows a timed achievement banner driven by window events: Awake wires the two buttons and
 * registers EventOpen and EventClose for the achievement open and close ids on this object. An
 * open event fills the label from an EventParamAchievement, keeps its callback, replays the
 * frame's scale tween and arms a 12 second auto-close. The close button, the go button and the
 * timer all raise the same close event, so EventClose is where the panel is hidden and the
 * callback dropped.
 */
using UnityEngine;

#region 눈씻고 찾아도 없는 업적관련 UI
public class UI_PanelAchivement : MonoBehaviour
{
    /// <summary>
    /// Payload for the open event; EventOpen ignores any other EventParam type.
    /// </summary>
    public class EventParamAchievement : EventManager.EventParam
    {
        public string achievement;
        public VoidVoidDelegate achievement_delete;

        public void SetInfo(string achievement_, VoidVoidDelegate achievement_delete_)
        {
            achievement = achievement_;
            achievement_delete = achievement_delete_;
        }
    }

    private NGUIContainer ui_container;

    private const string LB_ACHIEVEMENT = "LabelAchievement";
    private const string BT_ACHIEVEMENT = "ImmediatelyGoButton";
    private const string BT_CLOSE = "CloseButton";
    private const string TS_FRAME = "SpriteFrame";

    /// <summary>
    /// Callback from the latest open event, run by the go button; cleared in EventClose.
    /// </summary>
    private VoidVoidDelegate achievement_delete = null;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        UILabel lb_achievement = ui_container.GetNGUI<UILabel>(LB_ACHIEVEMENT);
        // The go button requests the close event first and then runs the stored callback, if one
        // was supplied.
        ui_container.GetNGUI<UIButton>(BT_ACHIEVEMENT).onClick.Add(new EventDelegate(() =>
        {
            EventManager.instance.CreateEventRegister((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_ACHIEVEMENT_CLOSE, EventManager.eEventDisseminate.None);
            if (achievement_delete != null)
            {
                achievement_delete();
            }
        }));
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(() =>
        {
            EventManager.instance.CreateEventRegister((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_ACHIEVEMENT_CLOSE, EventManager.eEventDisseminate.None);
        }));

        TweenScale ts_frame = ui_container.GetNGUI<TweenScale>(TS_FRAME);

        EventManager.EventObject event_object = null;
        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_ACHIEVEMENT_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_ACHIEVEMENT_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);
    }

    private void EventOpen(EventManager.EventParam param_)
    {
        EventParamAchievement param = param_ as EventParamAchievement;
        if (param == null)
        {
            return;
        }
        gameObject.SetActive(true);
        ui_container.GetNGUI<UILabel>(LB_ACHIEVEMENT).text = param.achievement;
        achievement_delete = param.achievement_delete;

        // Cancelling the pending close means a second open within 12 seconds restarts the
        // countdown instead of closing the new banner early.
        if (IsInvoking("InvokeClosePanel"))
        {
            CancelInvoke("InvokeClosePanel");
        }
        Invoke("InvokeClosePanel", 12f);

        // Resetting before playing makes the pop-in scale animation replay from its start on every
        // open, even if the previous one had not finished.
        ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();

        ui_container.GetNGUI<UILabel>("Frame/SpriteFrame/SpriteHeadline/Label").text = CommonMethod.GetLocalText("IDS_Notice6_MissionComp");	//"업적 달성!";
		ui_container.GetNGUI<UILabel>("Frame/SpriteFrame/ImmediatelyGoButton/Label").text = CommonMethod.GetLocalText("IDS_Fast_Btn_Go");	//"바로가기";
	}
    private void EventClose(EventManager.EventParam param_)
    {
        achievement_delete = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Target of the Invoke in EventOpen; it closes through the event system rather than directly,
    /// so EventClose still does the cleanup.
    /// </summary>
    private void InvokeClosePanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_ACHIEVEMENT_CLOSE, EventManager.eEventDisseminate.None);
    }
}
#endregion
