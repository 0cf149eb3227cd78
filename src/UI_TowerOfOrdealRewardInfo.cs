/*
 * Fills one reward slot of the tower of ordeal reward display. Awake caches child widgets by fixed
 * paths, so SetSlotData must run after it. SetSlotData picks icons through GameItem by product
 * type. Equipment, upgrade items and secret books show the grade tag and a grade-coloured name,
 * other types hide the tag, and in the INFO slot a cleared reward shows a fixed sprite with no
 * name. Every type then gets its grade decoration and the count text.
 */
using UnityEngine;

public class UI_TowerOfOrdealRewardInfo : MonoBehaviour
{
	private UISprite sprite_icon;
	private UISprite sprite_Grade_bg;

	private UISprite sprite_bg_gradeText;
	private UILabel lable_grade;
	private UILabel label_name;
	private GameObject object_deco;

	private UISprite img_deco_LT;
	private UISprite img_deco_RT;
	private UISprite img_deco_LB;
	private UISprite img_deco_RB;
	
	private UILabel label_count;

	void Awake()
	{
        sprite_icon = transform.Find("Icon").GetComponent<UISprite>();
		sprite_Grade_bg = transform.Find("Bg_Grade").GetComponent<UISprite>();

		sprite_bg_gradeText = transform.Find("Grade/Bg_bg_Grade").GetComponent<UISprite>();
		lable_grade = transform.Find("Grade/LB_Grade").GetComponent<UILabel>();
		label_name = transform.Find("Name/label_name").GetComponent<UILabel>();
		object_deco = gameObject.transform.Find("GradeDeco_Big").gameObject;

		label_count = transform.Find("LabelCount").GetComponent<UILabel>();
	}

	public void SettingSlot(CHAR_MANAGEMENT_TAB tab)
	{
	}

	public void SetSlotData(TowerOfOrdealRewardInfoSlot slot_, bool isClear_, int type_, int id_, string value_)
	{
		var _tableType = (ProductType)type_;
		// Equip IDs are converted here before any lookup, so every GameItem call below uses the
		// converted ID.
		switch (_tableType)
		{
			case ProductType.Equip:
				// SimpleEquip 테이블에 itemID 값이 *10 되어있음
				id_ = CommonMethod.GetItemID(id_);
				break;
		}

		if (sprite_Grade_bg)
		{
			CommonMethod.SetSprite(sprite_Grade_bg, GameItem.instance.GetItemIconPath(_tableType, id_, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Big));
		}

		if (_tableType == ProductType.Equip)
		{
			if (sprite_icon)
			{
				CommonMethod.SetSprite(sprite_icon, GameItem.instance.GetItemIconPath(_tableType, id_, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big));
			}

			sprite_bg_gradeText.gameObject.SetActive(true);
			SetGrade(GameItem.instance.GetItemGrade(_tableType, id_));
			SetName(true, GameItem.instance.GetItemName(_tableType, id_), GameItem.instance.GetItemGrade(_tableType, id_) );
		}
		else if (_tableType == ProductType.UpgradeItem || _tableType == ProductType.SecretBook)
		{
			if (sprite_icon)
			{
				CommonMethod.SetSprite(sprite_icon, GameItem.instance.GetItemIconPath(_tableType, id_, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big));
			}

			sprite_bg_gradeText.gameObject.SetActive(true);
			SetGrade(GameItem.instance.GetItemGrade(_tableType, id_));
			SetName(true, GameItem.instance.GetItemName(_tableType, id_), GameItem.instance.GetItemGrade(_tableType, id_) );
		}
		else
		{
			// For other types, the INFO slot with isClear_ true shows the fixed wealth sprite and
			// later hides the name. Any other slot, or an uncleared reward, uses the item's own
			// icon and name.
			if (slot_ == TowerOfOrdealRewardInfoSlot.INFO)
			{
				if (isClear_)
				{
					if (sprite_icon)
					{
						CommonMethod.SetSprite(sprite_icon, "UI/prefab/Item_BG/item_wealth_29");
					}
				}
				else
				{
					if (sprite_icon)
					{
						CommonMethod.SetSprite(sprite_icon, GameItem.instance.GetItemIconPath(_tableType, id_, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big));
					}
				}
			}
			else
			{
				if (sprite_icon)
				{
					CommonMethod.SetSprite(sprite_icon, GameItem.instance.GetItemIconPath(_tableType, id_, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big));
				}
			}

			if (sprite_bg_gradeText != null)
			{
				sprite_bg_gradeText.gameObject.SetActive(false);
			}

			if (slot_ == TowerOfOrdealRewardInfoSlot.INFO)
			{
				if (isClear_)
				{
					SetName(false, string.Empty, 0);
				}
				else
				{
					SetName(true, GameItem.instance.GetItemName(_tableType, id_), GameItem.instance.GetItemGrade(_tableType, id_) );
				}
			}
			else
			{
				SetName(true, GameItem.instance.GetItemName(_tableType, id_), GameItem.instance.GetItemGrade(_tableType, id_) );
			}
		}

		// InitGradeDeco runs first so the four corner sprites are found before SetGradeDeco
		// renames them.
		InitGradeDeco();
		SetGradeDeco(GameItem.instance.GetItemGrade(_tableType, id_));

		label_count.text = value_;
	}

	/// <summary>
	/// Finds the four corner sprites under the decoration object again on each call. A corner that
	/// isn't found keeps its previous reference, and SetGradeDeco skips any that are null.
	/// </summary>
	private void InitGradeDeco()
	{
		if (object_deco == null)
			return;

		Transform _tr = object_deco.transform.Find("deco_LT");
		if (_tr != null)
		{
			img_deco_LT = _tr.GetComponent<UISprite>();
		}

		var _tr2 = object_deco.transform.Find("deco_RT");
		if (_tr2 != null)
		{
			img_deco_RT = _tr2.GetComponent<UISprite>();
		}

		var _tr3 = object_deco.transform.Find("deco_LB");
		if (_tr3 != null)
		{
			img_deco_LB = _tr3.GetComponent<UISprite>();
		}

		var _tr4 = object_deco.transform.Find("deco_RB");
		if (_tr4 != null)
		{
			img_deco_RB = _tr4.GetComponent<UISprite>();
		}
	}

	private void SetGradeDeco(int _grade)
	{
		if (object_deco == null)
			return;

		int _level = 0;
		bool _valid = false;

		// Grades 4 to 7 map to decoration levels 1 to 4, e.g. grade 6 gives level 3 and sets
		// item_deco_grade_03 on each corner. Grades 0 to 3, and any value outside 0 to 7, hide the
		// decoration object.
		switch (_grade)
		{
			case 0:
			case 1:
			case 2:
			case 3:
				_valid = false;
				break;
			case 4:
				_valid = true;
				_level = 1;
				break;
			case 5:
				_valid = true;
				_level = 2;
				break;
			case 6:
				_valid = true;
				_level = 3;
				break;
			case 7:
				_valid = true;
				_level = 4;
				break;
		}

		object_deco.SetActive(_valid);

		if (_valid == true)
		{
			if (img_deco_LT != null)
			{
				img_deco_LT.spriteName = "item_deco_grade_0" + _level;
			}
			if (img_deco_RT != null)
			{
				img_deco_RT.spriteName = "item_deco_grade_0" + _level;
			}
			if (img_deco_LB != null)
			{
				img_deco_LB.spriteName = "item_deco_grade_0" + _level;
			}
			if (img_deco_RB != null)
			{
				img_deco_RB.spriteName = "item_deco_grade_0" + _level;
			}
		}
	}

	/// <summary>
	/// Three values come from one grade. The tag sprite uses the grade as given, the label key uses
	/// the grade clamped at 0, and the colour uses the clamped grade minus 1; e.g. grade 5 gives
	/// item_tag_grade_large_05, IDS_Item_Grade_5 and colour index 4.
	/// </summary>
	private void SetGrade(int _grade)
	{
		if (sprite_bg_gradeText != null)
		{
			sprite_bg_gradeText.spriteName = "item_tag_grade_large_0" + _grade.ToString();
		}

		if (lable_grade != null)
		{
			if (_grade < 0)
			{
				_grade = 0;
			}

			lable_grade.text = CommonMethod.GetLocalText("IDS_Item_Grade_" + _grade);
			lable_grade.color = GameItem.instance.GetItemGradeColor(_grade - 1);
		}
	}

	/// <summary>
	/// A false flag hides the name label. Otherwise the label is activated if needed, and its
	/// colour uses grade minus 1, the same offset SetGrade uses for the grade label.
	/// </summary>
	private void SetName(bool enabled, string _name = "", int _grade = 0)
	{
		if (label_name == null)
		{
			return;
		}

		if (!enabled)
		{
			label_name.gameObject.SetActive(false);
		}
		else
		{
			if (label_name.gameObject.activeSelf != true)
			{
				label_name.gameObject.SetActive(true);
			}

			label_name.text = _name;
			label_name.color = GameItem.instance.GetItemGradeColor(_grade -1);
		}
	}
}
