/*
 * Quest grade reset request naming a quest ID; the response returns the quest ID, grade, reset
 * count, and gold, crystal and cash values.
 */
using System;

public class REQ_QUEST_GRADE_RESET : REQ_BASE
{
	public REQ_QUEST_GRADE_RESET()
	{
		cmd = WebCmd.REQUEST_QUEST_GRADE_RESET;
	}

	public int QuestID { get; set; }
}

[Serializable]
public class RES_QUEST_GRADE_RESET : RES_BASE
{
	public RES_QUEST_GRADE_RESET()
	{
	}

	public int QuestID { get; set; }
	public int QuestGrade { get; set; }
	public int ResetCount { get; set; }
	public long Gold { get; set; }
	public long Crystal { get; set; }
	public long Cash { get; set; }
}
