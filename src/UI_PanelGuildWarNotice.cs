/*
 * Shows a timed headline for guild-war events. Awake fills a table of localized texts and
 * subscribes EventOpen and EventClose to the open and close guild-war notice events. EventOpen
 * uses the notice kind from its parameter as the key into three parallel dictionaries, which give
 * the frame sprite, the label text and the label color. It then restarts a five-second timer whose
 * handler asks for the close, and EventClose only hides the panel. The three dictionaries must
 * hold the same keys, because only the sprite dictionary is checked for the key.
 */
#define ENABLE_LOGS2

using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelGuildWarNotice : MonoBehaviour
{
	/// <summary>
	/// Payload for the open event. killer and killed_member are read only when notice is
	/// MemberKilled.
	/// </summary>
	public class EventParamGuildWarNotice : EventManager.EventParam
	{
		public UI_PanelGuildWarNotice.GuildWarNotice notice;
		
		public string killer;
		
		public string killed_member;
		
		public EventParamGuildWarNotice()
		{
		}
		
		/// <summary>
		/// Overwrites all three fields, so a reused parameter keeps no names from an earlier call.
		/// </summary>
		public void SetInfo(UI_PanelGuildWarNotice.GuildWarNotice notice_, string killer_, string killed_member_)
		{
			this.notice = notice_;
			this.killer = killer_;
			this.killed_member = killed_member_;
		}
	}
	
	public enum GuildWarNotice
	{
		Participation = 2,
		Matching = 4,
		BattleStart = 6,
		BattleEnd = 8,
		MemberKilled = 10
	}

	/// <summary>
	/// BattleStart, BattleEnd and MemberKilled share one frame sprite, while Participation and
	/// Matching each have their own.
	/// </summary>
	private Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, string> dic_frame_sprite = new Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, string>
	{
		{
			UI_PanelGuildWarNotice.GuildWarNotice.Participation,
			"headline_popup_04"
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.Matching,
			"headline_popup_02"
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.BattleStart,
			"headline_popup_03"
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.BattleEnd,
			"headline_popup_03"
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.MemberKilled,
			"headline_popup_03"
		}
	};

	/// <summary>
	/// Keyed like dic_frame_sprite, and the three battle kinds share one label color.
	/// </summary>
	private Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, Color> dic_label_color = new Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, Color>
	{
		{
			UI_PanelGuildWarNotice.GuildWarNotice.Participation,
			new Color(0.654902f, 0.85490197f, 0.62352943f)
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.Matching,
			new Color(0.9098039f, 0.8156863f, 0.58431375f)
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.BattleStart,
			new Color(1f, 0.48235294f, 0.34509805f)
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.BattleEnd,
			new Color(1f, 0.48235294f, 0.34509805f)
		},
		{
			UI_PanelGuildWarNotice.GuildWarNotice.MemberKilled,
			new Color(1f, 0.48235294f, 0.34509805f)
		}
	};

	/// <summary>
	/// Filled in Awake with localized strings that are fetched once; every later notice reuses the
	/// text as it stood at that moment.
	/// </summary>
	private Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, string> dic_label_localize;

	private NGUIContainer ui_container;

	private const string SPT_FRAME = "SpriteFrame";

	private const string LB_NOTICE = "LabelNotice";

	private void Awake()
	{
		this.ui_container = new NGUIContainer(base.transform);
		this.ui_container.GetNGUI<UISprite>(UI_PanelGuildWarNotice.SPT_FRAME);
		this.ui_container.GetNGUI<UILabel>(UI_PanelGuildWarNotice.LB_NOTICE);
		this.dic_label_localize = new Dictionary<UI_PanelGuildWarNotice.GuildWarNotice, string>
		{
			{
				UI_PanelGuildWarNotice.GuildWarNotice.Participation,
				CommonMethod.GetLocalText("IDS_Notice3_RequestWar")
			},
			{
				UI_PanelGuildWarNotice.GuildWarNotice.Matching,
				CommonMethod.GetLocalText("IDS_GuildWar_Notice_Prepare")
			},
			{
				UI_PanelGuildWarNotice.GuildWarNotice.BattleStart,
				CommonMethod.GetLocalText("IDS_GuildWar_Notice_War")
			},
			{
				UI_PanelGuildWarNotice.GuildWarNotice.BattleEnd,
				CommonMethod.GetLocalText("IDS_Notice3_WarOver")
			},
			{
				UI_PanelGuildWarNotice.GuildWarNotice.MemberKilled,
				CommonMethod.GetLocalText("IDS_Notice3_Killed")
			}
		};
		// UI events OPEN_GUILDWARNOTICE and CLOSE_GUILDWARNOTICE open and close this panel.
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.OPEN_GUILDWARNOTICE, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpen), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_GUILDWARNOTICE, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventClose), true);
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		UI_PanelGuildWarNotice.EventParamGuildWarNotice eventParamGuildWarNotice = param_ as UI_PanelGuildWarNotice.EventParamGuildWarNotice;
		if (this.dic_frame_sprite.ContainsKey(eventParamGuildWarNotice.notice))
		{
			base.gameObject.SetActive(true);
			this.ui_container.GetNGUI<UISprite>(UI_PanelGuildWarNotice.SPT_FRAME).spriteName = this.dic_frame_sprite[eventParamGuildWarNotice.notice];
			string noticeText = this.dic_label_localize[eventParamGuildWarNotice.notice];
			if (eventParamGuildWarNotice.notice == UI_PanelGuildWarNotice.GuildWarNotice.MemberKilled)
			{
				// In the localized noticeText, [n1] is replaced by the killed member and [n2] by the
				// killer.
				noticeText = noticeText.Replace("[n1]", eventParamGuildWarNotice.killed_member).Replace("[n2]", eventParamGuildWarNotice.killer);
			}
			this.ui_container.GetNGUI<UILabel>(UI_PanelGuildWarNotice.LB_NOTICE).text = noticeText;
			this.ui_container.GetNGUI<UILabel>(UI_PanelGuildWarNotice.LB_NOTICE).color = this.dic_label_color[eventParamGuildWarNotice.notice];
			// Each open restarts the five-second countdown. A notice that arrives 3 seconds after
			// another keeps the panel up until 8 seconds after the first.
			if (base.IsInvoking("InvokeClosePanel"))
			{
				base.CancelInvoke("InvokeClosePanel");
			}
			base.Invoke("InvokeClosePanel", 5f);
		}
		else
		{
			// Reached only for a value outside the five declared kinds, and the panel is then left
			// as it was.
			LogMgr.Log(LogEnum.Default, eventParamGuildWarNotice.notice);
		}
	}

	private void EventClose(EventManager.EventParam param_)
	{
		base.gameObject.SetActive(false);
	}

	private void InvokeClosePanel()
	{
		// Closing goes through CommonMethod instead of hiding the object directly.
		CommonMethod.CreateEventCloseGuildWarNotice();
	}
}
