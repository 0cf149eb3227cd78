/*
 * Holds the keys that place one quest category (two group levels, a quest group id and a sub id)
 * together with a display name and a visibility flag. Instances are built empty through Init, from
 * explicit values, or as a field-by-field copy of another instance.
 */
using UnityEngine;

using System.Collections.Generic;

//의뢰 class
// 카테고리 정보
public class CategoryInfo
{
	#region Cotegory판별 변수
	public int group_upper;
    public int group_down;                      // Slot 탭 간격
    public int quest_group_id;                  // List 탭 간격
    public int quest_group_sub_id;              // List 서브탭 간격
    public string strName;                      // name
    public bool visible;
	#endregion

	#region 생성자
	public CategoryInfo()
	{
		Init();
	}

    public CategoryInfo(int _group_upper, int _group_down, int _quest_group_id, int _quest_group_sub_id, bool _visible, string _name)
    {
		group_upper = _group_upper;
		group_down = _group_down;

		quest_group_id = _quest_group_id;
		quest_group_sub_id = _quest_group_sub_id;
		
        visible = _visible;
        strName = _name;
    }

	public CategoryInfo(CategoryInfo _rInfo)
	{
		group_upper = _rInfo.group_upper;
		group_down = _rInfo.group_down;

		quest_group_id = _rInfo.quest_group_id;
		quest_group_sub_id = _rInfo.quest_group_sub_id;
		
		visible = _rInfo.visible;
		strName = _rInfo.strName;
	}
	#endregion

    /// <summary>
    /// Resets every id to zero, the flag to false and the name to an empty string, so a fresh
    /// instance never has a null name.
    /// </summary>
    public void Init()
    {
		group_upper = 0;
		group_down = 0;

		quest_group_id = 0;
		quest_group_sub_id = 0;
		
		visible = false;
        strName = string.Empty;
    }
}
