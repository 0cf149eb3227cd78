/*
 * Shows one stage node as cleared, current or locked for the selected type and difficulty, plus a
 * marker when it is the selected stage. Clicking raises a WayOfAsceticism stage event carrying
 * stage_id. The state refresh runs on the manager's init event, which is registered in Start.
 */
using UnityEngine;

public class UI_WayOfAsceticismStage : MonoBehaviour
{
	public int stage_id;
	public GameObject effect1;
	public GameObject effect2;
	public GameObject effect3;

	private UIButton button_stage;

	void Awake()
	{
		button_stage = GetComponent<UIButton>();
	}

	void Start()
	{
		RegisterEvent();
	}

	void RegisterEvent()
	{
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.WayOfAsceticism,
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, gameObject);
		eventObj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(),
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, EventInit, true);
	}

	public void CreateEventClicked()
	{
		EventManager.Event setEvent = EventManager.instance.CreateEvent(
			(int)EventManager.eEventType.WayOfAsceticism,
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventClickStage,
			EventManager.eEventDisseminate.None);
		setEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		setEvent.event_param.param = this.stage_id;
		EventManager.instance.RegisterEvent(setEvent);
	}

	private void EventInit(EventManager.EventParam param_)
	{
		// Without effect1 and effect2 the node is left untouched, including effect3 and the button
		// state.
		if (effect1 == null || effect2 == null)
		{
			return;
		}
		int last_reference_id = WayOfAsceticismData.GetLastStageID();
		// When no last stage is recorded, or the viewed difficulty is below the unlocked maximum,
		// adding 100 lifts the reference past the stage ids. For example, last 0 becomes 100, so
		// stage 5 shows as cleared and enabled.
		if (last_reference_id == 0 || WayOfAsceticismData.GetSelectedDifficulty() < WayOfAsceticismData.GetDifficulty())
		{
			last_reference_id += 100;
		}
		// For example, with last stage 3, stage 2 shows effect2 and is enabled, stage 3 shows
		// effect1 and is enabled, and stage 4 shows neither and is disabled.
		if (last_reference_id > stage_id)
		{
			effect1.gameObject.SetActive(false);
			effect2.gameObject.SetActive(true);
			if (button_stage)
			{
				button_stage.isEnabled = true;
			}
		}
		else if (last_reference_id == stage_id)
		{
			effect1.gameObject.SetActive(true);
			effect2.gameObject.SetActive(false);
			if (button_stage)
			{
				button_stage.isEnabled = true;
			}
		}
		else if (last_reference_id < stage_id)
		{
			effect1.gameObject.SetActive(false);
			effect2.gameObject.SetActive(false);
			if (button_stage)
			{
				button_stage.isEnabled = false;
			}
		}
		// effect3 marks the node whose stage_id equals the last digit of the selected stage's
		// reference id.
		if (effect3 != null)
		{
			effect3.gameObject.SetActive(stage_id == WayOfAsceticismData.GetSelectedStageID());
		}
	}
}
