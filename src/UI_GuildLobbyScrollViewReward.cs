/*
 * Scroll view of reward items in the guild lobby waiting panel. It sets the view name and row
 * prefab path before the base Awake runs, and registers for the scroll-initializing event before
 * the base Start runs.
 */
using UnityEngine;

public class UI_GuildLobbyScrollViewReward : UI_ScrollView<UI_GuildLobbyScrollItemReward, CommonClass.ItemInfo>
{
    public override void Awake()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/GuildLobby/GuildLobbyScrollItemReward";

        base.Awake();
    }

    public override void Start()
    {
        RegisterEvent();
        base.Start();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyManagerState.WaitingPanel, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyScrollViewReward.ScrollItemInitiatizing, EventInitScroll);
    }

    //
    // Method
    //
    private void EventInitScroll(EventManager.EventParam param_)
    {
    }
}
