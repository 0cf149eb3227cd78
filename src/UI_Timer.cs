/*
 * Clock label for stage time. Start registers an event object on the field UpdateTimer ID and
 * binds EventSetTimer to InGameManager's StageTime function. Elapsed seconds arrive as a float in
 * the event parameter.
 */
using UnityEngine;
using RENNOTIA;

public class UI_Timer : MonoBehaviour
{
    private UILabel label_time;

    void Awake()
    {
        label_time = GetComponent<UILabel>();
    }
    public void Start() {
        EventManager.EventObject o= EventManager.instance.CreateEventObject((short)EventManager.eEventCategory.Fieled,(short)EventManager.eFieledFuncID.UpdateTimer, gameObject);
        o.SetEventFunc(typeof(InGameManager).GetHashCode(),(int)InGameManager.E_InGameFuncID.StageTime, EventSetTimer, true);
    }

    public void EventSetTimer(EventManager.EventParam event_param_)
    {
        if (label_time)
        {
            float second = (float) event_param_.param;
            // Example: 125.7 seconds shows "2:05". Only the seconds are zero-padded; minutes are
            // not.
            label_time.text = (int) second/60 + ":" + ( (int) second%60<10 ? "0"+(int)second%60:((int) second%60).ToString() );
        }
    }
}
