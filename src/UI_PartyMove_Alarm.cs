/*
 * Shows a timed party-move alert for a portal, either as a common popup with a text label or, for
 * dungeon portals, as a raid popup. Received_PartyMove_Ask or a direct call to InitSlot sets up
 * the alert and starts a 60-second countdown, which UpdateLimitTime redraws every half second.
 * OnClicked_Alarm toggles the shared answer box and the dungeon sign board. ResetAlarm ends
 * everything when time runs out, and Received_Reject does the same after a short delay. The class
 * keeps one static instance that other UI code reaches.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_PartyMove_Alarm : MonoBehaviour
{
	/// <summary>
	/// Registers the singleton and starts hidden, so the alert appears only once InitSlot activates
	/// it.
	/// </summary>
	private void Awake()
	{
		UI_PartyMove_Alarm.instance = this;
		this.isPopupOpen = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Starts the raid-invite alarm when _push is true and stops it otherwise; does nothing if no
	/// alarm manager exists.
	/// </summary>
	private void AlarmMessage_Register(bool _push = false)
	{
		if (AlarmMessageManager.instance != null)
		{
			if (_push)
			{
				AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_RAID_INVITE, eDialogType.ONLY_TIME, string.Empty, null, null, 0, 0);
			}
			else
			{
				AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_RAID_INVITE);
			}
		}
	}

	public void SetVisible_PopUpRaid(bool _visible)
	{
		if (this.obj_popup_raid != null)
		{
			this.obj_popup_raid.gameObject.SetActive(_visible);
		}
	}

	public void InitSlot(int _portalIndex = 0, bool _firstPlayer = false)
	{
		base.gameObject.SetActive(true);
		// Cancels a pending reject close by name, so a new request is not hidden by an earlier
		// rejection's delay.
		base.StopCoroutine("_CloseUI");
		this.portal_index = _portalIndex;
		this.isFirst = _firstPlayer;
		this.DIALOGTIME_SEC = 0f;
		// Child components are looked up again on every call, so the prefab must keep these child
		// names.
		this.spt_icon = this.obj_bg.transform.Find("spt_icon").GetComponent<UISprite>();
		this.lbl_contents = this.obj_contents.transform.Find("lbl_text").GetComponent<UILabel>();
		this.spt_button = this.obj_action.transform.Find("btn_alarm").GetComponent<UISprite>();
		this.btn_alarm = this.obj_action.transform.Find("btn_alarm").GetComponent<UIButton>();
		this.twe_scale = this.obj_action.transform.Find("btn_alarm").GetComponent<TweenScale>();
		string message = CommonMethod.GetLocalText("IDS_Alarm_Detail_PartyMove0001");
		// When the index is positive and the table manager exists but the portal manager is
		// missing, eCurrentType keeps the value from the previous alert.
		if (_portalIndex > 0 && TableManager.instance != null)
		{
			if (WorldMap_PortalManager.instance != null)
			{
				string areaName_DestPortalArea = WorldMap_PortalManager.instance.GetAreaName_DestPortalArea(_portalIndex);
				if (areaName_DestPortalArea.Length > 0)
				{
					message = areaName_DestPortalArea + " " + message;
				}
				E_SceneType portalSceneType = WorldMap_PortalManager.instance.GetPortalSceneType(_portalIndex, false);
				// Dungeon portals use the SIMPLE raid popup and every other scene type uses the
				// DEFAULT common popup.
				if (portalSceneType != E_SceneType.DUNGEON)
				{
					this.eCurrentType = eALARM_TYPE.DEFAULT;
				}
				else
				{
					this.eCurrentType = eALARM_TYPE.SIMPLE;
				}
			}
		}
		else
		{
			this.eCurrentType = eALARM_TYPE.DEFAULT;
		}
		this.alarm_message = message;
		// Entry 0 colours the DEFAULT label text.
		this.colorCategory = new Color32[2];
		this.colorCategory[0] = new Color32(byte.MaxValue, 236, 182, byte.MaxValue);
		this.colorCategory[1] = new Color32(216, 166, byte.MaxValue, byte.MaxValue);
		switch (this.eCurrentType)
		{
		case eALARM_TYPE.DEFAULT:
		{
			if (this.obj_popup_common != null)
			{
				this.obj_popup_common.SetActive(true);
			}
			if (this.obj_popup_raid != null)
			{
				this.AlarmMessage_Register(false);
			}
			string spriteName = this.spt_icon.spriteName;
			// Swaps the sprite name's last character for "1", for example "icon_2" becomes
			// "icon_1".
			spriteName = this.ChangeSpriteName(spriteName, 1.ToString());
			this.spt_icon.spriteName = spriteName;
			spriteName = this.spt_button.spriteName;
			spriteName = this.ChangeSpriteName(spriteName, 1.ToString());
			this.spt_button.spriteName = spriteName;
			this.btn_alarm.normalSprite = spriteName;
			this.lbl_contents.color = this.colorCategory[0];
			break;
		}
		case eALARM_TYPE.SIMPLE:
		{
			if (this.obj_popup_common != null)
			{
				this.obj_popup_common.SetActive(false);
			}
			if (this.obj_popup_raid != null)
			{
				TableDataPortal arrivalPortalData = WorldMap_PortalManager.GetArrivalPortalData(_portalIndex);
				if (arrivalPortalData != null)
				{
					TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetData(arrivalPortalData.sceneNum);
					if (data != null)
					{
						int dungeonID = WorldMap_PortalManager.instance.GetDungeonID(data.reference_id);
						// The raid alarm is pushed and the popup filled only when a dungeon ID of
						// zero or more is found.
						if (dungeonID >= 0)
						{
							this.AlarmMessage_Register(true);
							this.obj_popup_raid.InitAlarmInfo(dungeonID);
						}
					}
				}
			}
			break;
		}
		}
		this.SetRemainTime();
		this.twe_scale.enabled = true;
		this.twe_scale.PlayForward();
		// The sender leaves isPopupOpen false, so OnClicked_Alarm opens the sign board and the
		// answer box at the board's position. Other players set it true, so the answer box slot is
		// built but left hidden.
		if (_firstPlayer)
		{
			UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
			if (dungeonSignBoard != null)
			{
				this.SetAnswerBox_Position(dungeonSignBoard.GetTran_AnaswerBox());
			}
			this.isPopupOpen = false;
			this.OnClicked_Alarm();
		}
		else
		{
			this.answerBoxPos = Vector3.zero;
			this.isPopupOpen = true;
			this.OnClicked_Alarm();
		}
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.NOTIFICATION, false), 0f);
	}

	/// <summary>
	/// Drops the last character and appends the replacement; an empty name makes Substring throw.
	/// </summary>
	private string ChangeSpriteName(string _oriName, string _changeName)
	{
		string str = _oriName.Substring(0, _oriName.Length - 1);
		return str + _changeName;
	}

	/// <summary>
	/// Vector3.zero means that no position is set, so OnClicked_Alarm will not move the frame for a
	/// position at the origin.
	/// </summary>
	public void SetAnswerBox_Position(Vector3 _transformPos)
	{
		if (UI_PartyMove_AnswerBox.instance == null)
		{
			return;
		}
		this.answerBoxPos = _transformPos;
	}

	/// <summary>
	/// Stops at the first lookup that fails. It opens the board only if none is open; an open board
	/// only supplies the answer box position.
	/// </summary>
	private void ShowDungeonSignbBoard(int _portal_index, bool isFirst)
	{
		E_SceneType portalSceneType = WorldMap_PortalManager.instance.GetPortalSceneType(_portal_index, false);
		if (portalSceneType != E_SceneType.DUNGEON)
		{
			return;
		}
		TableDataPortal arrivalPortalData = WorldMap_PortalManager.GetArrivalPortalData(_portal_index);
		if (arrivalPortalData == null)
		{
			return;
		}
		TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetData(arrivalPortalData.sceneNum);
		if (data == null)
		{
			return;
		}
		int dungeonID = WorldMap_PortalManager.instance.GetDungeonID(data.reference_id);
		if (dungeonID < 0)
		{
			return;
		}
		float displayTime = 0f;
		bool isSealStone = false;
		TableDataWorld_BossRaid raidData = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonID);
		if (raidData != null)
		{
			// Type 1 uses the seal-stone display time. Type 2 counts down from the server's
			// remaining time, for example 300 seconds received 20 seconds ago gives 280. Any other
			// type leaves the time at 0.
			if (raidData.dungeon_type == 1)
			{
				isSealStone = true;
				displayTime = UI_WorldMap_SealStone.instance.displayTime;
			}
			else if (raidData.dungeon_type == 2)
			{
				isSealStone = false;
				float elapsed = (float)DateTime.Now.Subtract(this.receive_time).TotalSeconds;
				displayTime = this.remain_event_raid_time - elapsed;
			}
		}
		UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
		if (dungeonSignBoard == null)
		{
			UI_WorldMap.instance.OpenDungeonSignBoard(_portal_index, dungeonID, displayTime, isSealStone);
		}
		if (dungeonSignBoard != null)
		{
			this.SetAnswerBox_Position(dungeonSignBoard.GetTran_AnaswerBox());
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClicked_Alarm()
	{
		if (UI_PartyMove_AnswerBox.instance == null)
		{
			return;
		}
		// When the answer box is already visible, a click only hides it and returns without
		// rebuilding the slot.
		if (UI_PartyMove_AnswerBox.instance.gameObject.activeSelf)
		{
			UI_PartyMove_AnswerBox.instance.Visible(false);
			return;
		}
		// The alarm type is passed as its integer value together with the deadline and the
		// duration.
		UI_PartyMove_AnswerBox.instance.Make_Slot((int)this.eCurrentType, this.alarm_message, this.LimitTime_Day, this.DIALOGTIME_SEC);
		if (this.isPopupOpen)
		{
			this.isPopupOpen = false;
			UI_PartyMove_AnswerBox.instance.Visible(false);
			if (this.eCurrentType == eALARM_TYPE.SIMPLE)
			{
				UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
				if (dungeonSignBoard != null)
				{
					dungeonSignBoard.ShowBoard(false);
				}
			}
		}
		else
		{
			this.ShowDungeonSignbBoard(this.portal_index, this.isFirst);
			UI_PartyMove_AnswerBox.instance.Visible(true);
		}
		// The answer box is moved only after a real position has been recorded.
		if (this.answerBoxPos != Vector3.zero && UI_PartyMove_AnswerBox.instance != null)
		{
			UI_PartyMove_AnswerBox.instance.SetFramePosition(this.answerBoxPos);
		}
	}

	/// <summary>
	/// Returns the countdown deadline, not a remaining duration.
	/// </summary>
	public DateTime GetRemainTime()
	{
		return this.LimitTime_Day;
	}

	public void SetRemainTime()
	{
		// Both types last 60 seconds, which gives 1 minute and 0 seconds, so the deadline is now
		// plus one minute.
		switch (this.eCurrentType)
		{
		case eALARM_TYPE.DEFAULT:
			this.DIALOGTIME_SEC = 60f;
			break;
		case eALARM_TYPE.SIMPLE:
			this.DIALOGTIME_SEC = 60f;
			break;
		}
		if (this.DIALOGTIME_SEC <= 0f)
		{
			return;
		}
		int minutes = 0;
		int seconds = 0;
		if (this.DIALOGTIME_SEC != 0f)
		{
			minutes = (int)this.DIALOGTIME_SEC / 60;
			seconds = (int)this.DIALOGTIME_SEC % 60;
		}
		this.LimitTime_Day = DateTime.Now.AddMinutes((double)minutes);
		this.LimitTime_Day = this.LimitTime_Day.AddSeconds((double)seconds);
		// Ticks every 0.5 seconds, starting at once, until ResetAlarm cancels it.
		base.InvokeRepeating("UpdateLimitTime", 0f, 0.5f);
	}

	/// <summary>
	/// Stops the countdown and tween, clears the answer box slot, closes the sign board and hides
	/// the alert, which makes it ready for the next InitSlot.
	/// </summary>
	public void ResetAlarm()
	{
		this.isFirst = false;
		this.portal_index = 0;
		if (this.twe_scale != null)
		{
			this.twe_scale.enabled = false;
			this.twe_scale.ResetToBeginning();
		}
		this.LimitTime_Day = DateTime.Now;
		base.CancelInvoke("UpdateLimitTime");
		this.alarm_message = string.Empty;
		this.answerBoxPos = Vector3.zero;
		if (UI_PartyMove_AnswerBox.instance != null)
		{
			UI_PartyMove_AnswerBox.instance.Reset_Slot();
		}
		UI_WorldMap.instance.CloseDungeonSignBoard();
		base.gameObject.SetActive(false);
	}

	private void UpdateLimitTime()
	{
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = TimeSpan.Zero;
		// A deadline that has passed resets the whole alert.
		timeSpan = this.LimitTime_Day.Subtract(now);
		if (timeSpan <= TimeSpan.Zero)
		{
			this.ResetAlarm();
			return;
		}
		// Minutes and Seconds are TimeSpan components, so hours are dropped. 75 seconds left gives
		// " (01min 15sec)" and 9 seconds gives " (09sec)", using the localized unit texts.
		int minutes = timeSpan.Minutes;
		int seconds = timeSpan.Seconds;
		string remainText = string.Empty;
		string minText = CommonMethod.GetLocalText("IDS_Status_Min");
		string secText = CommonMethod.GetLocalText("IDS_Status_Sec");
		if (minutes > 0)
		{
			remainText = string.Concat(new string[]
			{
				" (",
				(minutes >= 10) ? minutes.ToString() : ("0" + minutes.ToString()),
				minText,
				" ",
				(seconds >= 10) ? (seconds.ToString() + secText + ")") : ("0" + seconds.ToString() + secText + ")")
			});
		}
		else
		{
			remainText = " (" + ((seconds >= 10) ? (seconds.ToString() + secText + ")") : ("0" + seconds.ToString() + secText + ")"));
		}
		// DEFAULT writes the message plus time into its label, while SIMPLE passes only the time
		// text to the raid popup.
		switch (this.eCurrentType)
		{
		case eALARM_TYPE.DEFAULT:
			this.lbl_contents.text = this.alarm_message + remainText;
			break;
		case eALARM_TYPE.SIMPLE:
			this.obj_popup_raid.SetRamainTime(remainText);
			break;
		}
	}

	public void Received_PartyMove_Ask(MMO.Receive_PortalWarp_PartyMove_Ask _data)
	{
		if (_data == null)
		{
			return;
		}
		// The remaining open time and the time of receipt let ShowDungeonSignbBoard work out how
		// much event-raid time is left.
		this.remain_event_raid_time = (float)_data.remainOpenTime;
		this.receive_time = DateTime.Now;
		// isSender is true when the local player sent the request, which sets up the alarm as the
		// first player.
		bool isSender = false;
		// Only lobby, base and field scenes are checked, so in any other scene the local player is
		// never treated as the sender.
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			if (WorldMapLobby.instance != null)
			{
				WorldMap_PC_LobbyController localPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
				if (localPlayerController != null && localPlayerController.objectID == _data.objectID)
				{
					isSender = true;
				}
			}
			break;
		case E_SceneType.FIELD:
			if (WorldMap_FieldManager.instance != null)
			{
				WorldMap_PC_Controller fieldPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (fieldPlayerController != null && fieldPlayerController.objectID == _data.objectID)
				{
					isSender = true;
				}
			}
			break;
		}
		this.InitSlot((int)_data.portalID, isSender);
		if (UI_PartyMove_AnswerBox.instance != null)
		{
			// Marks the requesting player's slot as finished once the alert has been built.
			UI_PartyMove_AnswerBox.instance.SetStatus_Slot(_data.objectID, eSLOT_STATUS.FINISH, 1);
		}
	}

	public void Received_Reject(float _waitTime = 2.0f)
	{
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Party_Msg_Reject"));
		// The coroutine is started by name so that InitSlot's StopCoroutine("_CloseUI") can cancel
		// it. The default delay is 2 seconds.
		base.StartCoroutine("_CloseUI", _waitTime);
	}

	/// <summary>
	/// Waits for the given delay, then resets the alert and clears the answer box slot.
	/// </summary>
	private IEnumerator _CloseUI(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		this.ResetAlarm();
		if (UI_PartyMove_AnswerBox.instance != null)
		{
			UI_PartyMove_AnswerBox.instance.Reset_Slot();
		}
		yield return null;
		yield break;
	}

	public static UI_PartyMove_Alarm instance;

	public GameObject obj_popup_common;

	public UI_PartyMove_Alarm_Raid obj_popup_raid;

	public GameObject obj_bg;

	public GameObject obj_contents;

	public GameObject obj_action;

	private UISprite spt_icon;

	private UILabel lbl_contents;

	private UISprite spt_button;

	private UIButton btn_alarm;

	private TweenScale twe_scale;

	private Color32[] colorCategory;

	private eALARM_TYPE eCurrentType;

	/// <summary>
	/// Deadline of the current countdown; ResetAlarm sets it to now.
	/// </summary>
	private DateTime LimitTime_Day;

	private string alarm_message;

	/// <summary>
	/// Countdown length in seconds, set by SetRemainTime.
	/// </summary>
	private float DIALOGTIME_SEC;

	private Vector3 answerBoxPos;

	private bool isFirst;

	private int portal_index;

	/// <summary>
	/// Decides whether the next OnClicked_Alarm shows the answer box or builds the slot and hides
	/// it.
	/// </summary>
	private bool isPopupOpen;

	/// <summary>
	/// Seconds the event raid stays open, as reported by the last request.
	/// </summary>
	private float remain_event_raid_time;

	private DateTime receive_time;
}
