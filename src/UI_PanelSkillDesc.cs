/*
 * Fills a skill detail panel for an active skill, passive skill or rune. It reads the name,
 * description, per-level text and cooldown from TableManager tables, fills the upgrade slot and
 * decides whether the upgrade button can be pressed. InitObjectLink finds the child widgets once
 * by path. Each public InitDesc_ method calls it first if Awake has not run yet, then calls the
 * private setters in a fixed order. The setters share only the cached widget references and
 * needUpgradePoint, which each InitDesc_ call sets before its upgrade checks read it. A missing
 * widget is skipped by a null check, so that part of the panel keeps its last text.
 */
using System;
using UnityEngine;


/// <summary>
/// MonoBehaviour placed on the panel root. The child paths in InitObjectLink are relative to this
/// transform, so renaming or moving a child in the hierarchy leaves the matching field null without
/// any error.
/// </summary>
public class UI_PanelSkillDesc : MonoBehaviour
{
	/// <summary>
	/// Widget references stay null until InitObjectLink finds them, and every setter checks for
	/// null before writing.
	/// </summary>
	UILabel			lb_skill_name			= null;
	UILabel			lb_skill_desc_title		= null;
	UILabel			lb_skill_desc			= null;

	UILabel			lb_level_info_title		= null;
	UILabel			lb_lvBefore_desc		= null;

	/// <summary>
	/// Container for the next-level text. SetSkillLevelDesc hides it at max level and shows it
	/// below max level.
	/// </summary>
	GameObject		obj_lvAfter_desc		= null;
	UILabel			lb_lvAfter_desc			= null;

	/// <summary>
	/// Cooldown group, which SetCoolTime shows only for SKILLTAB.Active.
	/// </summary>
	GameObject		obj_cooltime			= null;
	UILabel			lb_skill_cooltime		= null;

	/// <summary>
	/// obj_dimmed covers the upgrade button and is active exactly when the button is disabled.
	/// lb_needAmount shows needUpgradePoint.
	/// </summary>
	UI_SkillUpgradeSlot	skill_slot			= null;
	UIButton		btn_open_upgradeSkill	= null;
	GameObject		obj_dimmed				= null;
	UILabel			lb_needAmount			= null;

	/// <summary>
	/// Guards InitObjectLink so the child lookups happen once, whether Awake or an InitDesc_ call
	/// runs first.
	/// </summary>
	private bool	isInit = false;
	/// <summary>
	/// Cost of the next upgrade, read from the level table in each InitDesc_ call and compared with
	/// the points left. If the table row is missing, the value from the previous call is kept and
	/// shown again.
	/// </summary>
	private int		needUpgradePoint = 0;

	// Use this for initialization
	private void Awake()
	{
		// Awake runs only once the object is first activated, so each InitDesc_ method repeats
		// this check in case it is called on a panel that has never been active.
		if(!isInit)
			InitObjectLink();
	}

	//액티브
	public void InitDesc_Active(CSkillV _info, SKILLTAB _type)
	{
		// The links must exist before the setters below run, because those setters write straight
		// to the cached widgets.
		if(!isInit)
			InitObjectLink();

		// Name, description, level text and cooldown are written before the early return below, so
		// they update even when the skill info row is missing.
		SetSkillName(_info.ID, _type);
		SetSkillDescText(_info.ID, _type);
		SetSkillLevelDesc(_type, _info.ID, _info.Lv);
		SetCoolTime(_type, _info.ID, _info.Lv);

		// Without a skill info row the method stops here. The slot, the point label and the
		// upgrade button then stay as the previous call left them.
		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_info.ID);
		if (skillInfo == null)
			return;

		if (skill_slot != null)
		{
			skill_slot.InitSlot(_info, SKILLTAB.Active);
			skill_slot.SelectObject(false);
		}

		// The level-up row for the current level supplies both the cost of the next upgrade and
		// the skill_maxLv used in the checks below.
		TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
		if (skillLvInfo != null)
		{
			needUpgradePoint = skillLvInfo.upgrade_skillPoint_value;
		}
		SetNeedPoint(needUpgradePoint);

		// The button is enabled only if every check passes in turn: the job step is reached, the
		// unlock level is reached, a level row exists, either the level is below max or the row
		// has an upgradeID above zero, and enough points remain.
		bool isEnable = false;

		Int32 jobstep = CommonMethod.GetLocalPlayerJobStep();

		TableDataSkillList skilllist = TableManager.instance.tableDataSkillList.GetData(_info.ID);
		// With no skill list row, isEnable stays false and the later checks are skipped.
		if (skilllist != null)
		{
			isEnable =  jobstep >= skilllist.unlockJobStep;
		}
		
		if(isEnable)
		{
			// The player's level must be at least the skill's UnlockLv. An equal level passes.
			isEnable = _info.UnlockLv <= NetworkData.UserInfo.instance.GetLevel() ? true : false;

			if(isEnable)
			{
				if(skillLvInfo != null)
				{
					// At or past skill_maxLv, the skill can move on only when upgradeID is
					// positive. For example, Lv 10 with skill_maxLv 10 and upgradeID 0 disables
					// the button.
					if (_info.Lv >= skillLvInfo.skill_maxLv)
					{
						isEnable = skillLvInfo.upgradeID > 0 ? true : false;
					}
					else
					{
						isEnable = true;
					}
				}
				else
				{
					isEnable = false;
				}
			}

			// Remaining points are maxSkillpoint minus curUseSkillPoint. With 50 and 45, 5 remain,
			// so a cost of 5 keeps the button enabled and a cost of 6 disables it.
			if(isEnable && needUpgradePoint > (UI_SkillManagement.instance.maxSkillpoint - UI_SkillManagement.instance.curUseSkillPoint))
				isEnable = false;
		}

		EnableButton_OpenUpgradeSkill(isEnable);
	}

	//패시브
	public void InitDesc_Passive(CSkillV _info, SKILLTAB _type)
	{
		// Same steps and checks as InitDesc_Active. SetSkillDescText and SetSkillLevelDesc branch
		// on the _type passed in, so the text differs only through that value.
		if(!isInit)
			InitObjectLink();

		SetSkillName(_info.ID, _type);
		SetSkillDescText(_info.ID, _type);
		SetSkillLevelDesc(_type, _info.ID, _info.Lv);
		SetCoolTime(_type, _info.ID, _info.Lv);

		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_info.ID);
		if (skillInfo == null)
			return;

		if (skill_slot != null)
		{
			// The slot is initialised with SKILLTAB.Active here too, not with _type.
			skill_slot.InitSlot(_info, SKILLTAB.Active);
			skill_slot.SelectObject(false);
		}

		TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
		if (skillLvInfo != null)
		{
			needUpgradePoint = skillLvInfo.upgrade_skillPoint_value;
		}
		SetNeedPoint(needUpgradePoint);

		bool isEnable = false;

		Int32 jobstep = CommonMethod.GetLocalPlayerJobStep();

		TableDataSkillList skilllist = TableManager.instance.tableDataSkillList.GetData(_info.ID);
		if (skilllist != null)
		{
			isEnable =  jobstep >= skilllist.unlockJobStep;
		}
		
		if(isEnable)
		{
			isEnable = _info.UnlockLv <= NetworkData.UserInfo.instance.GetLevel() ? true : false;

			if(isEnable)
			{
				if(skillLvInfo != null)
				{
					if (_info.Lv >= skillLvInfo.skill_maxLv)
					{
						isEnable = skillLvInfo.upgradeID > 0 ? true : false;
					}
					else
					{
						isEnable = true;
					}
				}
				else
				{
					isEnable = false;
				}
			}

			// Uses the same point check as the active path: the cost must not exceed maxSkillpoint
			// minus curUseSkillPoint.
			if(isEnable && needUpgradePoint > (UI_SkillManagement.instance.maxSkillpoint - UI_SkillManagement.instance.curUseSkillPoint))
				isEnable = false;
		}

		EnableButton_OpenUpgradeSkill(isEnable);
	}

	//룬 
	public void InitDesc_Rune(CSkillV _info, VInfo _rune)
	{
		if(!isInit)
			InitObjectLink();

		// Name, description and level text use the rune's ID, with its Value as the level. The
		// cooldown call passes the owning skill's ID together with SKILLTAB.Rune, so SetCoolTime
		// hides the cooldown group.
		SetSkillName(_rune.ID, SKILLTAB.Rune);
		SetSkillDescText(_rune.ID, SKILLTAB.Rune);
		SetSkillLevelDesc(SKILLTAB.Rune, _rune.ID, _rune.Value);
		SetCoolTime(SKILLTAB.Rune, _info.ID, _info.Lv);

		// Rune row for the current rune level. It may be null, and unlike the skill paths this
		// path has no early return.
		TableDataBaseRune<int> runeInfo = TableManager.instance.tableDataBaseRune.GetData(_rune.ID, _rune.Value);
		if (skill_slot != null)
		{
			skill_slot.InitSlot(0, _info, _rune, SKILLTAB.Rune);
			skill_slot.SelectObject(false);
		}


		// Looked up with the same id and level as runeInfo. The null guard below is the only check
		// before runeInfo's upgrade cost is read.
		TableDataBaseRune<int> runeLvInfo = TableManager.instance.tableDataBaseRune.GetData(_rune.ID, _rune.Value);
		if (runeLvInfo != null)
		{
			needUpgradePoint = runeInfo.upgrade_skillPoint_value;
		}
		SetNeedPoint(needUpgradePoint);

		bool isEnable = false;

		Int32 jobstep = CommonMethod.GetLocalPlayerJobStep();

		// The job-step unlock comes from the owning skill's list row, not from the rune.
		TableDataSkillList skilllist = TableManager.instance.tableDataSkillList.GetData(_info.ID);
		if (skilllist != null)
		{
			isEnable =  jobstep >= skilllist.unlockJobStep;
		}

		if(isEnable)
		{
			// A null runeInfo disables the button. Otherwise the player's level must be at least
			// rune_unlock_lv.
			isEnable = runeInfo != null && runeInfo.rune_unlock_lv <= NetworkData.UserInfo.instance.GetLevel() ? true : false;

			if(isEnable)
			{
				if(runeLvInfo != null)
				{
					// Runes have no upgradeID path: a rune at max_lv cannot be upgraded. For
					// example, Value 5 with max_lv 5 disables the button.
					isEnable = _rune.Value < runeLvInfo.max_lv ? true : false;
				}
				else
				{
					isEnable = false;
				}
			}
			
			if(isEnable && needUpgradePoint > (UI_SkillManagement.instance.maxSkillpoint - UI_SkillManagement.instance.curUseSkillPoint))
				isEnable = false;
		}

		EnableButton_OpenUpgradeSkill(isEnable);
	}

	//객체 초기화
	private void InitObjectLink()
	{
		// Each lookup uses a path relative to this transform. Transform.Find returns null when the
		// path is absent, and the field then stays null. The paths under Info_NotMax and
		// Btn_OpenUpgradeSkill depend on those parents existing.
		Transform child = null;
	
		child = this.transform.Find("Group_Title/Label_DescSkillName");
		if (child != null)
		{
			lb_skill_name = child.GetComponent<UILabel>();
			child = null;
		}

		child = this.transform.Find("Group_Title/Label_DescSkill_Desc_Title");
		if (child != null)
		{
			lb_skill_desc_title = child.GetComponent<UILabel>();
			child = null;
		}
		
		child = this.transform.Find("Group_Title/Label_DescSkill_Desc");
		if (child != null)
		{
			lb_skill_desc = child.GetComponent<UILabel>();
			child = null;
		}

		// The upgrade slot sits inside the title group and is fetched as its UI_SkillUpgradeSlot
		// component.
		child = this.transform.Find("Group_Title/SkillSlot");
		if (child != null)
		{
			skill_slot = child.GetComponent<UI_SkillUpgradeSlot>(); 
			child = null;
		}

		child = this.transform.Find("Group_Info/Label_levelInfo_title");
		if (child != null)
		{
			lb_level_info_title = child.GetComponent<UILabel>();
			child = null;
		}

		child = this.transform.Find("Group_Info/Info_NotMax/LvInfo_Before/Label_LvBefore_Desc");
		if (child != null)
		{
			lb_lvBefore_desc = child.GetComponent<UILabel>();
			child = null;
		}

		// Both the LvInfo_After object and its label are cached: the object so it can be shown or
		// hidden, the label so its text can be set.
		child = this.transform.Find("Group_Info/Info_NotMax/LvInfo_After");
		if (child != null)
		{
			obj_lvAfter_desc = child.gameObject;
			child = null;
		}

		child = this.transform.Find("Group_Info/Info_NotMax/LvInfo_After/Label_LvAfter_Desc");
		if (child != null)
		{
			lb_lvAfter_desc = child.GetComponent<UILabel>();
			child = null;
		}

		child = this.transform.Find("Group_CoolTime");
		if (child != null)
		{
			obj_cooltime = child.gameObject;
			child = null;
		}

		child = this.transform.Find("Group_CoolTime/Label_cooltime_value");
		if (child != null)
		{
			lb_skill_cooltime = child.GetComponent<UILabel>();
			child = null;
		}

		child = this.transform.Find("Btn_OpenUpgradeSkill");
		if (child != null)
		{
			btn_open_upgradeSkill = child.GetComponent<UIButton>();
			child = null;
		}

		child = this.transform.Find("Btn_OpenUpgradeSkill/img_dimmed");
		if (child != null)
		{
			obj_dimmed = child.gameObject;
			child = null;
		}

		child = this.transform.Find("Btn_OpenUpgradeSkill/LB_needPoint");
		if (child != null)
		{
			lb_needAmount = child.GetComponent<UILabel>();
			child = null;
		}

		// Set last, so it marks that every lookup above has been attempted, found or not.
		isInit = true;
	}

	//스킬/룬 이름
	private void SetSkillName(int _id, SKILLTAB _type)
	{
		// Runes read their name from the level-1 rune row, so the name is the same at every rune
		// level. Other tabs read the skill info row. With no row, the label gets an empty string.
		string skillname = string.Empty;

		if (_type == SKILLTAB.Rune)
		{
			TableDataBaseRune<int> runetable = TableManager.instance.tableDataBaseRune.GetData(_id, 1);
			if (runetable != null)
				skillname = CommonMethod.GetLocalText(runetable.name_kor);
		}
		else
		{
			TableDataSkillInfo skilltable = TableManager.instance.tableDataSkillInfo.GetData(_id);
			if (skilltable != null)
				skillname = CommonMethod.GetLocalText(skilltable.name_kor);
		}

		if(lb_skill_name != null)
			lb_skill_name.text = skillname;
	}

	//스킬/룬 효과 설명
	private void SetSkillDescText(int _id, SKILLTAB _type)
	{
		// Active, Passive and Metamorphosis share the IDS_Skill_DescTitle heading and the skill
		// info desc. Rune uses IDS_Skill_RuneDescTitle and the level-1 rune desc. Any other tab
		// value writes empty strings to both labels.
		string decsString = string.Empty;
		string typeDescString = string.Empty;

		if(_type == SKILLTAB.Active)
		{
			typeDescString = CommonMethod.GetLocalText("IDS_Skill_DescTitle");

			TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_id);
			if (skillInfo != null)
				decsString = CommonMethod.GetLocalText(skillInfo.desc);
		}
		else if(_type == SKILLTAB.Passive)
		{
			typeDescString = CommonMethod.GetLocalText("IDS_Skill_DescTitle");

			TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_id);
			if (skillInfo != null)
				decsString = CommonMethod.GetLocalText(skillInfo.desc);
		}
		else if(_type == SKILLTAB.Rune)
		{
			typeDescString = CommonMethod.GetLocalText("IDS_Skill_RuneDescTitle");

			TableDataBaseRune<Int32> runeInfo = TableManager.instance.tableDataBaseRune.GetData(_id, 1);
			if (runeInfo != null)
				decsString = CommonMethod.GetLocalText(runeInfo.desc);
		}
		else if(_type == SKILLTAB.Metamorphosis)
		{
			typeDescString = CommonMethod.GetLocalText("IDS_Skill_DescTitle");

			TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_id);
			if (skillInfo != null)
				decsString = CommonMethod.GetLocalText(skillInfo.desc);
		}

		if(lb_skill_desc_title != null)
			lb_skill_desc_title.text = typeDescString;
		if(lb_skill_desc != null)
			lb_skill_desc.text = decsString;
	}
	
	//스킬 레벨 설명 구성 생성 후 반환
	private string GetActiveSkillLevelDescString(int _id, int _lv, bool _curLevel = true)
	{
		// Builds localized text either for the current level (_curLevel true, keyed by
		// skill_level_desc) or for the step to the next level (false, keyed by
		// skill_next_level_desc). Each code picks a template key, Skill_desc0N or
		// Skill_nextdesc0N, and fills it with values formatted by GetOptionText. An unknown code,
		// or a next-level request at max level, returns an empty string.
		string cur = string.Empty;
		
		// Both switches use the current-level row without a null check. SetSkillLevelDesc calls
		// this only after the same lookup has returned a row.
		TableDataSkillLevelUp<int> curSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
		TableDataSkillLevelUp<int> nextSkill = null;
		
		TableDataStatusID statusInfo = null;
		
		if(_curLevel)
		{
			switch (curSkill.skill_level_desc)
			{
			case 1://기본 데미지 표시 스킬 효과 형태
				// Hit counts are summed over hitCount, and a zero total becomes 1 so the damage
				// term is not multiplied to zero. For hitCount {2, 3} and adddmg_per 200, the
				// value passed to GetOptionText is 5 * 200 + 10000 = 11000.
				int curHit1 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit1 += curSkill.hitCount[i];
				}
				curHit1 = curHit1 == 0 ? 1 : curHit1;

				string curAddDmg1 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit1 * curSkill.adddmg_per + 10000));
				// A missing status row leaves the status name empty, but the text is still built.
				statusInfo = TableManager.instance.tableDataStatusID.GetData(curSkill.status_id);
				string curAddStatusString1 = string.Empty;
				if (statusInfo != null)	
					curAddStatusString1 = CommonMethod.GetLocalText(statusInfo.name_kor);

				cur = CommonMethod.GetLocalText("Skill_desc01", new string[] {curAddDmg1, curAddStatusString1});
				break;
			case 2://기본 데미지 표시 스킬 효과 형태
				int curHit2 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit2 += curSkill.hitCount[i];
				}
				curHit2 = curHit2 == 0 ? 1 : curHit2;

				string curAddDmg2 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit2 * curSkill.adddmg_per + 10000));
				cur = CommonMethod.GetLocalText("Skill_desc02", new string[] {curAddDmg2});
				break;
			case 3://기본 데미지 표시 스킬 효과 형태
				int curHit3 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit3 += curSkill.hitCount[i];
				}
				curHit3 = curHit3 == 0 ? 1 : curHit3;
				
				// The status value is scaled by the summed hits: 4 hits and status_value 50 give
				// 200. status_lifeTime is passed as a plain number.
				statusInfo = TableManager.instance.tableDataStatusID.GetData(curSkill.status_id);
				string curStatusValue3 = string.Empty;
				if (statusInfo != null)	
					curStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, curHit3*curSkill.status_value);

				string curAddStatusString3 = string.Empty;
				if (statusInfo != null)	
					curAddStatusString3 = CommonMethod.GetLocalText(statusInfo.name_kor);
				
				cur = CommonMethod.GetLocalText("Skill_desc03", new string[] {curAddStatusString3, curStatusValue3, curSkill.status_lifeTime.ToString()});
				break;
			case 4://소환 표시 스킬 효과 형태
				// Summon cases do not multiply by hits: adddmg_per 300 becomes 10300.
				string curAddDmg4 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curSkill.adddmg_per + 10000));
				
				Int32 cur_curviveTime4 = 0;
				// The summoned gimmick's trigger and triggerValue arrays are read in parallel, and
				// the first lifetime entry wins. It is divided by 1000 with integer division, so
				// 5500 shows as 5. With no matching entry or no gimmick row, 0 is shown.
				TableDataWorld_Gimmick worldGimmickInfo4 = TableManager.instance.tableDataWorldGimmick.GetData(curSkill.summonObject);
				if(worldGimmickInfo4 != null)
				{
					for(int i = 0, iMax = worldGimmickInfo4.trigger.Length; i < iMax; i++)
					{
						if(worldGimmickInfo4.trigger[i] == "lifetime")
						{
							cur_curviveTime4 = worldGimmickInfo4.triggerValue[i] / 1000;
							break;
						}
					}
				}
				
				cur = CommonMethod.GetLocalText("Skill_desc04", new string[] {curAddDmg4, cur_curviveTime4.ToString()});
				break;
			case 5://소환 표시 스킬 효과 형태
				string curAddDmg5 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curSkill.adddmg_per + 10000));

				int cur_hitcount5 = 0;
				// Same scan as case 4, but the first attack_count value is shown unchanged.
				TableDataWorld_Gimmick worldGimmickInfo5 = TableManager.instance.tableDataWorldGimmick.GetData(curSkill.summonObject);
				if(worldGimmickInfo5 != null)
				{
					for(int i = 0, iMax = worldGimmickInfo5.trigger.Length; i < iMax; i++)
					{
						if(worldGimmickInfo5.trigger[i] == "attack_count")
						{
							cur_hitcount5 = worldGimmickInfo5.triggerValue[i];
							break;
						}
					}
				}
				
				cur = CommonMethod.GetLocalText("Skill_desc05", new string[] {curAddDmg5, cur_hitcount5.ToString()});
				break;
			case 6://베이스, 서브 혼합 표시 스킬 효과 형태
				// Neither the damage nor the status value is scaled by hits. The template takes
				// damage, status name, lifetime and status value in that order.
				string curAddDmg6 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curSkill.adddmg_per + 10000));
				
				statusInfo = TableManager.instance.tableDataStatusID.GetData(curSkill.status_id);
				string curStatusValue6 = string.Empty;
				if (statusInfo != null)	
					curStatusValue6 = CommonMethod.GetOptionText(statusInfo.id, curSkill.status_value);
				
				string curAddStatusString6 = string.Empty;
				if (statusInfo != null)	
					curAddStatusString6 = CommonMethod.GetLocalText(statusInfo.name_kor);
				
				cur = CommonMethod.GetLocalText("Skill_desc06", new string[] {curAddDmg6, curAddStatusString6, curSkill.status_lifeTime.ToString(), curStatusValue6});
				break;
			case 7://데미지 + 넉다운 표시 스킬 효과 형태
				int curHit7 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit7 += curSkill.hitCount[i];
				}
				curHit7 = curHit7 == 0 ? 1 : curHit7;
			
				string curAddDmg7 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit7 * curSkill.adddmg_per + 10000));
			
				string curAttackType7 = string.Empty;
				// Only four knock states map to text keys. Any other Isknock value leaves the
				// knock text empty.
				if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_DOWN)
				{
					curAttackType7 = CommonMethod.GetLocalText("Knockdown");
				}
				else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_OUT)
				{
					curAttackType7 = CommonMethod.GetLocalText("Knockout");
				}
				else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_AIR)
				{
					curAttackType7 = CommonMethod.GetLocalText("Knockair");
				}
				else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_PULL)
				{
					curAttackType7 = CommonMethod.GetLocalText("Pull");
				}
				
				cur = CommonMethod.GetLocalText("Skill_desc07", new string[] {curAddDmg7, curAttackType7});
				break;
			case 8://데미지 + 8개 스텟키 중 선택 1개 상승 형태
				string curAddDmg8 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curSkill.adddmg_per + 10000));
				
				statusInfo = TableManager.instance.tableDataStatusID.GetData(curSkill.status_id);
				string curStatusValue8 = string.Empty;
				if (statusInfo != null)	
					curStatusValue8 = CommonMethod.GetOptionText(statusInfo.id, curSkill.status_value + 10000f);
				
				string curAddStatusString8 = string.Empty;
				if (statusInfo != null)	
					curAddStatusString8 = CommonMethod.GetLocalText(statusInfo.name_kor);
				
				cur = CommonMethod.GetLocalText("Skill_desc08", new string[] {curAddDmg8, curAddStatusString8, curSkill.status_lifeTime.ToString(), curStatusValue8});
				break;
			default:
				break;
			}
		}
		else
		{
			// For the next level, the first value is the next row's total and the second is the
			// gain over the current row. Hit counts still come from the current row's hitCount.
			switch (curSkill.skill_next_level_desc)
			{
			case 1://기본 데미지 표시 스킬 효과 형태
				int curHit1 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit1 += curSkill.hitCount[i];
				}
				curHit1 = curHit1 == 0 ? 1 : curHit1;
				
				// Nothing is built at max level; below it, the level+1 row is read. Example: 5
				// hits with adddmg_per 200 now and 250 next give 5 * 250 + 10000 = 11250 and a
				// gain of 5 * 50 = 250.
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg1 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit1 * nextSkill.adddmg_per + 10000));
					string nextAddDmg1 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, ((curHit1 * (nextSkill.adddmg_per - curSkill.adddmg_per))));
					
					statusInfo = TableManager.instance.tableDataStatusID.GetData(nextSkill.status_id);
					string nextAddStatusString1 = string.Empty;
					if (statusInfo != null)	
						nextAddStatusString1 = CommonMethod.GetLocalText(statusInfo.name_kor);
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc01", new string[] {curAddDmg1, nextAddDmg1, nextAddStatusString1});
				}
				break;
			case 2://기본 데미지 표시 스킬 효과 형태
				int curHit2 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit2 += curSkill.hitCount[i];
				}
				curHit2 = curHit2 == 0 ? 1 : curHit2;
				
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg2 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, ((curHit2 * nextSkill.adddmg_per + 10000)));
					string nextAddDmg2 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, ((curHit2 * (nextSkill.adddmg_per - curSkill.adddmg_per))));
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc02", new string[] {curAddDmg2, nextAddDmg2});
				}
				break;
			case 3://기본 데미지 표시 스킬 효과 형태
				if(_lv < curSkill.skill_maxLv)
				{
					int curHit3 = 0;
					for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
					{
						curHit3 += curSkill.hitCount[i];
					}
					curHit3 = curHit3 == 0 ? 1 : curHit3;
					
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					statusInfo = TableManager.instance.tableDataStatusID.GetData(nextSkill.status_id);
					string curStatusValue3 = string.Empty;
					if (statusInfo != null)	
						curStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, curHit3 * nextSkill.status_value);
					
					string nextStatusValue3 = string.Empty;
					if (statusInfo != null)	
						nextStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, (curHit3 * (nextSkill.status_value - curSkill.status_value)));
					
					string addStatus3 = string.Empty;
					if (statusInfo != null)	
						addStatus3 = CommonMethod.GetLocalText(statusInfo.name_kor);
					
					// A lifetime gain above zero selects Skill_nextdesc03, with the gain as a
					// fifth argument. Zero or a negative gain selects Skill_nextdesc003 without
					// it. For example, lifetimes 3 and 5 give a gain of 2 and the first key.
					int value = nextSkill.status_lifeTime - curSkill.status_lifeTime;
					if(value > 0)
					{
						cur = CommonMethod.GetLocalText("Skill_nextdesc03", new string[] {addStatus3, curStatusValue3, nextStatusValue3, curSkill.status_lifeTime.ToString(), value.ToString()});
					}
					else
					{
						cur = CommonMethod.GetLocalText("Skill_nextdesc003", new string[] {addStatus3, curStatusValue3, nextStatusValue3, curSkill.status_lifeTime.ToString()});
					}
				}
				break;
			case 4://소환 표시 스킬 효과 형태
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					// Next-level summon values are not scaled by hits: adddmg_per 300 now and 400
					// next give 10400 and 100.
					string curAddDmg4 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per + 10000));
					string nextAddDmg4 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per - curSkill.adddmg_per));
					
					Int32 next_curviveTime4 = 0;
					// The lifetime shown comes from the next level's summonObject, so a different
					// summon object at the next level changes this value.
					TableDataWorld_Gimmick worldGimmickInfo4 = TableManager.instance.tableDataWorldGimmick.GetData(nextSkill.summonObject);
					if(worldGimmickInfo4 != null)
					{
						for(int i = 0, iMax = worldGimmickInfo4.trigger.Length; i < iMax; i++)
						{
							if(worldGimmickInfo4.trigger[i] == "lifetime")
							{
								next_curviveTime4 = worldGimmickInfo4.triggerValue[i] / 1000;
								break;
							}
						}
					}
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc04", new string[] {curAddDmg4, nextAddDmg4, next_curviveTime4.ToString()});
				}
				break;
			case 5://소환 표시 스킬 효과 형태
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg5 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per + 10000));
					string nextAddDmg5 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per - curSkill.adddmg_per));
					
					int next_hitCount5 = 0;
					TableDataWorld_Gimmick worldGimmickInfo5 = TableManager.instance.tableDataWorldGimmick.GetData(nextSkill.summonObject);
					if(worldGimmickInfo5 != null)
					{
						for(int i = 0, iMax = worldGimmickInfo5.trigger.Length; i < iMax; i++)
						{
							if(worldGimmickInfo5.trigger[i] == "attack_count")
							{
								next_hitCount5 = worldGimmickInfo5.triggerValue[i];
								break;
							}
						}
					}
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc05", new string[] {curAddDmg5, nextAddDmg5, next_hitCount5.ToString()});
				}
				break;
			case 6://베이스, 서브 혼합 표시 스킬 효과 형태
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg6 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per + 10000));
					string nextAddDmg6 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per - curSkill.adddmg_per));
					
					statusInfo = TableManager.instance.tableDataStatusID.GetData(nextSkill.status_id);
					string curStatusValue6 = string.Empty;
					if (statusInfo != null)	
						curStatusValue6 = CommonMethod.GetOptionText(statusInfo.id, nextSkill.status_value);
					
					string nextStatusValue6 = string.Empty;
					if (statusInfo != null)	
						nextStatusValue6 = CommonMethod.GetOptionText(statusInfo.id, (nextSkill.status_value - curSkill.status_value));
					
					string nextAddStatusString6 = string.Empty;
					if (statusInfo != null)	
						nextAddStatusString6 = CommonMethod.GetLocalText(statusInfo.name_kor);
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc06", new string[] {curAddDmg6, nextAddDmg6, nextAddStatusString6, nextSkill.status_lifeTime.ToString(), curStatusValue6, nextStatusValue6});
				}
				break;
			case 7://데미지 + 넉다운 표시 스킬 효과 형태
				int curHit7 = 0;
				for (int i = 0, iMax = curSkill.hitCount.Length; i < iMax; i++ )
				{
					curHit7 += curSkill.hitCount[i];
				}
				curHit7 = curHit7 == 0 ? 1 : curHit7;
				
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg7 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit7 * nextSkill.adddmg_per + 10000));
					string nextAddDmg7 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (curHit7 * (nextSkill.adddmg_per - curSkill.adddmg_per)));
					
					string curAttackType7 = string.Empty;
					// The knock type is read from the current row, not the next one.
					if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_DOWN)
					{
						curAttackType7 = CommonMethod.GetLocalText("Knockdown");
					}
					else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_OUT)
					{
						curAttackType7 = CommonMethod.GetLocalText("Knockout");
					}
					else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_AIR)
					{
						curAttackType7 = CommonMethod.GetLocalText("Knockair");
					}
					else if (curSkill.Isknock == (int)eKNOCK_STATUS.KNOCK_PULL)
					{
						curAttackType7 = CommonMethod.GetLocalText("Pull");
					}
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc07", new string[] {curAddDmg7, nextAddDmg7, curAttackType7});
				}
				break;
			case 8://데미지 + 8개 스텟키 중 선택 1개 상승 형태
				if(_lv < curSkill.skill_maxLv)
				{
					nextSkill = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv+1);
					
					string curAddDmg8 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per + 10000));
					string nextAddDmg8 = CommonMethod.GetOptionText((int)ITEM_OPERATION.SKILL_PHYSICAL_ATTACK_INCREASE, (nextSkill.adddmg_per - curSkill.adddmg_per));
					
					statusInfo = TableManager.instance.tableDataStatusID.GetData(nextSkill.status_id);
					string curStatusValue8 = string.Empty;
					if (statusInfo != null)	
						curStatusValue8 = CommonMethod.GetOptionText(statusInfo.id, nextSkill.status_value + 10000f);
					
					string nextStatusValue8 = string.Empty;
					if (statusInfo != null)	
						nextStatusValue8 = CommonMethod.GetOptionText(statusInfo.id, (nextSkill.status_value - curSkill.status_value));
					
					string nextAddStatusString8 = string.Empty;
					if (statusInfo != null)	
						nextAddStatusString8 = CommonMethod.GetLocalText(statusInfo.name_kor);
					
					cur = CommonMethod.GetLocalText("Skill_nextdesc08", new string[] {curAddDmg8, nextAddDmg8, nextAddStatusString8, nextSkill.status_lifeTime.ToString(), curStatusValue8, nextStatusValue8});
				}
				break;
			default:
				break;
			}
		}
		
		// Empty when no case matched or when the skill is already at max level.
		return cur;
	}


	//스킬 레벨 상세 설명
	private void SetSkillLevelDesc(SKILLTAB _type, int _id, int _lv)
	{
		
		// Active skills get templated text from GetActiveSkillLevelDescString. The next-level
		// container is shown only below skill_maxLv. A missing level row leaves both labels and
		// the container as they were.
		if(_type == SKILLTAB.Active)
		{
			if(lb_level_info_title != null)
				lb_level_info_title.text = CommonMethod.GetLocalText("IDS_Skill_SkillLevelTitle");

			TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
			if (skillLvInfo != null)
			{
				if(lb_lvBefore_desc != null)
					lb_lvBefore_desc.text = GetActiveSkillLevelDescString(_id, _lv, true);
				if(_lv < skillLvInfo.skill_maxLv)
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(true);
					if(lb_lvAfter_desc != null)
						lb_lvAfter_desc.text = GetActiveSkillLevelDescString(_id, _lv, false);
				}
				else
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(false);
				}
			}
		}
		else if(_type == SKILLTAB.Rune)
		{
			// Here _lv is the rune's Value. The current text shows the rune's status at that
			// level. The next text shows the total and the gain at _lv + 1: statusValue 100 then
			// 150 shows 150 and 50.
			if(lb_level_info_title != null)
				lb_level_info_title.text = CommonMethod.GetLocalText("IDS_Skill_RuneLevelTitle");

			TableDataBaseRune<int> runeUpInfo = TableManager.instance.tableDataBaseRune.GetData(_id, _lv);
			if (runeUpInfo != null)
			{
				if (lb_lvBefore_desc != null)
				{
					TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(runeUpInfo.statusID);
					if (statusInfo != null)
					{
						string curStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, runeUpInfo.statusValue);
						lb_lvBefore_desc.text = CommonMethod.GetLocalText("IDS_RuneID_LevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), curStatusValue3 });
					}
				}

				// If the level+1 row or its status row is missing, the next-level container is
				// still shown, with its previous text.
				if(_lv < runeUpInfo.max_lv)
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(true);

					if (lb_lvAfter_desc != null)
					{
						TableDataBaseRune<int> next_runeInfo = TableManager.instance.tableDataBaseRune.GetData(_id, _lv + 1);
						if (next_runeInfo != null)
						{
							TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(next_runeInfo.statusID);
							if (statusInfo != null)
							{
								string next_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, next_runeInfo.statusValue);
								string new_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, next_runeInfo.statusValue - runeUpInfo.statusValue);
								lb_lvAfter_desc.text = CommonMethod.GetLocalText("IDS_RuneID_NextLevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), next_statusValue3, new_statusValue3});
							}
						}
					}
				}
				else
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(false);
				}
			}
		}
		else if(_type == SKILLTAB.Passive)
		{
			if(lb_level_info_title != null)
				lb_level_info_title.text = CommonMethod.GetLocalText("IDS_Skill_SkillLevelTitle");

			TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
			if (skillLvInfo != null)
			{
				// Passive levels describe the first rune listed in the level row's runeID, always
				// read at rune level 1. The next-level text compares it with the first rune of the
				// level+1 row.
				TableDataBaseRune<int> runeinfo = TableManager.instance.tableDataBaseRune.GetData(skillLvInfo.runeID[0], 1);
				if (runeinfo != null)
				{
					if (lb_lvBefore_desc != null)
					{
						TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(runeinfo.statusID);
						if (statusInfo != null)
						{
							string curStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, runeinfo.statusValue);
							lb_lvBefore_desc.text = CommonMethod.GetLocalText("IDS_RuneID_LevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), curStatusValue3 });
						}
					}
				}

				if(_lv < skillLvInfo.skill_maxLv)
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(true);

					TableDataSkillLevelUp<int> skillLvInfoNext = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv + 1);
					if(skillLvInfo != null)
					{
						TableDataBaseRune<int> nextrune = TableManager.instance.tableDataBaseRune.GetData(skillLvInfoNext.runeID[0], 1);
						if (nextrune != null && lb_lvAfter_desc != null)
						{
							TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(nextrune.statusID);
							if (statusInfo != null)
							{
								string next_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, nextrune.statusValue);
								string new_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, nextrune.statusValue - runeinfo.statusValue);
								lb_lvAfter_desc.text = CommonMethod.GetLocalText("IDS_RuneID_NextLevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), next_statusValue3, new_statusValue3 });
							}
						}
					}
				}
				else
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(false);
				}
			}
		}
		else if(_type == SKILLTAB.Metamorphosis)
		{
			// Same logic as the Passive branch: the first rune of each level row is read at rune
			// level 1, and the next row's value minus this one's gives the gain.
			if(lb_level_info_title != null)
				lb_level_info_title.text = CommonMethod.GetLocalText("IDS_Skill_SkillLevelTitle");

			TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
			if (skillLvInfo != null)
			{
				TableDataBaseRune<int> runeinfo = TableManager.instance.tableDataBaseRune.GetData(skillLvInfo.runeID[0], 1);
				if (runeinfo != null)
				{
					if (lb_lvBefore_desc != null)
					{
						TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(runeinfo.statusID);
						if (statusInfo != null)
						{
							string curStatusValue3 = CommonMethod.GetOptionText(statusInfo.id, runeinfo.statusValue);
							lb_lvBefore_desc.text = CommonMethod.GetLocalText("IDS_RuneID_LevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), curStatusValue3 });
						}
					}
				}

				if(_lv < skillLvInfo.skill_maxLv)
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(true);

					TableDataSkillLevelUp<int> skillLvInfoNext = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv + 1);
					if(skillLvInfo != null)
					{
						TableDataBaseRune<int> nextrune = TableManager.instance.tableDataBaseRune.GetData(skillLvInfoNext.runeID[0], 1);
						if (nextrune != null && lb_lvAfter_desc != null)
						{
							TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(nextrune.statusID);
							if (statusInfo != null)
							{
								string next_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, nextrune.statusValue);
								string new_statusValue3 = CommonMethod.GetOptionText(statusInfo.id, nextrune.statusValue - runeinfo.statusValue);
								lb_lvAfter_desc.text = CommonMethod.GetLocalText("IDS_RuneID_NextLevelDesc", new string[] { CommonMethod.GetLocalText(statusInfo.name_kor), next_statusValue3, new_statusValue3 });
							}
						}
					}
				}
				else
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(false);
				}
			}
		}
		else
		{
			// Any other tab uses the level row's desc fields as localization keys directly,
			// instead of filling the numbered templates.
			if(lb_level_info_title != null)
				lb_level_info_title.text = CommonMethod.GetLocalText("IDS_Skill_SkillLevelTitle");
			
			TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
			if (skillLvInfo != null)
			{
				if(lb_lvBefore_desc != null)
					lb_lvBefore_desc.text = CommonMethod.GetLocalText(skillLvInfo.skill_level_desc);

				if(_lv < skillLvInfo.skill_maxLv)
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(true);

					if(lb_lvAfter_desc != null)
						lb_lvAfter_desc.text = CommonMethod.GetLocalText(skillLvInfo.skill_next_level_desc);
				}
				else
				{
					if(obj_lvAfter_desc != null)
						obj_lvAfter_desc.SetActive(false);
				}
			}
		}
	}

	//쿨타임
	private void SetCoolTime(SKILLTAB _type, int _id, int _lv)
	{
		// Only Active shows the cooldown group. The label prints coolTime as stored, with no unit
		// added. A missing row keeps the old text while the group is shown.
		if(_type == SKILLTAB.Active)
		{
			if(obj_cooltime != null)
				obj_cooltime.SetActive(true);

			TableDataSkillLevelUp<int> skillLvInfo = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
			if (skillLvInfo != null && lb_skill_cooltime != null)
			{
				lb_skill_cooltime.text = skillLvInfo.coolTime.ToString();
			}
		}
		else
		{
			if(obj_cooltime != null)
				obj_cooltime.SetActive(false);
		}
	}

	//스킬 업그레이드 버튼
	private void EnableButton_OpenUpgradeSkill(bool _isEnable)
	{
		// Enabled and disabled states swap the button's normal sprite by name and set isEnabled.
		// The dimmed overlay is shown only when the button is disabled.
		if(_isEnable)
		{
			if(btn_open_upgradeSkill != null)
				btn_open_upgradeSkill.normalSprite = "btn_regular_02";
		}
		else
		{
			if(btn_open_upgradeSkill != null)
				btn_open_upgradeSkill.normalSprite = "Btn_Frame_01";
		}

		if(btn_open_upgradeSkill != null)
			btn_open_upgradeSkill.isEnabled = _isEnable;

		if(obj_dimmed != null)
			obj_dimmed.SetActive(!_isEnable);
	}

	//소비 포인트
	private void SetNeedPoint(int _value)
	{
		// Shows the raw cost; a cost of zero shows as 0.
		if(lb_needAmount != null)
			lb_needAmount.text = _value.ToString();
	}
}
