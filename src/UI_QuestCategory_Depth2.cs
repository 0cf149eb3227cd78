/*
 * Drives one second-level row of the quest category list. initUI caches the panel, the position
 * tween, the label and the On/Off children by name, and shows the category name. It shows On only
 * when both the group id and the sub id equal the selected pair. A click asks the UI_QuestCategory
 * singleton to build the third level for this category alone, then records this row's ids as the
 * selected pair. The owner drives panel depth and the slide tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_QuestCategory_Depth2 : MonoBehaviour
{
	private UIPanel panel_frame; 

	private UILabel lbl_text;

	private TweenPosition tween_frame;

	private Transform obj_on;
	private Transform obj_off;

	private CategoryInfo categoryInfo;

	public void initUI(CategoryInfo _info, Vector2 TotalItemSize, int order_index, int select_depth2_gid, int _select_depth2_gsid)
	{
		categoryInfo = new CategoryInfo();

		categoryInfo = _info;

		panel_frame = transform.GetComponent< UIPanel >();  

		tween_frame = transform.GetComponent< TweenPosition >();
		// The tween stays off so the row does not move until Frame_PlayForward or
		// Frame_PlayReverse is called.
		tween_frame.enabled = false;

		obj_on = transform.Find( "On" ).GetComponent<UnityEngine.Transform>();
		obj_off = transform.Find( "Off" ).GetComponent<UnityEngine.Transform>();

		lbl_text = transform.Find("lbl_text").GetComponent<UILabel>();
		lbl_text.text = categoryInfo.strName;

		obj_on.gameObject.SetActive(false);
		obj_off.gameObject.SetActive(true);

		gameObject.SetActive(true);

		
		// Both ids must match: a row with group 5 and sub 2 is selected only for the selection 5
		// and 2, not for 5 and 3.
		if(_info.quest_group_id == select_depth2_gid &&
		   _info.quest_group_sub_id == _select_depth2_gsid)
		{
			Visible_Selected(true);
		}
		else
		{
			Visible_Selected(false);
		}
		
	}

	public void Visible_Selected(bool _visible)
	{
		if(_visible == false)
		{
			obj_on.gameObject.SetActive(false);
			obj_off.gameObject.SetActive(true);
		}
		else
		{
			obj_on.gameObject.SetActive(true);
			obj_off.gameObject.SetActive(false);
		}
	}

	public void PanelDepth(int _depth)
	{
		panel_frame.depth = _depth;
	}

	public void Frame_PlayForward()
	{
		tween_frame.PlayForward();
	}

	public void Frame_PlayReverse()
	{
	
		tween_frame.PlayReverse();
	}
	public CategoryInfo GetCategoryInfo()
	{
		return categoryInfo;
	}

	public void MakeUI()
	{
		if(categoryInfo == null)
			return;
		
		
		if(UI_QuestCategory.instance != null)
		{			
			// MakeUI_Depth3 takes a list, so this single category is wrapped in a one-element
			// list.
			List<CategoryInfo> ListTemp = new List<CategoryInfo>();
			ListTemp.Add(categoryInfo);
	
			UI_QuestCategory.instance.MakeUI_Depth3(ListTemp,false);
		}
	}

	public void OnClicked_Slot()
	{
		MakeUI();
		UI_QuestCategory.instance.Set_SelectDepth2(categoryInfo.quest_group_id,categoryInfo.quest_group_sub_id);
	}

	/// <summary>
	/// Coroutine that waits one second before asking the category singleton to refresh its table.
	/// </summary>
	IEnumerator UITable_Reposition()
	{
		yield return new WaitForSeconds(1.0f);


		UI_QuestCategory.instance.Refresh_UITable();
	}
}
