/*
 * Defines data holders for the quest screens: a page-type enum, EpisodeInfo, QuestNodeInfo and
 * QuestInfo. EpisodeInfo pairs a quest reference id with an episode table row. QuestNodeInfo wraps
 * a QuestInfo with previous and next quest links and an episode action id. Each QuestInfo
 * constructor stores at most one of four table row kinds (period, achieve, MMO or scroll), leaves
 * the others null, and sets the same status defaults. Reset and ResetData return a QuestInfo to
 * those defaults, and Equal compares its progress and status fields.
 */
using UnityEngine;

/// <summary>
/// Values run from NONE = -1 through NORMAL 0, ACHIEVE 1, MMO 2 and SCROLL 3 to END 4.
/// </summary>
public enum eQuestPageType
{
	NONE = -1,
	NORMAL,
	ACHIEVE,
	MMO,
	SCROLL,
	END
}

/// <summary>
/// Only the three-argument constructor sets a hud type other than NONE.
/// </summary>
public class EpisodeInfo
{
	public EpisodeInfo()
	{
		QuestRefID = 0;
		_tableEpisode = null;
		eQuestHudType = eQuestHudType.NONE;
	}

	public EpisodeInfo(int _questID, TableDataQuestEpisode _table)
	{
		QuestRefID = _questID;
		_tableEpisode = _table;
		eQuestHudType = eQuestHudType.NONE;
	}

	public EpisodeInfo(int _questID, TableDataQuestEpisode _table, eQuestHudType _eRepeatType)
	{
		QuestRefID = _questID;
		_tableEpisode = _table;
		eQuestHudType = _eRepeatType;
	}

	public int	QuestRefID { get; set; }
	public TableDataQuestEpisode _tableEpisode;
	public eQuestHudType eQuestHudType { get; set; }
}

/// <summary>
/// Previous and next quest ids start at 0 and are set later through the properties. Achievement
/// nodes get EpisodeActionID -1 because their constructor takes no action id.
/// </summary>
public class QuestNodeInfo
{
	public QuestNodeInfo(int _questID, int _episodeActionID, TableDataQuestMMO _table)
	{
		_qinfo = new QuestInfo(_questID, _table);
		PreQuestID = 0;
		NextQuestID = 0;
		EpisodeActionID = _episodeActionID;
	}

	public QuestNodeInfo(int _questID, int _episodeActionID, TableDataQuestScroll _table)
	{
		_qinfo = new QuestInfo(_questID, _table);
		PreQuestID = 0;
		NextQuestID = 0;
		EpisodeActionID = _episodeActionID;
	}

	public QuestNodeInfo(int _questID, TableDataQuestAchieve _table)
	{
		_qinfo = new QuestInfo(_questID, _table);
		PreQuestID = 0;
		NextQuestID = 0;
		EpisodeActionID = -1;
	}
	
	public int PreQuestID	{ get; set; }
	public int NextQuestID	{ get; set; }
	public int EpisodeActionID { get; set; }
	public QuestInfo	_qinfo;
}

/// <summary>
/// Holds one quest's id, progress counters and status enums. Every constructor writes the same
/// defaults: Clicked false, GRADE_B, NONE complete step, SETP_1 renewal step, no full count, zero
/// upgrade tries and NORMAL/ANYTHING slot types. The slot-type constructor is the exception, taking
/// those last two as arguments.
/// </summary>
public class QuestInfo
{
	public QuestInfo(int _questID, TableDataQuestPeriod _table)
	{
		QuestID = _questID;
		QuestTable = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}
	
	public QuestInfo(int _questID, TableDataQuestAchieve _table)
	{
		QuestID = _questID;
		AchieveTable = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}

	public QuestInfo(int _questID, TableDataQuestMMO _table)
	{
		QuestID = _questID;
		QuestMMO = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}

	public QuestInfo(int _questID, TableDataQuestScroll _table)
	{
		QuestID = _questID;
		QuestScroll = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}

	/// <summary>
	/// Builds an entry with no table row at all; CurCount, MaxCount and the completion flags keep
	/// their default zero or false.
	/// </summary>
	public QuestInfo(int _questID, eQuestSlot_Scroll _eSlotScroll, eQuestSlot_Scroll_Register _eSlotScroll_Register)
	{
		QuestID = _questID;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = _eSlotScroll;
		eSlotScroll_Register = _eSlotScroll_Register;
	}
	
	/// <summary>
	/// The progress constructors also fill the current and maximum counts and the complete and
	/// reward flags from their arguments.
	/// </summary>
	public QuestInfo(int _questID, int _curCount, int _maxCount, bool _complete, bool _reward, TableDataQuestPeriod _table)
	{
		QuestID = _questID;
		CurCount = _curCount;
		MaxCount = _maxCount;
		Complete = _complete;
		Reward = _reward;
		QuestTable = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}
	
	public QuestInfo(int _questID, int _curCount, int _maxCount, bool _complete, bool _reward, TableDataQuestAchieve _table)
	{
		QuestID = _questID;
		CurCount = _curCount;
		MaxCount = _maxCount;
		Complete = _complete;
		Reward = _reward;
		AchieveTable = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}

	public QuestInfo(int _questID, int _curCount, int _maxCount, bool _complete, bool _reward, TableDataQuestMMO _table)
	{
		QuestID = _questID;
		CurCount = _curCount;
		MaxCount = _maxCount;
		Complete = _complete;
		Reward = _reward;
		QuestMMO = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
    }

	public QuestInfo(int _questID, int _curCount, int _maxCount, bool _complete, bool _reward, TableDataQuestScroll _table)
	{
		QuestID = _questID;
		CurCount = _curCount;
		MaxCount = _maxCount;
		Complete = _complete;
		Reward = _reward;
		QuestScroll = _table;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
    }
	
	/// <summary>
	/// The only constructor that assigns eQuestType; the others leave it at the enum's default
	/// value.
	/// </summary>
	public QuestInfo()
	{
		eQuestType = QuestType.DAILY;
		Clicked = false;
		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
	}
	
	//###############################################
	//업적 주간 정예던전 리스트형
	//###############################################
	public int	QuestID			{ get; set; }//DB 테이블 ID값
	public QuestType eQuestType	{ get; set; }
	/// <summary>
	/// No constructor sets NpcID, so it stays 0 until assigned.
	/// </summary>
	public int NpcID	{ get; set; }
	public int	CurCount		{ get; set; }
	public int	MaxCount		{ get; set; }
	public int	TryUpgradeCount { get; set; }
	public bool	Complete		{ get; set; }
	public bool	Reward			{ get; set; }
	public bool Proceeding		{ get; set; }
	public bool	IsMeet			{ get; set; }
	
	/// <summary>
	/// Only the field matching the constructor used is filled; the other three table references
	/// stay null.
	/// </summary>
	public TableDataQuestPeriod	QuestTable;	
	public TableDataQuestAchieve	AchieveTable;

	public TableDataQuestMMO QuestMMO;

	public TableDataQuestScroll	QuestScroll;

	public bool Clicked { get; set; }

	public eQuestRank eRank;

	public eQuestCompleteSTEP eCompleteStep;
	public eQuestRenewalSTEP eRenewalStep;

	public bool bFullCount;

	public eQuestSlot_Scroll eSlotScroll;
	public eQuestSlot_Scroll_Register eSlotScroll_Register;

	/// <summary>
	/// Full reset: unlike ResetData, it also sets QuestID to -1 and MaxCount to 0 and drops
	/// QuestTable. It leaves AchieveTable, QuestMMO, QuestScroll, eQuestType and NpcID as they
	/// were.
	/// </summary>
	public void Reset()
	{
		QuestID		= -1;//DB 테이블 ID값
		CurCount	= 0;
		MaxCount	= 0;
		Complete	= false;
		Reward		= false;
		Proceeding	= false;
		IsMeet		= false;
		QuestTable = null;

		Clicked		= false;

		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
    }

	// 서버 통신 후 응답 받을 데이터들 초기화.
	public void ResetData()
	{
		// Keeps QuestID, MaxCount and all table references, so the same entry can be filled again
		// in place.
		CurCount	= 0;
		Complete	= false;
		Reward		= false;
		Proceeding	= false;
		IsMeet		= false;

		Clicked = false;

		eRank = eQuestRank.GRADE_B;
		eCompleteStep = eQuestCompleteSTEP.NONE;
		eRenewalStep = eQuestRenewalSTEP.SETP_1;
		bFullCount = false;
		TryUpgradeCount = 0;
		eSlotScroll = eQuestSlot_Scroll.NORMAL;
		eSlotScroll_Register = eQuestSlot_Scroll_Register.ANYTHING;
    }

	/// <summary>
	/// True when the id, the counts compared here and the status enums match. MaxCount, IsMeet,
	/// Clicked, bFullCount, the slot types and the table references are not compared. rhs must not
	/// be null, because its members are read directly.
	/// </summary>
	public bool Equal(QuestInfo rhs)
	{
		return
		 QuestID == rhs.QuestID  &&
		 CurCount == rhs.CurCount  &&
		 TryUpgradeCount == rhs.TryUpgradeCount  &&
		 CurCount == rhs.CurCount  &&
		 Complete == rhs.Complete  &&
		 Reward == rhs.Reward  &&
		 Proceeding == rhs.Proceeding  &&
		 eRank == rhs.eRank && 
		 eCompleteStep == rhs.eCompleteStep && 
		 eRenewalStep == rhs.eRenewalStep ? true : false;
	}
}
