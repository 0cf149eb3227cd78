/// <summary>
/// One queued alarm of AlarmMessageManager: its group (the priority), how it is shown, its text or
/// episode step, how long it lives, and what runs when it is handled.
/// </summary>
public class AlarmUnit
{
	public eAlarmGroup _eGroup;
	public eDialogType _eType;
	public string _message;
	public float _lifeTime;
	public QuestInfo questInfo;
	public VoidVoidDelegate delegateFunc;
	public int nextLevel_SingleDungeon;
	public int delegateEventId;
	public int _episode_RefID;
	public int _episode_currentStep;
	public int _episode_maxStep;

	public AlarmUnit(eAlarmGroup _group, eDialogType _type, string _msg, float _time, QuestInfo _qInfo, VoidVoidDelegate _func, int _nextLevel, int _eventId)
	{
		_eGroup = _group;
		_eType = _type;
		_message = _msg;
		_lifeTime = _time;
		questInfo = _qInfo;
		delegateFunc = _func;
		nextLevel_SingleDungeon = _nextLevel;
		delegateEventId = _eventId;
	}

	public AlarmUnit(eAlarmGroup _group, eDialogType _type, int _ep_RefID, int _ep_currentStep, int _ep_maxStep, float _time, QuestInfo _qInfo, VoidVoidDelegate _func, int _nextLevel, int _eventId)
		: this(_group, _type, string.Empty, _time, _qInfo, _func, _nextLevel, _eventId)
	{
		_episode_RefID = _ep_RefID;
		_episode_currentStep = _ep_currentStep;
		_episode_maxStep = _ep_maxStep;
	}
}
