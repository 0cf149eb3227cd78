/*
 * Quest info request with no fields, answered by quest, repeat quest, Achive and scroll quest
 * lists, matching done lists of int IDs, and three reset times.
 */
using System;
using System.Collections.Generic;

public class REQ_QUEST_INFO : REQ_BASE
{
	public REQ_QUEST_INFO()
	{
		cmd = WebCmd.REQUEST_QUEST_INFO;
	}
}

[Serializable]
public class RES_QUEST_INFO : RES_BASE
{
	/// <summary>
	/// All seven lists start empty, so a fresh response reads as having no entries instead of null.
	/// </summary>
	public RES_QUEST_INFO()
	{
		QuestList = new List<QuestData> ();
		QuestDoneList = new List<int> ();
		RepeatQuestList = new List<IValueInfo> ();
		RepeatQuestDoneList = new List<int> ();
		AchiveList = new List<IValueInfo> ();
		AchiveDoneList = new List<int> ();
		ScrollQuestList = new List<ScQuestData> ();
	}

	public List<QuestData> QuestList { get; set; }
	public List<int> QuestDoneList { get; set; }
	public List<IValueInfo> RepeatQuestList { get; set; }
	public List<int> RepeatQuestDoneList { get; set; }
	public List<IValueInfo> AchiveList { get; set; }
	public List<int> AchiveDoneList { get; set; }
	public List<ScQuestData> ScrollQuestList { get; set; }
	/// <summary>
	/// These reset values are DateTime structs and hold DateTime.MinValue until set.
	/// </summary>
	public DateTime ResetHour { get; set; }
	public DateTime ResetDayOfWeek { get; set; }
	public DateTime ResetDay { get; set; }
}
