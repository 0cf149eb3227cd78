/*
 * Runs a result sequence step that shows high-rank equipment items one at a time in a popup.
 * SequenceUpdate waits startVisibleTime before the first item and visibleTime between items. It
 * pauses while isPlaying is set, and EndEquipItem clears that flag and closes the popup.
 * ArrangeList drops later items of the same type that are no stronger than the one just shown, and
 * ShowEquipItem skips those null entries. Past the last index the step calls Deacitvate.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ResultGetHighRank : UI_Sequence
{
	private List<BaseEquipItem> listEquipItems = new List<BaseEquipItem>();

	#region Inspector_public 
	public UI_GetHighRankItem	ui_changehighItem;

	public float visibleTime;
	public float startVisibleTime;
	#endregion

	#region Private_Variable
	private int				visibleCount;
	private int				visibleIndex;
	private bool			isPlaying = false;
	private bool			isStart = true;
	private BaseEquipItem exchangeItem = null;

	#endregion
	
	#region Unity_Standard_Function
	
	#endregion

	public override void Activate()
	{
		if( currentSequenceComplete == true )
			return;

	}

	public override void SequenceUpdate ()
	{
        if (isPlaying == true)
            return;

		// The timer only runs while no item popup is being waited on.
		currentTime += Time.deltaTime;
		if( isStart == true )
		{
			// The first item waits for startVisibleTime instead of visibleTime.
			if ( currentTime < startVisibleTime )
				return;

			isStart = false;
			isPlaying = true;
			currentTime = 0;
			ShowEquipItem( visibleIndex );
			++visibleIndex;
		}
		else
		{
			// Strict comparison, so each following item waits more than visibleTime after the
			// previous one resumed the timer.
			if ( currentTime > visibleTime )
			{
				if( visibleIndex >= visibleCount )
				{
					Deacitvate();
					return;
				}
				else
				{
					isPlaying = true;
					currentTime = 0;
					ShowEquipItem( visibleIndex );
					++visibleIndex;
				}
			}
		}



	}

	public override void SetSequenceTime( float waitTime, float orderTime )
	{
		completedWait = waitTime;
		if ( visibleTime <= 0 )			// 인스펙터에 default 설정시 defalut 설정 시간을 반영.
			visibleTime = orderTime;
	}

	public override void SetData( List<CommonClass.ItemInfo> equipItemData )
	{
	}
	#region Util_Function
	public bool ShowEquipItem( int _index )
	{
		// An index past visibleCount closes the popup and reports false instead of showing
		// anything.
		if( _index >= visibleCount )
		{
			ui_changehighItem.ShowPopupGroup( false );
			return false;
		}
        if (ui_changehighItem != null)
        {
            // Entries nulled by ArrangeList are skipped; isPlaying is cleared so the sequence
            // goes on without waiting for EndEquipItem.
            if (listEquipItems[_index] == null)
            {
                isPlaying = false;
                return true;
            }

            ui_changehighItem.ShowPopupGroup(true);
            // Remembered as the reference item for ArrangeList.
            exchangeItem = listEquipItems[_index];
            ui_changehighItem.InitHighRankItem(listEquipItems[_index]);
        }
		return true;
	}

	public void ShowEquipItem_Tooltop()
	{
		ui_changehighItem.ShowTooltipStatUp( true );
	}

	public void EndEquipItem()
	{
		isPlaying = false;
		ui_changehighItem.ShowPopupGroup( false );
	}

	//남은 리스트에서 같은 타입이면서 면서 현재 교환품이랑 비교했을때 같거나 낮은게 있다면 뺀다. 
	public void ArrangeList()
	{
		if( exchangeItem == null )
			return;

		float exchange_equip_damage = 0;
		if ( exchangeItem != null )
		{
			exchange_equip_damage = exchangeItem.MainAbility.Value;
		}

		// Starts at visibleIndex, which SequenceUpdate has already moved past the shown item, so
		// only items not yet shown are pruned. For example, if a weapon with MainAbility 120 was
		// shown, later weapons at 100 or 120 become null and one at 130 stays.
		for( int i = visibleIndex; i < listEquipItems.Count; ++i )
		{
			if( listEquipItems[i] == null ) 
				continue;

			if( exchangeItem.EquipType != listEquipItems[i].EquipType ) 
				continue;

			float equip_damage = listEquipItems[i].MainAbility.Value;

			if( exchange_equip_damage >= equip_damage )
				listEquipItems[i] = null;
		}
	}
	#endregion
	
}
