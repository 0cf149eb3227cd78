/*
 * Drives the experience gauge: a progress bar plus a label reading the localized experience title
 * and then current and required experience. Awake publishes the static instance and caches both
 * components, logging and stopping at the first missing one. The SetEXPGauge overloads fill the
 * gauge from the current character, from explicit numbers, or from a level looked up in the
 * level-exp table.
 */
using UnityEngine;


#region 경험치 관련 UI HideMenu_outside
public class UI_PanelEXP : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static UI_PanelEXP instance;

	// 경험치 관련
	private UIProgressBar expProgressBar;
	private UILabel txt_GaugePercent;


	private void Awake()
	{
		// Assigned before the lookups, so instance is set even when a component is missing and the
		// gauge fields stay null.
		instance = this;
		Transform expGaugeObject = transform.Find("Frame/ProgressBar");
		if (expGaugeObject == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - ExpGaugeInit - ExpGaugeObject is null");
			return;
		}

		expProgressBar = expGaugeObject.GetComponent<UIProgressBar>();
		if (expProgressBar == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - ExpGaugeInit - expProgressBar - UIProgressBar Component is null");
			return;
		}

		Transform expPercentLabelObjct = expGaugeObject.transform.Find("percent");
		if (expPercentLabelObjct == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - ExpGaugeInit - ExpPercentLabelObjct is null");
			return;
		}

		txt_GaugePercent = expPercentLabelObjct.GetComponent<UILabel>();
		if (txt_GaugePercent == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - ExpGaugeInit - txt_GaugePercent - UILabelComponent is null");
			return;
		}
	}

	public void SetEXPGauge()
	{
		if (txt_GaugePercent == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - SetEXPGauge - txt_GaugePercent - UILabelComponent is null");
			return;
		}

		CharacterStatus characterinfo = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
		if (characterinfo == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - SetEXPGauge - characterinfo is null");
			return;
		}

		float _nextLevelExp = characterinfo.NextLevelExp;
		float _curExp = characterinfo.Exp;

		// Fill ratio: 12,345 of 50,000 gives 0.2469 on the bar and the label text "<title> 12,345
		// / 50,000" from the #,##0 format.
		float _percent = _curExp / _nextLevelExp;
		string _strEXP = CommonMethod.GetLocalText("IDS_Result_UITitle_Exp");
		txt_GaugePercent.text = string.Format("{2} {0:#,##0} / {1:#,##0}", _curExp, _nextLevelExp, _strEXP);
		expProgressBar.value = _percent;
	}

	public void SetEXPGauge(long exp, long nextExp)
	{
		if (txt_GaugePercent == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_LobbyMenu(LobbyUI/Panel_Menu) - SetEXPGauge - txt_GaugePercent - UILabelComponent is null");
			return;
		}

		// Float division: a nextExp of 0 gives Infinity, or NaN when exp is also 0, rather than an
		// exception.
		float _percent = (float)exp / (float)nextExp;
		string _strEXP = CommonMethod.GetLocalText("IDS_Result_UITitle_Exp");
		txt_GaugePercent.text = string.Format("{2} {0:#,##0} / {1:#,##0}", exp, nextExp, _strEXP);
		expProgressBar.value = _percent;
	}

	public void SetEXPGauge(long _curExp, int _characterID, int _level)
	{
		// Afterwards the values are written back into the cached character, so the no-argument
		// overload later shows the same numbers.
		long _nextLevelExp = GetCurLevelMaxExp(_characterID, _level);

		SetEXPGauge(_curExp, _nextLevelExp);

		if (NetworkData.UserInfo.instance.Character != null)
		{
			NetworkData.UserInfo.instance.Character.Exp = _curExp;
			NetworkData.UserInfo.instance.Character.NextLevelExp = _nextLevelExp;
			NetworkData.UserInfo.instance.Character.Level = _level;
		}
	}

	public long GetCurLevelMaxExp(int _characterID, int _level)
	{
		// Reads row 0 of the level-exp table; levelList is indexed by level minus one, so level 1
		// reads element 0, and a missing row yields 0.
		TableDataLevelExp tableLevelExp = TableManager.instance.tableLevelExp.GetData(0);
		if (tableLevelExp == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[UI_PanelExp : GetCurLevelMaxExp] Not Foudn Table Data. Character ID = {0}", _characterID);
			return 0;
		}
		else
		{
			return tableLevelExp.levelList[_level - 1];
		}
	}

}
#endregion
