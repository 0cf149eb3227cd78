/*
 * Result sequence step that fills up to two unit info slots, with the leader in slot 0 and the
 * other character in slot 1, and ends when both report done. SetData chooses the indexes, looks up
 * each character's value from the level-up list and subscribes EndMainSlot or EndSubSlot to
 * ActiveSlotFinished. SequenceUpdate ends the step once both flags are set, or after visibleTime
 * plus completedWait otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ResultUnit : UI_Sequence
{
	#region Inspector_public

	public float visibleTime;
	public List<UI_ResultUnitInfo>	listUnitInfo = new List<UI_ResultUnitInfo>();
	
	#endregion
	
	#region Private_Variable
	private float currentVisibleTime;

	private int visibleCount;
	private int visibleIndex;
	private bool isEndMainSlot;
	private bool isEndSubSlot;
	#endregion

	#region Unity_Standard_Function

	#endregion

	public override void Activate()
	{
		if( currentSequenceComplete == true )
			return;


		for( int i=0; i < listUnitInfo.Count; ++i )
		{
			listUnitInfo[i].Activate();
		}

	}
	
	public override void SetSequenceTime( float waitTime, float orderTime )
	{
		completedWait = waitTime;
		// Unlike the other steps, the inspector value is always overwritten here.
		visibleTime = orderTime;
	}
	
	public override void SequenceUpdate ()
	{
		if( isEndMainSlot == true && isEndSubSlot == true )
		{
			Deacitvate();
			return;
		}

		currentTime += Time.deltaTime;
		if ( currentTime > visibleTime )
		{

			// After visibleTime, extra time is counted until completedWait. For example,
			// visibleTime 1 and completedWait 2 end the step after about 3 s even if a slot never
			// reports.
			currentVisibleTime += Time.deltaTime;

			if( currentVisibleTime >= completedWait )
			{
				Deacitvate();
			}

			return;
		}
	}

	#region Util_Function
	public override void SetData( List<VInfo> levelUpData, List<CharacterStatus> status , bool isClear )
	{
		if( status == null )
			return;

		int start_index = 0;
		int end_index   = 1;

		// When status[0] is not the leader and a second entry exists, the indexes swap so the
		// leader in status[1] goes to slot 0.
		if( NetworkData.UserInfo.instance.data.LeaderCharater != status[0].ID  && status.Count > 1)
		{
			start_index = 1;
			end_index = 0;
		}

		int player_id = 0;
		int player_EXP = 0;

		player_id = status[start_index].ID;
		for( int i = 0; i < levelUpData.Count; ++i )
		{
			if( player_id == levelUpData[i].ID )
			{
				// The value stays 0 when no level-up entry has this id.
				player_EXP = levelUpData[i].Value;
				break;
			}
		}

		if( listUnitInfo[0] != null)
		{
			listUnitInfo[0].SetData( player_id, player_EXP, status[start_index] , isClear );
			// Subscribes with +=, so each SetData call adds the handler again.
			listUnitInfo[0].ActiveSlotFinished += EndMainSlot;
		}



		// The second slot is used only for a second entry with a nonzero ID.
		if( status.Count > 1 && status[end_index].ID != 0)
		{
			player_id = status[end_index].ID;
			player_EXP = 0;
			for( int i = 0; i < levelUpData.Count; ++i )
			{
				if( player_id == levelUpData[i].ID )
				{
					player_EXP = levelUpData[i].Value;
					break;
				}
			}
	
			if( listUnitInfo.Count > 1 && listUnitInfo[1] != null)
			{
				listUnitInfo[1].SetData( player_id, player_EXP, status[end_index] , isClear);
				listUnitInfo[1].ActiveSlotFinished += EndSubSlot;
			}
		}
		else
		{
			if( listUnitInfo.Count > 1 && listUnitInfo[1] != null)
			{
				listUnitInfo[1].SetData( 0, 0, null , isClear);
				// An empty sub slot counts as finished at once, so the main slot alone decides
				// when the step ends.
				EndSubSlot();
			}
		}
	}

	public override void Skip()
	{
		base.Skip();
		for( int i=0; i < listUnitInfo.Count; ++i )
		{
			listUnitInfo[i].Skip();
		}

	}
	public void EndMainSlot()
	{
		isEndMainSlot = true;
	}
	
	public void EndSubSlot()
	{
		isEndSubSlot = true;
	}
#endregion
}
