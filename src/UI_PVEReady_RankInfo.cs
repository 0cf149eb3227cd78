/*
 * Fills a PVE ready-screen panel with the player's rank data and runs a countdown for its refresh
 * button. InitRankInfo passes each value to its own setter. The rank tier table supplies the tier
 * name, the icon and the rank-point cap, and the character and resource tables supply the name and
 * face. The daily and season progress bars come from the result-rank table, filtered by
 * PVE_Data.curTierId. StartRefreshCoolTime disables the refresh button, updates the remaining
 * seconds each frame through SetRefreshTime, then re-enables the button and clears
 * UI_PVE.instance.isRefresh.
 */
using UnityEngine;
using System.Collections;

public class UI_PVEReady_RankInfo:MonoBehaviour
{
	public UILabel	lb_tierName;
	public UILabel	lb_seasonTime;

	public UISprite	icon_tierIcon;
	public UISprite	icon_face;
	public UILabel	lb_lv;
	public UILabel	lb_name;

	public UILabel	lb_teamTotalPower;

	public UILabel	lb_rank;
	public UILabel	lb_winCount;
	public UILabel	lb_winStreak;

	public UILabel	lb_battleCnt;
	public UISlider bar_battleCnt;

	public UILabel	lb_seasonCnt;
	public UISlider bar_seasonCnt;

	public UIButton btn_dailyReward;
	public GameObject complete_daily;
	public UILabel lb_daily_text;

	public UIButton btn_seasonReward;
	public GameObject complete_season;
	public UILabel lb_season_text;

	public UIButton btn_challenge_tierUp;
	public UILabel	lb_challengebtnText;

	public UIButton btn_refresh;
	public UILabel	lb_refreshTime;
	public GameObject enable_refresh;
	public GameObject disable_refresh;

	public UILabel lb_rankPoint;

	/// <summary>
	/// Seconds left on the refresh cooldown; the countdown coroutine writes it and reads it back
	/// each frame to update lb_refreshTime.
	/// </summary>
	private float remainBattleRefreshTime 	= 0;

	/// <summary>
	/// The tier id drives the name, the icon and the rank-point cap, while SetDailyPoint and
	/// SetSeasonPoint look up their thresholds by PVE_Data.curTierId, not by _tierId. SetSeasonDesc
	/// runs last and overwrites lb_seasonTime with the reset text.
	/// </summary>
	public void InitRankInfo(int _charId, int _tierId, int _rank, long _rankPoint, int _winCnt, int _winStreak, int dailyRewardCount, int seasonRewardCount, int _power)
	{
		SetTierName(_tierId);
		SetTierIcon(_tierId);
		SetCharFaceIcon(_charId);
		SetLevel(_charId);
		SetName(_charId);
		SetTeamTotalPower(_power);
		SetRankPoint(_tierId, _rankPoint);
		SetRank(_rank);
		SetWinCount(_winCnt);
		SetWinningStreak(_winStreak);
		SetDailyPoint(dailyRewardCount);
		SetSeasonPoint(seasonRewardCount);
		SetSeasonDesc(CommonMethod.GetLocalText("IDS_PVP_ResetTag"));
	}

	/// <summary>
	/// Loops once per frame until the remaining time drops below zero. The (int) cast truncates
	/// toward zero, so the label reads 0:0 through the final second and through the last step that
	/// pushes the value below zero.
	/// </summary>
	IEnumerator _StartRefreshCooltime(float _maxTime)
	{
		remainBattleRefreshTime = _maxTime;

		EnabledRefreshBtn(false);

		SetRefreshTime((int)remainBattleRefreshTime);
		while (remainBattleRefreshTime>=0) 
		{
			remainBattleRefreshTime -= Time.deltaTime;
			SetRefreshTime((int)remainBattleRefreshTime);

			yield return null;
		}

		// The button comes back only after the countdown ends, and UI_PVE.isRefresh is cleared at
		// the same point if that instance exists.
		EnabledRefreshBtn(true);

		if (UI_PVE.instance != null) {
			UI_PVE.instance.isRefresh = false;
		}
	}

	/// <summary>
	/// Sets the button's interactivity and swaps the enabled and disabled visuals, so that exactly
	/// one of them is shown when both are assigned.
	/// </summary>
	public void EnabledRefreshBtn(bool _isEnabled)
	{
		if (btn_refresh != null) 
		{
			btn_refresh.isEnabled = _isEnabled;
		}

		if (enable_refresh != null) 
		{
			enable_refresh.SetActive(_isEnabled);
		}

		if (disable_refresh != null) 
		{
			disable_refresh.SetActive(!_isEnabled);
		}
	}

	/// <summary>
	/// Besides the button state, tints its caption with one of two fixed colours depending on
	/// whether it is enabled.
	/// </summary>
	public void EnabledChallengeBtn(bool _isEnabled)
	{
		if (btn_challenge_tierUp != null) 
		{
			btn_challenge_tierUp.isEnabled = _isEnabled;
		}

		if (lb_challengebtnText != null) 
		{
			if(_isEnabled)
            {
				lb_challengebtnText.color = new Color(1.0f, 0.7647059f, 0.7176471f);
			}
            else
            {
				lb_challengebtnText.color = new Color(0.61960787f, 0.67058825f, 0.7137255f);
			}
		}
	}

	public void StartRefreshCoolTime(float _maxTime)
	{
		// A zero or negative time starts no coroutine, so the button keeps whatever state it
		// already had.
		if(_maxTime <= 0) return;

		StartCoroutine(_StartRefreshCooltime(_maxTime));
	}

	public void SetRefreshTime(int _time)
	{
		// Splits whole seconds into minutes and seconds with no padding; 130 gives 2:10.
		int min = _time/60;
		int sec = _time%60;

		if (lb_refreshTime != null) 
		{
			lb_refreshTime.text = min.ToString() + ":" + sec.ToString();
		}
	}

	public void SetTierName(int _tierId)
	{
		TableDataRankTier data = TableManager.instance.tableDataRankTier.GetData(_tierId);
		// A missing tier row leaves the label unchanged.
		if(data == null) return;

		if (lb_tierName != null) 
		{
			lb_tierName.text = CommonMethod.GetLocalText(data.name_kor);
		}
	}

	public void SetTierIcon(int _tierId)
	{
		TableDataRankTier data = TableManager.instance.tableDataRankTier.GetData(_tierId);
		if(data == null) return;

		if (icon_tierIcon != null) 
		{
			CommonMethod.SetSprite(icon_tierIcon, data.rank_tier_icon);
		}
	}

	public void SetSeasonTime(int _time)
	{
		// Breaks a second count into days, hours, minutes and seconds: 90061 gives 1 day (86400),
		// and the 3661 left gives 1 hour, 1 minute and 1 second.
		int day = _time / (24*60*60);
		int hour = _time % (24*60*60) / (60*60);
		int min = _time % (24*60*60) % (60*60) / 60;
		int sec = _time % (24*60*60) % (60*60) % 60;

		if(lb_seasonTime != null)
		{
			// Writes to the same label as SetSeasonDesc, so whichever of the two runs later
			// decides what is shown.
			lb_seasonTime.text = CommonMethod.GetLocalText("IDS_Battle_Alarm_1") + " " 
				+ day + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + " "
				+ hour + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour") + " "
				+ min + CommonMethod.GetLocalText("IDS_Status_Min") + " " + sec + CommonMethod.GetLocalText("IDS_Status_Sec") + " "
				+ CommonMethod.GetLocalText("IDS_Battle_Alarm_5");
		}
	}

	public void SetSeasonDesc(string _desc)
	{
		if (lb_seasonTime != null) 
		{
			lb_seasonTime.text = _desc;
		}
	}

	public void SetCharFaceIcon(int _charId)
	{
		// The character id is used directly as the key into the resources table; a missing row
		// leaves the face sprite unchanged.
		ITableDataResources tableDataResource = TableManager.instance.tableResources.GetData(_charId);
		if(tableDataResource != null) {
			icon_face.spriteName = tableDataResource.spriteName;
		}
	}

	public void SetLevel(int _id)
	{
		// The level shown comes from the logged-in user's character data in NetworkData.
		int curLv	= NetworkData.UserInfo.instance.Character.Level;
		
		if(lb_lv != null)
			lb_lv.text = curLv.ToString();
	}

	public void SetName(int _id)
	{
		TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(_id);
		if(data == null)	return;

		if (lb_name != null) 
		{
			lb_name.text = CommonMethod.GetLocalText(data.name_kor);
		}
	}

	public void SetTeamTotalPower(int _power)
	{
		if (lb_teamTotalPower != null) 
		{
			lb_teamTotalPower.text = CommonMethod.GetCommaText(_power);
		}
	}

	public void SetRankPoint(int _tierId, long _value)
	{
		// Displayed as current/cap plus a localized unit; the cap stays 0 when the tier row is
		// missing.
		int maxRankPoint = 0;
		TableDataRankTier data = TableManager.instance.tableDataRankTier.GetData(_tierId);
		if(data != null)
			maxRankPoint = data.rank_point;

		if (lb_rankPoint != null) 
		{
			lb_rankPoint.text = CommonMethod.GetCommaText(_value) + "/" + CommonMethod.GetCommaText(maxRankPoint) + CommonMethod.GetLocalText("IDS_Guild_Main_PointUnit");
		}
	}

	public void SetRank(int _value)
	{
		if (lb_rank != null) 
		{
			lb_rank.text = CommonMethod.GetCommaText(_value);
		}
	}

	public void SetWinCount(int _value)
	{
		if (lb_winCount != null) 
		{
			lb_winCount.text = CommonMethod.GetCommaText(_value);
		}
	}

	public void SetWinningStreak(int _value)
	{
		if (lb_winStreak != null) 
		{
			lb_winStreak.text = CommonMethod.GetCommaText(_value);
		}
	}

	public void SetDailyPoint(int currentDailyWinCount)
	{
		//잔여값 갱신 
		var iter = TableManager.instance.tableDataResultRank.GetEnumerator();
		// Scans the result-rank table for the first row with resultType 1 that matches
		// PVE_Data.curTierId. The break stops after that row, and if no row matches, the label and
		// bar keep their old values.
		while (iter.MoveNext())
		{
			var tableData = iter.Current.Value;
			if(tableData.resultType== 1 && PVE_Data.curTierId == tableData.rankTierType)
			{
				if(lb_battleCnt != null){
					lb_battleCnt.text = CommonMethod.GetCommaText(currentDailyWinCount) + "/" + CommonMethod.GetCommaText(tableData.resultCondition);
				}

				// The bar fill is the win count over the row's condition, e.g. 3 of 5 gives 0.6.
				float barValue = (float)currentDailyWinCount / tableData.resultCondition;
				if(bar_battleCnt != null){
					bar_battleCnt.value = barValue;
				}
				//갱신되어야 할 현재 시즌값 찾기 끝...
				break;
			}
		}
	}

	public void SetSeasonPoint(int currentSeasonWinCount)
	{
		//잔여값 갱신 
		var iter = TableManager.instance.tableDataResultRank.GetEnumerator();
		// Same search as SetDailyPoint, but for resultType 2, feeding the season label and bar.
		while (iter.MoveNext())
		{
			var tableData = iter.Current.Value;
			if(tableData.resultType == 2 && PVE_Data.curTierId == tableData.rankTierType)
			{
				if(lb_seasonCnt != null)
				{
					lb_seasonCnt.text = CommonMethod.GetCommaText(currentSeasonWinCount) + "/" + CommonMethod.GetCommaText(tableData.resultCondition);
				}
				
				float barValue = (float)currentSeasonWinCount / tableData.resultCondition;
				if(bar_seasonCnt != null)
				{
					bar_seasonCnt.value = barValue;
				}
				
				//갱신되어야 할 현재 시즌값 찾기 끝...
				break;
			}
		}
	}

	public void EnableDailyBtn(bool _enabled)
	{
		// Without the button, nothing else is touched, including the completion marker and the
		// caption colour.
		if (btn_dailyReward == null) {
			return;
		}

		btn_dailyReward.isEnabled = _enabled;
		if (complete_daily != null) {
			// The completion marker shows when the button is disabled and hides when it is
			// enabled.
			complete_daily.SetActive(!_enabled);
		}
        if (_enabled)
        {
			if (lb_daily_text != null)
			{
				lb_daily_text.color = new Color(1.0f, 1.0f, 1.0f);
			}
        }
        else
        {
			if (lb_daily_text != null)
			{
				lb_daily_text.color = new Color(0.6f, 0.6f, 0.6f);
			}
		}
	}

	public void EnableSeasonBtn(bool _enabled)
	{
		if (btn_seasonReward == null) {
			return;
		}

		// Mirrors EnableDailyBtn for the season reward widgets.
		btn_seasonReward.isEnabled = _enabled;
		if (complete_season != null) {
			complete_season.SetActive(!_enabled);
		}
		if (_enabled)
		{
			if (lb_season_text != null)
			{
				lb_season_text.color = new Color(1.0f, 1.0f, 1.0f);
			}
		}
		else
		{
			if (lb_season_text != null)
			{
				lb_season_text.color = new Color(0.6f, 0.6f, 0.6f);
			}
		}
	}
}
