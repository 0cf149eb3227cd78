/*
 * Stage-clear banner that is hidden on the game's INIT event and on UI_CLOSE_STAGE_CLEAR. It is
 * shown on UI_OPEN_STAGE_CLEAR together with the mission-clear sound and a vibration. Awake
 * registers these handlers and then fills in the localized clear text.
 */
using UnityEngine;

public class UI_InGameStageClear : MonoBehaviour
{
	// -------------------------------------------------------------------- //
	void	Awake()
	{
		RegisterEvent();
		LocalTextSetting();
	}


	// -------------------------------------------------------------------- //
	private	void	RegisterEvent()
	{
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject );
		// Hooking the close handler to INIT hides the banner on each game initialization.
		event_object.SetEventFunc( typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventCloseStageClearUI, true );
		
		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_OPEN_STAGE_CLEAR, gameObject );
		event_object.SetEventFunc( typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventOpenStageClearUI, true );

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_CLOSE_STAGE_CLEAR, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventCloseStageClearUI, true);
	}


	// -------------------------------------------------------------------- //
	private	void	LocalTextSetting()
	{
		// LabelClear is optional; without it the text step is skipped and nothing else changes.
		if(transform.Find("LabelClear")) transform.Find("LabelClear").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Battle_Win");
	}


	// -------------------------------------------------------------------- //
	void	EventOpenStageClearUI( EventManager.EventParam event_param_ )
	{
		// The sound starts before the object is activated; the vibration comes after activation.
		SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_CLEAR, false, false);
		gameObject.SetActive( true );

		CommonMethod.CallVibrate();
	}		
	
	void	EventCloseStageClearUI( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( false );
	}
}
