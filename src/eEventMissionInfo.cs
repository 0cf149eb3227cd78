/*
 * Plain data holders for event mission screens: a selectable day entry with a status and a dirty
 * flag, a mission slot with texts, a progress value, a reward and flags, and a container that
 * groups one day's reward with its mission slots.
 */
using System.Collections.Generic;

public class EventMissionDepth0
{
   public EventMissionDepth0()
   {
      start_day = 0;
      day = 0;
      status = eEventRewardStatus.READY_INACTIVE;
      dirtyMark = false;
   }
   public EventMissionDepth0(int _start_day, int _day, eEventRewardStatus _status)
   {
      start_day = _start_day;
      day = _day;
      status = _status;
      dirtyMark = false;
   }
   /// <summary>
   /// Only this constructor sets isSelect; the other two leave it false.
   /// </summary>
   public EventMissionDepth0(int _start_day, int _day, eEventRewardStatus _status, bool _isSelect)
   {
      start_day = _start_day;
      day = _day;
      status = _status;
      dirtyMark = false;
      isSelect = _isSelect;
   }
   public int start_day { get; set; }
   public int day { get; set; }
   public eEventRewardStatus status { get; set; }
   public bool isSelect { get; set; }
   public bool dirtyMark { get; set; }
   /// <summary>
   /// Has the same effect as assigning dirtyMark directly.
   /// </summary>
   public void SetDirty(bool _dirty)
   {
      dirtyMark = _dirty;
   }
}

public class EventMissionSlot
{
   public EventMissionSlot()
   {
      eventID = 0;
      missionID = 0;
      value = 0;
      strName = string.Empty;
      strDescription = string.Empty;
      tableCondition = 0;
      rewardInfo = null;
      status = eEventRewardStatus.READY_INACTIVE;
      isReward = false;
      isEnd = false;
   }
   public EventMissionSlot(int _eventID, int _missionID, string _strName, string _strDescription, int _tableCondition, EventRewardInfo _rewardInfo, eEventRewardStatus _status, int _value = 0, bool _isReward = false, bool _isEnd = false)
   {
      eventID = _eventID;
      missionID = _missionID;
      strName = _strName;
      strDescription = _strDescription;
      tableCondition = _tableCondition;
      rewardInfo = _rewardInfo;
      status = _status;
      value = _value;
      isReward = _isReward;
      isEnd = _isEnd;
   }
   /// <summary>
   /// Sets only value and isReward; strName and strDescription stay null rather than empty,
   /// rewardInfo stays null, and status takes the enum's default value.
   /// </summary>
   public EventMissionSlot(int _value, bool _isReward)
   {
      value = _value;
      isReward = _isReward;
   }
   public int eventID { get; set; }
   public int missionID { get; set; }
   public string strName;
   public string strDescription;
   public int tableCondition;
   public EventRewardInfo rewardInfo { get; set; }
   public eEventRewardStatus status { get; set; }
   public int value;
   public bool isReward;
   /// <summary>
   /// The initializer keeps isEnd false for the two-argument constructor, which does not set it.
   /// </summary>
   public bool isEnd = false;
}

public class EventMissonDayContainer
{
   public EventRewardInfo dayRewardInfo;
   public bool isDayReward;
   /// <summary>
   /// Created empty along with the container, so callers can add slots without a null check unless
   /// they reassign the list.
   /// </summary>
   public List<EventMissionSlot> listMissionSlots = new List<EventMissionSlot>();
}
