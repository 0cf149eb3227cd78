/*
 * Shows the stage time limit as minutes:seconds. It binds EventSetTimer to the in-game Timer event
 * object, so each Game event that carries a float number of seconds rewrites the label.
 */
using UnityEngine;
using EventManager_Define;
using static EventManager;

/// <summary>
/// 파   일 : UI_InGameTimer.cs
/// 
/// 기능     : 스테이지의 제한시간을 화면에 표시해준다.
/// </summary>
public class UI_InGameTimer : MonoBehaviour
{
    private NGUIContainer ui_container;
    private const string LB_TIME = "LabelTime";

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);
        ui_container.GetNGUI<UILabel>(LB_TIME);

        EventManager.EventObject event_object = null;
        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.Timer, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventSetTimer, true);
    }

    public void EventSetTimer(EventParam event_param_)
    {
        float time = (float)event_param_.param;

        // Seconds are truncated to int and the remainder is padded to two digits; for example,
        // 125.7 becomes 2:05 and 59.9 becomes 0:59.
        ui_container.GetNGUI<UILabel>(LB_TIME).text = ((int)time / 60) + ":" + (((int)time % 60) < 10 ? "0" + ((int)time % 60) : ((int)time % 60).ToString());

    }

}
