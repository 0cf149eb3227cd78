/*
 * Drives one material-item row: Activate sets the owned count, resets the chosen count to zero and
 * switches the button pairs, then fills icon, name and counts from the material table; the add and
 * minus handlers move the chosen count between zero and the owned count.
 */
using UnityEngine;

public class UI_MaterilaItem : MonoBehaviour
{
    public int itemID;
    int haveItemCount;

    public int itemCount { get; set; }

    public GameObject[] buttons;
    public UISprite spt_MaterialIcon;
    public UILabel lbl_ItemName;
    public UILabel lbl_ItemCount;
    public UILabel lbl_haveItemCount;

    public void Activate(UI_CharacterManaged_LevelUp ui, int haveCount, bool levelMax)
    {
        haveItemCount = haveCount;
        itemCount = 0;

		// At max level, or with none owned, the active button pair is switched off.
		if (levelMax)
			UpdateItemButtons(false);
		else
			UpdateItemButtons(haveItemCount == 0 ? false : true);

        TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(itemID);
        // The buttons are already set by now, so a missing table row only leaves the labels
        // untouched.
        if (data == null)
            return;

        spt_MaterialIcon.spriteName = data.spriteName;
        lbl_ItemName.text = CommonMethod.GetLocalText(data.name_kor);
        lbl_haveItemCount.text = haveItemCount.ToString();
        lbl_ItemCount.text = itemCount.ToString();
    }

    public void Deactivate()
    {
        TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(itemID);
        if (data == null)
            return;

        UpdateItemButtons(false);
        spt_MaterialIcon.spriteName = data.spriteName;
        lbl_ItemName.text = CommonMethod.GetLocalText(data.name_kor);
        lbl_haveItemCount.text = "0";
        lbl_ItemCount.text = "0";
    }

	/// <summary>
	/// Expects at least four buttons: 0 and 1 are shown when enabled, 2 and 3 when disabled, so one
	/// pair is visible at a time.
	/// </summary>
	private void UpdateItemButtons(bool enable)
	{
		buttons[0].SetActive(enable);
		buttons[1].SetActive(enable);
		buttons[2].SetActive(!enable);
		buttons[3].SetActive(!enable);
	}

    public void OnClickAddCount()
    {
        itemCount++;

        // Clamps to the owned count: with 3 owned, a press at 3 goes to 4 and back to 3; with none
        // owned it stays 0.
        if(itemCount >= haveItemCount)
        {
            itemCount = haveItemCount;
        }

        lbl_ItemCount.text = itemCount.ToString();
    }

    public void OnClickMinusCount()
    {
        itemCount--;

        if (itemCount < 0)
        {
            itemCount = 0;
        }

        lbl_ItemCount.text = itemCount.ToString();
    }
}
