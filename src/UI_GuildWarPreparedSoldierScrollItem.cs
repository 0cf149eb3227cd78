/*
 * Shows one soldier Mercenary in the preparation scroll list and turns touch input on it into
 * events that carry that Mercenary. Awake binds press, release and drag-over on the trigger named
 * after this object to events with codes 28, 29 and 30. It also subscribes EventSetFocus, so the
 * icon dims when another soldier is the selected one. UI_GuildWarPreparedSoldierScrollView creates
 * or reuses these items and calls SetInfo on each one.
 */
using UnityEngine;

public class UI_GuildWarPreparedSoldierScrollItem : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string SPT_ICON = "SpriteSoldierIcon";

	private const string LB_COMBATPOWER = "LabelCombatPower";

	private const string LB_LEVEL = "LabelLv";

	private const string LB_NAME = "Name";

	/// <summary>
	/// Only SetInfo sets this, and only with a non-null value. Until then the touch events send
	/// null, and EventSetFocus compares null against the selection.
	/// </summary>
	private UI_GuildWarData.Mercenary mercenary;

	private void Awake()
	{
		ui_container = new NGUIContainer(base.transform);
		ui_container.GetNGUI<UIEventTrigger>(base.name).onPress.Add(new EventDelegate(CreateEventPressed));
		ui_container.GetNGUI<UIEventTrigger>(base.name).onRelease.Add(new EventDelegate(CreateEventRelease));
		ui_container.GetNGUI<UIEventTrigger>(base.name).onDragOver.Add(new EventDelegate(CreateEventDrag));
		ui_container.GetNGUI<UISprite>("SpriteSoldierIcon");
		ui_container.GetNGUI<UILabel>("LabelCombatPower");
		ui_container.GetNGUI<UILabel>("LabelLv");
		ui_container.GetNGUI<UILabel>("Name");
		// EventSetFocus runs whenever UI_GuildWarManager raises code 12 on this event object.
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(8, 11, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 12, EventSetFocus, true);
	}

	public void SetInfo(UI_GuildWarData.Mercenary mercenary_)
	{
		if (mercenary_ != null)
		{
			mercenary = mercenary_;
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>("SpriteSoldierIcon"), mercenary_.GetIconPath());
			ui_container.GetNGUI<UILabel>("LabelCombatPower").text = mercenary_.GetCombatPower().ToString();
			ui_container.GetNGUI<UILabel>("LabelLv").text = mercenary_.GetLevelToString();
			ui_container.GetNGUI<UILabel>("Name").text = mercenary_.GetMonsterName();
		}
	}

	private void CreateEventPressed()
	{
		EventManager.instance.CreateEventRegister(8, 28, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	private void CreateEventRelease()
	{
		EventManager.instance.CreateEventRegister(8, 29, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	private void CreateEventDrag()
	{
		EventManager.instance.CreateEventRegister(8, 30, EventManager.eEventDisseminate.None).event_param.param = mercenary;
	}

	public void EventSetFocus(EventManager.EventParam event_param_)
	{
		// With no soldier selected, every icon stays at full alpha. Otherwise only the icon whose
		// Mercenary equals the selection does. For example, with three items and the second one
		// selected, the alphas are 0.5, 1 and 0.5.
		if (!UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Soldier))
		{
			ui_container.GetNGUI<UISprite>("SpriteSoldierIcon").alpha = 1f;
		}
		else if (mercenary == UI_GuildWarData.GetSelectedPreparedMercenary(GuildStrengthType.Soldier))
		{
			ui_container.GetNGUI<UISprite>("SpriteSoldierIcon").alpha = 1f;
		}
		else
		{
			ui_container.GetNGUI<UISprite>("SpriteSoldierIcon").alpha = 0.5f;
		}
	}
}
