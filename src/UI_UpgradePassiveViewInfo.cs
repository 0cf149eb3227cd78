/*
 * Fills a passive-upgrade panel with a skill level's current rune status and, when a second rune
 * exists, the status it upgrades to. InitPassiveView_Info looks up the level-up row and fills the
 * before labels from runeID[0]. It then either unlocks the panel and fills the after labels from
 * runeID[1], or shows the lock object instead. Both setters follow the same chain: level-up row,
 * base rune at level 1, status definition, then a localized template with [n] replaced by the
 * value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_UpgradePassiveViewInfo : MonoBehaviour
{
	public UILabel lb_beforeStatusName;
	public UILabel lb_afterStatusName;
	public UILabel lb_beforeLv;
	public UILabel lb_afterLv;
	public UILabel lb_beforeNum;
	public UILabel lb_afterNum;
	public GameObject obj_info;
	public GameObject obj_lock;

	public void InitPassiveView_Info(int _id, int _lv)
	{
		var leveluptable = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
		if (leveluptable == null)
			return;

		SetBeforeStatus(_id, _lv);
		// A runeID[1] of zero or less means there is no next rune, so only the lock shows and the
		// after labels keep whatever they last held.
		if (leveluptable.runeID[1] > 0)
        {
			SetLock(false);
			SetAfterStatus(_id, _lv);
		}
        else
        {
			SetLock(true);
		}
	}


	
	void SetBeforeStatus(int _id, int _lv)
	{

		float val = 0f;

		var leveluptable = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
		if (leveluptable == null)
			return;
		var basetable = TableManager.instance.tableDataBaseRune.GetData(leveluptable.runeID[0], 1);
		if (basetable == null)
			return;

		var statvalueidtable = TableManager.instance.tableDataStatusID.GetData(basetable.statusID);
		if (statvalueidtable == null)
			return;

		val = basetable.statusValue;

		// At level 0 the value shown is 0, whatever the rune's statusValue is.
		val = _lv == 0 ? 0 : val;
		
		//상태 변수 타입이 rate 이면 100으로 나눠주는거로
		if (statvalueidtable.type == "rate")
		{
			// Example: a rate statusValue of 15 shows as 0.15.
			val *= 0.01f;
		}

		//값 대체
		string info = CommonMethod.GetLocalText(statvalueidtable.ui_notation);
		info = info.Replace("[n]", val.ToString());

		if (lb_beforeStatusName != null)
			lb_beforeStatusName.text = ( CommonMethod.GetLocalText(statvalueidtable.name_kor));

		if (lb_beforeLv != null)
			lb_beforeLv.text = (_lv.ToString());

		if (lb_beforeNum != null)
			lb_beforeNum.text = (info);
	}

	void SetAfterStatus(int _id, int _lv)
	{

		float val = 0f;

		var leveluptable = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);
		if (leveluptable == null)
			return;
		var basetable = TableManager.instance.tableDataBaseRune.GetData(leveluptable.runeID[1], 1);
		if (basetable == null)
			return;

		var statvalueidtable = TableManager.instance.tableDataStatusID.GetData(basetable.statusID);
		if (statvalueidtable == null)
			return;

		val = basetable.statusValue;

		val = _lv == 0 ? 0 : val;

		//상태 변수 타입이 rate 이면 100으로 나눠주는거로
		if (statvalueidtable.type == "rate")
		{
			val *= 0.01f;
		}

		//값 대체
		string info = CommonMethod.GetLocalText(statvalueidtable.ui_notation);
		info = info.Replace("[n]", val.ToString());
	
		if (lb_afterStatusName != null)
			lb_afterStatusName.text = (CommonMethod.GetLocalText(statvalueidtable.name_kor));

		// Shows the same _lv that was passed in, so the after level matches the before level.
		if (lb_afterLv != null)
			lb_afterLv.text = (_lv.ToString());

		if (lb_afterNum != null)
			lb_afterNum.text = (info);
	}

    /// <summary>
    /// The info and lock objects are always toggled as opposites, and either one may be unassigned.
    /// </summary>
    public void SetLock(bool islock)
    {
		if (obj_info != null)
			obj_info.SetActive(!islock);

		if (obj_lock != null)
			obj_lock.SetActive(islock);

	}
}
