/*
 * Raises the skill-init event on click with a null parameter, so listeners get the signal with no
 * payload.
 */
using UnityEngine;

public class UI_SkillInitBtn : MonoBehaviour {

	void Start () {}
	void Update () {}

	public void CreateEventOnClick() {
		EventManager.Event e = EventManager.instance.CreateEvent(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill_Init,
			EventManager.eEventDisseminate.None);
		
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = null;

		EventManager.instance.RegisterEvent(e);		
	}
}
