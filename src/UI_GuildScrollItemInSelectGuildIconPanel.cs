/*
 * A selectable cell in the guild icon picker, showing an icon, a checked mark, and a lock overlay
 * with a level label. Awake resolves the child widgets and subscribes EventClickedIcon to the
 * guild manager window's SELECTED_ICON event. CreateEventClickedIcon posts this cell's icon id.
 * Each subscribed cell then checks itself only when the posted id equals its own, so the check
 * mark follows the last clicked icon.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq.Expressions;

public class UI_GuildScrollItemInSelectGuildIconPanel : MonoBehaviour
{
	private UISprite					sprite_icon;
	private UISprite					sprite_checked;
	private UIButton					button;

	private UISprite                    sprite_lock;
	private UILabel                     label_lock_level;

	/// <summary>
	/// Icon id set by SetScrollItem and compared against posted ids; it is 0 until the cell is
	/// filled.
	/// </summary>
	int									icon;

	private void Awake()
	{
		sprite_icon		= GetComponent<UISprite>();
		sprite_checked	= transform.Find("SpriteChecked").GetComponent<UISprite>();
		sprite_lock			= transform.Find("SpriteLock").GetComponent<UISprite>();
		label_lock_level = transform.Find("SpriteLock/LabelLevel").GetComponent<UILabel>();
		button			= GetComponent<UIButton>();

		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)eEventType.WINDOW, (int)eEventWindow.GUILD_MANAGER, gameObject);
		e.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)eEventUIGuildManager.SELECTED_ICON, this.EventClickedIcon);
	}

	public void SetScrollItem(int icon_, string sprite_name_, bool checked_, bool lock_, int level_)
	{
		icon = icon_;

		if(sprite_icon)
		{
			sprite_icon.spriteName		= sprite_name_;
		}
		if(button)
		{
			// Keeps the button's normal-state sprite in step with the icon, so button state
			// changes show the new icon.
			button.normalSprite	= sprite_name_;
		}


        sprite_lock.gameObject.SetActive(lock_);

        // The level text is written even when unlocked, e.g. level_ 15 gives "LV.15".
        label_lock_level.text = "LV." + level_;

		SetScrollItem(checked_);
	}

	public void SetScrollItem(bool checked_)
	{
		if(sprite_checked)
		{
			sprite_checked.gameObject.SetActive(checked_);
		}
	}

	public void CreateEventClickedIcon()
	{
		var e = EventManager.instance.CreateEvent((int)eEventType.WINDOW, (int)eEventWindow.GUILD_MANAGER, EventManager.eEventDisseminate.None);
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = icon;
		EventManager.instance.RegisterEvent(e);
	}

	private void EventClickedIcon(EventManager.EventParam event_param_)
	{
		// The param holds the icon id posted by whichever cell was clicked.
		SetScrollItem((icon == (int)event_param_.param));
	}
}
