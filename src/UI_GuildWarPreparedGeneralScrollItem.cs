/*
 * Shows one general entry (player or boss) in a guild-war preparation list and reports clicks on
 * it. Awake binds the button click and looks up the named child widgets. SetInfo must then be
 * called with a Mercenary before the entry shows anything. A click sends the Mercenary that was
 * last set as the parameter of an event with codes 8 and 23.
 */
using UnityEngine;

public class UI_GuildWarPreparedGeneralScrollItem : MonoBehaviour
{
	/// <summary>
	/// Last Mercenary passed to SetInfo. It stays null until then, so a click before SetInfo sends
	/// a null parameter.
	/// </summary>
	private UI_GuildWarData.Mercenary general;

	private NGUIContainer ui_container;

	private const string LB_LEVEL_NAME = "LabelLevelName";

	private const string SPT_ICON = "SpriteIcon";

	private const string LB_DESC = "LabelDesc";

	private const string SPT_ALLOCATED = "SpriteAllocated";

	private const string SPT_SELECTED = "SpriteSelected";

	private void Awake()
	{
		// The button is found under this object's own name. The other lookups throw their results
		// away, and SetInfo looks each widget up again by the same name.
		ui_container = new NGUIContainer(base.transform);
		ui_container.GetNGUI<UIButton>(base.transform.name).onClick.Add(new EventDelegate(CreateEventOnClicked));
		ui_container.GetNGUI<UILabel>("LabelLevelName");
		ui_container.GetNGUI<UISprite>("SpriteIcon");
		ui_container.GetNGUI<UILabel>("LabelDesc");
		ui_container.GetNGUI<UISprite>("SpriteAllocated");
		ui_container.GetNGUI<UISprite>("SpriteSelected");
	}

	public void SetInfo(UI_GuildWarData.Mercenary general_info_)
	{
		// A null argument leaves both the entry and the stored general unchanged.
		if (general_info_ == null)
		{
			return;
		}
		general = general_info_;
		if (general.IsPlayer())
		{
			ui_container.GetNGUI<UILabel>("LabelDesc").text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_GuildmemberSelectListDesc");
			ui_container.GetNGUI<UILabel>("LabelDesc").color = new Color(0.827451f, 0.81960785f, 1f);
		}
		else
		{
			ui_container.GetNGUI<UILabel>("LabelDesc").text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_BossSelectDesc");
			ui_container.GetNGUI<UILabel>("LabelDesc").color = new Color(0.972549f, 0.92941177f, 0.69411767f);
		}
		ui_container.GetNGUI<UILabel>("LabelLevelName").text = general.GetLevelNameToString();
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>("SpriteIcon"), general.GetIconPath());
		ui_container.GetNGUI<UISprite>("SpriteAllocated").gameObject.SetActive(general.IsAllocated());
		// A selected entry shows the highlight at full alpha. Any other entry keeps it at 0.01,
		// which is nearly invisible, instead of deactivating it.
		ui_container.GetNGUI<UISprite>("SpriteSelected").alpha = (general.IsSelected() ? 1f : 0.01f);
	}

	public void CreateEventOnClicked()
	{
		EventManager.instance.CreateEventRegister(8, 23, EventManager.eEventDisseminate.None).event_param.param = general;
	}
}
