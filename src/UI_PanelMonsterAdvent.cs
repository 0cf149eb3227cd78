/*
 * Shows a brief animated announcement with a monster icon, a title and a description. EventOpen
 * fills the widgets from an EventParamMonsterAdvent and keeps its move callback. It then restarts
 * a two-second auto-close timer and replays the scale and alpha tweens from the start. The move
 * button and the timer both close the panel by raising the close event. EventClose handles that
 * event by dropping the stored callback and hiding the panel.
 */
using UnityEngine;

public class UI_PanelMonsterAdvent : MonoBehaviour
{
	/// <summary>
	/// Payload for the open event. move_delete is what the move button runs, and it may be null.
	/// </summary>
	public class EventParamMonsterAdvent : EventManager.EventParam
	{
		public string monster_icon_sprite;
		
		public string title;
		
		public string desc;
		
		public VoidVoidDelegate move_delete;
		
		public EventParamMonsterAdvent()
		{
		}
		
		public void SetInfo(string monster_icon_sprite_, string title_, string desc_, VoidVoidDelegate move_delete_)
		{
			this.monster_icon_sprite = monster_icon_sprite_;
			this.title = title_;
			this.desc = desc_;
			this.move_delete = move_delete_;
		}
	}

	private NGUIContainer ui_container;

	private const string SPT_MONSTER = "SpriteMonsterIcon";

	private const string LB_TITLE = "LabelTitle";

	private const string LB_DESC = "LabelDesc";

	private const string BT_MOVE = "MoveButton";

	private const string TS = "SpriteMonsterBG";

	private const string TA = "SpriteFrame";

	/// <summary>
	/// Callback copied from the last open payload. It is cleared on close so that it does not
	/// outlive the announcement that supplied it.
	/// </summary>
	private VoidVoidDelegate move_delete;

	private void Awake()
	{
		this.ui_container = new NGUIContainer(base.transform);
		this.ui_container.GetNGUI<UIButton>(UI_PanelMonsterAdvent.BT_MOVE).onClick.Add(new EventDelegate(delegate
		{
			// The close event is raised before the callback runs, and the callback is skipped when
			// the payload gave none.
			EventManager.instance.CreateEventRegister(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_MONSTERADVENT, EventManager.eEventDisseminate.None);
			if (this.move_delete != null)
			{
				this.move_delete();
			}
		}));
		this.ui_container.GetNGUI<UISprite>(UI_PanelMonsterAdvent.SPT_MONSTER);
		this.ui_container.GetNGUI<UILabel>(UI_PanelMonsterAdvent.LB_TITLE);
		this.ui_container.GetNGUI<UILabel>(UI_PanelMonsterAdvent.LB_DESC);
		this.ui_container.GetNGUI<TweenScale>(UI_PanelMonsterAdvent.TS);
		this.ui_container.GetNGUI<TweenAlpha>(UI_PanelMonsterAdvent.TA);
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.OPEN_MONSTERADVENT, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpen), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_MONSTERADVENT, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventClose), true);
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		UI_PanelMonsterAdvent.EventParamMonsterAdvent eventParamMonsterAdvent = param_ as UI_PanelMonsterAdvent.EventParamMonsterAdvent;
		// A parameter of any other type, or null, is ignored and the panel stays as it was.
		if (eventParamMonsterAdvent == null)
		{
			return;
		}
		base.gameObject.SetActive(true);
		this.move_delete = eventParamMonsterAdvent.move_delete;
		CommonMethod.SetSprite(this.ui_container.GetNGUI<UISprite>(UI_PanelMonsterAdvent.SPT_MONSTER), eventParamMonsterAdvent.monster_icon_sprite);
		this.ui_container.GetNGUI<UILabel>(UI_PanelMonsterAdvent.LB_TITLE).text = eventParamMonsterAdvent.title;
		this.ui_container.GetNGUI<UILabel>(UI_PanelMonsterAdvent.LB_DESC).text = eventParamMonsterAdvent.desc;
		// Restarting the timer gives each new announcement its full two seconds, even if another
		// is already showing.
		if (base.IsInvoking("InvokeClosePanel"))
		{
			base.CancelInvoke("InvokeClosePanel");
		}
		base.Invoke("InvokeClosePanel", 2f);
		// Both tweens are reset before playing, so the entry animation replays from its first
		// frame on every open, including while a previous one is mid-play.
		this.ui_container.GetNGUI<TweenScale>(UI_PanelMonsterAdvent.TS).ResetToBeginning();
		this.ui_container.GetNGUI<TweenAlpha>(UI_PanelMonsterAdvent.TA).ResetToBeginning();
		this.ui_container.GetNGUI<TweenScale>(UI_PanelMonsterAdvent.TS).PlayForward();
		this.ui_container.GetNGUI<TweenAlpha>(UI_PanelMonsterAdvent.TA).PlayForward();
	}

	private void EventClose(EventManager.EventParam param_)
	{
		this.move_delete = null;
		base.gameObject.SetActive(false);
	}

	private void InvokeClosePanel()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_MONSTERADVENT, EventManager.eEventDisseminate.None);
	}
}
