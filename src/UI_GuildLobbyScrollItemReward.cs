/*
 * Shows one reward row with an item's icon, background and amount, filled by SetScrollItem from a
 * CommonClass.ItemInfo.
 */
using UnityEngine;

public class UI_GuildLobbyScrollItemReward : UI_ScrollItem
{
    private NGUIContainer ui_container = null;

    private const string SPT_ICON = "SpriteIcon";
    private const string SPT_BG = "SpriteBG";
    private const string LB_VALUE = "LabelValue";

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UISprite>(SPT_BG);
        ui_container.GetNGUI<UILabel>(LB_VALUE);
    }

    //
    // Methods
    //
    public override void SetScrollItem(object info_)
    {
        var item = info_ as CommonClass.ItemInfo;

        // Anything that is not an ItemInfo leaves the row unchanged.
        if (item == null)
            return;

        // Icon and background are both resolved from the item's type and table id at small size;
        // they differ only in the icon property requested.
        CommonMethod.SetSprite(
            ui_container.GetNGUI<UISprite>(SPT_ICON),
            GameItem.instance.GetItemIconPath(item.item_type, item.table_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small));

        CommonMethod.SetSprite(
            ui_container.GetNGUI<UISprite>(SPT_BG),
            GameItem.instance.GetItemIconPath(item.item_type, item.table_id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Small));

        ui_container.GetNGUI<UILabel>(LB_VALUE).text = item.item_amount.ToString();
    }
}
