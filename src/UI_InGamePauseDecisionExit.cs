/*
 * Drives the pause popup's two buttons and its own visibility: Awake binds Continue to the common
 * close-by-self event and Give Up to the single-stage gave-up event, subscribes to three in-game
 * events, and sets both button captions from localized text.
 */
using UnityEngine;

public class UI_InGamePauseDecisionExit : MonoBehaviour
{
	NGUIContainer		ui_container;

	const string		BT_CONTINUE		= "ButtonContinue";
	const string		BT_GIVEUP		= "ButtonGiveUp";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UIButton>(BT_CONTINUE).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_CLOSE_BY_SELF, EventManager.eEventDisseminate.None);
		}));

		ui_container.GetNGUI<UIButton>(BT_GIVEUP).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_END_SINGLE_STAGE_GAVE_UP, EventManager.eEventDisseminate.None);
		}));

		// The object hides on a plain in-game state change and on the base-state change, and shows
		// again when the result-state event arrives.
		EventManager.EventObject             EventCallbackPause = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED, gameObject);
		EventCallbackPause.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventRefreshOff, true);

        EventManager.EventObject EventCallbackResult = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED_RESULT, gameObject);
        EventCallbackResult.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventRefreshOn, true);

        EventManager.EventObject             EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED_BASE, gameObject);
		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventRefreshOff, true);
	
		// Captions are found by full child path and are set once, in Awake.
		ui_container.GetNGUI<UILabel>("Frame/ButtonContinue/Text").text = CommonMethod.GetLocalText("IDS_Continue_Play_botton");
		ui_container.GetNGUI<UILabel>("Frame/ButtonGiveUp/Text").text	= CommonMethod.GetLocalText("IDS_QuestScroll_Button_Giveup");
	}
	
	/// <summary>
	/// Both handlers ignore their parameter and only toggle the GameObject.
	/// </summary>
	void EventRefreshOn(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);
	}
		
	void EventRefreshOff(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
    }
}
