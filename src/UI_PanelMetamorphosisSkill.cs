/*
 * Shows the metamorphosis skills held by the skill management panel and keeps its selection in
 * step with that panel. InitMetamorphosis fills the slots first, so their Ids exist when
 * SelectSkillSlot matches the stored selectSkill, and SelectSkillSlot writes the choice back and
 * refreshes the description.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PanelMetamorphosisSkill : MonoBehaviour
{
	private UILabel lb_name;
	public List<UI_SkillUpgradeSlot> listMetamorphosisSlot;

	private void Awake()
	{
		Transform findTr = transform.Find("Label_SkillName");
		if (findTr != null)
		{
			lb_name = findTr.GetComponent<UILabel>();
		}
	}

	public void InitMetamorphosis()
	{
		InitSlotInfo();
		SelectSkillSlot(UI_SkillManagement.instance.selectSkill);

		SetName();
	}

	public void InitSlotInfo()
	{
		// The slot list needs at least as many entries as the manager's skill list.
		for (int i = 0; i < UI_SkillManagement.instance.listMetamorphosisSkill.Count; ++i)
		{
			listMetamorphosisSlot[i].InitSlot(UI_SkillManagement.instance.listMetamorphosisSkill[i], SKILLTAB.Metamorphosis);
		}
	}

	public void SelectSkillSlot(CSkillV _info)
	{
		for (int i = 0; i < listMetamorphosisSlot.Count; ++i)
		{
			if (listMetamorphosisSlot[i] == null)
				continue;

			if (listMetamorphosisSlot[i].Id == _info.ID)
			{
				listMetamorphosisSlot[i].SelectObject(true);
			}
			else
			{
				listMetamorphosisSlot[i].SelectObject(false);
			}
		}

		if (UI_SkillManagement.instance != null)
		{
			UI_SkillManagement.instance.selectSkill = _info;
			UI_SkillManagement.instance.ShowDescInfo(SKILLTAB.Metamorphosis);
		}
	}

	private void SetName()
	{
		int leaderId = NetworkData.UserInfo.instance.data.LeaderCharater;

		// The label key is built from the leader id, e.g. leader 3 gives
		// IDS_Skill_Tab_PassiveGroup_3_999.
		string leaderPath = "IDS_Skill_Tab_PassiveGroup" + "_" + leaderId + "_" + "999";
		string name = CommonMethod.GetLocalText(leaderPath);
		
		if(lb_name != null)
        {
			lb_name.text = name;
		}
	}
}
