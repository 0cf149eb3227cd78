/// <summary>
/// Shows how many skill points a reset would return, for one skill or for all of them.
/// InitSlot_Part looks up the skill's level-up row and, if one exists, stores the skill and adds
/// the row's return_skillPoint to the return_skillPoint of each rune row it finds, skipping runes
/// with no row; for example, 5 from the skill plus runes returning 2 and 3 gives 10. InitSlot_All
/// instead takes the character's TotalSkillPoint minus its unspent SkillPoint, or 0 while
/// UI_SkillManagement.instance is null. Both write the sum to the label. When the level-up row is
/// missing, both return early and leave point, skillInfo and the label unchanged.
/// </summary>
public class UI_ResetPointSlot : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject selectMark;

	public UnityEngine.GameObject selectHilight;

	public UILabel lb_usePoint;

	public int point;

	public int cost;

	public CSkillV skillInfo;

	public void InitSlot_Part(CSkillV _info)
	{
		TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
		if (data == null)
		{
			return;
		}
		this.skillInfo = _info;
		this.point = this.CalculatePoint_Skill(this.skillInfo);
		this.point += this.CalculatePoint_Rune(this.skillInfo);
		this.SetUsePoint(this.point);
	}

	public void InitSlot_All(CSkillV _info)
	{
		TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
		if (data == null)
		{
			return;
		}
		this.skillInfo = _info;
		this.point = this.CalculatePoint_All();
		this.SetUsePoint(this.point);
	}

	public void SetSelectMark(bool _isSelect)
	{
		if (this.selectMark != null)
		{
			this.selectMark.SetActive(_isSelect);
		}
		if (this.selectHilight != null)
		{
			this.selectHilight.SetActive(_isSelect);
		}
	}

	public void SetUsePoint(int _pt)
	{
		if (this.lb_usePoint != null)
		{
			this.lb_usePoint.text = _pt.ToString();
		}
	}

	private int CalculatePoint_Skill(CSkillV _info)
	{
		int result = 0;
		if (_info == null)
		{
			return result;
		}
		TableDataSkillLevelUp<int> data = TableManager.instance.tableSkillLevelUp.GetData(_info.ID, (int)_info.Lv);
		if (data == null)
		{
			return 0;
		}
		result = data.return_skillPoint;
		return result;
	}

	private int CalculatePoint_Rune(CSkillV _info)
	{
		int totalPoint = 0;
		if (_info == null)
		{
			return totalPoint;
		}
		for (int i = 0; i < _info.Rune.Count; i++)
		{
			TableDataBaseRune<int> data = TableManager.instance.tableDataBaseRune.GetData(_info.Rune[i].ID, _info.Rune[i].Value);
			if (data != null)
			{
				totalPoint += data.return_skillPoint;
			}
		}
		return totalPoint;
	}

	private int CalculatePoint_All()
	{
		int result = 0;
		if (UI_SkillManagement.instance != null)
		{
			result = NetworkData.UserInfo.instance.Character.TotalSkillPoint - NetworkData.UserInfo.instance.Character.SkillPoint;
		}
		return result;
	}
}
