/*
 * Fills one row of a quest or achievement list from a QuestInfo and handles its button.
 * SetSlotData is the entry point: it clears reward slots spawned earlier, looks up the child
 * widgets, stores the quest and its type, then runs SetSummary, SetReward, SetShortcuts and
 * SetComplete. Each of these reads the daily QuestTable or the AchieveTable depending on that
 * type. Reward icons go into a grid, reusing its existing children and spawning a prefab for the
 * rest; the spawned ones are tracked and destroyed by ClearInfo, which also runs when the row is
 * disabled. The button either claims a finished quest's reward through a server packet or, for
 * unfinished daily quests, jumps to matching content.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_QuestSlot : MonoBehaviour
{
	/// <summary>
	/// One reward entry copied from a table row; QuestReward_Item may overwrite id in place when it
	/// converts item ids.
	/// </summary>
	public class RewardInfo
	{
		public int type { get; set; }

		public int id { get; set; }

		public int count { get; set; }

		public RewardInfo()
		{
			this.type = 0;
			this.id = 0;
			this.count = 0;
		}

		public RewardInfo(int _type, int _id, int _count)
		{
			this.type = _type;
			this.id = _id;
			this.count = _count;
		}
	}

	public GameObject obj_summary;

	public GameObject obj_shortcuts;

	public GameObject obj_complete;

	private UISprite spt_questIcon;

	private UILabel lbl_title;

	private UILabel lbl_discription;

	private UILabel lbl_count;

	private UILabel lbl_title_complete;

	private UILabel lbl_shortcuts;

	private UISprite spt_shortcuts;

	private UIScrollView scroll;

	private UIGrid grid;

	private const int MAX_ITEM = 3;

	/// <summary>
	/// Filled by InitSlot with three x offsets stepping left by half a grid cell: with cellWidth
	/// 100 they are 0, -50 and -100.
	/// </summary>
	private Vector3[] arrItemStartPos;

	/// <summary>
	/// Reward slots created from the prefab. Children that already sat in the grid are reused but
	/// not listed here, so ClearInfo destroys only these.
	/// </summary>
	private List<GameObject> listItemSlots = new List<GameObject>();

	public QuestType eQuestType;

	public QuestInfo questInfo;

	/// <summary>
	/// Title tints indexed by the table's title_color, index 4 being white; a value of MAX_COLOR or
	/// more leaves the label's colour unchanged.
	/// </summary>
	private Color32[] colorTitle;

	private int MAX_COLOR = 5;

	private const string BG_PATH_SHORTCUT = "btn_regular_04";

	private const string BG_PATH_REWARD = "btn_regular_02";

	private const string REWARD_SLOT_PATH = "Prefabs/OutGame/Quest/Reward_slot_FX";

	private void OnDisable()
	{
		// Spawned reward slots are removed whenever the row is disabled, so a reused row starts
		// empty.
		this.ClearInfo();
	}

	/// <summary>
	/// Runs on every SetSlotData, before any setter reads the labels. Scroll view and grid are
	/// looked up once; the other widgets, the offsets and the colours are rebuilt on each call.
	/// </summary>
	public void InitSlot()
	{
		if (this.scroll == null)
		{
			this.scroll = base.transform.Find("ListSlots/ScrollView").GetComponent<UIScrollView>();
		}
		if (this.grid == null)
		{
			this.grid = base.transform.Find("ListSlots/ScrollView/Grid").GetComponent<UIGrid>();
		}
		this.arrItemStartPos = new Vector3[3];
		this.arrItemStartPos[0] = Vector3.zero;
		Vector3 secondPos = this.arrItemStartPos[0];
		secondPos.x = secondPos.x - this.grid.cellWidth * 0.5f;
		this.arrItemStartPos[1] = secondPos;
		Vector3 thirdPos = this.arrItemStartPos[1];
		thirdPos.x = thirdPos.x - this.grid.cellWidth * 0.5f;
		this.arrItemStartPos[2] = thirdPos;
		this.colorTitle = new Color32[this.MAX_COLOR];
		this.colorTitle[0] = new Color32(byte.MaxValue, 123, 109, byte.MaxValue);
		this.colorTitle[1] = new Color32(173, 198, byte.MaxValue, byte.MaxValue);
		this.colorTitle[2] = new Color32(byte.MaxValue, 227, 129, byte.MaxValue);
		this.colorTitle[3] = new Color32(175, byte.MaxValue, 169, byte.MaxValue);
		this.colorTitle[4] = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		this.spt_questIcon = this.obj_summary.transform.Find("spt_questicon").GetComponent<UISprite>();
		this.lbl_title = this.obj_summary.transform.Find("lbl_title").GetComponent<UILabel>();
		this.lbl_discription = this.obj_summary.transform.Find("lbl_discription").GetComponent<UILabel>();
		this.lbl_count = this.obj_summary.transform.Find("lbl_count").GetComponent<UILabel>();
		this.lbl_title_complete = this.obj_complete.transform.Find("lbl_title").GetComponent<UILabel>();
		this.lbl_shortcuts = this.obj_shortcuts.transform.Find("lbl_title").GetComponent<UILabel>();
		this.spt_shortcuts = this.obj_shortcuts.transform.Find("spt_bg").GetComponent<UISprite>();
	}

	public void SetSlotData(QuestInfo _quest, QuestType _type = QuestType.DAILY)
	{
		// A null quest leaves the row showing its previous content.
		if (_quest == null)
		{
			LogMgr.Log(LogEnum.Default, "Inven Item Null", new object[0]);
			return;
		}
		// ClearInfo runs before InitSlot; on the very first call grid and scroll are still null,
		// which ClearInfo checks for.
		this.ClearInfo();
		this.InitSlot();
		this.eQuestType = _type;
		this.questInfo = _quest;
		// Order matters: SetSummary writes the count label, then SetComplete may overwrite it to
		// full for rewarded quests.
		this.SetSummary(this.eQuestType);
		this.SetReward(this.eQuestType);
		this.SetShortcuts(this.eQuestType);
		this.SetComplete(this.eQuestType);
	}

	public void SetSummary(QuestType eType)
	{
		if (this.questInfo == null)
		{
			return;
		}
		if (eType == QuestType.DAILY)
		{
			if (this.spt_questIcon != null)
			{
				string spriteName = this.spt_questIcon.spriteName;
				// The icon keeps its sprite name and only its last part is swapped for the table's
				// icon id.
				int iconID = this.questInfo.QuestTable.iconID;
				spriteName = CommonMethod.ChangeSpriteName_Last(spriteName, iconID.ToString());
				this.spt_questIcon.spriteName = spriteName;
			}
			if (TableManager.instance != null && this.questInfo.QuestTable.localize_title.Length > 0)
			{
				this.lbl_title.text = CommonMethod.GetQuestLocalText(this.questInfo.QuestTable.localize_title);
			}
			if (this.questInfo.QuestTable.title_color < this.MAX_COLOR)
			{
				this.lbl_title.color = this.colorTitle[this.questInfo.QuestTable.title_color];
			}
			if (TableManager.instance != null && this.questInfo.QuestTable.localize_description.Length > 0)
			{
				string description = CommonMethod.GetQuestLocalText(this.questInfo.QuestTable.localize_description);
				int countCondition = this.questInfo.QuestTable.count_condition;
				// Daily descriptions fill the [n1] placeholder with the target count; achievements
				// use desc_local_value instead.
				description = description.Replace("[n1]", countCondition.ToString());
				this.lbl_discription.text = description;
			}
			if (this.lbl_count && this.questInfo.QuestTable.count_condition > 0)
			{
				this.lbl_count.enabled = true;
				// Progress is capped at the target: CurCount 12 with count_condition 10 shows
				// "10/10", while CurCount 3 shows "3/10".
				if (this.questInfo.CurCount > this.questInfo.QuestTable.count_condition)
				{
					this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.QuestTable.count_condition) + "/" + CommonMethod.GetCommaText(this.questInfo.QuestTable.count_condition);
				}
				else
				{
					this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.CurCount) + "/" + CommonMethod.GetCommaText(this.questInfo.QuestTable.count_condition);
				}
			}
			else
			{
				// With no count target the label is disabled; a later quest with a target
				// enables it again.
				this.lbl_count.enabled = false;
			}
		}
		else if (eType == QuestType.ACHIVEMENTS)
		{
			// Same steps as the daily branch, read from AchieveTable.
			if (this.spt_questIcon != null)
			{
				string spriteName = this.spt_questIcon.spriteName;
				int iconID = this.questInfo.AchieveTable.iconID;
				spriteName = CommonMethod.ChangeSpriteName_Last(spriteName, iconID.ToString());
				this.spt_questIcon.spriteName = spriteName;
			}
			if (TableManager.instance != null && this.questInfo.AchieveTable.localize_title.Length > 0)
			{
				this.lbl_title.text = CommonMethod.GetQuestLocalText(this.questInfo.AchieveTable.localize_title);
			}
			if (this.questInfo.AchieveTable.title_color < this.MAX_COLOR)
			{
				this.lbl_title.color = this.colorTitle[this.questInfo.AchieveTable.title_color];
			}
			if (TableManager.instance != null && this.questInfo.AchieveTable.localize_description.Length > 0)
			{
				string description = CommonMethod.GetQuestLocalText(this.questInfo.AchieveTable.localize_description);
				int descValue = this.questInfo.AchieveTable.desc_local_value;
				description = description.Replace("[n1]", descValue.ToString());
				this.lbl_discription.text = description;
			}
			if (this.lbl_count && this.questInfo.AchieveTable.count_condition > 0)
			{
				this.lbl_count.enabled = true;
				if (this.questInfo.CurCount > this.questInfo.AchieveTable.count_condition)
				{
					this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.AchieveTable.count_condition) + "/" + CommonMethod.GetCommaText(this.questInfo.AchieveTable.count_condition);
				}
				else
				{
					this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.CurCount) + "/" + CommonMethod.GetCommaText(this.questInfo.AchieveTable.count_condition);
				}
			}
			else
			{
				this.lbl_count.enabled = false;
			}
		}
	}

	public void SetReward(QuestType eType)
	{
		if (this.questInfo == null)
		{
			return;
		}
		// Up to three entries, one per reward column of the table row, kept in column order.
		List<UI_QuestSlot.RewardInfo> list = new List<UI_QuestSlot.RewardInfo>();
		if (eType == QuestType.DAILY)
		{
			if (this.questInfo.QuestTable != null)
			{
				// A column counts when its type is 0 or more and its id positive, so an id of 0
				// marks an empty column; all six checks follow this rule.
				if (this.questInfo.QuestTable.reward1_type >= 0 && this.questInfo.QuestTable.reward1_id > 0)
				{
					list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.QuestTable.reward1_type, this.questInfo.QuestTable.reward1_id, this.questInfo.QuestTable.reward1_conunt));
				}
				if (this.questInfo.QuestTable.reward2_type >= 0 && this.questInfo.QuestTable.reward2_id > 0)
				{
					list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.QuestTable.reward2_type, this.questInfo.QuestTable.reward2_id, this.questInfo.QuestTable.reward2_conunt));
				}
				if (this.questInfo.QuestTable.reward3_type >= 0 && this.questInfo.QuestTable.reward3_id > 0)
				{
					list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.QuestTable.reward3_type, this.questInfo.QuestTable.reward3_id, this.questInfo.QuestTable.reward3_conunt));
				}
			}
		}
		else if (eType == QuestType.ACHIVEMENTS && this.questInfo.AchieveTable != null)
		{
			if (this.questInfo.AchieveTable.reward1_type >= 0 && this.questInfo.AchieveTable.reward1_id > 0)
			{
				list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.AchieveTable.reward1_type, this.questInfo.AchieveTable.reward1_id, this.questInfo.AchieveTable.reward1_conunt));
			}
			if (this.questInfo.AchieveTable.reward2_type >= 0 && this.questInfo.AchieveTable.reward2_id > 0)
			{
				list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.AchieveTable.reward2_type, this.questInfo.AchieveTable.reward2_id, this.questInfo.AchieveTable.reward2_conunt));
			}
			if (this.questInfo.AchieveTable.reward3_type >= 0 && this.questInfo.AchieveTable.reward3_id > 0)
			{
				list.Add(new UI_QuestSlot.RewardInfo(this.questInfo.AchieveTable.reward3_type, this.questInfo.AchieveTable.reward3_id, this.questInfo.AchieveTable.reward3_conunt));
			}
		}
		// With no rewards the grid is left alone; slots spawned earlier were already removed by
		// ClearInfo.
		if (list.Count > 0)
		{
			this.QuestReward_Item(list);
		}
	}

	private void QuestReward_Item(List<UI_QuestSlot.RewardInfo> _infoData)
	{
		// Nothing is shown unless UI_QuestListAll reports IsAchievement as true, and that holds
		// for daily rows too.
		if (_infoData == null || _infoData.Count == 0 || !UI_QuestListAll.instance.IsAchievement)
		{
			return;
		}
		base.gameObject.SetActive(true);
		for (int i = 0; i < _infoData.Count; i++)
		{
			int type = _infoData[i].type;
			if (type == 1)
			{
				// For type 1 the id goes through Convert_BaseInfoItem, where -1 means no
				// conversion and the table id is kept; a converted id is written back into the
				// list entry.
				int convertedId = GlobalUtil.Convert_BaseInfoItem(_infoData[i].id.ToString());
				if (convertedId != -1)
				{
					_infoData[i].id = convertedId;
				}
			}
			// Grid child i is reused when present; when the lookup yields null a new slot is
			// instantiated from the prefab and tracked.
			Transform child = this.grid.GetChild(i);
			if (child != null)
			{
				child.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), this.questInfo.QuestID, false, "UI");
			}
			else
			{
				GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Reward_slot_FX", false, false) as GameObject;
				if (slotPrefab != null)
				{
					GameObject slot = NGUITools.AddChild(this.grid.gameObject, slotPrefab);
					if (slot != null)
					{
						slot.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), this.questInfo.QuestID, false, "UI");
						this.listItemSlots.Add(slot);
					}
				}
			}
		}
		// After scaling and repositioning, the scroll view is reset so the row starts at its first
		// reward.
		this.grid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		this.grid.Reposition();
		this.scroll.ResetPosition();
	}

	private void ClearInfo()
	{
		if (this.listItemSlots != null)
		{
			for (int i = 0; i < this.listItemSlots.Count; i++)
			{
				if (this.listItemSlots != null)
				{
					// Each slot is moved out of the grid before Destroy, which only takes effect
					// at the end of the frame; left in place, the Reposition below and the next
					// GetChild lookups would still count it.
					this.listItemSlots[i].transform.parent = this.scroll.gameObject.transform.parent;
					UnityEngine.Object.Destroy(this.listItemSlots[i]);
				}
			}
			this.listItemSlots.Clear();
		}
		if (this.grid != null)
		{
			this.grid.Reposition();
		}
		if (this.scroll != null)
		{
			this.scroll.ResetPosition();
		}
		// The panel is looked up on this object; when there is none the refresh is skipped.
		UIPanel panel = base.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.Refresh();
		}
	}

	public void SetShortcuts(QuestType eType)
	{
		if (this.questInfo == null)
		{
			return;
		}
		// A complete but unclaimed quest shows the claim button, while a claimed or incomplete one
		// hides it. The label and sprite are set for every complete quest, even when the button is
		// then hidden.
		if (this.questInfo.Complete)
		{
			this.lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
			this.spt_shortcuts.spriteName = "btn_regular_02";
			if (!this.questInfo.Reward)
			{
				this.obj_shortcuts.gameObject.SetActive(true);
			}
			else
			{
				this.obj_shortcuts.gameObject.SetActive(false);
			}
		}
		else if (!this.questInfo.Complete)
		{
			this.obj_shortcuts.gameObject.SetActive(false);
		}
	}

	public void SetComplete(QuestType eType)
	{
		if (this.questInfo == null)
		{
			return;
		}
		if (eType == QuestType.DAILY)
		{
			this.lbl_title_complete.text = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Complete");
		}
		else if (eType == QuestType.ACHIVEMENTS)
		{
			this.lbl_title_complete.text = CommonMethod.GetLocalText("SysMsg_Achievement_Complete");
		}
		// A claimed reward forces the count label to full ("10/10" for a target of 10) and shows
		// the completion overlay.
		if (this.questInfo.Reward)
		{
			if (eType == QuestType.DAILY)
			{
				if (this.lbl_count && this.questInfo.QuestTable.count_condition > 0)
				{
					this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.QuestTable.count_condition) + "/" + CommonMethod.GetCommaText(this.questInfo.QuestTable.count_condition);
				}
			}
			else if (eType == QuestType.ACHIVEMENTS && this.lbl_count && this.questInfo.AchieveTable.count_condition > 0)
			{
				this.lbl_count.text = CommonMethod.GetCommaText(this.questInfo.AchieveTable.count_condition) + "/" + CommonMethod.GetCommaText(this.questInfo.AchieveTable.count_condition);
			}
			this.obj_complete.gameObject.SetActive(true);
		}
		else
		{
			this.obj_complete.gameObject.SetActive(false);
		}
	}

	public void OnShortcuts()
	{
		if (this.questInfo == null)
		{
			return;
		}
		// Claimed quests ignore the button, complete ones claim, and only unfinished quests go on
		// to the shortcuts.
		if (this.questInfo.Reward)
		{
			return;
		}
		if (this.questInfo.Complete && !this.questInfo.Reward)
		{
			this.SendPacket_RewardQuest();
			return;
		}
		if (UI_Shortcut_MMO.instance == null)
		{
			return;
		}
		if (this.eQuestType == QuestType.DAILY)
		{
			// Daily rows jump only when the table gives a scene name, but the destination comes
			// from questType, not the name. Types other than 1, 5, 6, 7 and 8 open nothing, and
			// the warning is logged on every jump.
			if (this.questInfo.QuestTable.sceneName.Length > 0)
			{
				switch (this.questInfo.QuestTable.questType)
				{
				case 1:
					UI_Shortcut_MMO.instance.OnClickStory();
					break;
				case 5:
					UI_Shortcut_MMO.instance.OnClickColosseum();
					break;
				case 6:
					UI_Shortcut_MMO.instance.OnClickSealedMemory();
					break;
				case 7:
					UI_Shortcut_MMO.instance.OnClickWayOfTraning();
					break;
				case 8:
					UI_Shortcut_MMO.instance.OnClickProminenceHell();
					break;
				}
				LogMgr.LogWarning(LogEnum.Default, "[Error]씬이름으로 읽는 구조는 없어짐 기획이랑 enum 맞춰야함", new object[0]);
				return;
			}
		}
		else
		{
			// Achievements have no shortcut.
			if (this.eQuestType == QuestType.ACHIVEMENTS)
			{
				return;
			}
		}
	}

	public void SendPacket_RewardQuest()
	{
		// While a reply is pending the click is dropped, so one claim is not sent twice; the flag
		// is set before sending, and this code does not clear it.
		if (UI_QuestListAll.instance.GetWaitResponseServer())
		{
			return;
		}
		// Uses the quest's own type, not the type passed to SetSlotData.
		switch (this.questInfo.eQuestType)
		{
		case QuestType.ACHIVEMENTS:
			// Claims are sent only from the lobby, guild lobby, base and field scenes; elsewhere
			// nothing is sent and the wait flag stays unset.
			switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
			{
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
			case E_SceneType.FIELD:
				UI_QuestListAll.instance.SetWaitResponseServer(true);
				WorldMap_PacketManager.instance.SendPacket(new global::MMO.Request_Achievement_Complete(global::MMO.WorldMap_CM_Protocol.CM_ACHIEVEMENT_REWARD, this.questInfo.QuestID));
				break;
			}
			break;
		case QuestType.DAILY:
			switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
			{
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
			case E_SceneType.FIELD:
				UI_QuestListAll.instance.SetWaitResponseServer(true);
				WorldMap_PacketManager.instance.SendPacket(new global::MMO.Request_DailyQuest_Complete(global::MMO.WorldMap_CM_Protocol.CM_DAILY_QUEST_REWARD, this.questInfo.QuestID));
				break;
			}
			break;
		}
	}
}
