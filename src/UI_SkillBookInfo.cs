/*
 * Fills a panel that describes an equipped secret skill book: its localized name and up to three
 * option rows (percent, lifetime and value) built from table data. If there is no book, or the
 * book's ID has no table row, the name label shows the generic localized book title, the option
 * group is hidden and the "none" object is shown. Option rows are written only when the base
 * status row exists, and each row only when its own status row is found. A row that fails its
 * lookup keeps whatever text it had before.
 */
using System.Collections.Generic;

public class UI_SkillBookInfo : UnityEngine.MonoBehaviour
{
	public UILabel skillBook_name;

	public UnityEngine.GameObject obj_group_option;

	public UnityEngine.GameObject obj_none_option;

	public List<UILabel> listOption_title = new List<UILabel>();

	public List<UILabel> listOption_value = new List<UILabel>();

	public void InitSkillBookInfo(SecretBook _skillBook)
	{
		bool hasBookData = false;
		if (_skillBook == null)
		{
			this.SetSkillBookName(false, string.Empty);
			if (this.obj_group_option != null)
			{
				this.obj_group_option.SetActive(false);
			}
			if (this.obj_none_option != null)
			{
				this.obj_none_option.SetActive(true);
			}
			return;
		}
		// This flag turns false when the ID has no table row, which sends the book down the same
		// display path as a null book.
		hasBookData = true;
		TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(_skillBook.ID);
		if (data == null)
		{
			hasBookData = false;
		}
		if (hasBookData)
		{
			this.SetSkillBookName(true, CommonMethod.GetLocalText(data.local_name));
			TableDataStatusID baseStatus = TableManager.instance.tableDataStatusID.GetData(data.status_id);
			if (baseStatus != null)
			{
				TableDataStatusID perStatus = TableManager.instance.tableDataStatusID.GetData(data.status_per_id);
				if (perStatus != null)
				{
					// The percent row uses the status type, a 0.01 scale, two decimals and a fixed
					// rate notation key.
					string perText = CommonMethod.ExchangeToString((float)_skillBook.Percent, perStatus.type, 0.01f, 2, "IDS_Skill_ui_notation_Rate", 0);
					this.SetOption(0, CommonMethod.GetLocalText(data.local_status_per_title), perText);
				}
				TableDataStatusID lifeTimeStatus = TableManager.instance.tableDataStatusID.GetData(data.status_lifeTime_id);
				if (lifeTimeStatus != null)
				{
					// Lifetime gets no notation key. The localized seconds suffix is appended to
					// the formatted number instead.
					string lifeTimeText = CommonMethod.ExchangeToString((float)_skillBook.LifeTime, lifeTimeStatus.type, 0.01f, 2, string.Empty, 0) + CommonMethod.GetLocalText("IDS_Status_Sec");
					this.SetOption(1, CommonMethod.GetLocalText(data.local_status_lifeTime_title), lifeTimeText);
				}
				TableDataStatusID valueStatus = TableManager.instance.tableDataStatusID.GetData(data.status_value_id);
				if (valueStatus != null)
				{
					string valueText = CommonMethod.ExchangeToString((float)_skillBook.Value, valueStatus.type, 0.01f, 2, string.Empty, 0);
					this.SetOption(2, CommonMethod.GetLocalText(data.local_status_value_title), valueText);
				}
			}
			if (this.obj_group_option != null)
			{
				this.obj_group_option.SetActive(true);
			}
			if (this.obj_none_option != null)
			{
				this.obj_none_option.SetActive(false);
			}
		}
		else
		{
			this.SetSkillBookName(false, string.Empty);
			if (this.obj_group_option != null)
			{
				this.obj_group_option.SetActive(false);
			}
			if (this.obj_none_option != null)
			{
				this.obj_none_option.SetActive(true);
			}
		}
	}

	/// <summary>
	/// When isEquip is false, _name is ignored and the label shows the generic localized book
	/// title.
	/// </summary>
	private void SetSkillBookName(bool isEquip, string _name = "")
	{
		if (this.skillBook_name == null)
		{
			return;
		}
		if (isEquip)
		{
			this.skillBook_name.text = _name;
		}
		else
		{
			this.skillBook_name.text = CommonMethod.GetLocalText("IDS_SkillBook");
		}
	}

	/// <summary>
	/// Index 0 is percent, 1 is lifetime and 2 is value. Both label lists are indexed directly, so
	/// each needs at least three entries.
	/// </summary>
	private void SetOption(int _index, string _titleName, string _value)
	{
		if (this.listOption_title[_index] != null)
		{
			this.listOption_title[_index].text = _titleName;
		}
		if (this.listOption_value[_index] != null)
		{
			this.listOption_value[_index].text = _value;
		}
	}
}
