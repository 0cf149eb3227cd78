/*
 * Lists the guild's development targets in a scroll view. It sets the scroll names, subscribes to
 * SetPanelDevelopmentTarget, and on each such event reloads the list from GuildData and shows the
 * title only when the list has entries.
 */
using UnityEngine;

public class UI_GuildLobbyPanelDevelopmentTarget : UI_ScrollView<UI_GuildLobbyPanelDevelopmentTargetItem, UI_GuildStrengthManagementManager.GuildStrengthMercenary>
{
    public UI_GuildLobbyPanelDevelopmentTarget()
    {
        
    }

    public override void Start()
    {
        // Both names are assigned before base.Start runs the inherited scroll setup.
        scroll_view_name = "ScrollView";
        scroll_item_prefab_name = "Prefabs/OutGame/GuildLobby/GuildLobbyPanelDevelopmentTargetItem";

        base.Start();

        // Bound to the Default state, which is always true, so every SetPanelDevelopmentTarget
        // dispatch reloads the list.
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)UI_GuildLobbyManager.GuildLobbyEvent.SetPanelDevelopmentTarget, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_GuildLobbyManager.GuildLobbyState.Default, EventSetPanelDevelopmentTarget, true);

        ui_container.GetNGUI<UISprite>("SpriteTitle");
    }

    private void EventSetPanelDevelopmentTarget(EventManager.EventParam event_param_)
    {
        // The title is hidden when the list is null or empty. For example, three targets show it
        // and zero hide it.
        ui_container.GetNGUI<UISprite>("SpriteTitle").gameObject.SetActive(GuildData.GetDelvelopmentTargetList() != null && GuildData.GetDelvelopmentTargetList().Count > 0);

        SetListInfo(GuildData.GetDelvelopmentTargetList());
        // Reset runs after SetListInfo, once the new list is in place.
        Reset();
    }
}
