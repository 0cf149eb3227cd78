using UnityEngine;

public class UI_StoreScrollView : MonoBehaviour
{
	void Awake ()
	{
		EventManager.EventObject e_obj;
		e_obj = EventManager.instance.CreateEventObject (12, 0,
            gameObject);
		// Same event on channels 0 and 2; the trailing flag picks the state it reacts to, so true
		// shows the view and false hides it.
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (true);
		}, true);

		e_obj = EventManager.instance.CreateEventObject (12, 0,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (false);
		}, false);

		e_obj = EventManager.instance.CreateEventObject (12, 2,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (true);
		}, true);

		e_obj = EventManager.instance.CreateEventObject (12, 2,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (false);
		}, false);
	}
}
