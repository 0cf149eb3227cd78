/*
 * Shows one member row in the war participation list. SetScrollItem fills the entry check, level,
 * nickname and war-hope badge from a GuildLobbyMember. It keeps the nickname so that a checkbox
 * click can send it with CheckBoxClicked to identify the member.
 */
using UnityEngine;

public class UI_GuildLobbyScrollItemParticipation : UI_ScrollItem
{
    private NGUIContainer ui_container = null;

    private const string BT_CHECKBOX = "SpriteCheckbox";
    private const string SPT_CHECKBOX = "SpriteCheck";
    private const string LB_LEVEL = "LabelLevel";
    private const string LB_NICKNAME = "LabelNickname";
    private const string SPT_HOPE = "SpriteWarHope";
    private const string LB_HOPE = "SpriteWarHope/Label";

    /// <summary>
    /// Nickname from the last SetScrollItem call; it identifies this row's member in the click
    /// event.
    /// </summary>
    private string nickname;

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UIButton>(BT_CHECKBOX).onClick.Add(new EventDelegate(CreateEventClickedCheckBox));
        ui_container.GetNGUI<UISprite>(SPT_CHECKBOX);
        ui_container.GetNGUI<UILabel>(LB_LEVEL);
        ui_container.GetNGUI<UILabel>(LB_NICKNAME);
        ui_container.GetNGUI<UISprite>(SPT_HOPE);
        ui_container.GetNGUI<UILabel>(LB_HOPE);

    }

    //
    // Methods
    //
    public override void SetScrollItem(object info_)
    {
        // The row expects info_ to be a GuildLobbyMember.
        var member = info_ as UI_GuildLobbyData.GuildLobbyMember;

        nickname = member.GetNickName();

        ui_container.GetNGUI<UISprite>(SPT_CHECKBOX).gameObject.SetActive(member.IsWarEntry());
        ui_container.GetNGUI<UILabel>(LB_NICKNAME).text = member.GetNickName();
        ui_container.GetNGUI<UILabel>(LB_LEVEL).text = member.LevelToString();
        // War hope selects the hope badge sprite, a (203,237,255) label tint and the allow text.
        // Otherwise the row gets a grey (162,162,162) tint and the deny text.
        ui_container.GetNGUI<UISprite>(SPT_HOPE).spriteName = member.IsWarHope() ? "episode_complete_bg_2" : "episode_complete_bg_4";
        ui_container.GetNGUI<UILabel>(LB_HOPE).color = member.IsWarHope() ? new Color(203 / 255F, 237 / 255F, 255 / 255F) : new Color(162 / 255F, 162 / 255F, 162 / 255F);
        ui_container.GetNGUI<UILabel>(LB_HOPE).text = member.IsWarHope() ? CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Allow") : CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Deny");
    }

    private void CreateEventClickedCheckBox()
    {
        var event_param =
            EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyScrollItemParticipation.CheckBoxClicked,
            EventManager.eEventDisseminate.None).event_param;

        // The nickname is written into the param of the event returned by CreateEventRegister.
        event_param.param = nickname;
    }
}
