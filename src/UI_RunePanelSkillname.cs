/*
 * A label component that subscribes to event 4/17, keyed by UI_HeroInfoManager's hash code, and
 * shows the skill name from each rune panel payload.
 */
using UnityEngine;

public class UI_RunePanelSkillname : MonoBehaviour
{
	private UILabel skill_name;

	private void Awake()
	{
		skill_name = GetComponent<UILabel>();
	}

	private void Start()
	{
		EventManager.instance.CreateEventObject(4, 17, base.gameObject).SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventSetSkillName);
	}

	private void EventSetSkillName(EventManager.EventParam event_param_)
	{
		// Payloads of any other type leave the label unchanged.
		if (event_param_.param is stRunePanelInfo)
		{
			skill_name.text = ((stRunePanelInfo)event_param_.param).skill_name;
		}
	}
}
