/*
 * Fills the raid variant of the party-move alert with a dungeon's localized name, boss icon and
 * description, and shows the request time remaining. Child widgets are found by name once, on
 * Awake or on the first InitAlarmInfo call, whichever comes first.
 */
using UnityEngine;

public class UI_PartyMove_Alarm_Raid : MonoBehaviour
{
	private void Awake()
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	public void InitAlarmInfo(int _dungeonId)
	{
		// Linking here as well lets the popup be filled even before Awake has run on an inactive
		// object.
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		// An unknown dungeon ID leaves the previous texts and icon in place.
		TableDataWorld_BossRaidLocalize data = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeonId);
		if (data != null)
		{
			if (this.lb_name != null)
			{
				this.lb_name.text = CommonMethod.GetLocalText(data.dungeon_name);
			}
			if (this.icon_face != null)
			{
				CommonMethod.SetSprite(this.icon_face, data.noti_boss_icon_path);
			}
			if (this.lb_alarm_desc != null)
			{
				this.lb_alarm_desc.text = CommonMethod.GetLocalText(data.noti_boss_alarm_desc);
			}
		}
	}

	public void SetRamainTime(string _time)
	{
		if (this.lb_waitTime != null)
		{
			// The localized prefix is followed by the countdown text built by UI_PartyMove_Alarm.
			this.lb_waitTime.text = CommonMethod.GetLocalText("IDS_Indun_EnterRequest_RequestTimeLimit") + _time;
		}
	}

	/// <summary>
	/// A missing child leaves its field null, and each setter skips a null field.
	/// </summary>
	private void InitObjectLink()
	{
		Transform faceTransform = base.transform.Find("icon_face");
		if (faceTransform != null)
		{
			this.icon_face = faceTransform.GetComponent<UISprite>();
		}
		Transform nameTransform = base.transform.Find("lb_dungeon_name");
		if (nameTransform != null)
		{
			this.lb_name = nameTransform.GetComponent<UILabel>();
		}
		Transform waitTimeTransform = base.transform.Find("lb_wait_time");
		if (waitTimeTransform != null)
		{
			this.lb_waitTime = waitTimeTransform.GetComponent<UILabel>();
		}
		Transform alarmDescTransform = base.transform.Find("lb_alarm_desc");
		if (alarmDescTransform != null)
		{
			this.lb_alarm_desc = alarmDescTransform.GetComponent<UILabel>();
		}
		this.isInit = true;
	}

	private UISprite icon_face;

	private UILabel lb_name;

	private UILabel lb_waitTime;

	private UILabel lb_alarm_desc;

	private bool isInit;
}
