/*
 * One row of the grade list: shows a quest's rank icon, description, progress count and up to
 * three rewards. SetSlotData binds labels, updates the texts, then SetReward builds the reward
 * list: the quest's base reward plus gold and experience for its rank. QuestReward_Item reuses
 * grid children by position and otherwise loads and adds new reward slots, recording the ones it
 * creates. ClearInfo runs when the row is disabled and removes those created slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_QuestGrade_Slot : MonoBehaviour 
{
	/// <summary>
	/// Plain holder for one reward's category, item id and amount.
	/// </summary>
	class RewardInfo
	{
		int         _type;
		int         _id;
		int         _count;
		
		public		RewardInfo(){}
		
		public		RewardInfo( int _type, int _id, int _count ) 
		{ 
			type =  _type; 
			id =  _id; 
			count =  _count; 
		}
		
		public	int	type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		public	int	id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public	int count
		{
			get { return _count; }
			set { _count = value; }
		}
	}
	
	public		GameObject									obj_frame					= null;
	UISprite								spt_rank					= null;
	UILabel									lbl_description			= null;
	UILabel 								lbl_count					= null;

	UIScrollView							scroll						= null;
	UIGrid 									grid						= null;

	public QuestInfo											questInfo					= null;
	
	const int								MAX_ITEM					= 3;
	/// <summary>
	/// Filled in Awake as 0, -cellWidth/2 and -cellWidth on x; with a 100-wide cell that is 0, -50
	/// and -100.
	/// </summary>
	private Vector3[]						arrItemStartPos				= null;

	/// <summary>
	/// Item ids used for the gold and experience reward entries.
	/// </summary>
	const int								TABLE_GOLD_ID				= 50000001;
	const int								TABLE_EXP_ID				= 50000006;

	const string							REWARD_SLOT_PATH 			= "Prefabs/OutGame/Quest/Reward_slot_FX";

	/// <summary>
	/// Reward slots created by this row, destroyed by ClearInfo; reused grid children are not
	/// listed.
	/// </summary>
	List<GameObject>						listItemSlots				= new List<GameObject>();

	/// <summary>
	/// obj_frame must be assigned, since Awake finds the scroll view and grid under it.
	/// </summary>
	void	Awake()
	{
		scroll							= obj_frame.transform.Find("ListSlots/ScrollView").GetComponent<UIScrollView>();
		grid							= obj_frame.transform.Find("ListSlots/ScrollView/Grid").GetComponent<UIGrid>();


		arrItemStartPos = new Vector3[MAX_ITEM];
		arrItemStartPos[0] = Vector3.zero;
		Vector3 tempPos = arrItemStartPos[0];
		tempPos.x -= grid.cellWidth * 0.5f;
		arrItemStartPos[1] = tempPos;
		tempPos = arrItemStartPos[1];
		tempPos.x -= grid.cellWidth * 0.5f;
		arrItemStartPos[2] = tempPos;
	}
	
	/// <summary>
	/// Rows taken out of view lose their created reward slots, so a row reused for another quest
	/// starts clean.
	/// </summary>
	void	OnDisable()
	{
		ClearInfo();
	}

	public void InitSlot()
	{
		spt_rank					= obj_frame.transform.Find("spt_rank").GetComponent<UISprite>();
		lbl_description				= obj_frame.transform.Find("lbl_discription").GetComponent<UILabel>();
		lbl_count					= obj_frame.transform.Find("lbl_count").GetComponent<UILabel>();
	}

	/// <summary>
	/// A null quest only logs and leaves the row unchanged.
	/// </summary>
	public void		SetSlotData( QuestInfo _questInfo )
	{
		if ( _questInfo == null )
		{
			LogMgr.Log( LogEnum.Default, "[UI_QuestGrade_Slot] Inven Item Null" );
			return;
		}

		questInfo	= _questInfo;


		// The labels are found again on every call.
		InitSlot();


		// Ranks S, A, B and C change the icon name's ending to 2, 3, 4 and 5 in that order; any
		// other rank keeps the current sprite.
		switch (questInfo.eRank) 
		{
			case eQuestRank.GRADE_S:
			{
				spt_rank.spriteName				= CommonMethod.ChangeSpriteName_Last( spt_rank.spriteName, "2" );
			}
				break;
			case eQuestRank.GRADE_A:
				{
				spt_rank.spriteName				= CommonMethod.ChangeSpriteName_Last( spt_rank.spriteName, "3" );
				}
				break;
			case eQuestRank.GRADE_B:
				{
				spt_rank.spriteName				= CommonMethod.ChangeSpriteName_Last( spt_rank.spriteName, "4" );
				}
				break;
			case eQuestRank.GRADE_C:
				{
				spt_rank.spriteName				= CommonMethod.ChangeSpriteName_Last( spt_rank.spriteName, "5" );
				}
				break;
		}

		// With an empty description key the label keeps its earlier text.
		if ( TableManager.instance != null && questInfo.QuestMMO.localize_description.Length > 0 )
		{
			string temp  = CommonMethod.GetQuestLocalText(questInfo.QuestMMO.localize_description);
			lbl_description.text = temp;
		}

		// lbl_count is disabled when there is no count condition and enabled again when a reused
		// row later gets a count.
		if(lbl_count && questInfo.QuestMMO.count_condition > 0)
		{
			lbl_count.enabled = true;
			lbl_count.text = questInfo.CurCount.ToString() + "/" + questInfo.QuestMMO.count_condition.ToString();
		}
		else
		{
			lbl_count.enabled = false;
		}
		

		SetReward();
	}

	/// <summary>
	/// Needs questInfo to be set, so it is meant to run from SetSlotData; a quest id missing from
	/// the table shows no rewards.
	/// </summary>
	public void	SetReward()
	{
		// 보상
		TableDataQuestMMO qMMO = TableManager.instance.tableDataQuestMMO.GetData( questInfo.QuestID );
		if( qMMO == null )
			return;
		
		List<RewardInfo> _infoData = new List<RewardInfo>();
		// The base reward is included only when it has an id above zero.
		if(qMMO.reward1_id > 0) 
		{
			RewardInfo _temp = new RewardInfo();
			_temp.type = qMMO.reward1_type;
			_temp.id = qMMO.reward1_id;
			_temp.count = qMMO.reward1_conunt;
			_infoData.Add(_temp);
		}

		// Gold and experience arrays are indexed by rank: S 0, A 1, B 2, C 3. Example: a rank B
		// quest with gold 500 and experience 0 gets one gold entry with count 500 from index 2.
		switch ( questInfo.eRank )
		{
			case eQuestRank.GRADE_S:
			{
				if(qMMO.gradeRewardGold[0] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_GOLD_ID;
					_temp.count = qMMO.gradeRewardGold[0];
					_infoData.Add(_temp);
				}
				
				if(qMMO.gradeRewardExp[0] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_EXP_ID;
					_temp.count = qMMO.gradeRewardExp[0];
					_infoData.Add(_temp);
				}
			}
				break;
			case eQuestRank.GRADE_A:
			{
				if(qMMO.gradeRewardGold[1] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_GOLD_ID;
					_temp.count = qMMO.gradeRewardGold[1];
					_infoData.Add(_temp);
				}

				
				if(qMMO.gradeRewardExp[1] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_EXP_ID;
					_temp.count = qMMO.gradeRewardExp[1];
					_infoData.Add(_temp);
				}
			}
				break;
			case eQuestRank.GRADE_B:
			{
				if(qMMO.gradeRewardGold[2] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_GOLD_ID;
					_temp.count = qMMO.gradeRewardGold[2];
					_infoData.Add(_temp);
				}

				
				if(qMMO.gradeRewardExp[2] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_EXP_ID;
					_temp.count = qMMO.gradeRewardExp[2];
					_infoData.Add(_temp);
				}
			}
				break;
			case eQuestRank.GRADE_C:
			{
				if(qMMO.gradeRewardGold[3] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_GOLD_ID;
					_temp.count = qMMO.gradeRewardGold[3];
					_infoData.Add(_temp);
				}

				
				if(qMMO.gradeRewardExp[3] > 0)
				{
					RewardInfo _temp = new RewardInfo();
					_temp.type = (int)EItemCategory.CURRENCY;
					_temp.id = TABLE_EXP_ID;
					_temp.count = qMMO.gradeRewardExp[3];
					_infoData.Add(_temp);
				}
			}
				break;
		}

		// At most three entries exist here: the base reward, gold and experience.
		if( _infoData.Count > 0 ) QuestReward_Item( _infoData );
	}

	/// <summary>
	/// Activates the row and fills one reward slot per entry in list order.
	/// </summary>
	private void QuestReward_Item( List<RewardInfo> _infoData )
	{
		if( _infoData == null || _infoData.Count == 0 ) return;
		
		base.gameObject.SetActive( true );
		int size = 0;
		if( _infoData.Count >= MAX_ITEM )
			size = MAX_ITEM;
		else size = _infoData.Count;
		
		for( int i = 0; i < _infoData.Count; i++ )
		{
			int itemType = _infoData[i].type;
			switch( itemType )
			{
				// Purchase rewards have their id converted to an item code; a result of -1 keeps
				// the original id.
				case (int)EItemCategory.PURCHASE:
				//	아이템코드로 변환하기
					int itemID = GlobalUtil.Convert_BaseInfoItem( _infoData[i].id.ToString() );
					if( itemID != -1 )
						_infoData[i].id = itemID;
					break;
			}


			// An existing grid child at this position is reused; when there is none, a new slot is
			// loaded and added.
			Transform trans = grid.GetChild( i );

			
			if( trans != null )
			{
				trans.GetComponent<UI_Quest_RewardSlot>().initUI
				(
					_infoData[i].id,
					_infoData[i].type,
					_infoData[i].count,
					GameItem.instance.GetIconSpritePath( _infoData[i].type, _infoData[i].id )
				);
			}
			else
			{
				// Nothing is shown for this entry if the slot prefab fails to load.
				GameObject kres = RENNOTIA.AssetBundleManager.instance.Load(REWARD_SLOT_PATH, false, false) as GameObject;
				
				if( kres != null )
				{	
					GameObject obj = NGUITools.AddChild( grid.gameObject, kres as GameObject );
					if(obj != null)
					{
						obj.GetComponent<UI_Quest_RewardSlot>().initUI
						(
							_infoData[i].id,
							_infoData[i].type,
							_infoData[i].count,
							GameItem.instance.GetIconSpritePath( _infoData[i].type, _infoData[i].id )
						);

						// Recorded so ClearInfo can destroy it later.
						listItemSlots.Add(obj);
					}
				}
			}
		}
		// Positions are recalculated only after all slots exist.
		grid.Reposition();
		scroll.ResetPosition();
	}

	private string ReverseString( string input )
	{
		char[] charArray;
		charArray = input.ToCharArray( );
		System.Array.Reverse( charArray );
		return new string( charArray );
	}
	
	/// <summary>
	/// 정보를 초기화 합니다.
	/// </summary>
	private void ClearInfo()
	{
		if( listItemSlots != null )
		{
			for( int i = 0; i < listItemSlots.Count; i++ )
			{
				if( listItemSlots[i] == null )
					continue;
				
				// Destroy takes effect at the end of the frame, so the slot is first moved out of
				// the grid so the Reposition below skips it.
				listItemSlots[i].transform.parent = scroll.gameObject.transform.parent;
				Destroy( listItemSlots[i] );
			}
			listItemSlots.Clear();
		}
		
		if( grid != null ) grid.Reposition();
		if( scroll != null ) scroll.ResetPosition();
		
		UIPanel obj_panel = GetComponent<UIPanel>();
		if( obj_panel != null ) obj_panel.Refresh();
	}
}
