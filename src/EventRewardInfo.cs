/*
 * Holds one reward entry shown in an event board slot: the item type, id and count, the day it
 * belongs to, its event, its claim status and its display style. Instances are built empty, from
 * raw values, or from a per-day attendance table packet. They are later changed in place through
 * the public setters.
 */
using MMO;

/// <summary>
/// Event Board에 있는 Reward Slot에 등록될 보상 정보
/// </summary>
public class EventRewardInfo
{
    #region Constructors
    public EventRewardInfo()
    {
        this.type = 0;
        this.id = 0;
        this.count = 0;
        this.day = 0;
        this.eventID = 0;
        this.status = eEventRewardStatus.READY_INACTIVE;
        this.uiType = eEventRewardType.NONE;
    }

    public EventRewardInfo(int _type, int _id, int _count, int _day, int _eventID, eEventRewardStatus _status, eEventRewardType _uiType)
    {
        this.type = _type;
        this.id = _id;
        this.count = _count;
        this.day = _day;
        this.eventID = _eventID;
        this.status = _status;
        this.uiType = _uiType;
    }

    /// <summary>
    /// Copies the reward type, item and count from the packet, casting each to int; status always
    /// starts at READY_INACTIVE, so callers set progress afterwards.
    /// </summary>
    public EventRewardInfo(CSPACKET_TABLE_EVENT_ATTEND_DAY _day_rewardInfo, int _dayIndex, int _eventID, eEventRewardType _uiType = eEventRewardType.NONE)
    {
        this.type = (int)_day_rewardInfo.reward_type;
        this.id = (int)_day_rewardInfo.reward_item;
        this.count = (int)_day_rewardInfo.reward_count;
        this.day = _dayIndex;
        this.eventID = _eventID;
        this.status = eEventRewardStatus.READY_INACTIVE;
        this.uiType = _uiType;
    }
    #endregion

    #region Properties
    public int type { get; set; }
    public int id { get; set; }
    public int count { get; set; }
    public int eventID { get; set; }
    public int day { get; set; }
    public eEventRewardStatus status { get; set; }
    public eEventRewardType uiType { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// Replaces only the reward contents; day, eventID, status and uiType keep their values.
    /// </summary>
    public void SetRewardInfo(int _type, int _id, int _count)
    {
        this.type = _type;
        this.id = _id;
        this.count = _count;
    }
    #endregion
}
