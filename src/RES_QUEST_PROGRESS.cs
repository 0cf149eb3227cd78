/*
 * Quest progress request with title type, quest ID and NPC ID; the response returns a quest ID and
 * an Accepted flag that starts false.
 */
using System;

public class REQ_QUEST_PROGRESS : REQ_BASE
{
	public REQ_QUEST_PROGRESS()
	{
		cmd = WebCmd.REQUEST_QUEST_PROGRESS;
	}

	public int TitleType { get; set; }
	public int QuestID { get; set; }
	public int NPCID { get; set; }
}

[Serializable]
public class RES_QUEST_PROGRESS : RES_BASE
{
	public RES_QUEST_PROGRESS()
	{
		Accepted = false;
	}

	public int QuestID { get; set; }
	public bool Accepted { get; set; }
}
