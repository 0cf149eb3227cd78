/*
 * Result screen with an exit button and a lobby button that post UI_BUTTON_EXIT and
 * UI_BUTTON_GOTO_LOBBY on GE_IN_GAME_UI. Its handlers follow the same pattern as the other result
 * screens. The INIT event toggles it for the RESULT state, and the open and close result-end
 * events show and hide it. Showing passes the stage result to the UI_SequenceManager on this
 * object and starts it. UI_TO_HIGH_RANK_ITEM refreshes the high-rank step of that sequence.
 */
using UnityEngine;

public class UI_InGameResultWayOfAsceticism : MonoBehaviour
{
	private UI_SequenceManager  sequence_manager;
	
	private NGUIContainer		ui_container;

	/// <summary>
	/// The button found at btn_NextStage is wired in Awake to post UI_BUTTON_EXIT, not a next-stage
	/// event.
	/// </summary>
	private const string		BT_EXIT = "btn_NextStage";
	private const string		BT_LOBBY = "btn_Exit_lobby";


	// ------------------------------------------------ //
	void	Awake()
	{
		sequence_manager = GetComponent<UI_SequenceManager>();

		ui_container = new NGUIContainer(this.transform);
		ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_EXIT, EventManager.eEventDisseminate.None );
		}));
		ui_container.GetNGUI<UIButton>(BT_LOBBY).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_GOTO_LOBBY, EventManager.eEventDisseminate.None );
		}));

		RegisterEvent();
	}


	// ------------------------------------------------ //
	private void	RegisterEvent()
	{
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject );
		// The INIT key holds EventActivate with flag true and EventInActivate with flag false,
		// both for the RESULT state.
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventActivate, true);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventInActivate, false);

		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_OPEN_STAGE_RESULT_END, gameObject );
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventActivate, true);
		
		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_CLOSE_STAGE_RESULT_END, gameObject );
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventInActivate, true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_TO_HIGH_RANK_ITEM, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventChangeToHighLevelItem, true);
	}


	// --------------------------------------------- //
	private void	EventActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);
		
		if (sequence_manager != null)
		{
			CommonClass.StageResultInfo		result_info = param_.param as CommonClass.StageResultInfo;
			// The cast gives null for any other param type, and that null is still passed to
			// SetData. The panel opens even without a sequence component.
			sequence_manager.SetData( result_info, true );
			sequence_manager.Activate();
		}
	}
	private void	EventInActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}


	// --------------------------------------------- //
	private void	EventChangeToHighLevelItem(EventManager.EventParam param_)
	{
		if (sequence_manager == null)
		{
			return;
		}

		// A missing CHANGE_HIGH_RANK step, or one of another type, makes the handler return with
		// nothing refreshed.
		UI_ResultGetHighRank	result_item = sequence_manager.Instance.GetSuequence(E_Result_Sequence.CHANGE_HIGH_RANK) as UI_ResultGetHighRank;
		if (result_item == null)
		{
			return;
		}

		result_item.ShowEquipItem_Tooltop();
		result_item.ArrangeList();
	}
}
