/*
 * Scroll item for one development target. Awake resolves its child widgets by path and hooks the
 * item's own button. SetScrollItem stores the GuildStrengthMercenary and fills icon, level and
 * name, material progress and a type badge. A click hands the stored mercenary to GuildData, then
 * raises ClickedDevelopmentTargetScrollItem, which the lobby manager turns into opening strength
 * management.
 */
using UnityEngine;
using static UI_GuildStrengthManagementManager;

public class UI_GuildLobbyPanelDevelopmentTargetItem : UI_ScrollItem
{
    /// <summary>
    /// Child paths under this item's transform. LB_STRENGTH_TYPE is a label nested inside the type
    /// sprite.
    /// </summary>
    const string SPT_ICON = "SpriteIcon";
    const string LB_LEVEL_NAME = "LabelLevelName";
    const string PB_MATERIAL = "ProgressBar";
    const string SPT_STRENGTH_TYPE = "SpriteStrengthType";
    const string LB_STRENGTH_TYPE = "SpriteStrengthType/Label";

    NGUIContainer ui_container;
    /// <summary>
    /// Set by SetScrollItem and read by the click handler, so a click before any data arrives
    /// passes null to GuildData.
    /// </summary>
    GuildStrengthMercenary mercenary;

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // The button is looked up under the item's own transform name. GuildData is set before the
        // event is raised, so the lobby handler can read the selected target.
        ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(delegate () {
            GuildData.SetClickedDevelopmentTarget(mercenary);
            EventManager.instance.CreateEventRegister((int)EventType.GUILDWARLOBBY, (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedDevelopmentTargetScrollItem, EventManager.eEventDisseminate.None);
        }));
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL);
        ui_container.GetNGUI<UISprite>(SPT_STRENGTH_TYPE);
        ui_container.GetNGUI<UILabel>(LB_STRENGTH_TYPE);
    }

    public override void SetScrollItem(object info_)
    {
        GuildStrengthMercenary info = info_ as GuildStrengthMercenary;

        // Input that is not a GuildStrengthMercenary leaves the item and its stored mercenary
        // unchanged.
        if(info == null)
        {
            return;
        }

        mercenary = info;

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), info.GetSmallSpritePath());

        // For example, level "5" and name "Golem" give "LV.5 Golem".
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + info.GetLevelToString() + " " + info.GetMonsterName();

        // The bar is driven by current exp against the material the next level needs.
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(info.GetExp(), info.GetNecessaryMaterial());

        // Defaults match the Tower background and text but keep white text, which only a type
        // outside the three cases below ends up with.
        string sprite_bg_path = "text_bg_14";
        string type_string = CommonMethod.GetLocalText("IDS_GuildWar_Term_Tower");
        Color sprite_type_color = Color.white;

        switch (info.GetMercenaryType())
        {
            case GuildStrengthType.Tower:
                sprite_bg_path = "text_bg_14";
                type_string = CommonMethod.GetLocalText("IDS_GuildWar_Term_Tower");
                // Colors are RGB bytes scaled to 0–1, so 187/255f is about 0.733.
                sprite_type_color = new Color(187 / 255f, 237 / 255f, 1f);
                break;
            case GuildStrengthType.Soldier:
                sprite_bg_path = "text_bg_12";
                type_string = CommonMethod.GetLocalText("IDS_GuildWar_Term_Merc");
                sprite_type_color = new Color(1f, 224 / 255f, 179 / 255f);
                break;
            case GuildStrengthType.General:
                sprite_bg_path = "text_bg_16";
                type_string = CommonMethod.GetLocalText("IDS_GuildWar_Term_Boss");
                sprite_type_color = new Color(1f, 168 / 255f, 159 / 255f);
                break;
        }

        ui_container.GetNGUI<UISprite>(SPT_STRENGTH_TYPE).spriteName = sprite_bg_path;

        ui_container.GetNGUI<UILabel>(LB_STRENGTH_TYPE).text = type_string;

        ui_container.GetNGUI<UILabel>(LB_STRENGTH_TYPE).color = sprite_type_color;
    }

}
