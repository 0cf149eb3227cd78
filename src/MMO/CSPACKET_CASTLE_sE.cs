/*
 * Parses three fixed-layout records from a received byte array: a castle ranker, a guild auction
 * entry and a guild's occupation-war points. Each constructor reads its fields in declaration
 * order through a position passed by ref. Statement order is therefore the wire layout, and a
 * caller can read records back to back from one buffer.
 */
using UnityEngine;

namespace MMO {
///////////////////////////////////////////////
public struct CSPACKET_CASTLE_RANKER
{
	public byte		rank;
	public string	nickName;//34Byte
	public uint		score;

	public CSPACKET_CASTLE_RANKER( ref uint _startPoint, byte[] _bytes )
	{
		rank = Packet_Encoder.GetByte( ref _startPoint, _bytes );
		// The name is read as a fixed _RankNickNameSize block, so where the score starts doesn't
		// depend on the nickname's length.
		nickName = Packet_Encoder.GetStringToUnicode( Packet_Encoder._RankNickNameSize, ref _startPoint, _bytes );
		score   = Packet_Encoder.GetUInt32( ref _startPoint, _bytes );
	}
};//

///////////////////////////////////////////////
public struct CSPACKET_CASTLE_AUCTION_INFO
{
	public uint rank;
	public ulong guildIdx;
	public string guildName;
	public ulong totalBidGold;

	public uint guildMark;
	public ulong guildTotalExp;

	public CSPACKET_CASTLE_AUCTION_INFO(ref uint _startPoint, byte[] _bytes)
	{
		rank = Packet_Encoder.GetUInt32(ref _startPoint, _bytes);
		guildIdx = Packet_Encoder.GetUInt64( ref _startPoint, _bytes );
		guildName = Packet_Encoder.GetStringToUnicode( Packet_Encoder._RankGuildNameSize, ref _startPoint, _bytes );
		totalBidGold = Packet_Encoder.GetUInt64( ref _startPoint, _bytes );

		guildMark = Packet_Encoder.GetUInt32( ref _startPoint, _bytes );
		guildTotalExp = Packet_Encoder.GetUInt64( ref _startPoint, _bytes );
	}
};//

///////////////////////////////////////////////
public struct CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT
{
	public ulong guildIdx;
	public string guildName;
	public ulong guildTotalPoint;
	
	public CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT( ref uint _startPoint, byte[] _bytes )
	{
		guildIdx = Packet_Encoder.GetUInt64( ref _startPoint, _bytes );
		// Shares _RankGuildNameSize with the auction record; changing that constant moves every
		// later field in both layouts.
		guildName = Packet_Encoder.GetStringToUnicode( Packet_Encoder._RankGuildNameSize, ref _startPoint, _bytes );
		guildTotalPoint = Packet_Encoder.GetUInt64( ref _startPoint, _bytes );
	}
};//
}
