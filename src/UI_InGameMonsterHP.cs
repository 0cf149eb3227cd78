/*
 * Collects monster HP bars as children of this object when the attach event arrives; the detach
 * handler leaves them in place.
 */
using UnityEngine;

public class UI_InGameMonsterHP : MonoBehaviour
{
	private NGUIContainer ui_container = null;

	public void Awake()
	{
		///////////////////////////////////
		// Events
		///////////////////////////////////

		EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_AttachMonsterHP, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventAttachHP), true);
		event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_DetachMonsterHP, this.gameObject);
		event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventDetachHP), true);
	}

	public void EventAttachHP( EventManager.EventParam event_param_ ) {
		// A param that is not a GameObject is ignored.
		GameObject go = event_param_.param as GameObject;
		if( go == null )
			return;

		go.transform.parent = this.transform;
		// Setting parent keeps the world scale, which changes localScale under this transform;
		// resetting it to one makes the bar take this object's scale.
		go.transform.localScale = Vector3.one;
	}

	public void EventDetachHP( EventManager.EventParam event_param_ ) {
	}
}
