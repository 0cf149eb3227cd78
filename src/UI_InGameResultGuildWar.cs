/*
 * Runs the guild war result screen: it shows itself on the RESULT state or when a popup finishes
 * opening, and hides on the opposite events. On show it passes the stage result straight to the
 * UI_SequenceManager on the same GameObject and activates it, with no tween or delay. Its one
 * button raises the stage-select event.
 */
using UnityEngine;

public class UI_InGameResultGuildWar : MonoBehaviour
{
    UI_SequenceManager sequence_manager;
    NGUIContainer ui_container;

    const string BT_EXIT = "btn_exit";

    void Awake()
    {
        sequence_manager = GetComponent<UI_SequenceManager>();
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(() =>
        {
            EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_STAGE_SELECT_SCENE_GO, EventManager.eEventDisseminate.None);
        }));

        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject			EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED, gameObject);

        // On the same state-changed object, RESULT with flag true maps to EventActivate and with
        // false to EventInActivate.
        EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventActivate, true);
        EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventInActivate, false);

        EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_OPEN_FINISHED, gameObject);
        EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventActivate, true);

        EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_CLOSE_FINISHED, gameObject);
        EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventInActivate, true);

        // Lets the high-level-item tooltip event reach the high-rank sequence through
        // EventChangeToHighLevelItem.
        EventManager.EventObject EventCallbackChangeHighLevelItem = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_CHANGE_STATE_HIGH_LEVEL_ITEM_TOOLTIP, gameObject);

        EventCallbackChangeHighLevelItem.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventChangeToHighLevelItem, true);
    }

    void EventActivate(EventManager.EventParam param_)
    {
        gameObject.SetActive(true);

        if (sequence_manager != null)
        {
            // A payload that is not a StageResultInfo is passed to SetData as null.
            CommonClass.StageResultInfo result_info = param_.param as CommonClass.StageResultInfo;

            sequence_manager.SetData(result_info, true);
            sequence_manager.Activate();
        }
    }

    void EventInActivate(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }

    void EventChangeToHighLevelItem(EventManager.EventParam param_)
    {
        // Does nothing without a sequence manager or when the high-rank sequence has another type;
        // otherwise the tooltip is shown before the list is arranged.
        if (sequence_manager == null) return;
        UI_ResultGetHighRank rankUI = sequence_manager.Instance.GetSuequence(E_Result_Sequence.CHANGE_HIGH_RANK) as UI_ResultGetHighRank;
        if (rankUI == null) return;

        rankUI.ShowEquipItem_Tooltop();
        rankUI.ArrangeList();
    }
}
