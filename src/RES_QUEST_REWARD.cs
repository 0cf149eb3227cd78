/*
 * Quest reward request with quest type and ID, NPC ID and next quest; the response returns gold,
 * crystal, a character, reward items and equipment, and an OpenMakeItem flag.
 */
using System;
using System.Collections.Generic;

public class REQ_QUEST_REWARD : REQ_BASE
{
	public REQ_QUEST_REWARD()
	{
		cmd = WebCmd.REQUEST_QUEST_REWARD;
	}

	public int QuestType { get; set; }
	public int QuestID { get; set; }
	public int NpcID { get; set; }
	public int NextQuest { get; set; }
}

[Serializable]
public class RES_QUEST_REWARD : RES_BASE
{
	/// <summary>
	/// No list is created here, so RewardItem and RewardEquip are null until assigned.
	/// </summary>
	public RES_QUEST_REWARD()
	{
	}

	public int QuestID { get; set; }
	public int QuestType { get; set; }
	public long Gold { get; set; }
	public long Crystal { get; set; }
	public CharacterStatus Character { get; set; }
	public List<BaseItem> RewardItem { get; set; }
	public List<BaseEquipItem> RewardEquip { get; set; }
	public bool OpenMakeItem { get; set; }
}
