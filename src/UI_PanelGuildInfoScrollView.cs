/// <summary>
/// 설명: UI_PanelGuildInfo 캐릭터들의 정보
/// </summary>
public class UI_PanelGuildInfoScrollView : UI_ScrollView<UI_PanelGuildInfoScrollItem, RES_GuildMemberEntity>
{
    public UI_PanelGuildInfoScrollView() { }

    /// <summary>
    /// The view and prefab names must be set before base.Awake runs, and the OPEN handler is
    /// registered on this object's event channel.
    /// </summary>
    public override void Awake()
    {
        this.scroll_view_name = "Scroll View";
        this.scroll_item_prefab_name = "Prefabs/DontDestroy/UI_PanelGuildInfoScrollItem";

        EventManager.EventObject event_object =
            EventManager.instance.CreateEventObject((int)EventManager.eEvenType.Parent_Control, (int)EventManager.eEventMsgID_Parent_Control.UI_Panel_GuildInfo_Message_MemberList, this.gameObject);

        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UIMsgID_Common.OPEN, EventOpen, true);

        base.Awake();
    }

    /// <summary>
    /// Ignores any param that is not a guild info container; otherwise loads the member list into
    /// the view, then resets the list and the view.
    /// </summary>
    private void EventOpen(EventManager.EventParam param_)
    {
        RES_GuildInfoDataContainer container = param_.param as RES_GuildInfoDataContainer;

        if (container == null) return;

        this.SetListInfo(container.guildMemberList);
        this.ResetList();
        this.Reset();
    }
}
