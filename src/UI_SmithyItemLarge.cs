/*
 * Fills a large item panel from an ItemSlotParam: icon, icon background, name and its color, four
 * corner decorations, grade background and grade label. Awake builds an NGUIContainer over this
 * transform and calls GetNGUI once for each widget key. SetInfo then fetches each widget again
 * through the same keys and writes to it.
 */
using UnityEngine;

public class UI_SmithyItemLarge : MonoBehaviour
{
    /// <summary>
    /// Looks up widgets under this transform; the string constants below are the keys passed to it.
    /// </summary>
    private NGUIContainer ui_container;
    private const string	LB_ITEM_NAME					= "LabelItemName";
    private const string	SPT_ITEM_ICON					= "SpriteItemIcon";
    private const string	SPT_ITEM_ICON_BG				= "SpriteItemIconBG";
    private const string    SPT_DECO_LT                     = "Deco/SpriteLT";
    private const string    SPT_DECO_RT                     = "Deco/SpriteRT";
    private const string    SPT_DECO_LB                     = "Deco/SpriteLB";
    private const string    SPT_DECO_RB                     = "Deco/SpriteRB";
    private const string    SPT_GRADE                       = "Grade";
    private const string    LB_GRADE                        = "Grade/LabelItemGrade";


    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // These results are not kept; SetInfo asks the container again with the same keys.
        ui_container.GetNGUI<UILabel>(LB_ITEM_NAME);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG);
        ui_container.GetNGUI<UISprite>(SPT_DECO_LT);
        ui_container.GetNGUI<UISprite>(SPT_DECO_RT);
        ui_container.GetNGUI<UISprite>(SPT_DECO_LB);
        ui_container.GetNGUI<UISprite>(SPT_DECO_RB);
        ui_container.GetNGUI<UISprite>(SPT_GRADE);
        ui_container.GetNGUI<UILabel>(LB_GRADE);
    }

    public void SetInfo(UI_SmithyData.ItemSlotParam info_)
    {
        // A null slot leaves every widget as it was, unlike the small panel, which blanks them.
        if (info_ == null)
        {
            return;
        }
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), info_.GetLargeItemIconPath());
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG), info_.GetLargeItemIconBGPath());

		ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).text				= info_.GetItemName();
		ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).color               = info_.GetItemNameColor();
        // All four corners get the same decoration sprite name.
        ui_container.GetNGUI<UISprite>(SPT_DECO_LT).spriteName          = info_.GetDecoSpriteName();
        ui_container.GetNGUI<UISprite>(SPT_DECO_RT).spriteName          = info_.GetDecoSpriteName();
        ui_container.GetNGUI<UISprite>(SPT_DECO_LB).spriteName          = info_.GetDecoSpriteName();
        ui_container.GetNGUI<UISprite>(SPT_DECO_RB).spriteName          = info_.GetDecoSpriteName();
		// Uses the large grade background; the small panel calls the small variant instead.
		ui_container.GetNGUI<UISprite>(SPT_GRADE).spriteName			= info_.GetItemGradeLargeBGSpriteName();
        ui_container.GetNGUI<UILabel>(LB_GRADE).color					= info_.GetItemGradeLabelColor();
        ui_container.GetNGUI<UILabel>(LB_GRADE).text                    = info_.GetItemGradeName();
    }
}
