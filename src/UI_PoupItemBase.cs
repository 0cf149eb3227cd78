/*
 * Base popup component that fills a name label and a grade headline sprite for an item. Each
 * SetInfoData overload looks up the table that matches the item's type, takes its grade and
 * localized name, and stores the item; a null item resets the header to its default look.
 */
using MMO;
using UnityEngine;

public class UI_PoupItemBase : MonoBehaviour
{
	public UILabel lbName;

	public UISprite bgGrade;

	public CommonClass.ItemInfo itemInfo;

	public VInfo costItemInfo;

	protected ItemKind partType;

	private void Start()
	{
	}

	/// <summary>
	/// Grade comes from the equipment, secret-book or upgrade-item table, and for any other type
	/// from the material table's level.
	/// </summary>
	protected void SetInfoData(CommonClass.ItemInfo item)
	{
		if (item == null)
		{
			SetInfoData_Default();
			return;
		}
		itemInfo = item;
		partType = GameItem.instance.GetItemKind(item.item_type, item.table_id);
		int value = 0;
		string empty = string.Empty;
		if (item.item_type == ProductType.Equip)
		{
			TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
			if (data == null)
			{
				// A missing table row returns without touching the labels, though itemInfo and
				// partType are already updated.
				return;
			}
			value = data.grade;
			empty = CommonMethod.GetLocalText(data.name_kor);
		}
		else if (item.item_type == ProductType.SecretBook)
		{
			TableDataSkillSecretBook data2 = TableManager.instance.tableDataSkillSecretBook.GetData(itemInfo.table_id);
			if (data2 == null)
			{
				return;
			}
			value = data2.grade;
			empty = CommonMethod.GetLocalText(data2.local_name);
		}
		else if (item.item_type == ProductType.UpgradeItem)
		{
			TableDataUpgradeItem data3 = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
			if (data3 == null)
			{
				return;
			}
			value = data3.grade;
			empty = CommonMethod.GetLocalText(data3.name_kor);
		}
		else
		{
			TableDataMaterialItem data4 = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
			if (data4 == null)
			{
				return;
			}
			value = data4.level;
			empty = CommonMethod.GetLocalText(data4.name_kor);
		}
		if (bgGrade != null)
		{
			CommonMethod.SetSprite(bgGrade, GameItem.instance.GetItemGradeHeadLineSpriteName(value));
		}
		if (lbName != null)
		{
			// Color index is the grade minus one: grade 3 uses color 2; grade 0 keeps the previous
			// color.
			if (value >= 1)
			{
				lbName.color = GameItem.instance.GetItemGradeColor(value - 1);
			}
			lbName.text = empty;
		}
	}

	protected void SetInfoData(VInfo item)
	{
		if (item == null)
		{
			SetInfoData_Default();
			return;
		}
		costItemInfo = item;
		TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(item.ID);
		CommonMethod.SetSprite(bgGrade, GameItem.instance.GetItemGradeHeadLineSpriteName(data.grade));
		if (data.grade >= 1)
		{
			lbName.color = GameItem.instance.GetItemGradeColor(data.grade - 1);
		}
		lbName.text = CommonMethod.GetLocalText(data.name_kor);
	}

	/// <summary>
	/// Restores the first headline sprite, grade color 0 and a blank name.
	/// </summary>
	protected void SetInfoData_Default()
	{
		bgGrade.spriteName = "headline_bg_01";
		lbName.color = GameItem.instance.GetItemGradeColor(0);
		lbName.text = string.Empty;
	}

	protected void SetPartType(ItemKind type)
	{
		partType = type;
	}

	protected void SetPartType(int type)
	{
		partType = (ItemKind)type;
	}
}
