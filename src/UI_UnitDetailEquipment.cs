/*
 * Stores an equipment item's id and level; the level label ends up showing the level, as the
 * second assignment replaces the first.
 */
using UnityEngine;

public class UI_UnitDetailEquipment : MonoBehaviour
{
    public UISprite spt_EquipmentImage;
    public UILabel lbl_level;
    int itemID;
    int itemLevel;

    public void Activate(int id, int level)
    {
        itemID = id;
        itemLevel = level;

        lbl_level.text = itemID.ToString();
        lbl_level.text = itemLevel.ToString();
    }
}
