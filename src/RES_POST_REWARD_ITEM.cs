/*
 * Request naming a post box type and post IDs under REQUEST_POST_REWARD_ITEM; the response returns
 * a character, received items and equipment, a post list and a limit.
 */
using System;
using System.Collections.Generic;

public class REQ_POST_REWARD_ITEM : REQ_BASE
{
	public REQ_POST_REWARD_ITEM()
	{
		cmd = WebCmd.REQUEST_POST_REWARD_ITEM;
	}

	public PostBoxType BoxType { get; set; }
	public List<long> PostIDs { get; set; }
}

[Serializable]
public class RES_POST_REWARD_ITEM : RES_BASE
{
	/// <summary>
	/// ItemList and EquipItems start empty, while PostList and Character stay null until assigned.
	/// </summary>
	public RES_POST_REWARD_ITEM()
	{
		ItemList = new List<BaseItem> ();
		EquipItems = new List<BaseEquipItem> ();
	}

	public CharacterStatus Character { get; set; }
	public List<BaseItem> ItemList { get; set; }
	public List<BaseEquipItem> EquipItems { get; set; }
	public List<PostData> PostList { get; set; }
	public int PostLimit { get; set; }
}
