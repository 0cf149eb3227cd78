/*
 * Draws an item in a small slot from an ItemSlotParam; both the producible-item cell and the
 * main-material cell take this component from their own object. Awake builds an NGUIContainer over
 * this transform and requests each widget once by key. SetInfo then either fills every widget from
 * the slot or, for null, resets them all to an empty slot. Both branches write the same set of
 * widgets, so a reused cell never keeps values from its previous item.
 */
using UnityEngine;

public class UI_SmithyItemSmall : MonoBehaviour
{
    private NGUIContainer ui_container;
    private const string LB_ITEM_NAME = "LabelItemName";
    private const string SPT_ITEM_ICON = "SpriteItemIcon";
    private const string SPT_ITEM_ICON_BG = "SpriteItemIconBG";
    private const string SPT_DECO_LT = "Deco/SpriteLT";
    private const string SPT_DECO_RT = "Deco/SpriteRT";
    private const string SPT_DECO_LB = "Deco/SpriteLB";
    private const string SPT_DECO_RB = "Deco/SpriteRB";
    private const string SPT_GRADE = "Grade";
    private const string LB_GRADE = "Grade/LabelItemGrade";
    /// <summary>
    /// Key for the lock marker, a widget the large panel does not have.
    /// </summary>
    private const string SPT_LOCKED = "SpriteLocked";

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_ITEM_NAME);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON);
        ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG);
        ui_container.GetNGUI<UISprite>(SPT_DECO_LT);
        ui_container.GetNGUI<UISprite>(SPT_DECO_RT);
        ui_container.GetNGUI<UISprite>(SPT_DECO_LB);
        ui_container.GetNGUI<UISprite>(SPT_DECO_RB);
        ui_container.GetNGUI<UISprite>(SPT_GRADE);
        ui_container.GetNGUI<UILabel>(LB_GRADE);
        ui_container.GetNGUI<UISprite>(SPT_LOCKED);
    }

    public void SetInfo(UI_SmithyData.ItemSlotParam info_)
    {
        // Null means an empty slot, not a no-op: every widget is cleared so the cell looks vacant.
        if (info_ == null)
        {
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), string.Empty);
            // The icon gets an empty path, but the background still gets a fixed sprite, so an
            // empty slot keeps its frame.
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG), "UI/prefab/Item_BG/item_bg_grade_01");

            ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).text = string.Empty;
            // Colors return to white so that no grade color from the previous item remains.
            ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).color = Color.white;
            ui_container.GetNGUI<UISprite>(SPT_DECO_LT).spriteName = string.Empty;
            ui_container.GetNGUI<UISprite>(SPT_DECO_RT).spriteName = string.Empty;
            ui_container.GetNGUI<UISprite>(SPT_DECO_LB).spriteName = string.Empty;
            ui_container.GetNGUI<UISprite>(SPT_DECO_RB).spriteName = string.Empty;
            ui_container.GetNGUI<UISprite>(SPT_GRADE).spriteName = string.Empty;
            ui_container.GetNGUI<UILabel>(LB_GRADE).color = Color.white;
            ui_container.GetNGUI<UILabel>(LB_GRADE).text = string.Empty;

            // An empty slot is never shown as locked.
            ui_container.GetNGUI<UISprite>(SPT_LOCKED).gameObject.SetActive(false);
        }
        else
        {
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON), info_.GetSmallItemIconPath());
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_ICON_BG), info_.GetSmallItemIconBGPath());

            ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).text = info_.GetItemName();
            ui_container.GetNGUI<UILabel>(LB_ITEM_NAME).color = info_.GetItemNameColor();
            // The same decoration sprite goes to all four corners.
            ui_container.GetNGUI<UISprite>(SPT_DECO_LT).spriteName = info_.GetDecoSpriteName();
            ui_container.GetNGUI<UISprite>(SPT_DECO_RT).spriteName = info_.GetDecoSpriteName();
            ui_container.GetNGUI<UISprite>(SPT_DECO_LB).spriteName = info_.GetDecoSpriteName();
            ui_container.GetNGUI<UISprite>(SPT_DECO_RB).spriteName = info_.GetDecoSpriteName();
            // Small variant of the grade background, to match the small icon paths above.
            ui_container.GetNGUI<UISprite>(SPT_GRADE).spriteName = info_.GetItemGradeSmallBGSpriteName();
            ui_container.GetNGUI<UILabel>(LB_GRADE).color = info_.GetItemGradeLabelColor();
            ui_container.GetNGUI<UILabel>(LB_GRADE).text = info_.GetItemGradeName();

            // The marker follows the slot's own IsLock, which is separate from the lock sprite
            // that the list cell sets from ProductionItem.IsLocked.
            ui_container.GetNGUI<UISprite>(SPT_LOCKED).gameObject.SetActive(info_.IsLock());
        }
    }
}
