/*
 * Shows a special buff icon with a fill sprite for elapsed time. Init records the start time,
 * lifetime and value and sets the sprite from the status table. While remainTime is not negative,
 * Update recomputes it from the clock, rebuilds the info text through SetName and sets
 * spt_RemainTime's fill to the elapsed fraction. BuffIconActive toggles the info text and passes
 * statusID to the UI_Buff manager from SetBuffManager.
 */
using UnityEngine;
using MMO;

public class UI_BuffSpeicalIcon : MonoBehaviour 
{
	public UISprite img_icon;
	public UILabel Time_label;
	public UILabel BuffInfoText;
	public UISprite spt_RemainTime;
	public GameObject obj_specialBuff;

	public int statusID
	{
		get;
		private set;
	}

	float				org_lifetime = 0f;
	float				remainTime = 0f;
	float				startTime = 0f;
	int					buffValue = 0;
	bool			    IsActive = false;
    float               fullTime = 0;

	UI_Buff             buffManager;

	void Awake()
	{
		// Found by child name under this transform, replacing any value set in the inspector, and
		// starts empty.
		spt_RemainTime = spt_RemainTime = CommonMethod.GetUISprite( this.transform, "spt_RemainTime");
		spt_RemainTime.fillAmount = 0f;
	}

	void Update()
	{
		float curTime = Time.time;

		// Once the recomputed time drops below zero, updates stop and the last text and fill stay
		// on screen.
		if( remainTime >= 0.0f )
		{
			curTime = Time.time;

			remainTime = curTime - startTime;
			remainTime = org_lifetime - remainTime;

			SetName(statusID, remainTime, buffValue);

			UpdateRemainTimeUI(remainTime);
		}
	}

	public void Init( int _id, float _lifeTime, float _value )
	{
		statusID = _id;
		// Stored truncated to int. The SetName call inside Init gets the raw float; later frames
		// from Update pass the int (1550.5 becomes 1550).
		buffValue = (int)_value;

		startTime = Time.time;

        fullTime = _lifeTime;

        TableDataStatusID buffData = TableManager.instance.tableDataStatusID.GetData( _id );
		
		// With no table row this returns after startTime and fullTime are set, but before
		// org_lifetime and remainTime are updated.
		if( buffData == null )
			return;

		// icon image set
		if( img_icon != null )
		{
			CommonMethod.SetSprite(img_icon, buffData.sprite_name);
		}

		org_lifetime = _lifeTime;
		remainTime = _lifeTime;

		BuffInfoText.gameObject.SetActive(false);
        img_icon.gameObject.SetActive(true);

		SetName(_id, _lifeTime, _value);
	}

	public void SetBuffManager( UI_Buff _manager )
	{
		buffManager = _manager;
	}

	private string GetSpecialBuffName( int _id )
	{
		string localize = string.Empty;
		
		// Reward ids 3022 and 3023 have their own keys. Ids 3024–3026 share the party EXP key and
		// 3027–3029 the party gold key. Any other id gets an empty key.
		switch(_id)
		{
		case 3022:
			localize = "IDS_RewardBuff_BonusExp";
			break;
		case 3023:
			localize = "IDS_RewardBuff_BonusGold";
			break;
		case 3024:
		case 3025:
		case 3026:
			localize = "IDS_PartyBuff_ExpBonus";
			break;	
		case 3027:
		case 3028:
		case 3029:
			localize = "IDS_PartyBuff_GoldBonus";
			break;
		}
		return localize;
	}

	public void SetName( int _id, float _time, float _value )
	{
		// buff data 에서 정보 얻어오기.
		TableDataStatusID buffData = TableManager.instance.tableDataStatusID.GetData( _id );
		if( buffData == null )
			return;
		string localizeName = GetSpecialBuffName(buffData.id);

		// 보상 버프 인 경우.
		if(buffData.id == 3022 || buffData.id == 3023 )
		{
			// 시간 계산  초 > 분 > 시
			string timeText = GetTimeText(_time);
			
			if (BuffInfoText != null)
			{
				// Reward values are scaled by 0.01 (1500 shows 15). The party branch below prints
				// the value unscaled.
				float value = _value * 0.01f;
				BuffInfoText.text = string.Format("{0}", CommonMethod.GetLocalText(localizeName, value.ToString(), timeText));
			}
		}
		else
		{
			BuffInfoText.text = string.Format("{0}", CommonMethod.GetLocalText(localizeName, _value.ToString()));
		}
	}



	/// <summary>
	/// Same unit split as UI_BuffIcon.GetTimeText: 3725 seconds prints 1 hour 2 minutes 5 seconds.
	/// </summary>
	public string GetTimeText(float _time)
	{
		var totalSecond = (int)_time;
		var totalMinute = totalSecond / 60;
		var second = totalSecond % 60;
		var totalHour = totalMinute / 60;
		var minute = totalMinute % 60;
		var totalDay = totalHour / 24;
		var hour = totalHour % 24;

		if (totalDay == 0 && hour == 0 && minute == 0)
		{
			return CommonMethod.GetLocalText("IDS_Time_Second", second.ToString());
		}
		else if (totalDay == 0 && hour == 0)
		{
			return string.Format("{0} {1}", CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
		}
		else if (totalDay == 0)
		{
			return string.Format("{0} {1} {2}", CommonMethod.GetLocalText("IDS_Time_Hour", hour.ToString()), CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
		}

		return string.Format("{0} {1} {2} {3}", CommonMethod.GetLocalText("IDS_Time_Day", totalDay.ToString()), CommonMethod.GetLocalText("IDS_Time_Hour", hour.ToString()), CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
	}

	private void UpdateRemainTimeUI( float _remainTime )
	{
		if( null == spt_RemainTime )
			return;

		// Fraction already elapsed: fullTime 60 with 15 seconds left gives a fill of 0.75.
		float percent = ( fullTime - _remainTime) / fullTime;
		spt_RemainTime.fillAmount = percent;
	}

	public void SetBuffInfoVisible( bool _isActive )
	{		
		BuffInfoText.gameObject.SetActive(_isActive);
	}

	public void BuffIconActive()
	{
		// Reads IsActive before flipping it at the end. Opening notifies the manager before
		// showing this icon's text.
		if (IsActive)
		{
			SetBuffInfoVisible(false);
		}
		else
		{
			if (buffManager != null)
			{
				buffManager.SpecialBuffInfoAllVisible(statusID);
			}

			SetBuffInfoVisible(true);
		}

		IsActive = !IsActive;
	}
}
