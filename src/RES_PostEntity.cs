/*
 * Holds one mailbox post as a serializable record, built either empty or from a CSPACKET_POST_INFO
 * packet. The packet constructor copies the sender, post type, text index, message, attached item
 * and read flag. It converts the expiry from Unix seconds and stamps regDate with the receipt time
 * in UTC, leaving the send, guild and character fields zero or empty. Set afterwards swaps in the
 * message from a Receive_Post_Read packet and changes nothing else.
 */
using System;

[Serializable]
public class RES_PostEntity : RES_BASEEntity
{
	//----------------------------------------------------------
	//						Properties
	//----------------------------------------------------------
	#region Properties

	// post_idx
	public long postIdx
	{
		get; set;
	}

	// send_idx
	public long sendIdx
	{
		get; set;
	}

	// sender_nickname
	public string senderNick
	{
		get; set;
	}

	// sender_char_type
	public int senderCharType
	{
		get; set;
	}

	// guild_idx
	public long guildIdx
	{
		get; set;
	}

	// guild_name
	public string guildName
	{
		get; set;
	}

	// guild_mark_id
	public int guildMarkId
	{
		get; set;
	}

	// char_id
	public int charId
	{
		get; set;
	}

	// post_type
	public short postType
	{
		get; set;
	}

	// post_text_idx
	public short postTextIdx
	{
		get; set;
	}

	// message
	public string message
	{
		get; set;
	}

	// reg_date
	public DateTime regDate
	{
		get; set;
	}

	// expire_date
	public DateTime expireDate
	{
		get; set;
	}

	// item_type
	public short itemType
	{
		get; set;
	}

	// item_id
	public int itemId
	{
		get; set;
	}

	// item_value
	public int itemValue
	{
		get; set;
	}

	// post_read
	public short postRead
	{
		get; set;
	}

	public bool isNew
	{
		get; set;
	}

	#endregion

	/// <summary>
	/// Every string starts as string.Empty rather than null and both dates as DateTime.MinValue, so
	/// code reading a fresh entity never meets a null reference.
	/// </summary>
	public RES_PostEntity()
	{
		postIdx = 0;
		sendIdx = 0;
		senderNick = string.Empty;
		senderCharType = 0;
		guildIdx = 0;
		guildName = string.Empty;
		guildMarkId = 0;
		charId = 0;
		postType = 0;
		postTextIdx = 0;
		message = string.Empty;
		expireDate = DateTime.MinValue;
		regDate = DateTime.MinValue;
		itemType = 0;
		itemId = 0;
		itemValue = 0;
		postRead = 0;

		isNew = false;
	}

	// constructor
	public RES_PostEntity( MMO.CSPACKET_POST_INFO mmo_packet_)
	{
		postIdx = (long)mmo_packet_.nPostIdx;
		sendIdx = 0;
		// string.Copy throws ArgumentNullException when the packet's nickname or message is null.
		senderNick = string.Copy(mmo_packet_.wstrSendernickName);
		senderCharType = (int)mmo_packet_.nSenderCharType;
		guildIdx = 0;
		guildName = string.Empty;
		guildMarkId = 0;
        charId = 0;
		postType = mmo_packet_.nPostType;
		postTextIdx = mmo_packet_.nPostTextIdx;
		message = string.Copy(mmo_packet_.wstrMessage);
		// Converts Unix seconds counted from the epoch: 0 gives the epoch itself and 3600 gives
		// one hour past it. The result has DateTimeKind.Unspecified.
		expireDate = new DateTime(1970, 1, 1).AddSeconds(mmo_packet_.nExpireDateUnix);
		regDate = DateTime.UtcNow;
		itemType = (short)mmo_packet_.nItemType;
		itemId = (int)mmo_packet_.nItemID;
		itemValue = (int)mmo_packet_.nItemValue;
		postRead = mmo_packet_.nPostRead;

		isNew = false;
	}

	/// <summary>
	/// The read packet's sInfo.wstrFullMessage is assigned without string.Copy, so a null here is
	/// stored rather than thrown on.
	/// </summary>
	public void Set(MMO.Receive_Post_Read mmo_packet_)
	{
		message = mmo_packet_.sInfo.wstrFullMessage;
	}

	~RES_PostEntity()
	{
		postIdx = 0;
		sendIdx = 0;
		senderNick = string.Empty;
		senderCharType = 0;
		guildIdx = 0;
		guildName = string.Empty;
		guildMarkId = 0;
		charId = 0;
		postType = 0;
		postTextIdx = 0;
		message = string.Empty;
		regDate = DateTime.MinValue;
		expireDate = DateTime.MinValue;
		itemType = 0;
		itemId = 0;
		itemValue = 0;
		postRead = 0;

		isNew = false;
	}
}
