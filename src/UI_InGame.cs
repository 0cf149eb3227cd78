/*
 * Drives the in-game UI root's fade and the hiding of cutscene-tagged objects from events in the
 * InGame group. Awake registers two handlers with EventManager for this game object. Start gathers
 * the objects tagged CutsceneHideObject, and the enable handler later toggles exactly those
 * gathered objects. The nested parameter class carries the direction and length of a fade to the
 * alpha handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_InGame : MonoBehaviour
{
	// The in-game UI events under the names the stage scripts use: sent under the in-game main key,
	// with InGameManager.InGameEvent's numbers.
	public const int emitter = EventGroup.InGame;

	/// <summary>
	/// lock_input, char_input and action all hold the same EventID value, so they are
	/// interchangeable as numbers and one switch cannot use more than one of them as case labels.
	/// </summary>
	public static class event_type
	{
		public const int visible_play_time = 13;     // SetTimer
		public const int stage_info = 16;            // SetStageInfo
		public const int alpha = EventID.Event_InGame_PlayAlpha;
		public const int lock_input = EventID.Event_InGame_EnablePlayUI;
		public const int char_input = EventID.Event_InGame_EnablePlayUI;
		public const int action = EventID.Event_InGame_EnablePlayUI;
	}

	/// <summary>
	/// Set_Game_StageInfo_Info and Set_Game_StageInfo_Info_Visible share one value, so they compare
	/// equal and ToString may give either name.
	/// </summary>
	public enum eEventSubType
	{
		Set_Game_StageInfo_Info = event_type.stage_info,
		Set_Game_StageInfo_Info_Visible = event_type.stage_info,
		Set_Alpha = event_type.alpha,
	}

	private NGUIContainer ui_container = null;
	private const string TA_UI = "UI";
	
    // <UIObject를 숨기기 위해 기록>
	private List<GameObject> lst_hideObject = new List<GameObject>();
	// </UIObject를 숨기기 위해 기록>
	
	private void Awake()
	{
		ui_container = new NGUIContainer(this.transform);
		// The TweenAlpha lookup is done once here, before any event arrives; its result is not
		// kept in a field.
		ui_container.GetNGUI<TweenAlpha>(TA_UI);

		///////////////////////////////////
		// Events
		///////////////////////////////////
		
		EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_PlayAlpha, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventPlayAlpha), true);
		event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_EnablePlayUI, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventEnablePlayUI), true);
	}
	
	/// <summary>
	/// Only objects carrying the tag when Start runs are gathered, and FindGameObjectsWithTag
	/// returns active ones only, so anything created or activated later is never toggled.
	/// </summary>
	private void Start()
    {
		// <UIObject를 숨기기 위해 기록>
		lst_hideObject.InsertRange(0, GameObject.FindGameObjectsWithTag("CutsceneHideObject"));
        // </UIObject를 숨기기 위해 기록>
	}
	
	///////////////////////////////////////////////////////
	// Event
	///////////////////////////////////////////////////////
	
	private void EventPlayAlpha( EventManager.EventParam param_ )
	{
		// A parameter of any other type is ignored.
		EventParamUIIngamePlayAlpha event_param_ = param_ as EventParamUIIngamePlayAlpha;
		if( event_param_==null )
			return;
		
		// Duration is set before playing so the new time applies to this run. Example: forward
		// with time 0.5 restarts from the start value and fades over half a second, while reverse
		// plays back from the tween's current point without resetting.
		ui_container.GetNGUI<TweenAlpha>(TA_UI).duration = event_param_.time;
		if( event_param_.forward ) {
			ui_container.GetNGUI<TweenAlpha>(TA_UI).ResetToBeginning();
			ui_container.GetNGUI<TweenAlpha>(TA_UI).PlayForward();
		}
		else {
			ui_container.GetNGUI<TweenAlpha>(TA_UI).PlayReverse();
		}
	}
	
	private void EventEnablePlayUI( EventManager.EventParam param_ )
	{
		// <UIObject를 숨기기 위해 기록>
		for (int ii=0 ; ii< lst_hideObject.Count ; ++ii)
		{
			if (lst_hideObject[ii] != null)
            {
				// param_.param must be a boxed bool, because null or any other type makes the
				// unboxing throw. Null entries, including destroyed objects, are skipped.
				lst_hideObject[ii].SetActive((bool)param_.param);
            }
		}
        // </UIObject를 숨기기 위해 기록>
	}
	
	///////////////////////////////////////////////////////
	// Class
	///////////////////////////////////////////////////////
	
	public class EventParamUIIngamePlayAlpha : EventManager.EventParam
	{
		public bool forward;
		public float time;
		
		public EventParamUIIngamePlayAlpha()
		{
			
		}
		
		public void SetInfo( bool forward_ ,
		                  float time_ )
		{
			forward = forward_;
			time = time_;
		}
	}
}
