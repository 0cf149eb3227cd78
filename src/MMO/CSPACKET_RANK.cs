/*
 * Decodes fixed-layout leaderboard rows for characters, combat characters, guilds and guild wars
 * from a byte array that holds one row starting at index zero. Each constructor keeps a local
 * offset, reads a field at it with an explicit width taken from the _Rank size constants, then
 * advances by that width. Names come from fixed-width Unicode slots and are cut at their first
 * NUL.
 */
using UnityEngine;

namespace MMO {
///////////////////////////////////////////////
public struct CSPACKET_RANK_CHARACTER_INFO
{
	public ushort nRank;
	public ulong nUserID;
	public ulong nTotalExp;
	public ulong nScore;
	public string wstrNickName;
	public string wstrGuildName;

	/// <summary>
	/// The offset is passed by value, so the reader can't move it. Every read is followed by offset
	/// += size; leaving one out would make the next field re-read the same bytes.
	/// </summary>
	public CSPACKET_RANK_CHARACTER_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._RankUInt16Size;
		nRank = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		// size is set once and reused for the three consecutive 64-bit fields, so the nickname
		// starts at _RankUInt16Size + 3 × _RankUInt64Size.
		size = Packet_Encoder._RankUInt64Size;
		nUserID    = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nTotalExp  = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nScore     = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankNickNameSize;
		wstrNickName   = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		// Keeps the text before the first NUL: a decoded "Hero\0\0…" gives IndexOf 4 and so
		// "Hero". The slot must contain a NUL; with none, IndexOf returns -1 and Substring throws
		// ArgumentOutOfRangeException.
		wstrNickName   = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
		// The step is the whole slot size, not the trimmed length, so the guild name starts at a
		// fixed place.
		offset += size;

		size = Packet_Encoder._RankGuildNameSize;
		wstrGuildName  = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrGuildName  = wstrGuildName.Substring(0, wstrGuildName.IndexOf('\0'));
		offset += size;
	}

	/// <summary>
	/// The nickname becomes string.Empty rather than null, so length checks on a cleared row don't
	/// throw.
	/// </summary>
	public void Init()
	{
		nRank = 0;
		nUserID = 0;
		nTotalExp = 0;
		nScore = 0;
		wstrNickName = string.Empty;
	}
};//

///////////////////////////////////////////////

public struct CSPACKET_RANK_CHARACTER_ALL_INFO
{
	public ushort nRank;
	public ulong nUserID;
	public uint nCharacterType;
	public ulong nTotalExp;
	public ulong nScore;
	public string wstrNickName;
	public string wstrGuildName;

	/// <summary>
	/// Same layout as the plain character row, except that a 32-bit character type sits between
	/// user id and total experience. This shifts both names by _RankUInt32Size.
	/// </summary>
	public CSPACKET_RANK_CHARACTER_ALL_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._RankUInt16Size;
		nRank = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt64Size;
		nUserID = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt32Size;
		nCharacterType = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		// size has to go back to the 64-bit width after the 32-bit read; otherwise total
		// experience and score would be read short and every later offset would drift.
		size = Packet_Encoder._RankUInt64Size;
		nTotalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nScore = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankNickNameSize;
		wstrNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
		offset += size;

		size = Packet_Encoder._RankGuildNameSize;
		wstrGuildName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrGuildName = wstrGuildName.Substring(0, wstrGuildName.IndexOf('\0'));
		offset += size;
	}

	public void Init()
	{
		nRank = 0;
		nUserID = 0;
		nCharacterType = 0;
		nTotalExp = 0;
		nScore = 0;
		wstrNickName = string.Empty;
		wstrGuildName = string.Empty;
	}
};//
///////////////////////////////////////////////
public struct CSPACKET_RANK_COMBAT_CHARACTER_INFO
{
	public ushort nRank;
	public ulong nUserID;
	public ulong nTotalExp;
	public ulong nScore;
	public string wstrNickName;
	public string wstrGuildName;
	public byte nCombatGrade;

	/// <summary>
	/// Same leading layout as the plain character row, with one combat grade byte appended after
	/// the guild name slot.
	/// </summary>
	public CSPACKET_RANK_COMBAT_CHARACTER_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._RankUInt16Size;
		nRank = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt64Size;
		nUserID = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nTotalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nScore = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankNickNameSize;
		wstrNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
		offset += size;

		size = Packet_Encoder._RankGuildNameSize;
		wstrGuildName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrGuildName = wstrGuildName.Substring(0, wstrGuildName.IndexOf('\0'));
		offset += size;

		// GetByte takes no width, so size here only drives the offset step.
		size = Packet_Encoder._ByteSize;
		nCombatGrade = Packet_Encoder.GetByte(offset, packet);
		offset += size;
	}

	public void Init()
	{
		nRank = 0;
		nUserID = 0;
		nTotalExp = 0;
		nScore = 0;
		wstrNickName = string.Empty;
		nCombatGrade = 0;
	}
};//
///////////////////////////////////////////////

public struct CSPACKET_RANK_GUILD_INFO
{
	public ushort nRank;
	public ulong nGuildId;
	public ulong nGuildExp;
	public uint nGuildMark;
	public string wstrGuildName;
	public string wstrNickName;
	public ushort nMemberQty;
	public ushort nMemberMaxQty;
	public ulong nScore;

	/// <summary>
	/// Guild rows put the guild name slot before the nickname slot, the reverse of the character
	/// rows, and read two 16-bit member counts before a 64-bit score.
	/// </summary>
	public CSPACKET_RANK_GUILD_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._RankUInt16Size;
		nRank = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt64Size;
		nGuildId  = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nGuildExp  = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt32Size;
		nGuildMark  = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankGuildNameSize;
		wstrGuildName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrGuildName = wstrGuildName.Substring(0, wstrGuildName.IndexOf('\0'));
		offset += size;

		size = Packet_Encoder._RankNickNameSize;
		wstrNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
		offset += size;

		// Both member counts share one size assignment; the score needs size reset to the 64-bit
		// width first.
		size = Packet_Encoder._RankUInt16Size;
		nMemberQty   = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nMemberMaxQty   = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt64Size;
		nScore   = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
	}

	public void Init()
	{
		nRank = 0;
		nGuildId = 0;
		nGuildExp = 0;
		nGuildMark = 0;
		wstrGuildName = string.Empty;
		wstrNickName = string.Empty;
		nMemberQty = 0;
		nMemberMaxQty = 0;
		nScore = 0;
	}
};//

///////////////////////////////////////////////

public struct CSPACKET_RANK_GUILD_WAR_INFO
{
	public ushort nRank;
	public ulong nGuildId;
	public ulong nGuildExp;
	public uint nGuildMark;
	public string wstrGuildName;
	public string wstrNickName;
	public ushort nWarCnt;
	public ushort nWarWinCnt;
	public ushort nWarLoseCnt;
	public float fScore;

	/// <summary>
	/// The first six fields match the guild row; after them come three 16-bit war counts and a
	/// score read as a float from a _RankUInt32Size-wide slot.
	/// </summary>
	public CSPACKET_RANK_GUILD_WAR_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._RankUInt16Size;
		nRank = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt64Size;
		nGuildId  = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		nGuildExp  = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt32Size;
		nGuildMark  = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankGuildNameSize;
		wstrGuildName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrGuildName = wstrGuildName.Substring(0, wstrGuildName.IndexOf('\0'));
		offset += size;

		size = Packet_Encoder._RankNickNameSize;
		wstrNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
		offset += size;

		size = Packet_Encoder._RankUInt16Size;
		nWarCnt = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nWarWinCnt = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nWarLoseCnt = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._RankUInt32Size;
		// The float is the last field, so no offset step follows it.
		fScore   = Packet_Encoder.GetFloat(size, offset, packet);
	}

	public void Init()
	{
		nRank = 0;
		nGuildId = 0;
		nGuildExp = 0;
		nGuildMark = 0;
		wstrGuildName = string.Empty;
		wstrNickName = string.Empty;
		nWarCnt = 0;
		nWarWinCnt = 0;
		nWarLoseCnt = 0;
		fScore = 0;
	}
};//

}//namespace MMO
