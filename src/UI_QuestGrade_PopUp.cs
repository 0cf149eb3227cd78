/*
 * A popup listing the grade quests given to SetQuestData, using a list view that asks back for
 * item count and row contents. SetQuestData resets state, shows the popup, titles it from the
 * first quest, stores the quests and refreshes the list view. OnGetQuestCount and OnUpdateQuest
 * read the stored list to fill rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_QuestGrade_PopUp : MonoBehaviour 
{
	/// <summary>
	/// Set by the most recent Awake, so it refers to the last popup created.
	/// </summary>
	public static	UI_QuestGrade_PopUp		instance;
	
	public GameObject obj_top				= null;
	UILabel	lbl_title						= null;
	UIScrollView	scroll					= null;
	UIGrid 		grid						= null;

	public	CUIListView			listSV_Grade			= null;
	public bool										IsQuestGrade			= false;

	/// <summary>
	/// Backing data for the list view; row index i shows entry i.
	/// </summary>
	List<QuestInfo>								listQuestInfo			= new List<QuestInfo>();

	void Awake()
	{
		instance		= this;
	}

	/// <summary>
	/// Binds the label, scroll view and grid on first use only, then clears the stored quests and
	/// the list view.
	/// </summary>
	public void		Reset()
	{
		if ( lbl_title == null )
		{
			lbl_title		= obj_top.transform.Find("lbl_title_quest").GetComponent<UILabel>();
		}

		if ( scroll == null )
		{
			scroll						= transform.Find("Frame/ScrollView").GetComponent<UIScrollView>();
		}

		if ( grid == null )
		{
			grid						= transform.Find("Frame/ScrollView/Grid").GetComponent<UIGrid>();
		}

		IsQuestGrade			= false;

		listQuestInfo.Clear();
		listSV_Grade.Clear();
	}	

	public	void		SetQuestData( List<QuestInfo> _questList )
	{
		// An empty list returns before Reset, leaving the popup as it was.
		if ( _questList.Count == 0 )
		{
			return;
		}

		Reset();
		Visible( true );
		
		QuestInfo qInfo = _questList[0];
		// The title label keeps its previous text unless the first quest has a title key.
		if(qInfo.QuestMMO.localize_title.Length > 0)
		{
			string temp = CommonMethod.GetQuestLocalText(qInfo.QuestMMO.localize_questtitle);
			lbl_title.text = temp;
		}
		
		// Callbacks are wired before Init so the list view can query count and rows straight away.
		listSV_Grade.OnUpdateItem					= OnUpdateQuest;
		listSV_Grade.OnGetItemCount					= OnGetQuestCount;
		listSV_Grade.Init(false);

		listQuestInfo.Clear();

		for ( int i = 0; i < _questList.Count; i++ )
		{
			// A null entry stops filling here, and the refresh below is not reached.
			if ( _questList[i] == null )
			{
				LogMgr.Log( LogEnum.Default, "[QuestCategory] Add QuestInfo Null" );
				return;
			}

			SetSlot_Quest( _questList[i] );

		}

		listSV_Grade.Refresh();
		grid.Reposition();
		scroll.ResetPosition();
	}

	void		SetSlot_Quest( QuestInfo _quest )
	{
		listQuestInfo.Add(_quest);
	}


	/// <summary>
	/// Called by the list view for each row it shows; indexes past the stored list only log a
	/// warning.
	/// </summary>
	public	void		OnUpdateQuest( int index, GameObject obj )
	{
		if ( index >= listQuestInfo.Count )
		{
			LogMgr.LogWarning(LogEnum.Default, "[QuestCategory] Quest index가 없습니다. - {0}", index );
			return;
		}

		UI_QuestGrade_Slot kSlot		= obj.GetComponent<UI_QuestGrade_Slot>();
		SetSlotData_Quest(listQuestInfo[index], kSlot);
	}

	void	SetSlotData_Quest( QuestInfo _Info, UI_QuestGrade_Slot _slot )
	{
		_slot.SetSlotData( _Info );
	}

	public	int		OnGetQuestCount()
	{
		return listQuestInfo.Count;
	}

	/// <summary>
	/// Keeps IsQuestGrade equal to whether the popup is shown.
	/// </summary>
	void	Visible( bool _visible )
	{
		if ( _visible == true )
		{
			IsQuestGrade		= true;
		}
		else
		{
			IsQuestGrade		= false;
		}

		gameObject.SetActive( _visible );
	}

	public	void	OnClicked_Close()
	{
		Visible( false );
	}

	public	void	UpdateSlot_Quest( int _questIndex )
	{
		if ( listSV_Grade		== null )
		{
			return;
		}

		GameObject obj_selectedSlot				= null;

		for ( int i = 0; i < listQuestInfo.Count; i++ )
		{
			QuestInfo _info						= listQuestInfo[i];
			if ( _info != null && _info.QuestID == _questIndex )
			{
				obj_selectedSlot			= listSV_Grade.GetItem(i);
				if ( obj_selectedSlot != null )
				{
					return;
				}
			}
		}
	}



}
