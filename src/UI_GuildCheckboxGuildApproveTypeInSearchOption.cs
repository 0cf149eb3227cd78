/*
 * Acts as one filter checkbox for guild approval types in the join-list search options. A click
 * sends OperationClicked with this box's apply_state. When the acquired-data event arrives with
 * the selected states, the tick shows if this box's own state is among them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildCheckboxGuildApproveTypeInSearchOption : MonoBehaviour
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
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildState.GuildJoinList, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildDataState.Acquired, EventClickedType);
    }

    public void CreateEventClicked()
    {
        EventManager.Event create_event = EventManager.instance.CreateEvent(
            (int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildJoinList.OperationClicked,
            EventManager.eEventDisseminate.None);
        // apply_state is sent boxed as the event param, so the listener learns which approval type
        // this box stands for.
        create_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        (create_event.event_param as EventManager.EventParam).param = apply_state;
        EventManager.instance.RegisterEvent(create_event);
    }

    private void EventClickedType(EventManager.EventParam event_param_)
    {
        // Here the parameter is a list of selected states as ints, so several boxes can be ticked
        // at once. Any other parameter type is ignored and leaves the tick unchanged.
        List<int> param = event_param_.param as List<int>;

        if (param == null)
            return;

        sprite_clicked.gameObject.SetActive(param.Contains((int)apply_state));
    }
}
