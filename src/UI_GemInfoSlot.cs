#if UNITY_EDITOR
#define ENABLE_LOGS
#endif

using UnityEngine;
using LitJson;

public class UI_GemInfoSlot : MonoBehaviour
{
	UISprite	icon_gem;
	UISprite	bg_slot;

	UILabel		lb_grade;
	UILabel		lb_option;

	// 젬 정보 표시 할때 활성화
	GameObject	obj_infoText;
	// none 표시 상태일 때
	GameObject	obj_none_infoText;

	// 하이라이트
	GameObject	obj_hilight;

	bool		isInit = false;
	int			slot_index;

	void Awake()
	{
		if( isInit == false )
		{
			InitObjectLink();
		}
	}

	public void InitGemInfoSlot( int _id )
	{
		if( isInit == false )
		{
			InitObjectLink();
		}

		TableDataUpgradeItem tableData = TableManager.instance.tableDataUpgradeItem.GetData( _id );

		if( tableData == null )
		{
			SetEmpty();
			return;
		}

		SetIcon( _id );
		SetTextInfo( _id );
	}

	public void SetEmpty()
	{
		if( isInit == false )
		{
			InitObjectLink();
		}

		SetIcon( 0 );
		SetTextInfo( 0 );

		Transform trBg = base.transform.Find("Group_NoneInfoText/lb_none_gem");
		if( trBg != null )
		{
			UILabel label = trBg.GetComponent<UILabel>();
			if( label != null )
			{
				label.text = CommonMethod.GetLocalText("IDS_Inventory_Subtitle_GemOptionEmpty"); //"보석 옵션 없음"
			}
		}
	}

	public void SetSlotIndex( int _index )
	{
		slot_index = _index;
	}

	public void SelectSlot( bool _isSelect )
	{
		if( obj_hilight != null)
		{
			obj_hilight.SetActive(_isSelect);
		}
	}

	public void SetTextColor( bool _isSelect )
	{
		if( lb_option == null )
		{
			return;
		}

		if( _isSelect == true)
		{
			lb_option.color = new Color(0.42222223f, 1.0444444f, 0.38222224f);
		}
		else
		{
			lb_option.color = new Color(0.8755556f, 0.9866667f, 1.0355556f);
		}
	}

	#region private Method

	void InitObjectLink()
	{
		obj_infoText = base.transform.Find("Group_InfoText").gameObject;
		obj_none_infoText = base.transform.Find("Group_NoneInfoText").gameObject;

		bg_slot = base.transform.Find("bg_icon").GetComponent<UISprite>();
		icon_gem = base.transform.Find("icon_gem").GetComponent<UISprite>();
		lb_grade = base.transform.Find("Group_InfoText/lb_grade").GetComponent<UILabel>();
		lb_option = base.transform.Find("Group_InfoText/lb_option").GetComponent<UILabel>();

		Transform trHilight = base.transform.Find("Group_Hilight");
		if( trHilight != null)
		{
			obj_hilight = trHilight.gameObject;

			if( obj_hilight != null)
			{
				obj_hilight.SetActive(false);
			}
		}

		isInit = true;
	}

	void SetBg( int _grade )
	{
		if( _grade <= 0 )
		{
			_grade = 1;
		}

		if( bg_slot != null)
		{
			bg_slot.spriteName = "item_bg_grade_0" + _grade.ToString();
		}
	}

	void SetIcon( int _gem_id ) // -1 or 0 이면 지워짐
	{
		TableDataUpgradeItem tableData = TableManager.instance.tableDataUpgradeItem.GetData( _gem_id );
		if( tableData == null )
		{
			if( icon_gem != null )
			{
				icon_gem.gameObject.SetActive(false);
			}
			return;
		}

		if( icon_gem != null )
		{
			icon_gem.gameObject.SetActive(true);
			CommonMethod.SetSprite( icon_gem, tableData.sprite_fullpath );
		}
	}

	void SetTextInfo( int _gem_id )
	{
		int grade = 0;

		if( _gem_id >= 0 )
		{
			TableDataUpgradeItem tableItem = TableManager.instance.tableDataUpgradeItem.GetData(_gem_id);
			if( tableItem != null )
			{
				grade = tableItem.grade;   // grade 설정
			}

			if( grade > 0 )
			{
				if( obj_infoText != null)
				{
					obj_infoText.SetActive(true);
				}

				if( obj_none_infoText != null)
				{
					obj_none_infoText.SetActive(false);
				}

				SetGradeText( grade, _gem_id );
				SetOptionText( _gem_id );
			}
			else
			{
				if( obj_infoText != null)
				{
					obj_infoText.SetActive(false);
				}

				if( obj_none_infoText != null)
				{
					obj_none_infoText.SetActive(true);
				}
			}
		}
		else
		{
			if( obj_infoText != null)
			{
				obj_infoText.SetActive(false);
			}

			if( obj_none_infoText != null)
			{
				obj_none_infoText.SetActive(true);
			}
		}
	}

	void SetGradeText( int _grade, int _gem_id )
	{
		if( lb_grade != null)
		{
			if( _grade < 0 )
			{
				_grade = 0;
			}

			string strGrade = string.Empty;
			strGrade = CommonMethod.GetLocalText("IDS_Item_Grade_" + _grade.ToString());

			TableDataUpgradeItem tableItem = TableManager.instance.tableDataUpgradeItem.GetData(_gem_id);
			if( tableItem != null)
			{
				strGrade = strGrade + " " + CommonMethod.GetLocalText(tableItem.name_kor);
			}

			lb_grade.text = strGrade;
			lb_grade.color = GameItem.instance.GetItemGradeColor(_grade-1);
			lb_grade.AssumeNaturalSize();
		}
	}

	void SetOptionText( int _gem_id )
	{
		if( _gem_id <= 0 )
		{
			return;
		}

		TableDataUpgradeItem tableItem = TableManager.instance.tableDataUpgradeItem.GetData( _gem_id);
		if( tableItem == null )
		{
			return;
		}

		if( lb_option != null )
		{
			string option = CommonMethod.GetOptionText(tableItem.option_type, tableItem.option_value);
			lb_option.text = CommonMethod.GetLocalText(tableItem.sub_name, option );
			lb_option.AssumeNaturalSize();
		}
	}

	#endregion

	#region Click Event

	public void OnClick_SelectGemSlot()
	{
		UI_CharManagement.instance.equipGemPanel.SelectGemEquipSlot(slot_index , true );
	}



	#endregion
}
