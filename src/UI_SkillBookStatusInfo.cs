/*
 * Shows a secret book's icon, name and three sub-stats, and can also show a comparison widget for
 * each stat. The item slot is built once by InitObjectLink, from Awake or from the first
 * InitItemStatusInfo, whichever runs first, and is placed under the "Item_Parent" child.
 * InitItemStatusInfo fills the slot, writes the stats and hides every compare widget. SetAddValue
 * can then be called to show the comparisons. Indexes 0, 1 and 2 stand for percent, lifetime and
 * value both in SetStatus and in the compare loop.
 */
using System.Collections.Generic;

public class UI_SkillBookStatusInfo : UnityEngine.MonoBehaviour
{
	private UI_ItemObjectSlot itemSlot;

	public UILabel lb_name;

	public List<UnityEngine.GameObject> listSubStat = new List<UnityEngine.GameObject>();

	public UnityEngine.GameObject notSubStat;

	public List<UI_CompareValue> listSubCompareValue = new List<UI_CompareValue>();

	/// <summary>
	/// Makes sure the slot is created only once, even though both Awake and InitItemStatusInfo call
	/// InitObjectLink.
	/// </summary>
	private bool isInit;

	private void Awake()
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	public void InitItemStatusInfo(SecretBook _item)
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		// A null book still reaches the slot, as a null ItemInfo.
		if (this.itemSlot)
		{
			CommonClass.ItemInfo iteminfo = null;
			if (_item != null)
			{
				iteminfo = new CommonClass.ItemInfo(_item);
			}
			this.itemSlot.SetSlotData(iteminfo, ItemSlotSize.Small);
			this.itemSlot.SetViewOnly(true);
		}
		this.SetStatus(_item);
		this.SetAddValue(false, null, null);
	}

	/// <summary>
	/// Comparisons appear only when _isShow is true and both books are non-null. Otherwise every
	/// widget is hidden.
	/// </summary>
	public void SetAddValue(bool _isShow, SecretBook _equipItem, SecretBook _compareItem = null)
	{
		if (_equipItem == null || _compareItem == null)
		{
			_isShow = false;
		}
		if (_isShow)
		{
			for (int i = 0; i < this.listSubCompareValue.Count; i++)
			{
				this.listSubCompareValue[i].gameObject.SetActive(false);
			}
			// Every widget is hidden first and then only the first three are shown, so
			// listSubCompareValue needs at least three entries.
			for (int j = 0; j < 3; j++)
			{
				this.listSubCompareValue[j].gameObject.SetActive(true);
				// Each widget gets the compared book's value, the value of
				// UI_PanelSkillBook.instance.equipBookInfo and a type string. _equipItem is used
				// only in the null check above.
				this.listSubCompareValue[j].InitCompareValue(this.GetOption_Value((SkillBookOption_Index)j, _compareItem), this.GetOption_Value((SkillBookOption_Index)j, UI_PanelSkillBook.instance.equipBookInfo), this.GetOption_Type((SkillBookOption_Index)j));
			}
		}
		else
		{
			for (int k = 0; k < this.listSubCompareValue.Count; k++)
			{
				this.listSubCompareValue[k].gameObject.SetActive(false);
			}
		}
	}

	private void InitObjectLink()
	{
		UnityEngine.GameObject itemParent = base.transform.Find("Item_Parent").gameObject;
		if (this.itemSlot == null)
		{
			this.itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			this.itemSlot.gameObject.SetActive(true);
			if (itemParent != null)
			{
				this.itemSlot.gameObject.transform.parent = itemParent.transform;
			}
			// After reparenting, the slot gets an identity local transform, so it sits at the
			// parent's origin at unit scale.
			this.itemSlot.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
			this.itemSlot.gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
			this.itemSlot.gameObject.transform.localScale = UnityEngine.Vector3.one;
		}
		this.isInit = true;
	}

	/// <summary>
	/// Maps an option index to the book's raw integer field and returns 0 for any other index.
	/// _item must be non-null.
	/// </summary>
	private int GetOption_Value(SkillBookOption_Index _type, SecretBook _item)
	{
		switch (_type)
		{
		case SkillBookOption_Index.PERCENT:
			return _item.Percent;
		case SkillBookOption_Index.LIFE_TIME:
			return _item.LifeTime;
		case SkillBookOption_Index.VALUE:
			return _item.Value;
		}
		return 0;
	}

	/// <summary>
	/// Percent and value are compared as "rate", lifetime as "value".
	/// </summary>
	private string GetOption_Type(SkillBookOption_Index _type)
	{
		switch (_type)
		{
		case SkillBookOption_Index.PERCENT:
			return "rate";
		case SkillBookOption_Index.LIFE_TIME:
			return "value";
		case SkillBookOption_Index.VALUE:
			return "rate";
		}
		return string.Empty;
	}

	/// <summary>
	/// Unlike the equipped-book panel, each stat here uses the notation key from the book's own
	/// table row.
	/// </summary>
	private void SetStatus(SecretBook _item)
	{
		if (_item != null)
		{
			TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(_item.ID);
			// A missing table row returns before any label, stat row or notSubStat is touched, so
			// the earlier content stays on screen.
			if (data == null)
			{
				return;
			}
			if (this.lb_name != null)
			{
				this.lb_name.gameObject.SetActive(true);
				this.lb_name.text = CommonMethod.GetLocalText(data.local_name);
			}
			TableDataStatusID perStatus = TableManager.instance.tableDataStatusID.GetData(data.status_per_id);
			// A stat whose status row is missing is not deactivated here, so it keeps its earlier
			// active state and text.
			if (perStatus != null)
			{
				string perText = CommonMethod.ExchangeToString((float)_item.Percent, perStatus.type, 0.01f, 2, data.local_status_per_notation, 0);
				this.listSubStat[0].SetActive(true);
				this.SetSubStat(0, perText);
			}
			TableDataStatusID lifeTimeStatus = TableManager.instance.tableDataStatusID.GetData(data.status_lifeTime_id);
			if (lifeTimeStatus != null)
			{
				string lifeTimeText = CommonMethod.ExchangeToString((float)_item.LifeTime, lifeTimeStatus.type, 0.01f, 2, data.local_status_lifeTime_notation, 0);
				this.listSubStat[1].SetActive(true);
				this.SetSubStat(1, lifeTimeText);
			}
			TableDataStatusID valueStatus = TableManager.instance.tableDataStatusID.GetData(data.status_value_id);
			if (valueStatus != null)
			{
				string valueText = CommonMethod.ExchangeToString((float)_item.Value, valueStatus.type, 0.01f, 2, data.local_status_value_notation, 0);
				this.listSubStat[2].SetActive(true);
				this.SetSubStat(2, valueText);
			}
			if (this.notSubStat != null)
			{
				this.notSubStat.SetActive(false);
			}
		}
		else
		{
			if (this.lb_name != null)
			{
				this.lb_name.gameObject.SetActive(false);
			}
			for (int i = 0; i < this.listSubStat.Count; i++)
			{
				this.listSubStat[i].SetActive(false);
			}
			if (this.notSubStat != null)
			{
				this.notSubStat.SetActive(true);
			}
		}
	}

	private void SetSubStat(int index, string _text)
	{
		UnityEngine.Transform optionTransform = this.listSubStat[index].transform.Find("LB_Option");
		// AssumeNaturalSize runs after the text is set, so the label resizes to fit the new text.
		optionTransform.GetComponent<UILabel>().text = _text;
		optionTransform.GetComponent<UILabel>().AssumeNaturalSize();
	}
}
