/*
 * Two scroll quest exchanges: cancel sends a quest ID and gets back the scroll quest list, and use
 * sends an item ID and gets back a BaseItem and one ScQuestData.
 */
using System.Collections.Generic;
using LitJson;

public class REQ_QUEST_SCROLL_CANCEL : REQ_BASE
{
	public REQ_QUEST_SCROLL_CANCEL()
	{
		cmd = WebCmd.QUEST_SCROLL_CANCEL;
	}

	public int QuestID { get; set; }
}

public class RES_QUEST_SCROLL_CANCEL : RES_BASE
{
	public RES_QUEST_SCROLL_CANCEL()
	{
		// Starts empty, so a response without scroll quests holds an empty list, not null.
		ScrollQuestList = new List<ScQuestData> ();
	}

	public List<ScQuestData> ScrollQuestList { get; set; }
}

public class REQ_QUEST_SCROLL_USE : REQ_BASE
{
	public REQ_QUEST_SCROLL_USE()
	{
		cmd = WebCmd.QUEST_SCROLL_USE;
	}

	public int ItemID { get; set; }
}

public class RES_QUEST_SCROLL_USE : RES_BASE
{
	public RES_QUEST_SCROLL_USE()
	{
		// Both members are created, so a response read before it is filled yields objects rather
		// than null.
		this.ItemInfo = new BaseItem ();
		ScrollQuestInfo = new ScQuestData ();
	}

	public BaseItem ItemInfo { get; set; }
	public ScQuestData ScrollQuestInfo { get; set; }
}
