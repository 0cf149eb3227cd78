/*
 * Parses free-battle reward and user records, with each constructor reading from offset 0 of its
 * own byte array. Unlike the cursor-based readers, each one tracks its position in a local
 * startIdx and adds the field's size after each read. The nicknames are fixed-width UTF-16 fields
 * that are cut at their first terminator.
 */
using System;

namespace MMO
{
	public struct CSPACKET_FREEBATTLE_REWARD
	{
		public uint nRewardId;		// 보상 아이템 id
		public byte nGetReward;	// 보상 여부 : 0 - 성공, -1 - 아이템 없음., -2 - 우선적으로 얻을 수 있는 보상이 있음.
		
		/// <summary>
		/// Layout: a uint reward id at bytes 0–3, then the reward flag at byte 4, for 5 bytes in
		/// all.
		/// </summary>
		public CSPACKET_FREEBATTLE_REWARD(byte[] packet)
		{
			UInt32		startIdx = 0;
			UInt32		nPacketSize = 0;
			
			nPacketSize = 4;
			nRewardId = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
			
			nPacketSize = 1;		//char
			nGetReward = Packet_Encoder.GetByte(startIdx, packet);
			startIdx += nPacketSize;
		}
	}
	
	public struct CSPACKET_FREEBATTLE_USER_INFO
	{
		public UInt32 nObjectId;	// user id(session으로 사용)
		public string wstrNickName;		// 닉네임.
		public UInt32 nKillCount;		// kill count.
		
		public CSPACKET_FREEBATTLE_USER_INFO(byte[] packet)
		{
			UInt32		startIdx = 0;
			UInt32		nPacketSize = 0;
			
			nPacketSize = 4;
			nObjectId = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
			
			// sizeof(char) is 2 in C#, so the nickname takes 34 bytes, at offsets 4 to 37; the
			// kill count follows at offset 38.
			nPacketSize = sizeof(char) * 17;		//nickname
			wstrNickName = Packet_Encoder.GetStringToUnicode(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
			// The field must contain a '\0': IndexOf would return -1, and Substring would throw on
			// a negative length.
			wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
			
			nPacketSize = 4;
			nKillCount = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
		}
	}

	public struct CSPACKET_FREEBATTLE_USER_DETAIL_INFO
	{
		public UInt32 nObjectId;	// user id(session으로 사용)
		public UInt32 nCharType;		// character class
		public UInt16 nChaLevel;		// character level
		public string wstrNickName;		// 닉네임.
		public UInt32 nBattlePower;		// btl power
	
		/// <summary>
		/// Offsets: object id at 0, char type at 4, a 2-byte level at 8, the 34-byte nickname at
		/// 10, and battle power at 44, for 48 bytes in all.
		/// </summary>
		public CSPACKET_FREEBATTLE_USER_DETAIL_INFO(byte[] packet)
		{
			UInt32		startIdx = 0;
			UInt32		nPacketSize = 0;
			
			nPacketSize = 4;
			nObjectId = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
			
			nPacketSize = 4;
			nCharType = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
		
			nPacketSize = 2;
			nChaLevel = Packet_Encoder.GetUInt16(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
		
			nPacketSize = sizeof(char) * 17;		//nickname
			wstrNickName = Packet_Encoder.GetStringToUnicode(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
			wstrNickName = wstrNickName.Substring(0, wstrNickName.IndexOf('\0'));
			
			nPacketSize = 4;
			nBattlePower = Packet_Encoder.GetUInt32(nPacketSize, startIdx, packet);
			startIdx += nPacketSize;
		}
	}
}
