/*
 * Fills the passive-skill upgrade slots from a skill list, highlights the slot whose Id matches
 * the skill currently selected in UI_SkillManagement, and writes a localized group name into an
 * optional label. Awake must run before InitPassive so lb_name is resolved. SelectSkillSlot also
 * stores the chosen skill back into the manager and asks it to show the passive description.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelPassiveSkill : MonoBehaviour
{
	//두번째 패시브 이름 아래에 뜸
	UILabel lb_name = null;

	//슬롯 3개 중에 하나
	public List<UI_SkillUpgradeSlot> listPassiveSlot;

	void Awake()
	{
		//두번째 패시브 이름 아래에 뜸
		var Temp = transform.Find("Label_SkillName");

		if( Temp != null)
			lb_name = Temp.GetComponent<UILabel>();

	}

	// Use this for initialization
	public void InitPassive(List<CSkillV> _listSkills, int _objectIndex)
	{
		InitSlotInfo(_listSkills);
		SelectSkillSlot(UI_SkillManagement.instance.selectSkill);

		SetName(_objectIndex);
	}

	public void InitSlotInfo(List<CSkillV> _listSkills)
	{
		// Slots are indexed by skill position, so the skill list may not be longer than
		// listPassiveSlot.
		for (int i = 0; i < _listSkills.Count; ++i)
		{
			listPassiveSlot[i].InitSlot(_listSkills[i], SKILLTAB.Passive);
		}
	}

	public void SelectSkillSlot(CSkillV _info)
	{
		for (int i = 0; i < listPassiveSlot.Count; ++i)
		{
			if (listPassiveSlot[i] == null)
				continue;

			if (listPassiveSlot[i].Id == _info.ID)
			{
				listPassiveSlot[i].SelectObject(true);
			}
			else
			{
				listPassiveSlot[i].SelectObject(false);
			}
		}

		if (UI_SkillManagement.instance != null)
		{
			UI_SkillManagement.instance.selectSkill = _info;
			UI_SkillManagement.instance.ShowDescInfo(SKILLTAB.Passive);
		}

	}


	// 11/22 변경된 기획문서에 따라 이름 표시
	private void SetName(int _objectIndex)
	{
		int leaderCharacterID = NetworkData.UserInfo.instance.data.LeaderCharater;
		// The key is built from the leader character and a one-based index: leader 3 with
		// _objectIndex 0 gives "IDS_Skill_Tab_PassiveGroup_3_1".
		string text_id = $"IDS_Skill_Tab_PassiveGroup_{leaderCharacterID}_{_objectIndex + 1}";
		string name_text = CommonMethod.GetLocalText(text_id);
		if (lb_name != null)
		{
			lb_name.text = name_text;
		}

		
	}
}
