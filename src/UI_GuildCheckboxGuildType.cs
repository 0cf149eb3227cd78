/*
 * Acts as one checkbox for the guild's approval type in the guild info screen. Clicking it sends
 * AllocationChanged with its apply_state. The acquired-data event carries a single ApplyState and
 * ticks only the box whose state equals it.
 */
using UnityEngine;

public class UI_GuildCheckboxGuildType : MonoBehaviour
{
    public ApplyState apply_state = ApplyState.CHECK;

    private UISprite sprite_clicked;

    private void Awake()
    {
        sprite_clicked = transform.Find("SpriteClicked").GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildState.GuildInfo, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildDataState.Acquired, EventClickedType);
    }

    //
    // Method
    //
    public void CreateEventClicked()
    {
        EventManager.Event create_event = EventManager.instance.CreateEvent(
            (int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildInfo.AllocationChanged,
            EventManager.eEventDisseminate.None);
        create_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        (create_event.event_param as EventManager.EventParam).param = apply_state;
        EventManager.instance.RegisterEvent(create_event);
    }

    private void EventClickedType(EventManager.EventParam event_param_)
    {
        // Skipped if the clicked sprite is missing. The parameter is one ApplyState, so among
        // boxes with distinct states at most one is ticked.
        if (sprite_clicked)
        {
            sprite_clicked.gameObject.SetActive(apply_state == (ApplyState)event_param_.param);
        }
    }
}
