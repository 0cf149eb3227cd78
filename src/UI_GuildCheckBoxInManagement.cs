/*
 * Marks one tab of the guild management screen as selected. Awake caches the off sprite, and Start
 * subscribes to the member and join-applicant refresh events. Each refresh hides the off sprite
 * only on the checkbox whose management_list_type matches the list being shown. A click broadcasts
 * ManagementChanged carrying this checkbox's list type.
 */
using UnityEngine;

public class UI_GuildCheckBoxInManagement : MonoBehaviour
{
    public UI_GuildManager.ManagementListType management_list_type;

    private UISprite sprite_off;

    private void Awake()
    {
        LoadNGUI();
    }

    private void Start()
    {
        Initialize();
        RegisterEvent();
    }

    private void LoadNGUI()
    {
        sprite_off = transform.Find("SpriteOff").GetComponent<UISprite>();
    }

    private void Initialize()
    {

    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildState.GuildManagement, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildManagementState.GuildMember, EventRefreshGuildMember);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildManagementState.JoinApplicant, EventRefreshJoinApplied);
    }

    /// <summary>
    /// on_ is inverted: turning the box on disables the off sprite. Nothing happens if the sprite
    /// was not found.
    /// </summary>
    private void SetActive(bool on_)
    {
        if (sprite_off != null)
            sprite_off.enabled = !on_;
    }

    public void CreateEventOnClick()
    {
        EventManager.Event create_event = EventManager.instance.CreateEvent(
            (int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildManagement.ManagementChanged,
            EventManager.eEventDisseminate.None);
        // The enum value is stored boxed in param, so listeners receive the list type this
        // checkbox was configured with.
        create_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        (create_event.event_param as EventManager.EventParam).param = management_list_type;
        EventManager.instance.RegisterEvent(create_event);
    }

    //
    // Event
    //
    private void EventRefreshGuildMember(EventManager.EventParam event_param_)
    {
        // A member-list refresh turns on only the Member checkbox and turns off the others. A
        // join-list refresh does the same for Join.
        SetActive(management_list_type == UI_GuildManager.ManagementListType.Member);
    }

    private void EventRefreshJoinApplied(EventManager.EventParam event_param_)
    {
        SetActive(management_list_type == UI_GuildManager.ManagementListType.Join);
    }
}
