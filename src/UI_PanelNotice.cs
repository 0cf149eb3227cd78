/*
 * Scrolls text notices across a clipped panel one at a time. EventOpen queues each string notice,
 * but drops it while the store reports IsShop. It starts playback only when the position tween is
 * idle; otherwise TweenEnd, hooked to the tween's finish, pulls the next queued notice. An empty
 * queue raises the close event, which hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelNotice : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string LB_NOTICE = "LabelNotice";

	/// <summary>
	/// Same name as LB_NOTICE, so the label and its position tween are looked up under one key.
	/// </summary>
	private const string TP_NOTICE = "LabelNotice";

	/// <summary>
	/// Width of the clip region of Panel_T, read once in Awake from the z component of
	/// finalClipRegion.
	/// </summary>
	private int panel_width;

	private Queue<string> queue_notice = new Queue<string>();

	private void Awake()
	{
		this.ui_container = new NGUIContainer(base.transform);
		this.panel_width = (int)this.ui_container.GetNGUI<UIPanel>("Panel_T").finalClipRegion.z;
		this.ui_container.GetNGUI<UILabel>(UI_PanelNotice.LB_NOTICE);
		this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).AddOnFinished(new EventDelegate.Callback(this.TweenEnd));
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.OPEN_NOTICE, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpen), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_NOTICE, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventClose), true);
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		LogMgr.Log(LogEnum.Default, "UI_PanelNotice UI_StoreManager.instance : " + UI_StoreManager.instance, new object[0]);
		if (UI_StoreManager.instance != null && UI_StoreManager.instance.IsShop)
		{
			return;
		}
		string notice = param_.param as string;
		if (notice == null)
		{
			return;
		}
		base.gameObject.SetActive(true);
		this.queue_notice.Enqueue(notice);
		// Playback starts here only when the tween is disabled or finished. A notice queued
		// mid-scroll waits for TweenEnd.
		if (!this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).enabled || this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).tweenFactor >= 1f)
		{
			this.UpdateNotice();
		}
	}

	private void EventClose(EventManager.EventParam param_)
	{
		base.gameObject.SetActive(false);
	}

	private void TweenEnd()
	{
		this.UpdateNotice();
	}

	private void UpdateNotice()
	{
		if (this.queue_notice.Count > 0)
		{
			this.ui_container.GetNGUI<UILabel>(UI_PanelNotice.LB_NOTICE).text = this.queue_notice.Dequeue();
			this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).ResetToBeginning();
			// The path runs from half the panel width plus half the label width to the negative of
			// that. With an 800-wide panel and a 300-wide label, x goes from 550 to -550, starting
			// just past the right edge and ending just past the left.
			this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).from = new Vector3((float)this.panel_width * 0.5f + this.ui_container.GetNGUI<UILabel>(UI_PanelNotice.LB_NOTICE).width * 0.5f, 0f, 0f);
			this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).to = new Vector3(-(float)this.panel_width * 0.5f - this.ui_container.GetNGUI<UILabel>(UI_PanelNotice.LB_NOTICE).width * 0.5f, 0f, 0f);
			this.ui_container.GetNGUI<TweenPosition>(UI_PanelNotice.TP_NOTICE).PlayForward();
		}
		else
		{
			EventManager.instance.CreateEventRegister(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_NOTICE, EventManager.eEventDisseminate.None);
		}
	}
}
