/*
 * Shows one tower Mercenary in the preparation scroll list and turns touch input on it into events
 * that carry that Mercenary. Awake binds press, release and drag-over on the trigger named after
 * this object to events with codes 25, 26 and 27. It then calls RegisterEvent, which subscribes
 * EventSetFocus to dim the icon when another tower is selected. SetInfo fills in the icon, combat
 * power, level and name, and clears the checked mark each time.
 */
using UnityEngine;

public class UI_GuildWarPreparedTowerScrollItem : MonoBehaviour
{
	private UI_GuildWarData.Mercenary mercenary;

	protected bool bSelected;

	private NGUIContainer ui_container;

	private const string SPT_ICON = "SpriteTowerIcon";

	private const string LB_COMBATPOWER = "LabelCombatPower";

	private const string LB_LEVEL = "LabelLv";

	private const string LB_CHECKED = "SpriteChecked";

	private const string LB_NAME = "Name";

	/// <summary>
	/// Awake and RegisterEvent are virtual. An override of Awake must call this base method,
	/// because ui_container is created here and every other method uses it.
	/// </summary>
	public virtual void Awake()
	{
		ui_container = new NGUIContainer(base.transform);
		ui_container.GetNGUI<UIEventTrigger>(base.name).onPress.Add(new EventDelegate(CreateEventPressed));
		ui_container.GetNGUI<UIEventTrigger>(base.name).onRelease.Add(new EventDelegate(CreateEventRelease));
		ui_container.GetNGUI<UIEventTrigger>(base.name).onDragOver.Add(new EventDelegate(CreateEventDrag));
		ui_container.GetNGUI<UISprite>("SpriteTowerIcon");
		ui_container.GetNGUI<UILabel>("LabelCombatPower");
		ui_container.GetNGUI<UILabel>("LabelLv");
		ui_container.GetNGUI<UISprite>("SpriteChecked");
		ui_container.GetNGUI<UILabel>("Name");
		RegisterEvent();
	}

	public virtual void RegisterEvent()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(8, 11, base.gameObject);
		// EventSetFocus runs when UI_GuildWarManager raises code 9 on this object. The soldier
		// items use code 12 instead.
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 9, EventSetFocus, true);
	}

	public void SetInfo(UI_GuildWarData.Mercenary mercenary_)
	{
		if (mercenary_ != null)
		{
			mercenary = mercenary_;
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>("SpriteTowerIcon"), mercenary_.GetIconPath());
			ui_container.GetNGUI<UILabel>("LabelCombatPower").text = mercenary_.GetCombatPower().ToString();
			ui_container.GetNGUI<UILabel>("LabelLv").text = mercenary_.GetLevelToString();
			ui_container.GetNGUI<UILabel>("Name").text = mercenary_.GetMonsterName();
			// The checked mark is hidden on every fill, so a reused pooled item never keeps a mark
			// left from its previous Mercenary.
			ui_container.GetNGUI<UISprite>("SpriteChecked").gameObject.SetActive(value: false);
		}
	}

	private void CreateEventPressed()
	{
		EventManager.instance.CreateEventRegister(8, 25, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	private void CreateEventRelease()
	{
		EventManager.instance.CreateEventRegister(8, 26, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	private void CreateEventDrag()
	{
		EventManager.instance.CreateEventRegister(8, 27, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	public void EventSetFocus(EventManager.EventParam event_param_)
	{
		// Same rule as the soldier item, applied to the Tower selection. The icon is at full alpha
		// when nothing is selected or when this is the selected Mercenary, and at 0.5 otherwise.
		if (!UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Tower))
		{
			ui_container.GetNGUI<UISprite>("SpriteTowerIcon").alpha = 1f;
		}
		else if (mercenary == UI_GuildWarData.GetSelectedPreparedMercenary(GuildStrengthType.Tower))
		{
			ui_container.GetNGUI<UISprite>("SpriteTowerIcon").alpha = 1f;
		}
		else
		{
			ui_container.GetNGUI<UISprite>("SpriteTowerIcon").alpha = 0.5f;
		}
	}
}
