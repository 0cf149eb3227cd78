/*
 * Shows one of five child sprites named Sprite1 to Sprite5 as a count popup. Awake caches and
 * hides them. Start subscribes EventSetCount to the OpenPopup_Count tooltip event when UI_Common
 * exists. Each event shows the matching sprite and replays its alpha and scale tweens from the
 * start.
 */
using UnityEngine;

public class UI_Count : MonoBehaviour
{
    UISprite[] sprite_count = new UISprite[5];

    void Awake()
    {
        // init count sprite
        for (int i = 0; i < 5; i++)
        {
            sprite_count[i] = base.transform.Find("Sprite" + (i + 1)).GetComponent<UISprite>();
            // All five sprites start hidden until the first count event.
            if (sprite_count[i]) sprite_count[i].gameObject.SetActive(false);
        }
    }

    public void Start()
    {
        if (UI_Common.instance != null)
        {
            EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.OpenPopup_Count, this.gameObject);
            eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventSetCount), true);
        }
    }

    public void EventSetCount(EventManager.EventParam event_param_)
    {
        // The count must be 1 to 5; it selects index count - 1, so 3 shows Sprite3.
        int count = (int)event_param_.param;

        for(int i=0; i<sprite_count.Length; i++)
        {
            sprite_count[i].gameObject.SetActive(false);
        }
        sprite_count[count - 1].gameObject.SetActive(true);

        // Resetting before PlayForward restarts the tweens even when the same count repeats.
        sprite_count[count - 1].GetComponent<TweenAlpha>().ResetToBeginning();
        sprite_count[count - 1].GetComponent<TweenScale>().ResetToBeginning();

        sprite_count[count - 1].GetComponent<TweenAlpha>().PlayForward();
        sprite_count[count - 1].GetComponent<TweenScale>().PlayForward();
    }
}
