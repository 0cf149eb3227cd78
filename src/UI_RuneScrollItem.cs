/*
 * Shows one rune's name, level and description in a scroll-list entry. On click it raises a
 * rune-clicked event that carries this entry's GameObject, so the owning list can find the entry's
 * position.
 */
using UnityEngine;

public class UI_RuneScrollItem : MonoBehaviour {

	private UILabel label_name_lv;
	private UILabel label_desc;

	
	void Awake () {
		// Children are found by name, so the prefab must contain both labels or GetComponent is
		// called on a null Transform.
		label_name_lv = transform.Find("Label Name Lv").GetComponent<UILabel>();
		label_desc = transform.Find("Label Rund Desc").GetComponent<UILabel>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void CreateEventOnClick() {
		EventManager.Event e = EventManager.instance.CreateEvent(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Rune_Clicked,
			EventManager.eEventDisseminate.None);
		
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = gameObject;

		EventManager.instance.RegisterEvent(e);		
	}

	public void SetInfo(stRuneInfo info) {
		// For example, name "Fire" with lv 3 shows "Fire - Lv3".
		label_name_lv.text = info.name + " - Lv" + info.lv;
		label_desc.text = info.desc;
	}

}
