/*
 * Shows one skill's icon, name, level, type and description, with a highlight sprite marking the
 * picked entry. Clicking raises the skill-clicked event with this GameObject and turns the
 * highlight on. Every entry also listens to that event and to two other click events, and turns
 * its own highlight off when the sender is a different object, so picking one entry clears the
 * highlight on the others.
 */
using UnityEngine;

public class UI_SkillScrollItem : MonoBehaviour {

	private UISprite Icon;
	private UISprite effect;
	private UILabel skill_name;
	private UILabel level;
	private UILabel type;
	private UILabel desc;


	
	/// <summary>
	/// Listeners are registered in Awake, so UI_HeroInfoManager.instance must already exist when
	/// the entry is instantiated.
	/// </summary>
	void Awake () {
		Icon = transform.Find("Skill Scroll Item Icon").GetComponent<UISprite>();
		// The highlight is the SpriteOn child under the background; only its active state is
		// toggled.
		effect = transform.Find("Skill Scroll Item BG/SpriteOn").GetComponent<UISprite>();
		skill_name = transform.Find("Label Skill Name").GetComponent<UILabel>();
		level  = transform.Find("Label Skill Level").GetComponent<UILabel>();
		type = transform.Find("Label Skill Type").GetComponent<UILabel>();
		desc = transform.Find("Label Skill Desc").GetComponent<UILabel>();

		EventManager.EventObject e = EventManager.instance.CreateEventObject(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Rune_Clicked,
			gameObject);
		
		e.SetEventFunc(	UI_HeroInfoManager.instance.GetHashCode(), 0, EventOtherItemOnClick, true);


        e = EventManager.instance.CreateEventObject(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill_Clicked,
			gameObject);
		
		e.SetEventFunc(	UI_HeroInfoManager.instance.GetHashCode(), 0, EventOtherItemOnClick, true);

		e = EventManager.instance.CreateEventObject(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Skill_Clicked,
			gameObject);
		
		e.SetEventFunc(	UI_HeroInfoManager.instance.GetHashCode(), 0, EventOtherItemOnClick, true);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetInfo(stSkillInfo info) {
		Icon.spriteName = info.skillicon;
		skill_name.text = info.skillname;
		level.text = info.skilllevel.ToString();
		type.text = info.skilltype;
		desc.text = info.skilldesc;
	}

	public void CreateEventOnClick() {
		EventManager.Event e = EventManager.instance.CreateEvent(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill_Clicked,
			EventManager.eEventDisseminate.None);
		
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = gameObject;

		EventManager.instance.RegisterEvent(e);


		// The sender also gets its own event, but EventOtherItemOnClick sees its own GameObject
		// and leaves this highlight on.
		effect.gameObject.SetActive(true);
	}


	public void EventOtherItemOnClick(EventManager.EventParam event_param_) {
		// The param is cast to GameObject and compared with this entry. Only a different sender
		// clears the highlight, and that includes the rune-clicked and skill-clicked events bound
		// in Awake.
		if((GameObject)(event_param_.param) == gameObject)
			return;

		effect.gameObject.SetActive(false);
	}
}
