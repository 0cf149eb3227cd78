/*
 * Shows one tab in the top row: initUI finds the label and the on/off sprites in the prefab, shows
 * the category name and highlights the tab when its group_down is the selected tab id.
 */
using UnityEngine;

public class UI_QuestCategory_Depth0 : MonoBehaviour
{
	private UISprite spt_on;
	private UISprite spt_off;

	private UILabel lbl_text;

	private CategoryInfo categoryInfo;

	public void initUI(CategoryInfo _info, int _selectDepth0)
	{
		categoryInfo = new CategoryInfo();
		categoryInfo = _info;

		lbl_text 		= transform.Find("lbl_text").GetComponent<UILabel>();
		spt_on 		= transform.Find("spt_on").GetComponent<UISprite>();
		spt_off 		= transform.Find("spt_off").GetComponent<UISprite>();

		lbl_text.text 	= categoryInfo.strName;
		gameObject.SetActive(true);

		if (_info.group_down == _selectDepth0)
		{
			Visible_Selected (true);
		}
		else
		{
			Visible_Selected (false);
		}
	}

	public CategoryInfo GetCategoryInfo()
	{
		return categoryInfo;
	}

	// Visible Cursor
	public void Visible_Selected(bool _visible)
	{
		if (_visible == false)
		{
			lbl_text.color = new Color32 (200, 200, 200, 255);
		}
		else
		{
			lbl_text.color = new Color32 (255, 255, 255, 255);
		}

		if (_visible == false)
		{
			spt_on.gameObject.SetActive (false);
			spt_off.gameObject.SetActive (true);
		}
		else
		{
			spt_on.gameObject.SetActive (true);
			spt_off.gameObject.SetActive (false);
		}
	}

	public void OnClicked_Select()
	{
		// SetCurrentQuestInfo comes first because FocusQuestSlotSetting reads CurrentQuestInfo to
		// set the group and depth-2 ids that Set_SelectDepth0 uses while it rebuilds.
		UI_QuestCategory.instance.SetCurrentQuestInfo (categoryInfo.group_down);
		UI_QuestCategory.instance.FocusQuestSlotSetting ();
		UI_QuestCategory.instance.Set_SelectDepth0 (categoryInfo.group_down);
	}
}
