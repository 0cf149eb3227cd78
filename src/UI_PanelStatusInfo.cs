/*
 * Lets the player preview how unspent stat points are spread over strength, dexterity,
 * intelligence and vitality, then sends that spread to the server or asks for a paid stat reset.
 * InitStatusInfo loads the point pool and stats from NetworkData.UserInfo and copies them into the
 * org_ baseline fields. The eight UI_ChangeStatusBtn instances wired in Start call
 * SetAddStatusNum, which moves points between curRemainPoint and the working stat fields and
 * mirrors each step into popupDetailStatus. UpdateStatusInfo reloads server values but keeps the
 * pending differences. OnClick_ImproveStat turns positive differences into listImproveStat for
 * Start_ImproveStat, and OnClick_ResetStat confirms a cost before Start_ResetStat.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using MMO;

// --> Character State -> Integral Tab
public class UI_PanelStatusInfo : MonoBehaviour
{
	public UILabel lb_totalPower;
	public UILabel lb_str;
	public UILabel lb_dex;
	public UILabel lb_int;
	public UILabel lb_vit;

	public UILabel lb_totalPower_value;
	public UILabel lb_str_value;
	public UILabel lb_dex_value;
	public UILabel lb_int_value;
	public UILabel lb_vit_value;
	public UILabel lb_remainPoint;

	public UISprite icon_new;

	public UI_PopupStatusInfo popupDetailStatus;
	public UIButton btn_popupDetail; // Expand the detailed status.

	public UI_ChangeStatusBtn btn_minus_Str;
	public UI_ChangeStatusBtn btn_plus_Str;
	public UI_ChangeStatusBtn btn_minus_Dex;
	public UI_ChangeStatusBtn btn_plus_Dex;
	public UI_ChangeStatusBtn btn_minus_Int;
	public UI_ChangeStatusBtn btn_plus_Int;
	public UI_ChangeStatusBtn btn_minus_Vit;
	public UI_ChangeStatusBtn btn_plus_Vit;

	public UIButton btn_stat_up;
    public GameObject obj_dimmed_stat_up;

    public UIButton btn_reset_stat;
    public GameObject obj_dimmed_reset_stat;

	/// <summary>
	/// Set by InitStatusInfo; UpdateStatusInfo uses it to reload the point pool, and the detail
	/// popup receives it on every re-initialization.
	/// </summary>
	private int curCharId;

	// Minimum value
	private float min_strength = 0;
	/// <summary>
	/// Filled from the status table row for the character's ID and level. Only GetPossibleReset
	/// reads them, to decide whether a reset would change anything.
	/// </summary>
	private float min_dexterity = 0;
	private float min_intelligence = 0;
	private float min_vital = 0;

	// The value set when opening the request.
	private float org_strength;
	/// <summary>
	/// Baseline for the preview. A minus button can never take a stat below it, and every positive
	/// difference from it is a pending point spend.
	/// </summary>
	private float org_dexterity;
	private float org_intelligence;
	private float org_vital;

	// Changed information (temporary use)
	private float totalPower = 0;
	/// <summary>
	/// Working values shown in the labels. They equal the baseline plus whatever the player has
	/// added since the last load.
	/// </summary>
	private float strength = 0;
	private float dexterity = 0;
	private float intelligence = 0;
	private float vital = 0;
	/// <summary>
	/// Point pool as last read from the server. SetAddStatusNum and SetStatUpButton check this
	/// value, not the preview balance.
	/// </summary>
	private int remainPoint = 10; // Cast point. The stat points are stored in the character's stat point.
	/// <summary>
	/// Pool minus the points spent in the preview. It is clamped to 0 on load and drives which plus
	/// buttons are enabled.
	/// </summary>
	private int curRemainPoint = 0;

	/// <summary>
	/// Starts on DETAIL and is re-applied by every InitStatusInfo, so the last chosen tab survives
	/// a reload.
	/// </summary>
	private StatusInfoViewTab tab_type = StatusInfoViewTab.DETAIL;

	// Status information change request list
	List<ValueInfo> listImproveStat = new List<ValueInfo>();

	/// <summary>
	/// Set by InitObjectLink so the hierarchy lookups run once, whichever of Awake, InitStatusInfo
	/// or UpdateStatusInfo gets there first.
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// Tracks whether the detail popup is meant to be shown. EndReverse reads it to hide the popup
	/// once the closing tween ends.
	/// </summary>
	private bool isOpen = false;
	/// <summary>
	/// Recomputed by IsServerStat after every point change, so it turns false as soon as any stat
	/// sits above its baseline.
	/// </summary>
	private bool isServerData = false; // Whether the current displayed value is the server-provided value.

	#region Unity function
	/// <summary>
	/// Awake does not run while the GameObject has never been active, so the public entry points
	/// repeat this check before touching the linked buttons.
	/// </summary>
	void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	/// <summary>
	/// Wires each change button to this panel with its stat type and sign (false for minus, true
	/// for plus). Those buttons later report back through SetAddStatusNum.
	/// </summary>
	void Start()
	{
		btn_minus_Str.InitBtn(this, MainStatusType.STRENGTH, false);
		btn_plus_Str.InitBtn(this, MainStatusType.STRENGTH, true);

		btn_minus_Dex.InitBtn(this, MainStatusType.DEXTERITY, false);
		btn_plus_Dex.InitBtn(this, MainStatusType.DEXTERITY, true);

		btn_minus_Int.InitBtn(this, MainStatusType.INTELLIGENCE, false);
		btn_plus_Int.InitBtn(this, MainStatusType.INTELLIGENCE, true);

		btn_minus_Vit.InitBtn(this, MainStatusType.VITAL, false);
		btn_plus_Vit.InitBtn(this, MainStatusType.VITAL, true);

        // When a detail button is assigned, isOpen starts from the popup's current active state so
        // the first toggle goes the right way.
        if (btn_popupDetail != null)
        {
            isOpen = popupDetailStatus.gameObject.activeSelf;
        }

		InitlocalText();
	}

	void Update()
	{

	}
	#endregion

	/// <summary>
	/// Fills the four stat captions and the power caption from localization keys, once, in Start.
	/// </summary>
	private void InitlocalText()
	{
		lb_totalPower.text = CommonMethod.GetLocalText("IDS_VisibleUI_Power");
		lb_str.text = CommonMethod.GetLocalText("IDS_VisibleUI_Str");
		lb_dex.text = CommonMethod.GetLocalText("IDS_VisibleUI_Dex");
		lb_int.text = CommonMethod.GetLocalText("IDS_VisibleUI_Int");
		lb_vit.text = CommonMethod.GetLocalText("IDS_VisibleUI_Vit");


	}

	/// <summary>
	/// Full reload that drops any pending preview. Example: GetStatusPoint returns 5, so
	/// remainPoint and curRemainPoint are both 5. The plus buttons are enabled and the minus
	/// buttons disabled, because working values equal the baseline. The working values are set
	/// before ShowPopupDetail so the popup is built from the same numbers.
	/// </summary>
	public void InitStatusInfo(int charId, bool _isServerData)
	{
		if (!isInit)
		{
			InitObjectLink();
		}

		if (SupportManager.instance != null)
		{
			// Opening the panel clears the stat point notice that SupportManager shows elsewhere.
			SupportManager.instance.SetNoticeStatPoint(false);
		}

		isServerData = _isServerData;
		curCharId = charId;
		remainPoint = NetworkData.UserInfo.instance.GetStatusPoint(charId);
		curRemainPoint = remainPoint;
		totalPower = NetworkData.UserInfo.instance.GetTotalPower(_isServerData);
		strength = NetworkData.UserInfo.instance.playerStatusDatas.GetStrength();
		dexterity = NetworkData.UserInfo.instance.playerStatusDatas.GetDexterity();
		intelligence = NetworkData.UserInfo.instance.playerStatusDatas.GetIntelligence();
		vital = NetworkData.UserInfo.instance.playerStatusDatas.GetVital();

		// Snapshot taken right after loading, so the preview starts with no difference in any
		// stat.
		org_strength = strength;
		org_dexterity = dexterity;
		org_intelligence = intelligence;
		org_vital = vital;

		CharacterStatus charInfo = NetworkData.UserInfo.instance.Character;
		// The table row depends on character ID and level, so it is reloaded whenever the panel is
		// re-initialized.
		TableDataStatusInfo<int> tableData = TableManager.instance.tableStatusInfo.GetData(charInfo.ID, charInfo.Level);
		min_strength = tableData.strength;
		min_dexterity = tableData.dexterity;
		min_intelligence = tableData.intelligence;
		min_vital = tableData.vital;

		SetTotalPower(totalPower);
		SetStrength(strength);
		SetDexterity(dexterity);
		SetIntelligence(intelligence);
		SetVital(vital);

		// With no points, all eight buttons are disabled, and a negative pool is shown as 0.
		if (curRemainPoint <= 0)
		{
			curRemainPoint = 0;
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, true);
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, false);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, true);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, false);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, true);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, false);
			EnableChangeStatusButton(MainStatusType.VITAL, false, true);
			EnableChangeStatusButton(MainStatusType.VITAL, false, false);
		}
		else
		{
			// Points are available but nothing is pending yet, so only the plus buttons are
			// enabled.
			EnableChangeStatusButton(MainStatusType.STRENGTH, true, true);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, true, true);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, true, true);
			EnableChangeStatusButton(MainStatusType.VITAL, true, true);
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, false);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, false);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, false);
			EnableChangeStatusButton(MainStatusType.VITAL, false, false);

		}

		SetRemainPoint(curRemainPoint);
		// SetRemainPoint has just shown icon_new when points remain; this call hides it again, so
		// after a load the icon always ends hidden.
		SetNewMark();

		popupDetailStatus.ClearColor();

		isOpen = true;
		// isOpen is forced true first, so the popup is activated and re-initialized with the fresh
		// values.
		ShowPopupDetail(isOpen, isServerData);

		SetStatUpButton();
		SetStatResetButton();

		OnTapDetailInfo(tab_type);
	}

	// 버프의 상태에 변화가 생겼을 경우
	public void UpdateStatusInfo()
	{
		// Re-syncs with server data while keeping the pending preview. Example: the baseline
		// strength was 10 and the working value 13, so the difference is 3. If the server now
		// reports a pool of 8 and a strength of 12, curRemainPoint becomes 8-3=5 and strength
		// becomes 15. The (int) casts drop any fractional part of a difference.
		if (!isInit)
		{
			InitObjectLink();
		}

		// The differences must be taken before the baseline fields are overwritten below;
		// otherwise they would be measured against the new server values.
		int diff_str = (int)(strength - org_strength);
		int diff_dex = (int)(dexterity - org_dexterity);
		int diff_int = (int)(intelligence - org_intelligence);
		int diff_vit = (int)(vital - org_vital);

		// The pool is reloaded in full and the surviving preview is subtracted from
		// curRemainPoint.
		remainPoint = NetworkData.UserInfo.instance.GetStatusPoint(curCharId);
		curRemainPoint = remainPoint - diff_str - diff_dex - diff_int - diff_vit;

		// The new baseline comes from the server, and the same differences are re-added on top of
		// it.
		org_strength = NetworkData.UserInfo.instance.playerStatusDatas.GetStrength();
		org_dexterity = NetworkData.UserInfo.instance.playerStatusDatas.GetDexterity();
		org_intelligence = NetworkData.UserInfo.instance.playerStatusDatas.GetIntelligence();
		org_vital = NetworkData.UserInfo.instance.playerStatusDatas.GetVital();

		strength = org_strength + diff_str;
		dexterity = org_dexterity + diff_dex;
		intelligence = org_intelligence + diff_int;
		vital = org_vital + diff_vit;

		CharacterStatus charInfo = NetworkData.UserInfo.instance.Character;
		TableDataStatusInfo<int> tableData = TableManager.instance.tableStatusInfo.GetData(charInfo.ID, charInfo.Level);

		// This field gets the server power, but the label is set at the end from the popup's own
		// total.
		this.totalPower = NetworkData.UserInfo.instance.GetTotalPower(true);
		min_strength = tableData.strength;
		min_dexterity = tableData.dexterity;
		min_intelligence = tableData.intelligence;
		min_vital = tableData.vital;

		SetStrength(strength);
		SetDexterity(dexterity);
		SetIntelligence(intelligence);
		SetVital(vital);

		// Same button reset as InitStatusInfo. PossibleChangeStatus below then re-enables the
		// minus buttons for stats that are still above their baseline.
		if (curRemainPoint <= 0)
		{
			curRemainPoint = 0;
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, true);
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, false);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, true);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, false);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, true);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, false);
			EnableChangeStatusButton(MainStatusType.VITAL, false, true);
			EnableChangeStatusButton(MainStatusType.VITAL, false, false);
		}
		else
		{
			EnableChangeStatusButton(MainStatusType.STRENGTH, true, true);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, true, true);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, true, true);
			EnableChangeStatusButton(MainStatusType.VITAL, true, true);
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, false);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, false);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, false);
			EnableChangeStatusButton(MainStatusType.VITAL, false, false);
		}

		SetRemainPoint(curRemainPoint);
		SetNewMark();

		// In server mode the popup's change colors are cleared; otherwise each surviving increase
		// is marked again as an increase.
		if (isServerData)
		{
			popupDetailStatus.ClearColor();
		}
		else
		{
			if (diff_str > 0)
			{
				popupDetailStatus.SetChangeStengthStatus(isServerData, diff_str, true);
			}

			if (diff_dex > 0)
			{
				popupDetailStatus.SetChangeDexterityStatus(isServerData, diff_dex, true);
			}

			if (diff_int > 0)
			{
				popupDetailStatus.SetChangeIntelligenceStatus(isServerData, diff_int, true);
			}

			if (diff_vit > 0)
			{
				popupDetailStatus.SetChangeVitalStatus(isServerData, diff_vit, true);
			}
		}

		// Server mode rebuilds the popup from scratch; preview mode only pushes the four working
		// values.
		if (isServerData)
		{
			UpdatePopupDetail(isServerData);
		}
		else
		{
			popupDetailStatus.UpdateStatusInfo(strength, dexterity, intelligence, vital);
		}

		SetStatUpButton();
		SetStatResetButton();

		// Enables the plus buttons when curRemainPoint is above 0, and each minus button only when
		// its stat exceeds the baseline.
		PossibleChangeStatus(curRemainPoint);
		
		// The power shown comes from the popup, so it includes the previewed changes when not in
		// server mode.
		float totalPower = popupDetailStatus.GetTotalPower(isServerData);
		SetTotalPower(totalPower);
	}

	// 세력쟁탈전 입성했을 경우, 서버 수치 업데이트
	public void UpdateStatusUp(int charId, bool _isServerData)
	{
		// InitStatusInfo also stores this flag. The extra UpdatePopupDetail rebuilds the popup
		// once more with the reloaded values.
		isServerData = _isServerData;
		InitStatusInfo(charId, isServerData);

		UpdatePopupDetail(_isServerData);
	}

    public void UpdateBuff()
    {
        // Only forwards to the detail popup; the panel's own labels are not touched.
        if (popupDetailStatus != null)
        {
            popupDetailStatus.UpdateBuff();
        }
    }

	public void EnableDemonform(bool _isEnabled)
	{
		if (popupDetailStatus != null)
		{
			popupDetailStatus.EnableDemonform(_isEnabled);
		}
	}

	// 투력 서버 데이터 업데이트
	public void UpdateTotalPower_Server(float _power)
	{
		// Pushes the server power into the popup first, so the total read back afterwards reflects
		// it when isServerData is true.
		if (popupDetailStatus != null)
		{
			popupDetailStatus.SetTotalPower_Server(_power);
		}

		float totalPower = popupDetailStatus.GetTotalPower(isServerData);
		SetTotalPower(totalPower);
	}

	/// <summary>
	/// Applies one press of a plus or minus button; the sign of count gives the direction. Example:
	/// curRemainPoint is 2 and count is 5, so count is clamped to 2, the stat rises by 2 and
	/// curRemainPoint becomes 0. A minus press on a stat at its baseline returns without any
	/// change.
	/// </summary>
	public void SetAddStatusNum(MainStatusType type, int count)
	{
		//통상힐 경우 Tutorial
		if (TutorialManager.instance.IsTutorial()) TutorialManager.instance.TouchTutorialNextStep();

		// A change press while the popup is closed opens it with the forward tween, so the effect
		// is visible.
		if (!isOpen)
		{
			isOpen = true;
			ShowPopupDetail(isOpen, isServerData);
			PlayTween();
		}

		// 포인트가 0 이하라면 동작시키지 않는다.
		if (remainPoint <= 0)
		{
			// This guard checks the server pool (remainPoint). An empty pool disables every
			// button, including minus buttons for points already in the preview.
			curRemainPoint = 0;
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, true);
			EnableChangeStatusButton(MainStatusType.STRENGTH, false, false);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, true);
			EnableChangeStatusButton(MainStatusType.DEXTERITY, false, false);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, true);
			EnableChangeStatusButton(MainStatusType.INTELLIGENCE, false, false);
			EnableChangeStatusButton(MainStatusType.VITAL, false, true);
			EnableChangeStatusButton(MainStatusType.VITAL, false, false);
			return;
		}

		// 남은 포인트가 없는데 플러스를 하려고 했을 경우.
		if (curRemainPoint <= 0 && count > 0)
		{
			return;
		}

		// Picks the working and baseline values of the pressed stat. An unlisted type leaves both
		// at 0.
		float curValue = 0;
		float orgValue = 0;
		if (type == MainStatusType.STRENGTH)
		{
			curValue = strength;
			orgValue = org_strength;
		}
		else if (type == MainStatusType.DEXTERITY)
		{
			curValue = dexterity;
			orgValue = org_dexterity;
		}
		else if (type == MainStatusType.INTELLIGENCE)
		{
			curValue = intelligence;
			orgValue = org_intelligence;
		}
		else if (type == MainStatusType.VITAL)
		{
			curValue = vital;
			orgValue = org_vital;
		}

		// Refreshes the buttons before the early returns below, so they are correct even when the
		// press is ignored.
		PossibleChangeStatus(curRemainPoint);

		// 최소값인 경우는 감소 버튼이 실행되지 않도록 한다.
		if (curValue <= orgValue && count < 0)
		{
			return;
		}

		// 최대치에 도달했을 경우
		if (count > 0 && 0 > curRemainPoint - count)
		{
			// Never spend more than is left. The later subtraction then brings curRemainPoint to
			// exactly 0.
			count = curRemainPoint;
		}

		// After each change isServerData is recomputed. The popup is told whether the stat now
		// stands above its baseline, which decides how the change is marked.
		if (type == MainStatusType.STRENGTH)
		{
			strength += count;
			SetStrength(strength);
			curValue = strength;
			isServerData = IsServerStat();

			if (orgValue != curValue && curValue > orgValue)
			{
				popupDetailStatus.SetChangeStengthStatus(isServerData, count, true);
			}
			else
			{
				popupDetailStatus.SetChangeStengthStatus(isServerData, count, false);
			}

		}
		else if (type == MainStatusType.DEXTERITY)
		{
			dexterity += count;
			SetDexterity(dexterity);
			curValue = dexterity;
			isServerData = IsServerStat();

			if (orgValue != curValue && curValue > orgValue)
			{
				popupDetailStatus.SetChangeDexterityStatus(isServerData, count, true);
			}
			else
			{
				popupDetailStatus.SetChangeDexterityStatus(isServerData, count, false);
			}
		}
		else if (type == MainStatusType.INTELLIGENCE)
		{
			intelligence += count;
			SetIntelligence(intelligence);
			curValue = intelligence;
			isServerData = IsServerStat();

			if (orgValue != curValue && curValue > orgValue)
			{
				popupDetailStatus.SetChangeIntelligenceStatus(isServerData, count, true);
			}
			else
			{
				popupDetailStatus.SetChangeIntelligenceStatus(isServerData, count, false);
			}
		}
		else if (type == MainStatusType.VITAL)
		{
			vital += count;
			SetVital(vital);
			curValue = vital;
			isServerData = IsServerStat();
			if (orgValue != curValue && curValue > orgValue)
			{
				popupDetailStatus.SetChangeVitalStatus(isServerData, count, true);
			}
			else
			{
				popupDetailStatus.SetChangeVitalStatus(isServerData, count, false);
			}
		}

		// Logs the mode after every change, as a warning, to the Unity console.
		Debug.LogWarning("IsServerData ======= " + isServerData);

		float totalPower = popupDetailStatus.GetTotalPower(isServerData);
		SetTotalPower(totalPower);

		// A negative count refunds points. Example: curRemainPoint is 0 and count is -1, so it
		// becomes 1 and the plus buttons come back on.
		curRemainPoint = curRemainPoint - count;
		SetRemainPoint(curRemainPoint);

		PossibleChangeStatus(curRemainPoint);

		// Rebuilds listImproveStat as a side effect, so the stat-up button reflects whether any
		// increase is pending.
		SetStatUpButton();
	}

	#region Set UI
	// 투력
	private void SetTotalPower(float value)
	{
		// Truncates to int before formatting with commas. AssumeNaturalSize updates the width so
		// the caption can be placed after the text.
		lb_totalPower_value.text = CommonMethod.GetCommaText((int)value);
		lb_totalPower_value.AssumeNaturalSize();

		// The caption is placed at the value label's x plus its width plus 5, keeping the same y
		// and z.
		float pos_x = lb_totalPower_value.transform.localPosition.x + lb_totalPower_value.width + 5;
		lb_totalPower.transform.localPosition = new Vector3(pos_x, lb_totalPower.transform.localPosition.y, lb_totalPower.transform.localPosition.z);
	}

	#endregion

	private void InitObjectLink()
	{
		// Looks up buttons by fixed child paths and overwrites any values assigned in the
		// inspector. Transform.Find returns null for a missing path, and the chained call would
		// then throw.
		btn_stat_up = transform.Find("MainStatus/Btn_ReinforceStatus").GetComponent<UIButton>();
		obj_dimmed_stat_up = transform.Find("MainStatus/Btn_ReinforceStatus/img_dimmed").gameObject;
		btn_reset_stat = transform.Find("MainStatus/RemainPoint/Btn_RemainPoint").GetComponent<UIButton>();
		obj_dimmed_reset_stat = transform.Find("MainStatus/RemainPoint/Btn_RemainPoint/img_dimmed").gameObject;

		isInit = true;
	}

	#region Set UI
	// 힘
	private void SetStrength(float value)
	{
		// Rounds to two decimals for display, so fractional stats from the server show, for
		// example, as 12.35.
		lb_str_value.text = Math.Round(value, 2).ToString();
	}

	// 민첩
	private void SetDexterity(float value)
	{
		lb_dex_value.text = Math.Round(value, 2).ToString();
	}

	// 지력
	private void SetIntelligence(float value)
	{
		lb_int_value.text = Math.Round(value, 2).ToString();
	}

	// 체력
	private void SetVital(float value)
	{
		lb_vit_value.text = Math.Round(value, 2).ToString();
	}

	private void SetRemainPoint(int point)
	{
		// icon_new is shown exactly when the displayed pool is above 0.
		lb_remainPoint.text = point.ToString();
		if (icon_new != null)
		{
			if (point > 0)
				icon_new.gameObject.SetActive(true);
			else
				icon_new.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the icon whatever the point count is. InitStatusInfo and UpdateStatusInfo call it
	/// right after SetRemainPoint.
	/// </summary>
	private void SetNewMark()
	{
		if (icon_new != null)
		{
			icon_new.gameObject.SetActive(false);
		}
	}
	#endregion

	#region Popup detail status.

	// Display the status tab.
	public void ShowPopupDetail(bool isShow, bool _isServerData)
	{
		// Hiding only deactivates the popup; showing also re-initializes it with the current
		// working values, so it never opens with stale numbers.
		if (popupDetailStatus != null)
		{
			popupDetailStatus.gameObject.SetActive(isShow);
			if (isShow)
			{
				popupDetailStatus.InitStatusInfo(_isServerData, curCharId, strength, dexterity, intelligence, vital);
			}
		}
	}

	/// <summary>
	/// Rebuilds the popup contents without changing whether it is visible.
	/// </summary>
	private void UpdatePopupDetail(bool _isServerData)
	{
		if (popupDetailStatus != null)
		{
			popupDetailStatus.InitStatusInfo(_isServerData, curCharId, strength, dexterity, intelligence, vital);
		}
	}

	#endregion



	#region 포인트 증감 처리

	// Status it can increase.
	private void EnableChangeStatusButton(MainStatusType type, bool isEnabled, bool isPlus)
	{
		// Maps a stat type and a sign to one of the eight buttons. Other types are ignored.
		if (type == MainStatusType.STRENGTH)
		{
			if (isPlus)
				EnableButtonImage(btn_plus_Str.gameObject, isEnabled);
			else
				EnableButtonImage(btn_minus_Str.gameObject, isEnabled);
		}
		else if (type == MainStatusType.DEXTERITY)
		{
			if (isPlus)
				EnableButtonImage(btn_plus_Dex.gameObject, isEnabled);
			else
				EnableButtonImage(btn_minus_Dex.gameObject, isEnabled);
		}
		else if (type == MainStatusType.INTELLIGENCE)
		{
			if (isPlus)
				EnableButtonImage(btn_plus_Int.gameObject, isEnabled);
			else
				EnableButtonImage(btn_minus_Int.gameObject, isEnabled);
		}
		else if (type == MainStatusType.VITAL)
		{
			if (isPlus)
				EnableButtonImage(btn_plus_Vit.gameObject, isEnabled);
			else
				EnableButtonImage(btn_minus_Vit.gameObject, isEnabled);
		}
	}

    private void EnableButtonImage(GameObject btn, bool isEnable)
    {
        // Toggles UIButton.isEnabled on the given object. If the object has no UIButton, nothing
        // happens.
        UIButton button = btn.GetComponent<UIButton>();
        if (button == null)
        {
            return;
        }

        button.isEnabled = isEnable;
    }

	/// <summary>
	/// Example: remain is 0 and strength is 12 against a baseline of 10. Every plus button turns
	/// off, the strength minus button stays on, and the other three minus buttons turn off.
	/// </summary>
	private void PossibleChangeStatus(int remain)
	{
		bool enable = false;

		if (remain <= 0)
		{
			enable = false;
		}
		else
		{
			enable = true;
		}

		EnableChangeStatusButton(MainStatusType.STRENGTH, enable, true);
		EnableChangeStatusButton(MainStatusType.DEXTERITY, enable, true);
		EnableChangeStatusButton(MainStatusType.INTELLIGENCE, enable, true);
		EnableChangeStatusButton(MainStatusType.VITAL, enable, true);

		if (strength > org_strength)
		{
			enable = true;
		}
		else
		{
			enable = false;
		}

		EnableChangeStatusButton(MainStatusType.STRENGTH, enable, false);

		if (dexterity > org_dexterity)
		{
			enable = true;
		}
		else
		{
			enable = false;
		}

		EnableChangeStatusButton(MainStatusType.DEXTERITY, enable, false);

		if (intelligence > org_intelligence)
		{
			enable = true;
		}
		else
		{
			enable = false;
		}

		EnableChangeStatusButton(MainStatusType.INTELLIGENCE, enable, false);

		if (vital > org_vital)
		{
			enable = true;
		}
		else
		{
			enable = false;
		}

		EnableChangeStatusButton(MainStatusType.VITAL, enable, false);
	}

    /// <summary>
    /// Enabled only when the server pool is above 0 and at least one stat has a positive whole
    /// difference from its baseline.
    /// </summary>
    private void SetStatUpButton()
    {
        bool isPossible = false;

        if (remainPoint > 0)  // 포인트 증가가 0이상이면서
        {
            isPossible = true;
        }

        UpdateImproveStat();
        if (listImproveStat.Count <= 0)
        {
            isPossible = false;
        }

        EnableButton_StatUp(isPossible);
    }

    /// <summary>
    /// When enabled, the button uses sprite Btn_Frame_02; when disabled, it uses Btn_Frame_01 and
    /// the dimmed overlay is shown.
    /// </summary>
    private void EnableButton_StatUp(bool _isEnable)
    {
        if (_isEnable)
        {
            if (btn_stat_up != null)
            {
                btn_stat_up.normalSprite = "Btn_Frame_02";
            }
        }
        else
        {
            if (btn_stat_up != null)
            {
                btn_stat_up.normalSprite = "Btn_Frame_01";
            }
        }

        if (btn_stat_up != null)
        {
            btn_stat_up.isEnabled = _isEnable;
        }

        if (obj_dimmed_stat_up != null)
        {
            obj_dimmed_stat_up.SetActive(!_isEnable);
        }
    }

	/// <summary>
	/// GetPossibleReset decides the state; the helper below swaps the sprite and the overlay the
	/// same way as for the stat-up button.
	/// </summary>
	private void SetStatResetButton()
	{
		bool isPossible = GetPossibleReset();
		EnableButton_Search(isPossible);
	}

	private void EnableButton_Search(bool _isEnable)
	{
		if (_isEnable)
		{
			if (btn_reset_stat != null)
			{
                btn_reset_stat.normalSprite = "Btn_Frame_02";
            }
		}
		else
		{
			if (btn_reset_stat != null)
			{
                btn_reset_stat.normalSprite = "Btn_Frame_01";
            }
		}

		if (btn_reset_stat != null)
		{
			btn_reset_stat.isEnabled = _isEnable;
		}

        if (obj_dimmed_reset_stat != null)
        {
            obj_dimmed_reset_stat.SetActive(!_isEnable);
        }
	}

	/// <summary>
	/// Rebuilds the request list from scratch. It uses IDs 101 to 104, paired here with strength,
	/// dexterity, intelligence and vitality, and adds entries only for positive truncated
	/// differences. Example: strength 12.7 against a baseline of 10 adds ("101", 2).
	/// </summary>
	private void UpdateImproveStat()
	{
		listImproveStat.Clear();

		int diff_str = (int)(strength - org_strength);
		if (diff_str > 0)
		{
			string str = 101.ToString();
			listImproveStat.Add(new ValueInfo(str, diff_str));
		}

		int diff_dex = (int)(dexterity - org_dexterity);
		if (diff_dex > 0)
		{
			string str = 102.ToString();
			listImproveStat.Add(new ValueInfo(str, diff_dex));
		}

		int diff_int = (int)(intelligence - org_intelligence);
		if (diff_int > 0)
		{
			string str = 103.ToString();
			listImproveStat.Add(new ValueInfo(str, diff_int));
		}

		int diff_vit = (int)(vital - org_vital);
		if (diff_vit > 0)
		{
			string str = 104.ToString();
			listImproveStat.Add(new ValueInfo(str, diff_vit));
		}
	}

	/// <summary>
	/// Reads the character's server stat list by the same IDs; an ID not present counts as 0. A
	/// reset is offered unless all four equal the table minimums. With no character, it returns
	/// false.
	/// </summary>
	private bool GetPossibleReset()
	{
		CharacterStatus charInfo = NetworkData.UserInfo.instance.Character;
		if (charInfo == null)
		{
			return false;
		}

		float str = 0;
		float dex = 0;
		float intl = 0;
		float vit = 0;

		for (int i = 0; i < charInfo.Stats.Count; i++)
		{
			if (charInfo.Stats[i].ID == 101)
			{
				str = charInfo.Stats[i].Value;
			}
			else if (charInfo.Stats[i].ID == 102)
			{
				dex = charInfo.Stats[i].Value;
			}
			else if (charInfo.Stats[i].ID == 103)
			{
				intl = charInfo.Stats[i].Value;
			}
			else if (charInfo.Stats[i].ID == 104)
			{
				vit = charInfo.Stats[i].Value;
			}
		}

		if (str == min_strength && dex == min_dexterity && intl == min_intelligence && vit == min_vital)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when no stat has a positive whole difference from its baseline, meaning the
	/// display matches the server values.
	/// </summary>
	private bool IsServerStat()
	{
		int diff_str = (int)(strength - org_strength);
		if (diff_str > 0)
		{
			return false;
		}

		int diff_dex = (int)(dexterity - org_dexterity);
		if (diff_dex > 0)
		{
			return false;
		}

		int diff_int = (int)(intelligence - org_intelligence);
		if (diff_int > 0)
		{
			return false;
		}

		int diff_vit = (int)(vital - org_vital);
		if (diff_vit > 0)
		{
			return false;
		}

		return true;
	}

	#endregion

	// 창을 열기 위한 트위닝
	public void PlayTween()
	{
		// Plays the popup's position and alpha tweens forward. The popup must carry both
		// components.
		popupDetailStatus.gameObject.GetComponent<TweenPosition>().PlayForward();
		popupDetailStatus.gameObject.GetComponent<TweenAlpha>().PlayForward();
	}

	// 창을 닫기 위한 트위닝
	private void ReverseTween()
	{
		// Plays the tweens backwards and names EndReverse as the finish callback, so the popup is
		// deactivated only after the closing animation.
		popupDetailStatus.gameObject.GetComponent<TweenPosition>().PlayReverse();
		popupDetailStatus.gameObject.GetComponent<TweenAlpha>().PlayReverse();

		popupDetailStatus.gameObject.GetComponent<TweenPosition>().callWhenFinished = "EndReverse";
	}

	public void EndReverse()
	{
		// isOpen is false at this point after a close, so ShowPopupDetail deactivates the popup.
		ShowPopupDetail(isOpen, isServerData);
	}

	/// <summary>
	/// When opening, the popup is activated before the tween so it is visible while it animates in;
	/// when closing, it is deactivated later through EndReverse.
	/// </summary>
	public void OnClick_PopupDetail()
	{
		if (TutorialManager.instance.IsTutorial()) TutorialManager.instance.TouchTutorialNextStep();
		if (popupDetailStatus != null)
		{
			isOpen = !isOpen;
			if (isOpen)
			{
				ShowPopupDetail(isOpen, isServerData);
				PlayTween();
			}
			else
			{
				ReverseTween();
			}
		}
	}

	// 탭버튼 DETAIL
	public void OnClick_TapDetail()
	{
		// Pressing the tab that is already active does nothing; switching tabs also scrolls the
		// list back to its start.
		if (tab_type == StatusInfoViewTab.DETAIL)
		{
			return;
		}

		OnTapDetailInfo(StatusInfoViewTab.DETAIL);

		UIScrollView svStatus = transform.Find("DetailStatus/Scroll View").GetComponent<UIScrollView>();
		svStatus.ResetPosition();
	}

	// 탭버튼 SUB
	public void OnClick_TapSub()
	{
		// Here the scroll view is reset before the tab switch, the reverse of the other two tab
		// handlers.
		if (tab_type == StatusInfoViewTab.SUB)
		{
			return;
		}

		UIScrollView svStatus = transform.Find("DetailStatus/Scroll View").GetComponent<UIScrollView>();
		svStatus.ResetPosition();

		OnTapDetailInfo(StatusInfoViewTab.SUB);
	}

	// 탭버튼 ATTR
	public void OnClick_TapAttr()
	{
		// Same pattern as the DETAIL tab, for the ATTR list.
		if (tab_type == StatusInfoViewTab.ATTR)
		{
			return;
		}

		OnTapDetailInfo(StatusInfoViewTab.ATTR);

		UIScrollView svStatus = transform.Find("DetailStatus/Scroll View").GetComponent<UIScrollView>();
		svStatus.ResetPosition();
	}

	/// <summary>
	/// Rebuilds the request list from the current preview. With no increase pending, a tooltip is
	/// shown and nothing is sent.
	/// </summary>
	public void OnClick_ImproveStat()
	{
		if (TutorialManager.instance.IsTutorial()) TutorialManager.instance.TouchTutorialNextStep();
		UpdateImproveStat();
		if (listImproveStat.Count <= 0)
		{
			string contents = CommonMethod.GetLocalText("IDS_Status_Msg_ExecuteFailed");
			CommonMethod.CreateEventOpenTooltip(contents);
			return;
		}

		Start_ImproveStat();
	}


    /// <summary>
    /// A reset needs confirmation. The popup shows the cost from the status table and calls
    /// Start_ResetStat on accept; with no table row, nothing opens.
    /// </summary>
    public void OnClick_ResetStat()
    {
        if (!GetPossibleReset())
        {
            string contents = CommonMethod.GetLocalText("IDS_Status_Msg_NoNeedInit");
            CommonMethod.CreateEventOpenTooltip(contents);
            return;
        }

        CharacterStatus charInfo = NetworkData.UserInfo.instance.Character;
        if (charInfo == null)
        {
            return;
        }

        TableDataStatusInfo<int> tableData = TableManager.instance.tableStatusInfo.GetData(charInfo.ID, charInfo.Level);
        if (tableData != null)
        {
            string btn_txt = CommonMethod.GetLocalText("IDS_System_Button_Accept");
            CommonMethod.CreateEventOpenPopupTwoButtonCost(
                CommonMethod.GetLocalText("IDS_Status_Msg_InitPopup_Title"),
                CommonMethod.GetLocalText("IDS_Status_Msg_InitPopup"),
                tableData.reset_status_cost_value,
                tableData.reset_status_cost_type,
                btn_txt,
                new UICommonEvent.OnClickConfirm(Start_ResetStat),
                null,
                UI_Common.CostType.WEALTH,
                false
                );
        }
    }


	/// <summary>
	/// Relies on listImproveStat having just been rebuilt by the caller. The scenes in the first
	/// group and any unlisted scene send nothing.
	/// </summary>
	public void Start_ImproveStat()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
			case E_SceneType.PRIVATELOBBY:				// 오우거, 악마성의 입구
			case E_SceneType.ADEVENTURE:				// 어드벤쳐 맵
			case E_SceneType.SEALSTONE:					// 봉인석 챌린지 맵
			case E_SceneType.PERFORM:					//세력쟁탈전 맵
			case E_SceneType.INFERNO:					//지하지옥 맵
			case E_SceneType.MUTU:						//대장전 맵
				break;
			case E_SceneType.LOBBY:						// 로비 
			case E_SceneType.GUILDLOBBY:				// 길드의 로비
			case E_SceneType.BASE:						// 기지건설 
			case E_SceneType.FIELD:						// 필드맵
				{
					// Converts the list back into four amounts; a stat with no entry is sent as 0.
					string STR_ID = 101.ToString();
					int improve_str = 0;
					string DEX_ID = 102.ToString();
					int improve_dex = 0;
					string INT_ID = 103.ToString();
					int improve_int = 0;
					string VIT_ID = 104.ToString();
					int improve_vit = 0;
					for (int i = 0; i < listImproveStat.Count; i++)
					{
						if (STR_ID == listImproveStat[i].ID)
						{
							improve_str = listImproveStat[i].value;
						}

						if (DEX_ID == listImproveStat[i].ID)
						{
							improve_dex = listImproveStat[i].value;
						}

						if (INT_ID == listImproveStat[i].ID)
						{
							improve_int = listImproveStat[i].value;
						}

						if (VIT_ID == listImproveStat[i].ID)
						{
							improve_vit = listImproveStat[i].value;
						}
					}

					// One packet carries all four amounts. The displayed values change only when
					// later server data reaches UpdateStatusInfo or InitStatusInfo.
					WorldMap_PacketManager.instance.SendPacket(new Request_Hero_Stat_Set(WorldMap_CM_Protocol.CM_HERO_STAT_SET, improve_str, improve_dex, improve_int, improve_vit));
				}
				break;
		}
	}

	/// <summary>
	/// Checks the player's goods of the cost type against the cost value before sending. With no
	/// table row, the cost check is skipped.
	/// </summary>
	public void Start_ResetStat()
	{
		CharacterStatus charInfo = NetworkData.UserInfo.instance.Character;
		if (charInfo == null)
		{
			return;
		}

		TableDataStatusInfo<int> tableData = TableManager.instance.tableStatusInfo.GetData(charInfo.ID, charInfo.Level);
		if (tableData != null)
		{
			if (NetworkData.UserInfo.instance.GetGoods((WealthType)tableData.reset_status_cost_type) < tableData.reset_status_cost_value)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_BuyGem"));
				return;
			}
		}

		// 씬별 패킷처리
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
			case E_SceneType.PRIVATELOBBY:				// 오우거, 악마성의 입구
			case E_SceneType.ADEVENTURE:				// 어드벤쳐 맵
			case E_SceneType.SEALSTONE:					// 봉인석 챌린지 맵
			case E_SceneType.PERFORM:					//세력쟁탈전
			case E_SceneType.INFERNO:					//지하 지옥 맵
			case E_SceneType.MUTU:						//대장전 맵
				break;
			case E_SceneType.LOBBY:						// 로비 
			case E_SceneType.GUILDLOBBY:				// 길드의 로비
			case E_SceneType.BASE:						// 기지건설 
			case E_SceneType.FIELD:						// 필드맵
				WorldMap_PacketManager.instance.SendPacket(new Request_Hero_Stat_Reset(WorldMap_CM_Protocol.CM_HERO_STAT_RESET));
				break;
		}
	}

	/// <summary>
	/// Shows exactly one of the three lists and gives its tab sprite btn_set_01, the other two
	/// btn_set_02. All six objects are found by fixed paths each time.
	/// </summary>
	private void OnTapDetailInfo(StatusInfoViewTab _tab_type)
	{
		tab_type = _tab_type;

		// 탭 버튼 배경
		Transform DetailBG = transform.Find("DetailStatus/TopInfo_DetailPopup/Tab_DetailInfo");
		Transform SubBG = transform.Find("DetailStatus/TopInfo_DetailPopup/Tab_SubInfo");
		Transform AttrBG = transform.Find("DetailStatus/TopInfo_DetailPopup/Tab_AttrInfo");
		UISprite DetailSprite = DetailBG.GetComponent<UISprite>();
		UISprite SubSprite = SubBG.GetComponent<UISprite>();
		UISprite AttrSprite = AttrBG.GetComponent<UISprite>();

		// 스크롤 리스트
		Transform DetailList = transform.Find("DetailStatus/Scroll View/Grid/StatusInfoItem");
		Transform SubList = transform.Find("DetailStatus/Scroll View/Grid/SubInfo");
		Transform AttrList = transform.Find("DetailStatus/Scroll View/Grid/AttrInfoItem");

		switch (_tab_type)
		{
			case StatusInfoViewTab.DETAIL:
				DetailList.gameObject.SetActive(true);
				SubList.gameObject.SetActive(false);
				AttrList.gameObject.SetActive(false);

				DetailSprite.spriteName = "btn_set_01";
				SubSprite.spriteName = "btn_set_02";
				AttrSprite.spriteName = "btn_set_02";
				break;
			case StatusInfoViewTab.SUB:
				DetailList.gameObject.SetActive(false);
				SubList.gameObject.SetActive(true);
				AttrList.gameObject.SetActive(false);

				DetailSprite.spriteName = "btn_set_02";
				SubSprite.spriteName = "btn_set_01";
				AttrSprite.spriteName = "btn_set_02";
				break;
			case StatusInfoViewTab.ATTR:
				DetailList.gameObject.SetActive(false);
				SubList.gameObject.SetActive(false);
				AttrList.gameObject.SetActive(true);

				DetailSprite.spriteName = "btn_set_02";
				SubSprite.spriteName = "btn_set_02";
				AttrSprite.spriteName = "btn_set_01";
				break;
		}
	}

}
