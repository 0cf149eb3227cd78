/*
 * Runs the adventure result screen: it shows itself when the in-game state reaches RESULT or when
 * a popup finishes opening, hides on the opposite events, replays its intro tweens, and after a
 * short delay fires the crash effect and hands the stage result to the UI_SequenceManager on the
 * same GameObject. Its exit buttons raise stage-select and lobby events, and the high-level-item
 * tooltip event is forwarded to the high-rank sequence.
 */
using UnityEngine;
using System.Collections;

public class UI_InGameResultAdventure : MonoBehaviour
{
	UI_SequenceManager	sequence_manager;
	NGUIContainer		ui_container;

	const string		BT_EXIT				= "btn_Exit_stageSelect";
	const string		BT_LOBBY			= "btn_Exit_lobby";

    /// <summary>
    /// Each path holds both a TweenPosition and a TweenAlpha, so the TP and TA constants name the
    /// same child and differ only by component type.
    /// </summary>
    const string TP_STAR_BACK = "spt_Top_Star_Back";
    const string TA_STAR_BACK = "spt_Top_Star_Back";
    const string TP_RESULT_BACK = "spt_Info_Result_Back";
    const string TA_RESULT_BACK = "spt_Info_Result_Back";

    Transform   fx_crush;

	void Awake()
	{
		sequence_manager = GetComponent<UI_SequenceManager>();
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_STAGE_SELECT_SCENE_GO, EventManager.eEventDisseminate.None);
		}));

		ui_container.GetNGUI<UIButton>(BT_LOBBY).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_TO_LOBBY_SCENE, EventManager.eEventDisseminate.None);
		}));

        ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK);
        ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK);
        ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK);
        ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK);

        // Optional effect child; Find returns null when it is missing, and the coroutine then
        // skips the effect and its sound.
        fx_crush = transform.Find("FX_UI_ResultBar001");
        
		RegisterEvent();
	}

	void RegisterEvent()
	{
		EventManager.EventObject			EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED, gameObject);

		// Both calls use the RESULT state on one event object, EventActivate with the flag true
		// and EventInActivate with false.
		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventActivate, true);
		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventInActivate, false);

		EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_OPEN_FINISHED, gameObject);

		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventActivate, true);

		EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_CLOSE_FINISHED, gameObject);

		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventInActivate, true);

        EventManager.EventObject EventCallbackChangeHighLevelItem = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_CHANGE_STATE_HIGH_LEVEL_ITEM_TOOLTIP, gameObject);

        EventCallbackChangeHighLevelItem.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventChangeToHighLevelItem, true);
	}

	void EventActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);

        // Resetting before PlayForward makes every activation replay the tweens from their start
        // rather than leaving them at their end.
        ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK).ResetToBeginning();
        ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK).ResetToBeginning();

        ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK).PlayForward();
        ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK).PlayForward();
        ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK).PlayForward();
        ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK).PlayForward();

        // Started after SetActive(true) because Unity cannot start a coroutine on an inactive
        // GameObject; deactivating the object before the 0.4 second wait ends stops it.
        StartCoroutine(Wait_for_a_while(param_));
	}

    IEnumerator Wait_for_a_while(EventManager.EventParam param_)
	{
        yield return new WaitForSeconds(0.4f);

        if (sequence_manager != null)
        {
            // An as-cast, so a payload of another type reaches SetData as null.
            CommonClass.StageResultInfo resultInfo = param_.param as CommonClass.StageResultInfo;

            if (fx_crush != null)
            {
                fx_crush.gameObject.SetActive(true);
                
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_CRASH, false), 0.0f);
            }

            sequence_manager.SetData(resultInfo, true);
            sequence_manager.Activate();
        }
    }

	void EventInActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Returns early when there is no sequence manager or the CHANGE_HIGH_RANK sequence is not a
    /// UI_ResultGetHighRank; otherwise shows its tooltip, then rearranges its list.
    /// </summary>
    void EventChangeToHighLevelItem(EventManager.EventParam param_)
    {
        if (sequence_manager == null) return;
        UI_ResultGetHighRank rankUI = sequence_manager.Instance.GetSuequence(E_Result_Sequence.CHANGE_HIGH_RANK) as UI_ResultGetHighRank;
        if (rankUI == null) return;

        rankUI.ShowEquipItem_Tooltop();
        rankUI.ArrangeList();
    }
}
