/*
 * Defines one mail entry, PostData, and a post box query: the request names a box type and a
 * FromNum value, and the response returns entries, a limit and counts per int key.
 */
using System;
using System.Collections.Generic;

public class PostData
{
	/// <summary>
	/// Both item lists start empty, so a post without items holds empty lists rather than null.
	/// </summary>
	public PostData()
	{
		ItemList = new List<BaseItem> ();
		ItemInfos = new List<BaseEquipItem> ();
	}

	public long ID { get; set; }
	public string Name { get; set; }
	public string GuildName { get; set; }
	public int Type { get; set; }
	public int CharacterID { get; set; }
	public int MessageType { get; set; }
	public string Message { get; set; }
	public bool IsRead { get; set; }
	public List<BaseItem> ItemList { get; set; }
	public List<BaseEquipItem> ItemInfos { get; set; }
	public DateTime ReceiveDate { get; set; }
}

public class REQ_POST_BOX_INFO : REQ_BASE
{
	public REQ_POST_BOX_INFO()
	{
		cmd = WebCmd.REQUEST_POST_BOX_INFO;
	}

	public PostBoxType BoxType { get; set; }
	public int FromNum { get; set; }
}

[Serializable]
public class RES_POST_BOX_INFO : RES_BASE
{
	public RES_POST_BOX_INFO()
	{
		PostList = new List<PostData> ();
	}

	public List<PostData> PostList { get; set; }
	public int PostLimit { get; set; }
	/// <summary>
	/// Not created in the constructor, so unlike PostList it is null until assigned.
	/// </summary>
	public Dictionary <int, int> PostCount { get; set; }
}
