/*
 * Draw-result screen. When opened, it shows or hides its exit button from a bool param, sets the
 * single-fail check and opens the ADEVENTURE_FAIL popup. Closing that popup clears the check and
 * posts UI_BUTTON_EXIT, the same event the exit button sends. The INIT and UI_CLOSE_STAGE_DRAW
 * events hide the screen.
 */
using UnityEngine;

public class UI_InGameStageDraw : MonoBehaviour
{
	private NGUIContainer		ui_container;

	private const string		BT_EXIT = "ExitButton";


	// -------------------------------------------------------------------- //
	void	Awake()
	{
		// Handlers are registered in Awake, but ui_container is built only in Start, so
		// EventOpenStageDrawUI needs Start to have run first.
		RegisterEvent();
	}
	void	Start()
	{
		ui_container = new NGUIContainer(this.transform);
		ui_container = new NGUIContainer(this.transform);
		ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(delegate
		{
			EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_EXIT, EventManager.eEventDisseminate.None);
		}));
	}


	// -------------------------------------------------------------------- //
	private	void	RegisterEvent()
	{
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject );
		event_object.SetEventFunc( typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventCloseStageDrawUI, true );
		
		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_OPEN_STAGE_DRAW, gameObject );
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventOpenStageDrawUI, true);
		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_CLOSE_STAGE_DRAW, gameObject );
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventCloseStageDrawUI, true);
	}

	// -------------------------------------------------------------------- //
	void	EventOpenStageDrawUI( EventManager.EventParam event_param_ )
	{
		// The param must be a boxed bool. True keeps the exit button visible; false hides it, and
		// the popup still opens.
		ui_container.GetNGUI<UIButton>(BT_EXIT).gameObject.SetActive( (bool)event_param_.param );
		gameObject.SetActive( true );
		SupportManager.instance.SetSingleFailCheck(true);
		// CloseEvent is handed to the popup as its callback.
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ADEVENTURE_FAIL, new EventDelegate(CloseEvent), null);
	}
	/// <summary>
	/// Clears the check set on opening, then leaves the same way the exit button does.
	/// </summary>
	void	CloseEvent()
	{
		SupportManager.instance.SetSingleFailCheck(false);
		EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_BUTTON_EXIT, EventManager.eEventDisseminate.None);
	}
	void	EventCloseStageDrawUI( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( false );
	}
}
