/*
 * Shows a timed unlock notice whose description text arrives through the Open event. Awake
 * registers Open and Close handlers on the Event_Info channel, preconfigures the frame's fade
 * tween and hides the effect object. Opening activates the panel, fills the label, restarts the
 * fade and schedules an automatic close. The close button and the timer both raise the Close event
 * rather than hiding the panel themselves, so EventClose is the common path that hides the panel
 * and effect and clears SupportManager.IsUnlockPush. UnlockEventClick instead jumps to the UI
 * event SupportManager reports and hides the panel directly.
 */
using UnityEngine;

public class UI_PanelUnLock
    : MonoBehaviour
{
    /// <summary>
    /// Payload for the Open event; EventOpen ignores any parameter that is not this type.
    /// </summary>
    public class EventParamUnLock : EventManager.EventParam
    {
        public string unlock;

        public void SetInfo(string unlock_)
        {
            unlock = unlock_;
        }
    }

    private NGUIContainer ui_container;



    const string LB_DESC = "LabelDesc";

    const string BT_CLOSE = "CloseButton";
    const string TS_FRAME = "SpriteFrame";

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_DESC);

        // Raises the Close event instead of hiding here, so a button close and a timed close share
        // the same EventClose path.
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate ()
            {
                EventManager.instance.CreateEventRegister((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockEvent_Close);
            }));

        ui_container.GetNGUI<TweenAlpha>(TS_FRAME);
        // The tween stays disabled until EventOpen enables it; once running it waits 1 second,
        // then fades the frame from 0 to 1 over 0.5 seconds.
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).enabled=false;
      
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).delay = 1f;
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).duration = 0.5f;
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).from = 0f;
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).to = 1f;

       

        ui_container.GetNGUI<UILabel>("Frame/SpriteFrame/SpriteHeadline/Label").text = CommonMethod.GetLocalText("IDS_Notice7_ContentUnlock");

        // Both handlers are keyed on the UI_Common type hash and bound to this panel's gameObject.
        EventManager.EventObject obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockEvent_Open, this.gameObject);
        obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, EventOpen, true);

        obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockEvent_Close, this.gameObject);
        obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, EventClose, true);


        // Can be null; Display_SlotFX checks before toggling it.
        slotFX = this.transform.Find("Frame/FX_UI_UnLock002"); 


        Display_SlotFX(false);
    }

    Transform slotFX;

    void EventOpen(EventManager.EventParam param_)
    {
        EventParamUnLock param = param_ as EventParamUnLock;
        if (param == null)
        {
            return;
        }

        this.gameObject.SetActive(true);

        ui_container.GetNGUI<UILabel>(LB_DESC).text = param.unlock;

        // Cancelling first restarts the 12-second window: a second open at 10 s moves the
        // automatic close from 12 s to 22 s.
        if (this.IsInvoking("InvokeClosePanel"))
            this.CancelInvoke("InvokeClosePanel");

        this.Invoke("InvokeClosePanel",12f);


        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).enabled = true;
        // Resetting before playing makes every open fade from alpha 0, even if a previous fade was
        // mid-way.
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TS_FRAME).PlayForward();

        Display_SlotFX(true);
    }
    void EventClose(EventManager.EventParam param_)
    {
        //해당 함수를 호출받고 창 닫고 
        Display_SlotFX(false);
        this.gameObject.SetActive(false);
        SupportManager.instance.IsUnlockPush = false;
    }


    /// <summary>
    /// Timer target; it raises the Close event so the usual close steps run.
    /// </summary>
    void InvokeClosePanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockEvent_Close);
    }

    public void Display_SlotFX(bool bVisible)
    {
        if (slotFX != null)
            slotFX.gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// Reads the target UI event ID from SupportManager before CloseUIAll runs, then dispatches it
    /// through UI_MainCategory; nothing is dispatched when UI_MainCategory is absent, but the panel
    /// still hides.
    /// </summary>
    public void UnlockEventClick()
    {
        LogMgr.Log(LogEnum.Default, "Event!!!!!");

        if (UI_MainCategory.instance != null)
        {      
            int mainEventID = SupportManager.instance.GetUIEventID();

            SupportManager.instance.CloseUIAll();

            UI_MainCategory.instance.ExecuteEvent((eEventDelegate)mainEventID);

            // Only for event ID 13, the single-dungeon check start and end are called back to back
            // after dispatch.
            if (mainEventID == 13)
            {
                SupportManager.instance.SingleDungeonCheckStart();
                SupportManager.instance.SingleDungeonCheckEnd();
            }

            if (AlarmMessageManager.instance != null)
            {
                //경고신호 끄기
                AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_UNLOCK);
            }
        }
        // Same hide steps as EventClose, performed directly rather than through the Close event.
        Display_SlotFX(false);
        this.gameObject.SetActive(false);
        SupportManager.instance.IsUnlockPush = false;
    }



}
