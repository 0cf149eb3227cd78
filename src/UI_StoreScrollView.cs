/*
 * Shows or hides this scroll view's GameObject in response to store events. Awake registers four
 * handlers, a show and a hide for each of InitStore and SetMenuTypeButton, all on state 1 under
 * the UI_StoreManager type-hash key.
 */
using UnityEngine;

public class UI_StoreScrollView : MonoBehaviour
{
	void Awake ()
	{
		EventManager.EventObject e_obj;
		e_obj = EventManager.instance.CreateEventObject ((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.InitStore,
            gameObject);
		// Same event on InitStore and SetMenuTypeButton; the trailing flag picks the state it reacts to, so true
		// shows the view and false hides it.
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (true);
		}, true);

		e_obj = EventManager.instance.CreateEventObject ((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.InitStore,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (false);
		}, false);

		// This pair repeats the InitStore pair for SetMenuTypeButton, so visibility is decided
		// again each time that event fires, not only when the store is first set up.
		e_obj = EventManager.instance.CreateEventObject ((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (true);
		}, true);

		e_obj = EventManager.instance.CreateEventObject ((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton,
            gameObject);
		e_obj.SetEventFunc ((int)typeof(UI_StoreManager).GetHashCode (), 1, (EventManager.EventParam param_) => {
			gameObject.SetActive (false);
		}, false);
	}
}
