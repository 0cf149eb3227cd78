/*
 * Single-stage result screen with four buttons (exit, lobby, repeat, next), each posting its own
 * GE_IN_GAME_UI button event. It registers the same show, hide and high-rank handlers as the other
 * result screens. On showing, it also restarts the star and result background tweens, switches off
 * the escape button and marks the single result as open through SupportManager, then passes the
 * stage result to the sequence through Show. Hiding sets both SupportManager flags back before
 * deactivating, so the two paths stay paired. When the FX_UI_ResultBar001 child exists, showing
 * also plays a crush effect and sound.
 */
using UnityEngine;

public class UI_InGameResultTypeA : MonoBehaviour
{
	private UI_SequenceManager	sequence_manager;

	private NGUIContainer		ui_container;

	private const string		BT_EXIT = "btn_01";
	private const string		BT_LOBBY = "btn_02";
	private const string		BT_REPEAT = "btn_03";
	private const string		BT_NEXT = "btn_04";

	/// <summary>
	/// The position and alpha tweens share one object path; the type argument of GetNGUI picks
	/// which component is used.
	/// </summary>
	private const string		TP_STAR_BACK = "spt_Top_Star_Back";
	private const string		TA_STAR_BACK = "spt_Top_Star_Back";

	private const string		TP_RESULT_BACK = "spt_Info_Result_Back";
	private const string		TA_RESULT_BACK = "spt_Info_Result_Back";


	/// <summary>
	/// Stays null when the FX_UI_ResultBar001 child is absent, and then Show skips both the effect
	/// and its sound.
	/// </summary>
	private Transform fx_crush;


	// ------------------------------------------------ //
	void	Awake()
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


		// The results are discarded here; EventActivate looks up the same components again by
		// name.
		ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK);
		ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK);

		ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK);
		ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK);

		fx_crush = transform.Find("FX_UI_ResultBar001");

		RegisterEvent();
	}


	// ------------------------------------------------ //
	private void	RegisterEvent()
	{
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject);
		// Both handlers hang off the INIT key for the RESULT state and are told apart only by the
		// final flag: true for EventActivate, false for EventInActivate.
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventActivate, true);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.RESULT, EventInActivate, false);
		
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_OPEN_STAGE_RESULT_END, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventActivate, true);
		
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_CLOSE_STAGE_RESULT_END, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventInActivate, true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_TO_HIGH_RANK_ITEM, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventChangeToHighLevelItem, true);

	}


	// ------------------------------------------------ //
	private void	EventActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);

		// -- Result Back Animation Set
		ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK).ResetToBeginning();
		ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK).ResetToBeginning();

		ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK).ResetToBeginning();
		ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK).ResetToBeginning();

		// All four tweens are rewound before any of them plays, so a repeated show starts each
		// animation from its first frame.
		ui_container.GetNGUI<TweenPosition>(TP_STAR_BACK).PlayForward();
		ui_container.GetNGUI<TweenAlpha>(TA_STAR_BACK).PlayForward();

		ui_container.GetNGUI<TweenPosition>(TP_RESULT_BACK).PlayForward();
		ui_container.GetNGUI<TweenAlpha>(TA_RESULT_BACK).PlayForward();
		
		// EventInActivate sets these two back to true and false. Keep both methods in step when
		// adding flags here.
		SupportManager.instance.EscapeButtonState = false;
		SupportManager.instance.SingleResultIsOpen(true);

		Show(param_);
	}

	/// <summary>
	/// Public entry that feeds and starts the sequence without the tweens or SupportManager changes
	/// done in EventActivate. It does nothing when sequence_manager is null.
	/// </summary>
	public void Show(EventManager.EventParam _aaa)
	{
		if (sequence_manager != null)
		{
			CommonClass.StageResultInfo result_info = _aaa.param as CommonClass.StageResultInfo;

			// A missing or mistyped result only logs a warning; the null is still handed to
			// SetData below.
			if (null == result_info)
			{
				LogMgr.LogWarning(LogEnum.Default, "Change Fail. CommonClass.StageResultInfo");
			}

			// -- Boss Target Crush Effect
			if (fx_crush != null)
			{
				// The effect and its sound sit inside the sequence_manager check, so they never
				// play when the sequence component is missing.
				fx_crush.gameObject.SetActive(true);
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_CRASH, false), 0.0f);
			}

			sequence_manager.SetData(result_info, true);
			sequence_manager.Activate();
		}

	}

	private void	EventInActivate(EventManager.EventParam param_)
	{
		// Reverses the SupportManager flags set in EventActivate before the object is hidden.
		SupportManager.instance.EscapeButtonState = true;
		SupportManager.instance.SingleResultIsOpen(false);

		gameObject.SetActive(false);
	}


	// --------------------------------------------- //
	private void	EventChangeToHighLevelItem(EventManager.EventParam param_)
	{
		if (sequence_manager == null)
		{
			return;
		}

		// Only a CHANGE_HIGH_RANK step of type UI_ResultGetHighRank is refreshed; otherwise the
		// handler returns with no change.
		UI_ResultGetHighRank	result_item = sequence_manager.Instance.GetSuequence(E_Result_Sequence.CHANGE_HIGH_RANK) as UI_ResultGetHighRank;
		if (result_item == null)
		{
			return;
		}

		result_item.ShowEquipItem_Tooltop();
		result_item.ArrangeList();
	}
}
