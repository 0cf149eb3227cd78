/*
 * Shows one group row in the depth-1 table, with a ChildList node that holds its depth-2 entries
 * stacked vertically. The popup reads the entries through GetSubCategoryInfo, sets highlights
 * through Visible_Selected and Visible_Selected_Child, and calls Clear_Child before destroying the
 * row. A click is passed to the popup's Set_SelectDepth1 and then to Set_SelectDepth2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_QuestCategory_Depth1 : MonoBehaviour
{
	private UILabel lbl_text;
	private UISprite spt_select;
	private UISprite spt_select_round1;
	private UISprite spt_select_round2;
	private CategoryInfo categoryInfo;

	private GameObject obj_child;
	/// <summary>
	/// Added to the prefab's widget size to get the vertical step between depth-2 entries.
	/// </summary>
	private Vector2 ItemPadding = new Vector2 (5f, 5f);
	/// <summary>
	/// Applied to ChildList by the reposition coroutine; initUI sets it back to false.
	/// </summary>
	private bool isOpen = false;

	public void initUI(CategoryInfo _info, List<int> _childList, int _selectDepth1, int _select_depth2_gid, int _select_depth2_gsid)
	{
		categoryInfo = new CategoryInfo();
		categoryInfo 	= _info;

		lbl_text 		= transform.Find("Border/lbl_text").GetComponent<UILabel>();
		spt_select 		= transform.Find("Border/spt_select").GetComponent<UISprite>();
		spt_select_round1 	= transform.Find("Border/spt_bg_round").GetComponent<UISprite>();
		spt_select_round2 	= transform.Find("Border/spt_bg_round2").GetComponent<UISprite>();
		obj_child 		= transform.Find("ChildList").GetComponent<Transform>().gameObject;

		lbl_text.text 	= categoryInfo.strName;

		if (obj_child != null)
		{
			MakeUI_Depth2 (_childList, _select_depth2_gid, _select_depth2_gsid);
		}

		// Highlighted when group_down equals the id the popup passes in.
		if (_info.group_down == _selectDepth1)
		{
			Visible_Selected (true);
		}
		else
		{
			Visible_Selected (false);
		}

		isOpen = false;
		gameObject.SetActive(true);
	}

	public void Clear_Child()
	{
		if (obj_child == null)
			return;

		// Destroy Child Table Object
		for(int i = 0; i < obj_child.transform.childCount; i++)
		{
			// Destroy is deferred to frame end, so childCount does not shrink during this loop and
			// no child is skipped.
			GameObject childObj = obj_child.transform.GetChild (i).gameObject;
			if(childObj != null)
			{
				Destroy (childObj);
			}
		}
	}

	void MakeUI_Depth2(List<int> _childList, int _select_depth2_gid, int _select_depth2_gsid)
	{
		// A null _childList is treated as empty; GetUICategoryList_Down returns null for a category with
		// no children.
		if (_childList == null || _childList.Count == 0)
			return;

		GameObject obj = RENNOTIA.AssetBundleManager.instance.Load ("Prefabs/OutGame/Quest/QuestCategory_Depth2", true) as GameObject;
		if (obj == null)
			return;

		Bounds widgetBound = NGUIMath.CalculateRelativeWidgetBounds(obj.transform, true);
		Vector2 ChildSize = new Vector2 (widgetBound.size.x, widgetBound.size.y);
		// For example, a 200x40 prefab with 5x5 padding gives a step of 45.
		Vector2 TotalSize = ChildSize + ItemPadding;

		TableDataQuestCategory refData = null;
		for (int i = 0; i < _childList.Count; i++)
		{
			int refID = _childList [i];
			refData = TableManager.instance.tableDataQuestCategory.GetData(refID);
			if (refData == null)
				continue;

			CategoryInfo info = new CategoryInfo(refData.group_upper, refData.group_down, refData.group_idx, refData.group_sub_idx, refData.visible, CommonMethod.GetQuestLocalText(refData.localize_name));
			if (info == null)
				continue;


			GameObject itemObj = NGUITools.AddChild(obj_child, obj);
			if (itemObj != null)
			{
				UI_QuestCategory_Depth2 script = itemObj.GetComponent<UI_QuestCategory_Depth2>();
				script.initUI(info, TotalSize, i, _select_depth2_gid, _select_depth2_gsid);

				// Entry i sits at y = -(step * (i + 1)), so with a step of 45 the entries are at
				// -45, -90 and -135, and the first sits one step below the row's origin.
				itemObj.transform.localPosition = new Vector3 (0, -(TotalSize.y + (TotalSize.y * i)), 0);
			}
		}
	}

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

		spt_select_round1.gameObject.SetActive(_visible);
		spt_select_round2.gameObject.SetActive(_visible);
		spt_select.gameObject.SetActive(_visible);
	}

	public CategoryInfo GetCategoryInfo()
	{
		return categoryInfo;
	}

	/// <summary>
	/// An _upperID of 0 returns every child; any other value keeps only the children whose
	/// group_upper matches.
	/// </summary>
	public List<CategoryInfo> GetSubCategoryInfo(int _upperID = 0)
	{
		if (obj_child == null)
			return null;

		List<CategoryInfo> tempList = new List<CategoryInfo>();

		for (int i = 0; i < obj_child.transform.childCount; i++)
		{
			CategoryInfo info = obj_child.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth2> ().GetCategoryInfo ();

			if (_upperID == 0)
			{
				tempList.Add (info);
			}
			else
			{
				if (_upperID == info.group_upper)
				{
					tempList.Add (info);
				}
			}
		}

		return tempList;
	}

	public void Visible_Selected_Child(int _select_depth2_gid, int _select_depth2_gsid)
	{
		if (obj_child == null)
			return;

		for (int i = 0; i < obj_child.transform.childCount; i++)
		{
			UI_QuestCategory_Depth2 script = obj_child.transform.GetChild (i).GetComponent<UI_QuestCategory_Depth2>();
			if (script != null)
			{
				if (script.GetCategoryInfo ().quest_group_id == _select_depth2_gid && script.GetCategoryInfo ().quest_group_sub_id == _select_depth2_gsid)
				{
					script.Visible_Selected (true);
				}
				else
				{
					script.Visible_Selected (false);
				}
			}
		}
	}

	public void OnClicked_Select()
	{
		// With isClick the popup clears the quest list and highlights this row, then marks the
		// depth-2 entries that match this row's own group ids.
		UI_QuestCategory.instance.Set_SelectDepth1 (categoryInfo.group_down, true);
		UI_QuestCategory.instance.Set_SelectDepth2 (categoryInfo.quest_group_id, categoryInfo.quest_group_sub_id);
	}

	IEnumerator UITable_Reposition()
	{
		// The flag makes the popup relayout the table every frame during the one-second wait; then
		// the child list takes isOpen and a final Reposition runs.
		UI_QuestCategory.instance.UpdateUITable (true);
		yield return new WaitForSeconds(1.0f);
		obj_child.gameObject.SetActive (isOpen);
		UI_QuestCategory.instance.UpdateUITable (false);
		UI_QuestCategory.instance.Refresh_UITable ();
	}
}
