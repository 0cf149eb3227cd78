/*
 * Quest accept request with quest type, quest ID and NPC ID; the response returns a quest ID.
 */
using System;

public class REQ_QUEST_ACCEPT : REQ_BASE
{
	public REQ_QUEST_ACCEPT()
	{
		cmd = WebCmd.REQUEST_QUEST_ACCEPT;
	}

	public int QuestType{ get; set;}
	public int QuestID { get; set; }
	public int NPCID { get; set; }
}

[Serializable]
public class RES_QUEST_ACCEPT : RES_BASE
{
	public RES_QUEST_ACCEPT()
	{
	}

	public int QuestID { get; set; }
}
