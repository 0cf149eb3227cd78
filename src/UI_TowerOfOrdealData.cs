/*
 * Keeps the client-side Tower of Ordeal floor state. A static store builds one FloorInfo per
 * stage-result-trial table row and marks floors cleared up to the stage reach the server reports.
 * SetData has to run before any floor lookup, because the dictionary is only created there.
 * FloorInfo answers per-floor questions, such as whether the floor can be entered and which reward
 * to show, by reading the shared current floor and the character level. CheckEnterType picks how
 * the next entry is paid for.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One floor: its table row plus a clear flag that every SetData call rewrites.
/// </summary>
public class FloorInfo
{
	public TableDataStageResultTrial table_data;
	public bool clear;
	public void SetTableData(TableDataStageResultTrial table_data_)
	{
		table_data = table_data_;
	}
	
	public void SetCurrentData(bool clear_)
	{
	  clear = clear_;
	}

	/// <summary>
	/// With no FloorInfo for the current floor id this returns AllClear. Otherwise it returns
	/// Enable only if this floor's reference_id is at or below the current floor's and NeedLevel is
	/// met; for example, current 7 with this floor at 5 and enough level gives Enable, while floor
	/// 8 gives Disable.
	/// </summary>
	public TowerOfOrdealEnterState IsEnter()
	{
	  if( UI_TowerOfOrdealData.GetCurrentFloorInfo() == null)
	  {
		  return TowerOfOrdealEnterState.AllClear;
	  }
		return UI_TowerOfOrdealData.GetCurrentFloorInfo().table_data.reference_id >= table_data.reference_id && CheckLevel() ? TowerOfOrdealEnterState.Enable : TowerOfOrdealEnterState.Disable;
	}

	public bool CheckLevel()
	{
		return table_data.NeedLevel <= NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;
	}

  public bool CheckStep()
	{
	  // True for every floor up to and including the next enterable floor from GetEnableLastFloor.
	  if(UI_TowerOfOrdealData.GetEnableLastFloor() >= table_data.reference_id)
	  {
		  return true;
	  }
	  
	  return false;
	}
  
	// 1 : 클리어, 0 : 시작가능, -1 : 알수없음
	public int IsEnable()
	{
		// A floor that is not cleared gets 0 only when it is exactly the next enterable floor and
		// the level fits; every other uncleared floor gets -1.
		int result = 0;
		FloorInfo floor_info = null;
		UI_TowerOfOrdealData.GetFloorInfo().TryGetValue(table_data.reference_id, out floor_info);
		
		if(floor_info != null && floor_info.clear == true)
		{
			result = 1;
		}
		else
		{
			return table_data.reference_id != UI_TowerOfOrdealData.GetEnableLastFloor() ? -1 : table_data.NeedLevel > NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level ? -1 : 0;
		}

		return result;
	}

	public int GetFirstRewardItemID()
	{
		return table_data.FirstRewardID;
	}

	public int GetFirstRewardItemType()
	{
		return table_data.FirstRewardType;
	}

	public string GetFirstRewardItemValue()
	{
		return table_data.FirstRewardValue.ToString();
	}

	public int GetFixedRewardItemID()
	{
		// A cleared floor shows the repeat reward and any other floor the first-clear reward.
		return clear ? table_data.RepeatRewardID : table_data.FirstRewardID;
	}

	public int GetFixedRewardItemType()
	{
		return clear ? table_data.RepeatRewardType : table_data.FirstRewardType;
	}

	public string GetFixedRewardItemValue()
	{
		//고정보상 출력은 반복보상이 손재할 시에는 반복보상(아이템,경험치), 첫클리어보상(아이템)으로 출력해줘야 함.
		//이 정책은 서버에서 처리하고 있는 부분(스테이지 클리어 보상 획득 시 첫클리어 시 첫 클리어 보상, 이외 반복보상으로 획득 가능)이 있기 때문에 같이 가능해야 함.
		string result = string.Empty;
		if(clear)
		{
			result = CommonMethod.GetLocalText("IDS_RepeatReward", table_data.RepeatRewardValue.ToString(), table_data.RepeatRewardExpValue.ToString());
		}
		else
		{
			result = table_data.FirstRewardValue.ToString();
		}
		return result;
	}

	public bool IsClear()
	{
		return clear;
	}
}




public static class UI_TowerOfOrdealData
{
	public static TableDataSingleDungeon table_data_single_dungeon;

	// 층데이터
	private static Dictionary<int, FloorInfo> dic_floor_info;

	// 현재 선택한 층
	private static int current_floor_id;

	// 마지막으로 시작할 수 있는 층
	private static int last_cleared_id;

	public static int directingame_index;

	/// <summary>
	/// Runs once before first use and keeps the first single-dungeon row of type 2 in enumeration
	/// order. If no row matches, the field stays null, yet CheckEnterType reads fields through it.
	/// </summary>
	static UI_TowerOfOrdealData()
	{
		// 싱글던전 시련의 탑 데이터 Get.
		if (table_data_single_dungeon == null)
		{
			Dictionary<int, TableDataSingleDungeon>.Enumerator iter = TableManager.instance.tableDataSingleDungeon.GetEnumerator();
			while (iter.MoveNext())
			{
				if (iter.Current.Value.type == 2) // 시련의 탑인가?
				{
					table_data_single_dungeon = iter.Current.Value;
					break;
				}
			}
		}
	}

	// 층정보
	public static Dictionary<int, FloorInfo> GetFloorInfo()
	{
		return dic_floor_info;
	}
	
	public static FloorInfo GetFloorInfo(int stage_id_)
	{
		FloorInfo result = null;
		// The dictionary must already exist, so SetData has to have run. A missing id gives null.
		dic_floor_info.TryGetValue(stage_id_, out result);
		return result;
	}

	//  현재 선택한 층의 id
	public static void SetCurrentFloorID(int floor_id_)
	{
		current_floor_id = floor_id_;
	}
	
	public static FloorInfo GetCurrentFloorInfo()
	{
		return GetFloorInfo(current_floor_id);
	}


	public static FloorInfo starting_floor;
	public static FloorInfo SetStartingFloorInfo(FloorInfo info_)
	{
		starting_floor = info_;
		return starting_floor;
	}
	
	public static FloorInfo GetStartingFloorInfo()
	{
		return starting_floor;
	}
	
	public static void SetData(MMO.Receive_Basic_Info_Endless info_)
	{
		// A null packet leaves all state unchanged. Otherwise only nStageReach is used.
		if(info_ == null)
		{
			return;
		}
		SetData((int)info_.sInfo.nStageReach);
	}

	public static void SetData(MMO.Receive_Game_Finish_Endless info_)
	{
		if(info_ == null)
		{
			return;
		}
		SetData((int)info_.sInfo.nStageReach);
	}
	
	// 패킷으로 받아온 최대 층수
	public static void SetData(int max_trial_)
	{
		// 마지막으로 시작할 수 있는 층
		last_cleared_id = max_trial_;
		// The search starts at the next enterable floor; for example, last cleared 5 whose row has
		// NextStage 6 gives 6.
		current_floor_id = GetEnableLastFloor();

		// 층정보 테이블 조회
		TableDataStageResultTrial data = TableManager.instance.tableDataStageResultTrial.GetData(current_floor_id);
				
		if(data.NeedLevel > NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level)
		{
			// Steps down one id at a time to the nearest floor whose NeedLevel fits, falling back
			// to StageResultTrialOffset when an id has no row. For example, with floor 6 needing
			// level 40 at level 35, floor 5 is tried next.
			while(true)
			{
				--current_floor_id;
				
				// 층정보 테이블 조회
				TableDataStageResultTrial data_ = TableManager.instance.tableDataStageResultTrial.GetData(current_floor_id);
				
				if( data_ == null )
				{
					current_floor_id = CommonData.StageResultTrialOffset;
					break;
				}
				
				if( data_.NeedLevel <= NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level)
				{
					break;
				}
			}
		}
		
		// The dictionary is built only on the first call, keyed by the table keys, so later table
		// changes are not picked up.
		if(dic_floor_info == null)
		{
			dic_floor_info = new Dictionary<int, FloorInfo>();

			Dictionary<int, TableDataStageResultTrial>.Enumerator iter = TableManager.instance.tableDataStageResultTrial.GetEnumerator();
			while(iter.MoveNext())
			{
				FloorInfo floor_info = new FloorInfo();
				floor_info.SetTableData(iter.Current.Value);
				dic_floor_info.Add(iter.Current.Key, floor_info);
			}
		}

		Dictionary<int, FloorInfo>.Enumerator iterator = dic_floor_info.GetEnumerator();
		// Floors at or below last_cleared_id are marked cleared and all others uncleared, so a
		// lower reach on a later call removes clear flags.
		while(iterator.MoveNext())
		{
			iterator.Current.Value.SetCurrentData(iterator.Current.Value.table_data.reference_id <= last_cleared_id);
		}
	}
	
	public static int GetEnableLastFloor()
	{
		TableDataStageResultTrial st_stage_result_trial = TableManager.instance.tableDataStageResultTrial.GetData(last_cleared_id);
		// A missing row gives StageResultTrialOffset. NextStage 0 gives the row's own id, so on
		// the top floor the next enterable floor is that floor itself.
		return st_stage_result_trial == null ? CommonData.StageResultTrialOffset : st_stage_result_trial.NextStage == 0 ? st_stage_result_trial.reference_id : st_stage_result_trial.NextStage;
	}

	public enum EnterTicketType
	{
		  Free,
		  Ticket,
		  Cash1,
		  Cash2,
		  Dont,
	}

	/// <summary>
	/// Options are tried in order: free, ticket, first currency, second currency. With
	/// free_maxentercount 5, play count 2 and free_entercount 1, the check is (5 - 2) + 1 = 4 &lt;=
	/// 5, so the result is Free. When nothing is affordable, the method still returns Cash2.
	/// </summary>
	public static EnterTicketType CheckEnterType()
	{
		if (
			( UI_TowerOfOrdealData.table_data_single_dungeon.free_maxentercount - NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.TRIALTOWER)/* 사용한횟수*/ ) + 
				UI_TowerOfOrdealData.table_data_single_dungeon.free_entercount // 무료가능한 횟수
		   <= UI_TowerOfOrdealData.table_data_single_dungeon.free_maxentercount // 최대 가능한 횟수
		  )
		{
			return EnterTicketType.Free;
		}
		else
		{
			int tile = GameItem.instance.GetItemAmount_UniqueID(CommonMethod.GetItemId_SingleTicket(SingleDungeonType.TRIALTOWER));
			if (tile >= UI_TowerOfOrdealData.table_data_single_dungeon.ticket_entercount)
			{
				return EnterTicketType.Ticket;
			}
			else
			{
				if(NetworkData.UserInfo.instance.GetGoods((WealthType)UI_TowerOfOrdealData.table_data_single_dungeon.cash_id) >= UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount)
				{
					return EnterTicketType.Cash1;
				}
				else if(NetworkData.UserInfo.instance.GetGoods((WealthType)UI_TowerOfOrdealData.table_data_single_dungeon.cash_id2) >= UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount2)
				{
					return EnterTicketType.Cash2;
				}
			}
		}
		
		return EnterTicketType.Cash2;
	}
}
