/*
 * Parses the outcome notices of an instance: a shared success result with one reward record per
 * player, a private success with a single reward record, and a fail notice with no payload. Reward
 * records are copied out as raw fixed-size blocks and passed to the CSPACKET_BOSSRAID_REWARD
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Success : ReceivePacket
	{
		//
		public byte clearRank;
		public uint clearTime;
		public ushort countPlayer;
		public List<CSPACKET_BOSSRAID_REWARD> lst_itemInfo;

		/// <summary>
		/// Reads nothing and leaves every field at its default, which makes lst_itemInfo null.
		/// </summary>
		public Receive_Indun_Success() : base()
		{
		}
		public Receive_Indun_Success(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(byte); //1byte
			clearRank = Packet_Encoder.GetByte( offset, _packetByte ); offset += size;
			size = sizeof(uint); //4byte
			clearTime = Packet_Encoder.GetUInt32( size, offset, _packetByte ); offset += size;

			//
			size = sizeof(ushort); //2byte
			countPlayer = Packet_Encoder.GetUInt16( size, offset, _packetByte ); offset += size;

			//
			lst_itemInfo = new List<CSPACKET_BOSSRAID_REWARD>();
			size = 217; //217byte
			// Records follow the 7-byte fixed part (1 + 4 + 2), one 217-byte record per
			// countPlayer. With countPlayer 2 the records span 434 bytes and the whole payload 441
			// bytes. A count of 0 yields an empty list.
			for( int i = 0; i < countPlayer; ++i )
			{
					 //
				lst_itemInfo.Add( new CSPACKET_BOSSRAID_REWARD(Packet_Encoder.GetByte( size, offset, _packetByte ) ) );
				offset += size;
			}
		}
	}
	public class Receive_Indun_Success_Private : ReceivePacket
	{
		//
		public CSPACKET_BOSSRAID_REWARD itemInfo;

		public Receive_Indun_Success_Private() : base()
		{
		}

		public Receive_Indun_Success_Private(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{ 
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 217; //217byte

			//
			itemInfo = new CSPACKET_BOSSRAID_REWARD( Packet_Encoder.GetByte( size, offset, _packetByte)); offset += size;
		}
	}

	public class Receive_Indun_Fail : ReceivePacket
	{
		public Receive_Indun_Fail(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base( _protocol, _packetByte)
		{
		}
	}
}
