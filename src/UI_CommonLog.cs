/*
 * Collects strings from open-log events into a scrolling panel, packing up to 100 lines into each
 * label object cloned from label_log before starting a new one stacked underneath. A close button
 * toggles the frame sprite between nearly transparent and opaque, while a separate close event
 * deactivates the whole panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_CommonLog : MonoBehaviour
{
    NGUIContainer ui_container;
    const string SV_LOG = "ScrollView";
    const string LB_NOTICE = "LabelLog";
    const string BT_CLOSE = "CloseButton";
    const string SPT_FRAME = "SpriteFrame";

    public GameObject label_log;

    /// <summary>
    /// Number of lines each cloned label holds before a new label is started.
    /// </summary>
    const int max_log_count_at_one_panel = 100;

    /// <summary>
    /// Every received message, used here only for its count to decide when to start a new label.
    /// </summary>
    List<string> lst_log = new List<string>();
    List<GameObject> lst_scroll_item = new List<GameObject>();

    UILabel curr_label;
    bool close;

    void Awake()
    {
        ui_container = new NGUIContainer(this.transform);

        ui_container.GetNGUI<UIScrollView>(SV_LOG);
        ui_container.GetNGUI<UILabel>(LB_NOTICE);
        ui_container.GetNGUI<UISprite>(SPT_FRAME);

        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate ()
        {
            // The close button only toggles the frame between alpha 0.01 and 1; the panel object
            // itself stays active.
            close = !close;
            ui_container.GetNGUI<UISprite>(SPT_FRAME).alpha = close ? 0.01f : 1.00f;
        }));

        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.OpenCommonLog, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventOpen), true);

        event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CloseCommonLog, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventClose), true);
    }
    
    void EventOpen(EventManager.EventParam param_)
    {
        this.gameObject.SetActive(true);

        string str = param_.param as string;
        GameObject go = null;

        lst_log.Add(str);
        // Example: the 1st, 101st and 201st messages each leave remainder 1 and start a new label;
        // the messages in between go to the current one.
        if (lst_log.Count % max_log_count_at_one_panel == 1)
        {
            int h = 0;
            go = NGUITools.AddChild(ui_container.GetNGUI<UIScrollView>(SV_LOG).gameObject, label_log);
            curr_label = go.GetComponentInChildren<UILabel>();

            for (int i = 0; i < lst_scroll_item.Count; i++)
            {
                // The new label's offset is the summed BoxCollider heights of all earlier labels,
                // so it stacks directly below them; two earlier labels 500 high put it at y =
                // -1000.
                h += (int)lst_scroll_item[i].GetComponentInChildren<BoxCollider>().size.y;
            }
            
            
            go.transform.localPosition = new Vector3(0, -h, 0);
            lst_scroll_item.Add(go);
        }

        if(curr_label)
        {
            // Each message is appended to the newest label after a line break.
            curr_label.text += "\n" + param_.param;
        }
    }

    void EventClose(EventManager.EventParam param_)
    {
        this.gameObject.SetActive(false);
    }
}
