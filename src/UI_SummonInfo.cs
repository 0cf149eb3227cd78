/*
 * Fills one summon slot from the resources table: Initialize shows the four slot parts and sets
 * sprite and text when the id has a row, and hides them otherwise.
 */
using UnityEngine;

public class UI_SummonInfo : MonoBehaviour {

	public UISprite spt_imageFrame;
	public UISprite spt_Image;
	public UISprite spt_textFrame;
	public UILabel lbl_text;

	public void Initialize (int id, string text)
	{
		// Without the frame sprite the slot is treated as not set up and nothing changes.
		if(spt_imageFrame == null) return;

		ITableDataResources data = TableManager.instance.tableResources.GetData(id);
		if(data == null) {
			ToggleSlot(false);
			return;
		}

		ToggleSlot(true);

		spt_Image.spriteName = data.spriteName;
		lbl_text.text = text;
	}

	public void ToggleSlot (bool activate)
	{
		if(spt_imageFrame == null) return;
		spt_imageFrame.gameObject.SetActive(activate);
		spt_Image.gameObject.SetActive(activate);
		spt_textFrame.gameObject.SetActive(activate);
		lbl_text.gameObject.SetActive(activate);
	}

	public string GetEnemyImageName (int id)
	{
		// Ids 0 to 3 map to fixed sprite names; any other id gives an empty string.
		switch (id) {
			case 0 : return "monster_profile_001_mini";
			case 1 : return "monster_profile_002_mini";
			case 2 : return "monster_profile_003_mini";
			case 3 : return "monster_profile_004_mini";
		}

		return string.Empty;
	}

	public string GetItemImageName (int id)
	{
		return string.Empty;
	}
}
