/*
 * Shows the stage-clear victory popup on its open event. It keeps the event parameter so the exit
 * button can run its confirm callback, and it spawns a result effect under itself. The close event
 * destroys that effect, drops the parameter and hides the popup.
 */
using UnityEngine;

public class UI_Popup_Victory : MonoBehaviour {

	/// <summary>
	/// Null when the open event carried another parameter type, and after close; the exit button
	/// then does nothing.
	/// </summary>
	EventParamPopupVictory			data;
	GameObject						fx_victory;
	void Awake()
	{
		RegisterEventObject();
	}
	// Use this for initialization
	void Start () {
	
	}


	private void RegisterEventObject()
	{
		EventManager.EventObject ev = EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_VICTORY_OPEN,
			gameObject);
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.e_UI_State.UI_POPUP, EventOpenPopup);

		ev = EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_VICTORY_CLOSE,
			gameObject);
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.e_UI_State.UI_POPUP, EventClosePopup);
	}

	private void EventOpenPopup(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);

		EventParamPopupVictory ev = event_param_ as EventParamPopupVictory;
		data = ev;

		// The effect is parented to this popup and given its layer. If the prefab fails to load,
		// the popup opens without it.
		object resObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_ResultStageClear", false, false);
		GameObject res = resObj as GameObject;
		if(res != null) 
		{			
			fx_victory = Instantiate(res) as GameObject;
			if(fx_victory != null)
			{
				fx_victory.transform.parent = this.transform;
				fx_victory.transform.localScale = Vector3.one;
				fx_victory.layer = gameObject.layer;
				fx_victory.SetActive(true);
			}
		}

	}

	private void EventClosePopup(EventManager.EventParam event_param_)
	{
		if(fx_victory != null)
		{
			Destroy(fx_victory);
			fx_victory = null;
		}
		data = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the confirm callback only while an open event's parameter with a callback is held.
	/// </summary>
	public void ClickedExitButton()
	{
		if(data != null && data.onConfirmMethod != null)
		{
			data.onConfirmMethod();
		}
	}
}
