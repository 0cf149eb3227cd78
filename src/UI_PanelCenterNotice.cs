/*
 * Runs a scrolling notice ticker: strings arriving with the notice-open event are queued, and each
 * scrolls across the clipped panel by one position tween whose finish callback pulls the next.
 * When the queue runs dry the panel hides itself, and notices are dropped while the store reports
 * its shop open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region HideMenu_outside 공지사항 워닝(상단)   방송창 Notice/Panel_CenterNotice
public class UI_PanelCenterNotice : MonoBehaviour
{
    const string LB_NOTICE = "LabelNotice";
    /// <summary>
    /// Same path as LB_NOTICE: the label and its TweenPosition sit on one node.
    /// </summary>
    const string TP_NOTICE = "LabelNotice";
    NGUIContainer ui_container;
    int panel_width;
    Queue<string> queue_notice = new Queue<string>();

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);
        // Width of the panel's clip region, read once; UpdateNotice uses it to start and end each
        // scroll off-screen.
        panel_width = (int)ui_container.GetNGUI<UIPanel>("Panel_T").finalClipRegion.z;
        ui_container.GetNGUI<UILabel>(LB_NOTICE);
        ui_container.GetNGUI<TweenPosition>(TP_NOTICE).AddOnFinished(TweenEnd);

        EventManager.EventObject event_object = null;
        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_NOTICE_OPEN_1, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_NOTICE_CLOSE_1, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);
    }

    private void EventOpen(EventManager.EventParam param_)
    {
        LogMgr.Log(LogEnum.Default, "UI_PanelNotice UI_StoreManager.instance : " + UI_StoreManager.instance);
        if (UI_StoreManager.instance != null && UI_StoreManager.instance.IsShop)
            return;

        string _notice = param_.param as string;
        if (_notice == null)
        {
            return;
        }
        gameObject.SetActive(true);

        queue_notice.Enqueue(_notice);
        // Start a notice now only when no scroll is running; otherwise TweenEnd dequeues it after
        // the current one finishes.
        if (!ui_container.GetNGUI<TweenPosition>(LB_NOTICE).enabled || ui_container.GetNGUI<TweenPosition>(LB_NOTICE).tweenFactor >= 1f)
        {
            UpdateNotice();
        }
    }
    private void EventClose(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }
    private void TweenEnd()
    {
        UpdateNotice();
    }
    private void UpdateNotice()
    {
        if (queue_notice.Count > 0)
        {
            ui_container.GetNGUI<UILabel>(LB_NOTICE).text = queue_notice.Dequeue();
            ui_container.GetNGUI<TweenPosition>(LB_NOTICE).ResetToBeginning();
            // From just past the right edge to just past the left edge: with a panel width of 800
            // and a label width of 200, x runs from 500 to -500, so the text enters and leaves
            // fully clipped.
            ui_container.GetNGUI<TweenPosition>(LB_NOTICE).from = new Vector3(panel_width * 0.5f + ui_container.GetNGUI<UILabel>(LB_NOTICE).width * 0.5f, 0, 0);
            ui_container.GetNGUI<TweenPosition>(LB_NOTICE).to = new Vector3(-panel_width * 0.5f - ui_container.GetNGUI<UILabel>(LB_NOTICE).width * 0.5f, 0, 0);
            ui_container.GetNGUI<TweenPosition>(LB_NOTICE).PlayForward();
        }
        else
        {
            // Queue empty after a scroll ends: hide the panel.
            EventClose(null);
            return;
        }
    }

    private void Test()
    {
    }
}
#endregion
