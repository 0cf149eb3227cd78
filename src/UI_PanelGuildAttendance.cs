/*
 * Runs the guild attendance panel: it shows how many members have checked in, a vertical point
 * gauge with four reward tiers, and the rewards for each tier. Awake registers the open and close
 * events, builds the child paths, wires the buttons and clones one level-range slot per reward
 * table row. EventOpen picks the reward row for the current guild level, stores it in
 * currLevelTableData and fills the panel through SetRewardUI. An info mode lets the user view
 * another level range's rewards; leaving that mode, or reopening the panel, brings back the
 * current level's rewards.
 */
using UnityEngine;
using System.Collections.Generic;

using MMO;

public class UI_PanelGuildAttendance : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string BT_CLOSE = "CloseButton";

	/// <summary>
	/// Filled in Awake: index i is reward tier 0 to 3 and maps to the child "Reward{i+1}"; the
	/// two-dimensional arrays are indexed [tier, reward slot].
	/// </summary>
	private string[] LB_GRADE_DESC = new string[4];
	private string[] LB_GRADE_POINT = new string[4];
	private string LB_ATTEND_NUM = "SpriteAttendNum/Label";
	private string BT_ATTEND = "AttendButton";
    private string BT_ATTEND_INFO = "AttendInfoButton";
    private string PB = "ProgressBar";
	private string[] SPT_POINT = new string[4];
	private string[] SPT_POINT_EFFECT = new string[4];
	private string[,] SPT_REWARD_ICON = new string[4, 4];
	private string[,] LB_REWARD_ICON = new string[4, 4];
	private string SPT_CURR_POINT = "Guage/CurrPoint";
	private string LB_GUILD_EXP = "Sprite/Label";
	private string[,] LB_REWARD_NAME = new string[4, 4];

    /// <summary>
    /// Slot clones in table-row index order; SetAttendInfoSlotLocalText pairs entry i with table
    /// row i.
    /// </summary>
    private List<GameObject> listAttendLevelInfo = new List<GameObject>();
    /// <summary>
    /// Row chosen by EventOpen for the guild's level; OnClick_AttendInfo shows it again when info
    /// mode is left.
    /// </summary>
    private TableDataGuildDailyReward currLevelTableData;
    /// <summary>
    /// True while the level-range reward list is shown; OnClick_AttendInfo flips it and EventOpen
    /// resets it to false.
    /// </summary>
    private bool isShowAttendInfo = false;

	void Awake()
	{
		EventManager.EventObject event_object;

		event_object = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.OPEN_GUILD_ATTENDANCE, gameObject);
		event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

		event_object = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.CLOSE_GUILD_ATTENDANCE, gameObject);
		event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);

		for (int i = 0; i < 4; i++)
		{
			LB_GRADE_DESC[i] = "Reward" + (i + 1).ToString() + "/Label";
			LB_GRADE_POINT[i] = "Reward" + (i + 1).ToString() + "/SpritePoint/Label";
			SPT_POINT[i] = "Guage/Point" + (i + 1).ToString();
			SPT_POINT_EFFECT[i] = SPT_POINT[i] + "/Sprite";
			for (int j = 0; j < 4; j++)
			{
				// For example, i = 1 and j = 2 gives "Reward2/Reward3/SpriteIcon".
				SPT_REWARD_ICON[i, j] = "Reward" + (i + 1).ToString() + "/Reward" + (j + 1).ToString() + "/SpriteIcon";
				LB_REWARD_ICON[i, j] = "Reward" + (i + 1).ToString() + "/Reward" + (j + 1).ToString() + "/LabelValue";
				LB_REWARD_NAME[i, j] = "Reward" + (i + 1).ToString() + "/Reward" + (j + 1).ToString() + "/ItemNameLabel";
			}
		}
		// Created only after the path arrays are filled, since every later lookup uses those
		// paths.
		ui_container = new NGUIContainer(this.transform);
		ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate
		{
			CommonMethod.CreateEventCloseGuildAttendance();
		}));


		// Gray disabled color matches the gray label color EventOpen sets when the button is
		// disabled.
		ui_container.GetNGUI<UIButton>(BT_ATTEND).disabledColor = Color.gray;
		ui_container.GetNGUI<UIButton>(BT_ATTEND).onClick.Add(new EventDelegate(delegate ()
		{
			// Only sends the attendance request; this handler does not change the panel itself.
			if(WorldMap_PacketManager.instance != null)
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Attendance(WorldMap_CM_Protocol.CM_GUILD_MEMBER_ATTENDANCE));
		}));
		ui_container.GetNGUI<UILabel>(LB_GUILD_EXP);
        ui_container.GetNGUI<UIButton>(BT_ATTEND_INFO).onClick.Add(new EventDelegate(OnClick_AttendInfo));

        // Clones the slot template and then destroys it, so this setup can run only once, here in
        // Awake.
        SetAttendInfoSlot();
    }

	/// <summary>
	/// Ignores the event unless its parameter is a RES_GuildAttendDataContainer. The panel is
	/// activated only after a matching reward row is found.
	/// </summary>
	private void EventOpen(EventManager.EventParam param_)
	{
		RES_GuildAttendDataContainer data = param_.param as RES_GuildAttendDataContainer;
		if(data == null) return;

		TableDataGuildDailyReward table_data = null;
		// Takes the first row, in the dictionary's enumeration order, whose guild_maxlevel is at
		// least the guild level; the loop condition stops once a row is found. If no row matches,
		// the method returns and the panel stays as it was.
		Dictionary<int, TableDataGuildDailyReward>.Enumerator enumerator = TableManager.instance.tableDataGuildDailyReward.GetEnumerator();
		while (enumerator.MoveNext() && table_data == null)
		{
			if(enumerator.Current.Value.guild_maxlevel >= GuildData.GuildLevel())
				table_data = enumerator.Current.Value;
		}
		if(table_data == null) return;

        currLevelTableData = table_data;

        ui_container.GetNGUI<UILabel>(BT_ATTEND + "/Label").text = CommonMethod.GetLocalText("IDS_GuildAttend_Get");
        ui_container.GetNGUI<UILabel>(BT_ATTEND_INFO + "/Label").text = CommonMethod.GetLocalText("IDS_Guild_AttandReward_Button");

        // The attend button is enabled when isAttend is true, and its label turns white; otherwise
        // the label turns gray.
        ui_container.GetNGUI<UIButton>(BT_ATTEND).isEnabled = data.guildAttendEntity.isAttend;
		ui_container.GetNGUI<UILabel>(BT_ATTEND + "/Label").color = data.guildAttendEntity.isAttend ? Color.white : Color.gray;
		ui_container.GetNGUI<UILabel>(LB_ATTEND_NUM).text = CommonMethod.GetLocalText("IDS_GuildAttend_Complete", data.guildAttendEntity.memberVisitCnt.ToString(), data.guildAttendEntity.memberCnt.ToString());
		// Progress is a fraction of the top tier's need_point[3]: 50 visit points against 100
		// gives 0.5.
		ui_container.GetNGUI<UIProgressBar>(PB).value = (float)data.guildAttendEntity.memberVisitPoint / (float)table_data.need_point[3];
		gameObject.SetActive(true);

		// The gauge is centered, so its bottom is at minus half its height. With height 200,
		// bottom is -100, and 50 of 100 points puts the current-point marker at -100 + 200 × 0.5 =
		// 0.
		int PROGRESS_BAR_HEIGHT = ui_container.GetNGUI<UISprite>(PB + "/Sprite").height;
		float PROGRESS_BAR_START_POINT_Y = (float)PROGRESS_BAR_HEIGHT * -0.5f;
		for (int i = 0; i < 4; i++)
		{
			// Shows each tier's effect sprite once the guild's visit points reach that tier's
			// need_point.
			ui_container.GetNGUI<UISprite>(SPT_POINT_EFFECT[i]).gameObject.SetActive(table_data.need_point[i] <= data.guildAttendEntity.memberVisitPoint);
		}
		SetRewardUI(table_data);
		ui_container.GetNGUI<UISprite>(SPT_CURR_POINT).transform.localPosition = new Vector3(ui_container.GetNGUI<UISprite>(SPT_CURR_POINT).transform.localPosition.x,
			PROGRESS_BAR_START_POINT_Y + PROGRESS_BAR_HEIGHT * ((float)data.guildAttendEntity.memberVisitPoint / table_data.need_point[3]),
			ui_container.GetNGUI<UISprite>(SPT_CURR_POINT).transform.localPosition.z);
		ui_container.GetNGUI<UILabel>(SPT_CURR_POINT + "/Label").text = data.guildAttendEntity.memberVisitPoint.ToString() + "P";
		ui_container.GetNGUI<UILabel>(LB_GUILD_EXP).text = CommonMethod.GetLocalText("IDS_GuildAttend_info", table_data.reward_exp.ToString());
		// The popup is registered only while the flag is false, so reopening an open panel adds no
		// second popup entry.
		if (SupportManager.instance.IsGuildAttendance == false)
		{
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_ATTENDANCE,
				new EventDelegate(closeEvent), null);
		}
		SupportManager.instance.IsGuildAttendance = true;

        SetAttendInfoSlotLocalText();

        // Reopening while info mode is on restores the attend button and the title, hides the slot
        // table and resets its scale tween to the start.
        if(isShowAttendInfo == true)
        {
            ui_container.GetNGUI<UIButton>(BT_ATTEND).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>("LabelTitle").text = CommonMethod.GetLocalText("IDS_GuildAttend_title");
            ui_container.GetNGUI<UITable>(BT_ATTEND_INFO + "/Table").gameObject.SetActive(false);
            ui_container.GetNGUI<TweenScale>(BT_ATTEND_INFO + "/Table").ResetToBeginning();
            
        }

        isShowAttendInfo = false;
    }

	/// <summary>
	/// Places the four tier markers on the gauge and fills every tier's labels, reward icons,
	/// amounts and names from the given row. EventOpen, a level-slot click and leaving info mode
	/// all call it. Returns on a null row.
	/// </summary>
	private void SetRewardUI(TableDataGuildDailyReward _table_guild_daily_reward)
	{
		if (_table_guild_daily_reward == null) return;

		int PROGRESS_BAR_HEIGHT = ui_container.GetNGUI<UISprite>(PB + "/Sprite").height;
		float PROGRESS_BAR_START_POINT_Y = (float)PROGRESS_BAR_HEIGHT * -0.5f;
		for (int i = 0; i < 4; i++)
		{
			// Markers are spread by need_point[i] / need_point[3]: with height 200 and points 25,
			// 50, 75, 100 they sit at -50, 0, 50 and 100, so tier 4 is at the top.
			ui_container.GetNGUI<UISprite>(SPT_POINT[i]).transform.localPosition = new Vector3(0.0f,
				PROGRESS_BAR_START_POINT_Y + PROGRESS_BAR_HEIGHT * ((float)_table_guild_daily_reward.need_point[i] / _table_guild_daily_reward.need_point[3]), 0.0f);
			ui_container.GetNGUI<UILabel>(SPT_POINT[i] + "/Label").text = _table_guild_daily_reward.need_point[i].ToString();
			ui_container.GetNGUI<UILabel>(LB_GRADE_DESC[i]).text = CommonMethod.GetLocalText("IDS_GuildAttend_point", _table_guild_daily_reward.need_point[i].ToString(), (i + 1).ToString());
			ui_container.GetNGUI<UILabel>(LB_GRADE_POINT[i]).text = _table_guild_daily_reward.need_point[i].ToString() + "P";
			for (int j = 0; j < 4; j++)
			{
				CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_REWARD_ICON[i, j]), GameItem.instance.GetIconSpritePath(_table_guild_daily_reward.reward_type[i, j], _table_guild_daily_reward.reward_id[i, j]));
				ui_container.GetNGUI<UILabel>(LB_REWARD_ICON[i, j]).text = _table_guild_daily_reward.reward_value[i, j].ToString();
				ui_container.GetNGUI<UILabel>(LB_REWARD_NAME[i, j]).text = GameItem.instance.GetItemName((ProductType)_table_guild_daily_reward.reward_type[i, j], _table_guild_daily_reward.reward_id[i, j]);
				// Item names start hidden and are shown only while the reward is pressed.
				ui_container.GetNGUI<UILabel>(LB_REWARD_NAME[i, j]).gameObject.SetActive(false);
            }
		}
	}

	/// <summary>
	/// Calls SupportManager.CloseUI only when the flag shows this panel registered a popup, then
	/// clears the flag.
	/// </summary>
	private void EventClose(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
		if (SupportManager.instance.IsGuildAttendance) {
			SupportManager.instance.CloseUI((int)UI_TYPE.SCENE);
		}
		SupportManager.instance.IsGuildAttendance = false;
	}

    /// <summary>
    /// Callback given to OpenUIPopup: it hides the panel and clears the flag without calling
    /// CloseUI.
    /// </summary>
    private void closeEvent() {
        gameObject.SetActive(false);
        SupportManager.instance.IsGuildAttendance = false;
    }

    /// <summary>
    /// Shows the item name label for tier i, slot j while active is true and hides it when false.
    /// </summary>
    private void PressReward(int i, int j, bool active)
	{
		ui_container.GetNGUI<UILabel>(LB_REWARD_NAME[i, j]).gameObject.SetActive(active);
	}
	/// <summary>
	/// Handler names count from one; for example OnPressReward2_3 passes tier 1, slot 2.
	/// </summary>
	public void OnPressReward1_1() { PressReward(0, 0, true); }
	public void OnPressReward1_2() { PressReward(0, 1, true); }
	public void OnPressReward1_3() { PressReward(0, 2, true); }
	public void OnPressReward1_4() { PressReward(0, 3, true); }
	public void OnPressReward2_1() { PressReward(1, 0, true); }
	public void OnPressReward2_2() { PressReward(1, 1, true); }
	public void OnPressReward2_3() { PressReward(1, 2, true); }
	public void OnPressReward2_4() { PressReward(1, 3, true); }
	public void OnPressReward3_1() { PressReward(2, 0, true); }
	public void OnPressReward3_2() { PressReward(2, 1, true); }
	public void OnPressReward3_3() { PressReward(2, 2, true); }
	public void OnPressReward3_4() { PressReward(2, 3, true); }
	public void OnPressReward4_1() { PressReward(3, 0, true); }
	public void OnPressReward4_2() { PressReward(3, 1, true); }
	public void OnPressReward4_3() { PressReward(3, 2, true); }
	public void OnPressReward4_4() { PressReward(3, 3, true); }
	public void OnReleaseReward1_1() { PressReward(0, 0, false); }
	public void OnReleaseReward1_2() { PressReward(0, 1, false); }
	public void OnReleaseReward1_3() { PressReward(0, 2, false); }
	public void OnReleaseReward1_4() { PressReward(0, 3, false); }
	public void OnReleaseReward2_1() { PressReward(1, 0, false); }
	public void OnReleaseReward2_2() { PressReward(1, 1, false); }
	public void OnReleaseReward2_3() { PressReward(1, 2, false); }
	public void OnReleaseReward2_4() { PressReward(1, 3, false); }
	public void OnReleaseReward3_1() { PressReward(2, 0, false); }
	public void OnReleaseReward3_2() { PressReward(2, 1, false); }
	public void OnReleaseReward3_3() { PressReward(2, 2, false); }
	public void OnReleaseReward3_4() { PressReward(2, 3, false); }
	public void OnReleaseReward4_1() { PressReward(3, 0, false); }
	public void OnReleaseReward4_2() { PressReward(3, 1, false); }
	public void OnReleaseReward4_3() { PressReward(3, 2, false); }
	public void OnReleaseReward4_4() { PressReward(3, 3, false); }

    #region 레벨대별 길드 출석 보상 정보 관련
    /// <summary>
    /// Clones the "item" template once per reward table row under the slot table. Each clone is
    /// named after the row's reference_id, which OnClick_AttendInfoLevelSlot later parses back into
    /// the table key. Rows returning null are skipped.
    /// </summary>
    private void SetAttendInfoSlot()
    {
        TableDataGuildDailyReward table_data = null;
        Transform introSlotTable = ui_container.GetNGUI<UITable>(BT_ATTEND_INFO + "/Table").transform;
        Transform introSlot = ui_container.GetNGUI<UIButton>(BT_ATTEND_INFO + "/Table/item").transform;
        if (introSlotTable == null || introSlot == null) return;

        for (int i = 0; i < TableManager.instance.tableDataGuildDailyReward.GetCount(); i++)
        {
            table_data = TableManager.instance.tableDataGuildDailyReward.GetDataByIndex(i);
            if (table_data != null)
            {
                GameObject slot_intro = NGUITools.AddChild(introSlotTable.gameObject, introSlot.gameObject);
                slot_intro.name = table_data.reference_id.ToString();
                listAttendLevelInfo.Add(slot_intro);

                // Lowers each clone's sprite depth by its index, so later slots draw beneath
                // earlier ones.
                if (slot_intro.GetComponent<UISprite>())
                    slot_intro.GetComponent<UISprite>().depth -= i;

                if (slot_intro.GetComponent<UIButton>())
                {
                    // Delegate bound by method name; its one Transform parameter is the clone
                    // itself, so the handler knows which slot was clicked.
                    EventDelegate ed = new EventDelegate(this, "OnClick_AttendInfoLevelSlot");
                    ed.parameters[0] = new EventDelegate.Parameter();
                    ed.parameters[0].obj = slot_intro.transform;
                    ed.parameters[0].expectedType = typeof(Transform);
                    slot_intro.GetComponent<UIButton>().onClick.Add(ed);
                }
            }
        }
        SetAttendInfoSlotLocalText();
        // The template goes only after all clones exist; Reposition then lays the clones out in
        // the table.
        Destroy(introSlot.gameObject);
        introSlotTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Writes each slot's level range, for example "Lv. 1 - 10 " followed by a localized word.
    /// Called again on every open so the text uses the current language.
    /// </summary>
    private void SetAttendInfoSlotLocalText()
    {
        for (int i = 0; i < listAttendLevelInfo.Count; i++)
        {
            TableDataGuildDailyReward table_data = TableManager.instance.tableDataGuildDailyReward.GetDataByIndex(i);
            if (table_data != null && listAttendLevelInfo[i].transform.Find("Label"))
                listAttendLevelInfo[i].transform.Find("Label").GetComponent<UILabel>().text = string.Format("Lv. {0} - {1} {2}", table_data.guild_level, table_data.guild_maxlevel, CommonMethod.GetLocalText("IDS_System_Chat_Title_004"));
            else
                continue;
        }
    }

    /// <summary>
    /// Turns the slot name back into a reward table key; keys at or below zero are ignored.
    /// </summary>
    void OnClick_AttendInfoLevelSlot(Transform target)
    {
        int index = int.Parse(target.name);
        if (index <= 0) return;
        SetRewardUI(TableManager.instance.tableDataGuildDailyReward.GetData(index));
    }

    /// <summary>
    /// Info mode hides the attend button and swaps the title. Leaving it restores both and redraws
    /// the current level's rewards, replacing any level range shown meanwhile.
    /// </summary>
    public void OnClick_AttendInfo()
    {
        isShowAttendInfo = !isShowAttendInfo;
        if (isShowAttendInfo == true)
        {
            ui_container.GetNGUI<UIButton>(BT_ATTEND).gameObject.SetActive(false);
            ui_container.GetNGUI<UILabel>("LabelTitle").text = CommonMethod.GetLocalText("IDS_Guild_AttandReward_Title");
        }
        else
        {
            ui_container.GetNGUI<UIButton>(BT_ATTEND).gameObject.SetActive(true);
			ui_container.GetNGUI<UILabel>("LabelTitle").text = CommonMethod.GetLocalText("IDS_GuildAttend_title");

            SetRewardUI(currLevelTableData);
			
        }
    }
    #endregion

}
