/*
 * Builds and parses the fixed-layout packets for finishing a combat and saving tutorial progress.
 * Each request sizes its buffer as DefSize plus its payload in the constructor. PacketEncoder then
 * writes the header and each field in turn at a running offset and returns that buffer. The combat
 * result reply is read field by field starting after EmSoc.SocketSize, so its field order and
 * widths must match the sender's layout exactly.
 */
using UnityEngine;

namespace MMO
{
	/// <summary>
	/// 전투 결과 처리 패킷
	/// 0x00020207
	/// </summary>
	public class Request_Game_Finish_Combat : RequestPacket
	{
		/// <summary>
		/// Holds the finish info passed to the constructor; PacketEncoder serializes six of its
		/// fields after the header.
		/// </summary>
		public CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO	sinfo;
		public Request_Game_Finish_Combat(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO data) 
		{
			header.m_message = (uint)_protocol;
			// The 22 added bytes must equal the total width of the six fields PacketEncoder
			// writes, because the buffer is allocated at exactly this size.
			header.m_size = EmSoc.DefSize + 22;
			packetByte = new byte[header.m_size];
			sinfo = data;
		}
		public override byte[] PacketEncoder() 
		{
			int offset = 0;
			// The header goes first at offset 0, and each SetByteData result advances offset, so
			// the order of these calls is the wire order.
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStartTocken), offset);
			offset += SetByteData(sinfo.nCombatType, offset);
			offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nRivalUserIdx), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageClearTime), offset);
			offset += SetByteData(sinfo.nIsStageClear, offset);
			offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStagePauseTime), offset);
			return packetByte;
		}
	}
	/// <summary>
	/// 전투 결과 처리 패킷
	/// 0x00020207
	/// </summary>
	public class Receive_Game_Finish_Combat : ReceivePacket
	{
		public byte nFreePlayCount;
		public byte nFreePlayReset;
		
		public byte nCombatType;
		public uint nCombatGrade;
		public ulong nCombatScore;
		public uint nCombatWinCount;
		public uint nCombatSucc;
		public ushort nCombatDailyWinCnt;
		public ushort nCombatSeasonWinCnt;
		public byte nCombatCanUpgrade;
		public byte nCombatResult;
        public Receive_Game_Finish_Combat() : base() { }
		public Receive_Game_Finish_Combat(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Reading starts after EmSoc.SocketSize header bytes. The payload is 29 bytes: three
			// single bytes, a 4-byte grade, an 8-byte score, two 4-byte counts, two 2-byte counts
			// and two trailing bytes.
			uint offset = EmSoc.SocketSize;
			uint size = 1;
			nFreePlayCount = Packet_Encoder.GetByte(offset, _packet);
			offset += size;
			nFreePlayReset = Packet_Encoder.GetByte(offset, _packet);
			offset += size;
			
			nCombatType = Packet_Encoder.GetByte(offset, _packet); offset += size;
			// size is set before each change of width; a stale size would shift every later field.
			size = 4;
			nCombatGrade = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size;
			size = 8;
			nCombatScore = Packet_Encoder.GetUInt64(size, offset, _packet); offset += size;
			size = 4;
			nCombatWinCount = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size;
			nCombatSucc = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size;
			size = 2;
			nCombatDailyWinCnt = Packet_Encoder.GetUInt16(size, offset, _packet); offset += size;
			nCombatSeasonWinCnt = Packet_Encoder.GetUInt16(size, offset, _packet); offset += size;
			size = 1;
			nCombatCanUpgrade = Packet_Encoder.GetByte(offset, _packet); offset += size;
			nCombatResult = Packet_Encoder.GetByte(offset, _packet); offset += size;
        }
	}
	/// <summary>
	/// 튜토리얼 진행 상황 저장 패킷
	/// 0x00020604
	/// </summary>
	public class Request_Game_Finish_Tutorial : RequestPacket
	{
		public byte nTutorial;
		public Request_Game_Finish_Tutorial(WorldMap_CM_Protocol _protocol, int data) 
		{
			header.m_message = (uint)_protocol;
			// One payload byte: the tutorial value is cast to byte, so only its low 8 bits are
			// sent (257 becomes 1).
			header.m_size = EmSoc.DefSize + 1;
			packetByte = new byte[header.m_size];
			nTutorial = (byte)data;
		}
		public override byte[] PacketEncoder() 
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(nTutorial, offset);
			return packetByte;
		}
	}
}
