/*
 * Fills one row of the applied-guild list and lets its cancel button withdraw that application by
 * guild id.
 */
using UnityEngine;

public class UI_GuildScrollItemApplingGuild : MonoBehaviour {

    UISprite sprite_icon;

    UILabel label_rank;
    UILabel label_level;
    UILabel label_name;
    UILabel label_score;

    long guild_guid;

    void Awake()
    {
        sprite_icon = transform.Find("SpriteGuildIcon").GetComponent<UISprite>();
        label_rank = transform.Find("LabelRank").GetComponent<UILabel>();
        label_level = transform.Find("LabelLevel").GetComponent<UILabel>();
        label_name = transform.Find("LabelName").GetComponent<UILabel>();
        label_score = transform.Find("LabelScore").GetComponent<UILabel>();
        // The score label is hidden for every row of this kind.
        label_score.gameObject.SetActive(false);
    }

    public void SetInfo(RES_GuildInfoEntity info_)
    {
        guild_guid = info_.guildIdx;
        // Each field is set only when its child widget was found. The level shows as "7." for
        // level 7, and the rank is followed by a localized unit.
        if (sprite_icon) sprite_icon.spriteName = GuildData.GetGuildMark(info_.markId);
        if (label_rank) label_rank.text = info_.expRank.ToString() + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
        if (label_level) label_level.text = info_.level.ToString() + ".";
        if (label_name) label_name.text = info_.name;
    }

    public void CreateEventClickedCancelApplingGuild()
    {
        // The guild id saved by SetInfo is attached to the event; before any SetInfo call it is 0.
        EventManager.Event e = EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ClickCancelApplingGuild, EventManager.eEventDisseminate.None);
        e.event_param.param = guild_guid;
    }

}
