/*
 * Shows stacked system notices that each fade out after five seconds. Six label slots form a pool
 * in queue_notice, and the start positions of five of them define the visible rows. InsertNotice
 * takes a slot, places it on the top row and pushes older ones down a row by position tweens;
 * Update ages them and DeleteNotice returns expired ones to the pool, asking for the panel to
 * close when none remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region HideMenu_outside 높음 시스템 알림창
public class UI_Panel_SystemNotice : MonoBehaviour
{
    private class Notice
    {
        /// <summary>
        /// Seconds left before Update removes the notice; set to 5 on insert.
        /// </summary>
        public float remained_time;
        public UILabel label;
        public TweenAlpha alpha;
        public TweenPosition position;
    }

    private const string LB_NOTICE = "LabelNotice";
    private NGUIContainer ui_container;
    /// <summary>
    /// Local positions of labels 1 to 5, read in Awake; row 0 is the top, where new notices appear.
    /// </summary>
    private Vector3[] pos = new Vector3[5];
    List<Notice> lst_notice = new List<Notice>();
    Queue<Notice> queue_notice = new Queue<Notice>();
    List<Notice> delete_notice = new List<Notice>();


    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // Six slots against five rows: the sixth lets a new notice enter while five are showing,
        // and InsertNotice then drops the one pushed off, so the pool is never empty on Dequeue.
        for (int i = 1; i <= 6; ++i)
        {
            Notice _ntc = new Notice();
            _ntc.label = ui_container.GetNGUI<UILabel>(LB_NOTICE + i);
            _ntc.alpha = ui_container.GetNGUI<TweenAlpha>(LB_NOTICE + i);
            _ntc.position = ui_container.GetNGUI<TweenPosition>(LB_NOTICE + i);
            // Slots start transparent; InsertNotice fades each one in with its alpha tween.
            _ntc.label.alpha = 0;
            queue_notice.Enqueue(_ntc);
        }

        for (int i = 1; i <= 5; ++i)
        {
            pos[i - 1] = ui_container.GetNGUI<UILabel>(LB_NOTICE + i).transform.localPosition;
        }

        EventManager.EventObject event_object = null;
        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_NOTICE_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_NOTICE_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);
    }
    private void OnDisable()
    {
        delete_notice.Clear();
        for (int i = 0; i < lst_notice.Count; ++i)
        {
            delete_notice.Add(lst_notice[i]);
        }
        // The count is taken before the loop because DeleteNotice shrinks lst_notice; the copy in
        // delete_notice keeps the indexes valid.
        for (int i = 0, count = lst_notice.Count; i < count; ++i)
        {
            DeleteNotice(delete_notice[i]);
        }
    }

    private void Update()
    {
        // Expired notices are collected first and removed afterwards, since removing inside the
        // first loop would shift the list and skip entries.
        delete_notice.Clear();
        for (int i = 0; i < lst_notice.Count; ++i)
        {
            lst_notice[i].remained_time -= Time.deltaTime;
            if (lst_notice[i].remained_time <= 0f)
            {
                delete_notice.Add(lst_notice[i]);
            }
        }
        for (int i = 0; i < delete_notice.Count; ++i)
        {
            DeleteNotice(delete_notice[i]);
        }
    }
    private void EventOpen(EventManager.EventParam param_)
    {
        string _notice = param_.param as string;
        if (_notice == null)
        {
            return;
        }
        gameObject.SetActive(true);
        InsertNotice(_notice);
    }
    private void EventClose(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }
    private void InsertNotice(string notice_)
    {
        Notice _new_notice = null;
        _new_notice = queue_notice.Dequeue();
        _new_notice.remained_time = 5f;
        _new_notice.label.text = notice_;
        _new_notice.alpha.PlayForward();
        _new_notice.label.transform.localPosition = pos[0];
        // Index 0 is now the newest; each entry at index 1 to 4 then tweens from row n-1 to row n.
        lst_notice.Insert(0, _new_notice);

        if (lst_notice.Count >= 2)
        {
            lst_notice[1].position.from = pos[0];
            lst_notice[1].position.to = pos[1];
            lst_notice[1].position.ResetToBeginning();
            lst_notice[1].position.PlayForward();
        }

        if (lst_notice.Count >= 3)
        {
            lst_notice[2].position.from = pos[1];
            lst_notice[2].position.to = pos[2];
            lst_notice[2].position.ResetToBeginning();
            lst_notice[2].position.PlayForward();
        }

        if (lst_notice.Count >= 4)
        {
            lst_notice[3].position.from = pos[2];
            lst_notice[3].position.to = pos[3];
            lst_notice[3].position.ResetToBeginning();
            lst_notice[3].position.PlayForward();
        }

        if (lst_notice.Count >= 5)
        {
            lst_notice[4].position.from = pos[3];
            lst_notice[4].position.to = pos[4];
            lst_notice[4].position.ResetToBeginning();
            lst_notice[4].position.PlayForward();
        }

        if (lst_notice.Count >= 6)
        {
            // A sixth visible notice has just been pushed past the last row, so it goes straight
            // back to the pool.
            DeleteNotice(lst_notice[5]);
        }
    }

    private void DeleteNotice(Notice notice_)
    {
        notice_.label.text = string.Empty;
        lst_notice.Remove(notice_);
        // Returned to the back of the pool, so slots are reused in the order they were freed.
        queue_notice.Enqueue(notice_);

        notice_.alpha.PlayReverse();

        if (lst_notice.Count <= 0)
        {
            CommonMethod.CreateEventCloseSystemNotice();
        }

        // Both tween ends are set to the top row, so a slot back in the pool keeps no leftover
        // travel.
        notice_.position.from = pos[0];
        notice_.position.to = pos[0];
    }
}
#endregion
