/*
 * Result screen whose title and repeat/next button captions can be rewritten by a
 * UI_SET_TEXT_RESULT event carrying EventParamInGameResult. It shares the show, hide and high-rank
 * handlers of the other result screens. Showing it also switches off the escape button and marks
 * the single result open. For ordeal stages, showing it displays the next button only when the
 * starting floor has a following stage. Hiding sets the SupportManager flags back, and the four
 * buttons post exit, lobby, repeat and next events on GE_IN_GAME_UI.
 */
using UnityEngine;
using System;

public class UI_InGameResultTypeB : MonoBehaviour
{
	// Sub key of the event InGameOrdeal sends to move the result to the next floor.
	public enum eEventSubType
	{
		SetInfo_NextFloor = 0,
	}

	private UI_SequenceManager sequence_manager;

	private NGUIContainer ui_container;

	private const string BT_EXIT = "btn_01";
	private const string BT_LOBBY = "btn_02";
	private const string BT_REPEAT = "btn_03";
	private const string BT_NEXT = "btn_04";
	
	/// <summary>
	/// The paths are relative to this object; the repeat and next labels sit inside the btn_03 and
	/// btn_04 buttons wired above.
	/// </summary>
	private const string LB_TITLE = "Title_Group/label_title";
	private const string LB_REPEAT = "btn_03/spt_ButtonBackground/Text";
	private const string LB_NEXT = "btn_04/spt_ButtonBackground/Text";


	// ------------------------------------------------ //
	private void Awake()
	{
		sequence_manager = GetComponent<UI_SequenceManager>();

		ui_container = new NGUIContainer(this.transform);
		ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_EXIT, EventManager.eEventDisseminate.None);
		}));
		ui_container.GetNGUI<UIButton>(BT_LOBBY).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_GOTO_LOBBY, EventManager.eEventDisseminate.None);
		}));
		ui_container.GetNGUI<UIButton>(BT_REPEAT).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_REPEAT, EventManager.eEventDisseminate.None);
		}));
		ui_container.GetNGUI<UIButton>(BT_NEXT).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_NEXT, EventManager.eEventDisseminate.None);
		}));


		//check valid result ui
		ui_container.GetNGUI<UILabel>(LB_TITLE);
		ui_container.GetNGUI<UILabel>(LB_REPEAT);
		ui_container.GetNGUI<UILabel>(LB_NEXT);

		RegisterEvent();
	}


	// ------------------------------------------------ //
	private void RegisterEvent()
	{
		EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject);
		// One INIT key, two handlers for the RESULT state, separated only by the final flag: true
		// activates, false deactivates.
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventActivate, true);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventInActivate, false);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_OPEN_STAGE_RESULT_END, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventActivate, true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_CLOSE_STAGE_RESULT_END, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventInActivate, true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_TO_HIGH_RANK_ITEM, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventChangeToHighLevelItem, true);

		// Caption changes come in on their own event, apart from the show and hide events.
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_SET_TEXT_RESULT, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventSetResultUI, true);
	}

	// ------------------------------------------------ //
	private void EventActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);

		// -- Result Sequence Init & Run
		if (sequence_manager != null)
		{
			CommonClass.StageResultInfo result_info = param_.param as CommonClass.StageResultInfo;

			// A param that is not a StageResultInfo reaches SetData as null, with no warning
			// logged.
			sequence_manager.SetData(result_info, true);
			sequence_manager.Activate();
		}

		SupportManager.instance.EscapeButtonState = false;
		SupportManager.instance.SingleResultIsOpen(true);

		// Next-button visibility is decided only for ORDEAL stages; other stage types keep
		// whatever state the button last had.
		if (InGameManager.instance.GetSingleStageType.Equals(E_StageEventType.ORDEAL))
		{
			//여기서 확인하고 활성화 / 비활성화
			int next_id = UI_TowerOfOrdealData.GetStartingFloorInfo().table_data.NextStage;
			// A NextStage of 0 hides the next button; any other id shows it.
			if (next_id == 0)
			{
				//결과화면이니 비활성화만 해주자
				ui_container.GetNGUI<UIButton>(BT_NEXT).gameObject.SetActive(false);
			}
			else
			{
				ui_container.GetNGUI<UIButton>(BT_NEXT).gameObject.SetActive(true);
			}
		}
	}
	private void EventInActivate(EventManager.EventParam param_)
	{
		// Reverses the two SupportManager flags set in EventActivate, then hides the screen.
		SupportManager.instance.EscapeButtonState = true;
		SupportManager.instance.SingleResultIsOpen(false);

		gameObject.SetActive(false);
	}


	// ------------------------------------------------ //
	private void EventChangeToHighLevelItem(EventManager.EventParam param_)
	{
		if (sequence_manager == null)
		{
			return;
		}

		// Returns without change unless the CHANGE_HIGH_RANK step exists and is a
		// UI_ResultGetHighRank.
		UI_ResultGetHighRank result_item = sequence_manager.Instance.GetSuequence(E_Result_Sequence.CHANGE_HIGH_RANK) as UI_ResultGetHighRank;
		if (result_item == null)
		{
			return;
		}

		result_item.ShowEquipItem_Tooltop();
		result_item.ArrangeList();
	}
	/// <summary>
	/// Payload for UI_SET_TEXT_RESULT. SetInfo returns the same instance, so the object can be
	/// filled and passed in one expression.
	/// </summary>
	public class EventParamInGameResult : EventManager.EventParam
	{
		public string title;
		public string repeat;
		public string next;
		public EventParamInGameResult SetInfo(string title_, string repeat_, string next_) { title = title_; repeat = repeat_; next = next_; return this; }
	}
	private void EventSetResultUI(EventManager.EventParam param_)
	{
		// Any other parameter type makes this cast null, and the labels then stay unchanged.
		EventParamInGameResult param = param_ as EventParamInGameResult;

		if (param == null)
		{
			return;
		}

		// Each field is assigned as given, so a null string replaces the current text rather than
		// keeping it.
		ui_container.GetNGUI<UILabel>(LB_TITLE).text = param.title;
		ui_container.GetNGUI<UILabel>(LB_REPEAT).text = param.repeat;
		ui_container.GetNGUI<UILabel>(LB_NEXT).text = param.next;
	}
}
