#if UNITY_EDITOR
#define ENABLE_LOGS
#endif

using UnityEngine;
using LitJson;

public class UI_GetHighRankItem : MonoBehaviour
{
	public GameObject		popupGroup;
	public UI_TooltipStatUp tooltipStatUp;
	public GameObject		item_parent;

	UI_ItemObjectSlot		itemSlot;

	public UILabel			statName;
	public UILabel			statValue_equip;
	public UILabel			statValue_new;
	public UILabel			statValue_addValue;

	public UISprite			icon_arrow;

	string statUpName = string.Empty;

	BaseEquipItem getNewItem;  // 이번에 받은 아이템
	BaseEquipItem curEquipItem; // 장착된 아이템
	int equipStat; // 장착된 스탯
	int newStat;

	public delegate void DelegateChangeHighRankEvent();
	public event DelegateChangeHighRankEvent changehighRankFinished;

	bool isInit = false;

	void Awake()
	{
		if( isInit == false)
		{
			InitObjectLink();
		}
	}

	public void InitHighRankItem( BaseEquipItem _item )
	{
		if( isInit == false)
		{
			InitObjectLink();
		}

		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo( _item);

		if( itemSlot != null)
		{
			itemSlot.SetSlotData( itemInfo, ItemSlotSize.Big );
			itemSlot.SetViewOnly( true );
		}

		getNewItem = _item;

		// 아이템이 없으면 작동 안함
		if( getNewItem == null)
		{
			OnClick_ClosePopup();
			return;
		}

		newStat = GetStatus( getNewItem.ItemID, getNewItem.ItemLevel );

		// 신규 아이템의 타입이 기존에 장착된 아이템의 타입과 같으면 비교 스탯스를 계산함
		curEquipItem = NetworkData.UserInfo.instance.GetEquipItem_PartsType(getNewItem.EquipType);

		// 장착된 아이템이 없으면 장착한다 했을시 100% 상승
		if( curEquipItem == null)
		{
			equipStat = 0;
		}
		else
		{
			equipStat = GetStatus( curEquipItem.ItemID, curEquipItem.ItemLevel );
		}


		// 장착하고 있는 아이템이 신규 아이템보다 좋다면 Close
		if( newStat - equipStat <= 0 )
		{
			OnClick_ClosePopup();
			return;
		}

		if( statValue_new != null)
		{
			statValue_new.text = (newStat).ToString();
			statValue_new.AssumeNaturalSize();
		}

		if( statValue_equip != null )
		{
			statValue_equip.text = (equipStat).ToString();
			statValue_equip.AssumeNaturalSize();
		}

		if( statName != null)
		{
			statName.text = statUpName;
		}

		// 기존 스탯 대비 상승 차이
		SetAddValue();
	}

	public void ShowPopupGroup( bool isShow )
	{
		if( popupGroup != null)
		{
			popupGroup.SetActive( isShow );
		}
	}

	public void ShowTooltipStatUp( bool isShow )
	{
		if( tooltipStatUp != null)
		{
			if( isShow == true)
			{
				popupGroup.SetActive( false );
				tooltipStatUp.gameObject.SetActive( true);

				tooltipStatUp.InitTooltip_StatUp(statUpName , newStat);
			}
			else
			{
				tooltipStatUp.gameObject.SetActive( isShow );
			}
		}
	}

	public void EndToolTooltip()
	{
		ShowTooltipStatUp( false );
		tooltipStatUp.ResetTween();  // 초기화

		// 아이템 상태 값 이벤트 호출 후 창 닫기
		if( changehighRankFinished != null)
		{
			changehighRankFinished();
		}
	}


	void InitObjectLink()
	{
		if( item_parent == null)
		{
			Transform trItemParent = transform.Find("Popup_Group/Item_Parent");
			if( trItemParent != null)
			{
				item_parent = trItemParent.gameObject;
			}
		}

		if( item_parent != null && itemSlot == null)
		{
			itemSlot = CommonMethod.MakeItemObjectSlot( ItemSlotSize.Big);
			itemSlot.gameObject.SetActive(true);

			if( item_parent != null)
			{
				itemSlot.gameObject.transform.parent = item_parent.transform;
			}

			itemSlot.gameObject.transform.localPosition 	= Vector3.zero;
			itemSlot.gameObject.transform.localRotation 	= Quaternion.identity;
			itemSlot.gameObject.transform.localScale 		= Vector3.one;
		}

		isInit = true;
	}

	int GetStatus ( int _itemId, int _lv = 0 )
	{
		TableDataBaseItem item 	= TableManager.instance.tableBaseItemInfo.GetData(_itemId);
		int status = 0;

		if( item.option_main_type >= 0 )
		{
			TableDataItemLevelUpInfo lvInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(_itemId);

			// atkDmg_min(0) + atkDmg_min_lvUp(4) * 강화레벨
			// 최소 공격력
			if( item.item_category == 1 )
				status = (int)GetMainOptionValue( item.atkDmg_min , lvInfo.atkDmg_min, _lv, item.grade );
			// 최소 방어력
			else if( item.item_category == 2 )
				status = (int)GetMainOptionValue( item.option_main_value , lvInfo.option_main_value, _lv, item.grade );
			else
				status = (int)GetMainOptionValue( item.option_main_value , lvInfo.option_main_value, _lv, item.grade );

			TableDataStatusID statusTable = TableManager.instance.tableDataStatusID.GetData(item.option_main_type);
			statUpName = CommonMethod.GetLocalText(statusTable.name_kor);
		}

		return status;
	}

	// 메인 스탯 옵션 수치 공식
	float GetMainOptionValue( int baseValue, int lvUpValue , int itemLv, int grade )
	{
		//이 아이템의 기본 메인 스탯(최소) + 강화 레벨업 수치(최소) * 해당 아이템의 강화 레벨
		//ex) 도끼의 기본 공격력 + 도끼의 강화 수치 * 레벨
		float mainValue = baseValue + lvUpValue * itemLv;
		return mainValue;
	}

	public void SetAddValue()
	{
		// 새로운 스탯 - 장착된 스탯
		long upValue = (int)(newStat - equipStat);

		// 상승 차이
		if( statValue_addValue != null )
		{
			statValue_addValue.text = "(" + upValue.ToString() + ")";
			statValue_addValue.AssumeNaturalSize();
		}

		// 화살표 이동
		float value_addValue = statValue_addValue.transform.localPosition.x + statValue_addValue.width + 10.0f;

		if( icon_arrow != null)
		{
			icon_arrow.transform.localPosition = new Vector3(value_addValue , statValue_addValue.transform.localPosition.y, statValue_addValue.transform.localPosition.z);
		}
	}


	public void OnClick_ChangeItem()
	{
	}

	public void OnClick_ClosePopup()
	{
		// 아이템 상태 값 이벤트 호출 후 창 닫기
		if( changehighRankFinished != null)
		{
			changehighRankFinished();
		}

		popupGroup.SetActive( false );
	}

}
