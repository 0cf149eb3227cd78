/*
 * Result sequence step that shows a level-up alarm for the leader character. SetData stores the
 * level-up and status lists, and sets visibleCount to 1 only when the leader appears among the
 * level-up entries, otherwise 0. SequenceUpdate waits visibleTime and calls StartAction once per
 * count. It stays paused while isPlaying is set until the alarm's ActionReady callback clears the
 * flag. When the count is used up it calls Deacitvate.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ResultLevelUp : UI_Sequence
{
	


#region Inspector_public
	public UI_PanelLevelUp	ui_panelLevelUp;

	public float visibleTime;
	
#endregion
	
#region Private_Variable
	
	private int				visibleCount;
	private int				visibleIndex;
	
	private List<VInfo> listLevelupInfo = new List<VInfo>();
	private bool isPlaying = false;
	private List<CharacterStatus> listResultCharStat = new List<CharacterStatus>();
	
#endregion
	
#region Unity_Standard_Function
	
#endregion
	public override void Activate()
	{
		
		if( currentSequenceComplete == true )
			return;
		
		
	}

	public override void Skip()
	{
		base.Skip();
	}
	
	public override void SetSequenceTime( float waitTime, float orderTime )
	{
		completedWait = waitTime;
		if ( visibleTime <= 0 )			// 인스펙터에 default 설정시 defalut 설정 시간을 반영.
			visibleTime = orderTime;
	}
	
	public override void SequenceUpdate ()
	{
		if( isPlaying == true )
			return;
		
		currentTime += Time.deltaTime;
		// With visibleCount 0 the step ends on the first frame after visibleTime.
		if ( currentTime > visibleTime )
		{
			if( visibleIndex >= visibleCount )
			{
				Deacitvate();
				return;
			}
			currentTime = 0;
			
			StartAction();
			++visibleIndex;
		}
	}
	
	public override void SetData( List<VInfo> levelUpData, List<CharacterStatus> status, bool isClear, List<CharacterStatus> origin_status)
	{
		if( levelUpData == null )
			return;

		// An empty list is ignored only when the sequence is already complete; otherwise even an
		// empty list replaces the stored ones.
		if( levelUpData.Count <= 0 )
		{
			if( currentSequenceComplete == true )
				return;
		}
		
		listLevelupInfo = levelUpData;
		listResultCharStat = status;
		visibleCount = 0;
		for( int i=0; i < listLevelupInfo.Count; ++i )
		{
			if( listLevelupInfo[i].ID == NetworkData.UserInfo.instance.data.LeaderCharater )
			{
				visibleCount = 1;
			}
		}
	}
	
#region Util_Function
	public void StartAction()
	{
		isPlaying = true;
		for( int i=0; i < listLevelupInfo.Count; ++i )
		{
			if( listLevelupInfo[i].ID == NetworkData.UserInfo.instance.data.LeaderCharater )
			{
				for( int j = 0; j < listResultCharStat.Count; ++j )
				{
					if( listLevelupInfo[i].ID == listResultCharStat[j].ID )
					{
						 // The level shown comes from the matching entry of the status list given
						 // to SetData, and ActionReady is passed as the alarm's completion
						 // callback.
						 AlarmMessageManager.instance.Start_Alarm( eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME , null, null, ActionReady, listResultCharStat[j].Level );
						// The quest guide receives the leader's level read from SingleDungeonData,
						// not from the stored status list.
						QuestGuideManager.instance.GuestPalyer_LevelUP( SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater).Level );

						// Returns after the first match, so one call raises at most one alarm.
						return;
					}
				}
			}
		}
	}
	
	public void ActionReady()
	{
		isPlaying = false;
	}

#endregion
	
}
