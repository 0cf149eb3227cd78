/*
 * Queues alarm popups, shows one at a time, and closes each after a lifetime set per group.
 * Start_Alarm adds an AlarmUnit to list_alarm, and PickUp_Priority sorts the list so the highest
 * eAlarmGroup value comes first, replacing a lower-group popup already on screen, then polls
 * UpdatePopUP every 0.1s. UpdatePopUP takes the head as topAlarmUnit, and DisplayAlarm opens its
 * UI and starts TimeDelta, which after the wait removes the unit and calls CloseAlarm. isShowPopUP
 * is the shared gate: while it is set the poll does nothing and DeleteAlarm refuses to remove
 * anything, so stop paths clear it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlarmMessageManager : MonoBehaviour
{
	private static AlarmMessageManager instance_;

	/// <summary>
	/// Reused for every level-up popup; SumLevelUpData overwrites it only when its level check
	/// passes, otherwise the popup gets the previous contents.
	/// </summary>
	public LevelUpParam _levelupInfo = new LevelUpParam();

	private bool isShowPopUP;

	/// <summary>
	/// Lifetime per alarm group, indexed by the group's int value and passed to AlarmUnit as
	/// _lifeTime, which TimeDelta waits on in seconds.
	/// </summary>
	private List<float> arrayAlarmTime;

	/// <summary>
	/// Pending alarms, kept sorted by descending _eGroup so index 0 is the unit to show next.
	/// </summary>
	private List<AlarmUnit> list_alarm = new List<AlarmUnit>();

	/// <summary>
	/// The unit currently chosen or on screen; DisplayAlarm, CloseAlarm and TimeDelta all read it,
	/// so it must be set before they run.
	/// </summary>
	private AlarmUnit topAlarmUnit;

	public static AlarmMessageManager instance
	{
		get
		{
			// Finds a scene instance first and creates a host GameObject only if none exists.
			if (instance_ == null)
			{
				instance_ = (AlarmMessageManager)UnityEngine.Object.FindObjectOfType(typeof(AlarmMessageManager));
				if (instance_ == null)
				{
					GameObject managerObject = new GameObject();
					managerObject.name = "AlarmMessageManager";
					instance_ = managerObject.AddComponent<AlarmMessageManager>();
				}
			}
			return instance_;
		}
	}

	private void Awake()
	{
		// A second manager destroys its own GameObject so only the first one survives, and that
		// one persists across scene loads.
		if (instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		isShowPopUP = false;
		topAlarmUnit = null;
		// Twenty entries, so group values 0 to 19 are the only valid indexes; GetAlarm_Time checks
		// that bound.
		arrayAlarmTime = new List<float>();
		arrayAlarmTime.Add(0f);
		arrayAlarmTime.Add(5f);
		arrayAlarmTime.Add(7f);
		arrayAlarmTime.Add(3f);
		arrayAlarmTime.Add(9999f);
		arrayAlarmTime.Add(9999f);
		arrayAlarmTime.Add(60f);
		arrayAlarmTime.Add(60f);
		arrayAlarmTime.Add(1f);
		arrayAlarmTime.Add(9999f);
		arrayAlarmTime.Add(0f);
		arrayAlarmTime.Add(2f);
		arrayAlarmTime.Add(5f);
		arrayAlarmTime.Add(8f);
		arrayAlarmTime.Add(2.4f);
		arrayAlarmTime.Add(1f);
		arrayAlarmTime.Add(1f);
		arrayAlarmTime.Add(1f);
		arrayAlarmTime.Add(1f);
		arrayAlarmTime.Add(1f);
	}

	private void Update()
	{
	}

	public void Start_Alarm(eAlarmGroup _eAlarmGroup, eDialogType _eDialogType, string _msg, QuestInfo _qInfo = null, VoidVoidDelegate _delegateFunc = null, int _nextLevel = 0, int eventId = 0)
	{
		if (_eAlarmGroup == eAlarmGroup.NONE)
		{
			return;
		}
		// A ONCE_PLAY alarm at the head is stopped before the new one is queued.
		Exception_OncePlay();
		// The group's int value indexes arrayAlarmTime directly, so a value of 20 or more throws
		// ArgumentOutOfRangeException here.
		AlarmUnit item = new AlarmUnit(_eAlarmGroup, _eDialogType, _msg, arrayAlarmTime[(int)_eAlarmGroup], _qInfo, _delegateFunc, _nextLevel, eventId);
		list_alarm.Add(item);
		PickUp_Priority();
	}

	public float GetAlarm_Time(eAlarmGroup _eAlarmGroup)
	{
		// Out-of-table groups read as 0 instead of throwing.
		return ((int)_eAlarmGroup < 20) ? arrayAlarmTime[(int)_eAlarmGroup] : 0f;
	}

	public void Start_Alarm(eAlarmGroup _eAlarmGroup, eDialogType _eDialogType, int _ep_RefID = 0, int _ep_currentStep = 0, int _ep_maxStep = 0, QuestInfo _qInfo = null, VoidVoidDelegate _delegateFunc = null, int _nextLevel = 0)
	{
		if (_eAlarmGroup == eAlarmGroup.NONE)
		{
			return;
		}
		Exception_OncePlay();
		AlarmUnit item = new AlarmUnit(_eAlarmGroup, _eDialogType, _ep_RefID, _ep_currentStep, _ep_maxStep, arrayAlarmTime[(int)_eAlarmGroup], _qInfo, _delegateFunc, _nextLevel, 0);
		list_alarm.Add(item);
		PickUp_Priority();
	}

	public void Stop_Alarm(eAlarmGroup _eAlarmGroup)
	{
		// Acts only when the group is the one chosen or on screen; a queued unit of that group
		// that is not on top stays in the list.
		if (topAlarmUnit != null && topAlarmUnit._eGroup == _eAlarmGroup)
		{
			bool closed = CloseAlarm(_eAlarmGroup);
			// Cleared before DeleteAlarm, which removes nothing while a popup is marked as shown.
			isShowPopUP = false;
			DeleteAlarm(_eAlarmGroup);
			if (!closed)
			{
				CloseAlarm();
			}
			topAlarmUnit = null;
			// Ends the running TimeDelta so its cleanup does not later remove a different unit.
			StopAllCoroutines();
		}
	}

	public void Stop_NPC_Alarm(eAlarmGroup _eAlarmGroup)
	{
		if (_eAlarmGroup == eAlarmGroup.ALARM_NPC_BOSSINFO || _eAlarmGroup == eAlarmGroup.ALARM_NPC_SMITH || _eAlarmGroup == eAlarmGroup.ALARM_NPC_STORAGE)
		{
			// The flag is cleared only so DeleteAlarm can remove the queued NPC unit; if that unit
			// was not on screen, the flag is restored so the popup that is showing keeps blocking
			// the poll.
			bool wasShowing = isShowPopUP;
			isShowPopUP = false;
			DeleteAlarm(_eAlarmGroup);
			if (topAlarmUnit != null && topAlarmUnit._eGroup == _eAlarmGroup)
			{
				CloseAlarm();
				topAlarmUnit = null;
				StopAllCoroutines();
			}
			else
			{
				isShowPopUP = wasShowing;
			}
		}
	}

	public void AllStopAlarm()
	{
		CloseAlarm();
		StopAllCoroutines();
		// Also stops the 0.1s poll, which otherwise keeps running even with an empty list.
		CancelInvoke("UpdatePopUP");
		isShowPopUP = false;
		topAlarmUnit = null;
		list_alarm.Clear();
	}

	private bool Exception_OncePlay()
	{
		if (list_alarm.Count <= 0)
		{
			return false;
		}
		AlarmUnit alarmUnit = list_alarm[0];
		if (alarmUnit != null && alarmUnit._eType == eDialogType.ONCE_PLAY)
		{
			Stop_Alarm(alarmUnit._eGroup);
			return true;
		}
		return false;
	}

	private void PickUp_Priority()
	{
		if (list_alarm.Count <= 0)
		{
			return;
		}
		// Negating CompareTo gives descending order, so for example a group of value 12 sorts
		// ahead of one of value 3.
		list_alarm.Sort((AlarmUnit m1, AlarmUnit m2) => -1 * m1._eGroup.CompareTo(m2._eGroup));
		AlarmUnit alarmUnit = list_alarm[0];
		if (alarmUnit == null)
		{
			return;
		}
		if (topAlarmUnit == null)
		{
			topAlarmUnit = alarmUnit;
		}
		else if (topAlarmUnit != alarmUnit && topAlarmUnit._eGroup < alarmUnit._eGroup)
		{
			CloseAlarm();
			StopAllCoroutines();
			CancelInvoke("UpdatePopUP");
			isShowPopUP = false;
			topAlarmUnit = alarmUnit;
		}
		// Starts immediately, so the popup can open on the call that queued it.
		InvokeRepeating("UpdatePopUP", 0f, 0.1f);
	}

	private void UpdatePopUP()
	{
		if (list_alarm.Count == 0 || isShowPopUP)
		{
			return;
		}
		if (!isShowPopUP)
		{
			// Runs on each tick the gate is open, re-choosing the head and calling
			// UnLockDataSetting for that unit before it is displayed.
			NextPriority_Peek();
		}
		DisplayAlarm();
	}

	private AlarmUnit Priority_Peek()
	{
		if (isShowPopUP)
		{
			return null;
		}
		list_alarm.Sort((AlarmUnit m1, AlarmUnit m2) => -1 * m1._eGroup.CompareTo(m2._eGroup));
		return (list_alarm.Count <= 0) ? null : list_alarm[0];
	}

	private void NextPriority_Peek()
	{
		if (!isShowPopUP)
		{
			list_alarm.Sort((AlarmUnit m1, AlarmUnit m2) => -1 * m1._eGroup.CompareTo(m2._eGroup));
			// Assumes a non-empty list; UpdatePopUP only calls this after checking Count.
			topAlarmUnit = list_alarm[0];
			if (SupportManager.instance != null)
			{
				SupportManager.instance.UnLockDataSetting(topAlarmUnit.delegateEventId, topAlarmUnit.nextLevel_SingleDungeon);
			}
		}
	}

	private void DeleteAlarm(int _arrayIndex)
	{
		// Does nothing while a popup is shown or when the index is past the end.
		if (!isShowPopUP && list_alarm.Count > _arrayIndex)
		{
			list_alarm.RemoveAt(_arrayIndex);
		}
	}

	private void DeleteAlarm(eAlarmGroup _arrayIndex)
	{
		if (isShowPopUP)
		{
			return;
		}
		// Removes only the first unit of that group; any duplicates stay queued.
		int index = list_alarm.FindIndex((AlarmUnit x) => x._eGroup == _arrayIndex);
		if (index != -1)
		{
			if (list_alarm.Count > index)
			{
				list_alarm.RemoveAt(index);
			}
		}
	}

	public void DisplayAlarm()
	{
		if (topAlarmUnit == null)
		{
			return;
		}
		// Set before the switch so the 0.1s poll cannot start a second popup; the ALARM_MISSION
		// early returns clear it again and drop that unit without showing it or starting a timer.
		isShowPopUP = true;
		switch (topAlarmUnit._eGroup)
		{
		case eAlarmGroup.CENTER_QUESTCOMPLETE:
		case eAlarmGroup.CENTER_LEVELUP:
			// Quest-complete and level-up popups first close the quest info windows that may be
			// open.
			if (UI_WorldQuest_Info.instance != null && UI_WorldQuest_Info.instance.IsQuestInfo)
			{
				SupportManager.instance.CloseUI(26);
			}
			if (UI_QuestInfo_Scroll.instance != null && UI_QuestInfo_Scroll.instance.gameObject.activeSelf)
			{
				UI_QuestInfo_Scroll.instance.gameObject.SetActive(value: false);
			}
			break;
		}
		switch (topAlarmUnit._eGroup)
		{
		case eAlarmGroup.CENTER_QUESTCOMPLETE:
			CommonMethod.CreateEventOpenQuestReward_Simple(topAlarmUnit._message, topAlarmUnit.questInfo);
			break;
		case eAlarmGroup.CENTER_LEVELUP:
		{
			int nextLevel = 0;
			// On the world map the character's current level is used; elsewhere
			// nextLevel_SingleDungeon is used when positive. For example, 12 gives 12, while 0
			// falls back to the current level.
			nextLevel = ((!GlobalUtil.GetCheckWorldmap()) ? ((topAlarmUnit.nextLevel_SingleDungeon <= 0) ? NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level : topAlarmUnit.nextLevel_SingleDungeon) : NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level);
			int leaderCharater = NetworkData.UserInfo.instance.data.LeaderCharater;
			// Stays -1 when the user-info UI is absent, so SumLevelUpData then totals rows from
			// level 0 upward.
			int beforeLevel = -1;
			if (UI_UserInfo_mmo.instance != null)
			{
				beforeLevel = UI_UserInfo_mmo.instance.GetLevel_Old();
			}
			SumLevelUpData(leaderCharater, nextLevel, beforeLevel);
			CommonMethod.CreateEventOpenPopupLevelUpSimple(_levelupInfo, leaderCharater, EndPopup_LevelUp);
			break;
		}
		case eAlarmGroup.CENTER_EPISODE:
		case eAlarmGroup.CENTER_EPISODE_END:
			// The completion sound plays only on the final step, for example step 5 of 5.
			if (topAlarmUnit._episode_currentStep == topAlarmUnit._episode_maxStep)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EPISODE_COMPLETE));
			}
			UI_WorldMap.instance.OpenEpisode(topAlarmUnit._episode_RefID, topAlarmUnit._episode_currentStep, topAlarmUnit._episode_maxStep, topAlarmUnit.questInfo);
			break;
		case eAlarmGroup.ALARM_MISSION:
			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			{
				SkipTopAlarm();
				return;
			}
			if (SupportManager.instance.IsAnimation)
			{
				SkipTopAlarm();
				return;
			}
			// When the world map is missing or a dungeon is loaded, nothing opens, but the flag
			// stays set and TimeDelta still holds the queue for the full lifetime.
			if (UI_WorldMap.instance != null && UI_WorldMap.instance.GetLoaded_SceneType() != E_SceneType.DUNGEON)
			{
				CommonMethod.CreateEventOpenAchievement(topAlarmUnit._message, topAlarmUnit.delegateFunc);
			}
			break;
		case eAlarmGroup.ALARM_UNLOCK:
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CONTENTS__UNLOCK));
			CommonMethod.CreateEventOpenUnLock(topAlarmUnit._message);
			break;
		case eAlarmGroup.ALARM_OVERHUNT:
			if (UI_QuestAlarm_Over.instance != null)
			{
				UI_QuestAlarm_Over.instance.Visible(true);
			}
			break;
		case eAlarmGroup.ALARM_NPC_SMITH:
			CommonMethod.CreateEventOpenAnyButtons(UI_CommonAnyButtons.ButtonType.Smithy, SupportManager.instance.GetMakeNPCId());
			break;
		case eAlarmGroup.ALARM_NPC_BOSSINFO:
			CommonMethod.CreateEventOpenAnyButtons(UI_CommonAnyButtons.ButtonType.BossInfo, SupportManager.instance.GetBossInfoNPCId());
			break;
		case eAlarmGroup.ALARM_NPC_STORAGE:
			CommonMethod.CreateEventOpenAnyButtons(UI_CommonAnyButtons.ButtonType.Storage, 0);
			break;
		case eAlarmGroup.ALARM_FRIEND_INVITE:
			LogMgr.LogWarning(LogEnum.Default, "[DisplayAlarm - 5] eAlarmGroup.ALARM_FRIEND_INVITE");
			break;
		case eAlarmGroup.ALARM_RAID_INVITE:
			if (UI_PartyMove_Alarm.instance != null)
			{
				UI_PartyMove_Alarm.instance.SetVisible_PopUpRaid(true);
			}
			break;
		case eAlarmGroup.ALARM_GUEST_LEVELUP:
		{
			string localText = CommonMethod.GetLocalText("IDS_Guest_PopUpDesc");
			string localText2 = CommonMethod.GetLocalText("IDS_Guest_PopUpTitle");
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(localText, localText2);
			break;
		}
		}
		// For dialog types other than ONLY_TIME and ONCE_PLAY, TimeDelta has no yield before its
		// cleanup, so that cleanup runs at once, inside this call.
		StartCoroutine(TimeDelta());
	}

	public bool CloseAlarm(eAlarmGroup _eAlarmGroup = eAlarmGroup.NONE)
	{
		if (topAlarmUnit == null)
		{
			return false;
		}
		// Returns true when the top unit's group has a close case here, and false when there is no
		// top unit or the group is unlisted.
		switch (topAlarmUnit._eGroup)
		{
		case eAlarmGroup.ALARM_MISSION:
			CommonMethod.CreateEventCloseAchievement();
			break;
		case eAlarmGroup.ALARM_UNLOCK:
			CommonMethod.CreateEventCloseUnLock();
			break;
		case eAlarmGroup.ALARM_OVERHUNT:
			if (UI_QuestAlarm_Over.instance != null)
			{
				UI_QuestAlarm_Over.instance.Visible(false);
			}
			break;
		case eAlarmGroup.ALARM_NPC_SMITH:
			CommonMethod.CreateEventCloseAnyButtons(UI_CommonAnyButtons.ButtonType.Smithy);
			break;
		case eAlarmGroup.ALARM_NPC_BOSSINFO:
			CommonMethod.CreateEventCloseAnyButtons(UI_CommonAnyButtons.ButtonType.BossInfo);
			break;
		case eAlarmGroup.ALARM_NPC_STORAGE:
			CommonMethod.CreateEventCloseAnyButtons(UI_CommonAnyButtons.ButtonType.Storage);
			break;
		case eAlarmGroup.ALARM_FRIEND_INVITE:
		case eAlarmGroup.ALARM_GUEST_LEVELUP:
			break;
		case eAlarmGroup.ALARM_RAID_INVITE:
			if (UI_PartyMove_Alarm.instance != null)
			{
				UI_PartyMove_Alarm.instance.SetVisible_PopUpRaid(false);
			}
			break;
		case eAlarmGroup.CENTER_EPISODE:
		case eAlarmGroup.CENTER_EPISODE_END:
			UI_WorldMap.instance.CloseEpisode();
			break;
		case eAlarmGroup.CENTER_LEVELUP:
			CommonMethod.CreateEventClosePopupLevelUpSimple();
			LogMgr.LogWarning(LogEnum.Default, "close alarm ===== {0}", GlobalUtil.GetApplicationLoaded_SceneType());
			// The level-up unit's callback runs on close, not on display.
			if (topAlarmUnit.delegateFunc != null)
			{
				topAlarmUnit.delegateFunc();
			}
			break;
		case eAlarmGroup.CENTER_QUESTCOMPLETE:
			CommonMethod.CreateEventCloseQuestReward_Simple();
			break;
		default:
			return false;
		}
		return true;
	}

	public IEnumerator TimeDelta()
	{
		if (topAlarmUnit == null)
		{
			yield return null;
		}
		switch (topAlarmUnit._eType)
		{
		case eDialogType.ONLY_TIME:
			yield return new WaitForSeconds(topAlarmUnit._lifeTime);
			LogMgr.LogWarning(LogEnum.Default, "[TimeDelta] WaitForSeconds {0}", topAlarmUnit._lifeTime);
			break;
		case eDialogType.ONCE_PLAY:
			yield return new WaitForSeconds(topAlarmUnit._lifeTime);
			break;
		}
		// The flag is cleared before DeleteAlarm so the removal is allowed; index 0 is the head of
		// the sorted list.
		isShowPopUP = false;
		DeleteAlarm(0);
		CloseAlarm();
		topAlarmUnit = null;
		yield return null;
	}

	private void SkipTopAlarm()
	{
		// No TimeDelta is started for a skipped unit, so the next 0.1s tick moves straight to the
		// next queued alarm.
		isShowPopUP = false;
		DeleteAlarm(topAlarmUnit._eGroup);
		topAlarmUnit = null;
	}

	public void EndPopup_LevelUp()
	{
		// Passed to the level-up popup as its end callback; it lifts the input limitation.
		CommonMethod.CreateEventControllInputLimitation(false);
	}

	private bool SumLevelUpData(int _LeadCharacterID, int _NextLV, int _BeforeLV)
	{
		// Requires a positive target level above the previous one and a positive character id;
		// otherwise it returns false and _levelupInfo is left untouched.
		if (_NextLV > 0 && _NextLV > _BeforeLV && _LeadCharacterID > 0)
		{
			_levelupInfo.init();
			TableDataStatusInfo<int> tableDataStatusInfo = null;
			// Sums the gains of every level crossed. For example, from level 10 to 12 it adds the
			// table rows for 11 and 12; a level with no row adds nothing.
			for (int i = _BeforeLV + 1; i <= _NextLV; i++)
			{
				tableDataStatusInfo = TableManager.instance.tableStatusInfo.GetData(_LeadCharacterID, i);
				if (tableDataStatusInfo != null)
				{
					_levelupInfo.up_ability_str += tableDataStatusInfo.up_strength;
					_levelupInfo.up_ability_dex += tableDataStatusInfo.up_dexterity;
					_levelupInfo.up_ability_int += tableDataStatusInfo.up_intelligence;
					_levelupInfo.up_ability_vit += tableDataStatusInfo.up_vital;
					_levelupInfo.point_status += tableDataStatusInfo.status_point;
					_levelupInfo.point_skill += tableDataStatusInfo.skill_point;
				}
			}
			_levelupInfo.char_id = _LeadCharacterID;
			_levelupInfo.after_lv = _NextLV;
			_levelupInfo.totalpower_old = NetworkData.UserInfo.instance.OldTotalPower;
			_levelupInfo.totalpower_current = NetworkData.UserInfo.instance.Character.TotalPower;
			return true;
		}
		return false;
	}
}
