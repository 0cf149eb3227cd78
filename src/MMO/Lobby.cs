/*
 * Packets for moving between maps and zones: a portal request, a field reservation whose reply
 * carries an IPv4 address and port, and zone snapshots listing heroes, map buffs and minimap
 * monsters, plus single additions and removals. Receive constructors parse from offset 8, after
 * the 8-byte header. Variable-length replies put a 2-byte count before each run of fixed-size
 * records, so each count must be read before the records it governs, and every later offset shifts
 * with it.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
namespace MMO
{
	//-----------------------------
	//Client->Server
	////CM_MAPMOVE_PORTAL_WARP
	//요청 : 8
	//응답 : SM_MAPMOVE_PORTAL_WARP
	//-----------------------------
	public class Request_Lobby_Portal : RequestPacket
	{
		/// <summary>
		/// The protocol is fixed here rather than passed in. No packetByte is allocated, because
		/// PacketEncoder returns the header bytes directly.
		/// </summary>
		public Request_Lobby_Portal()
		{
			protocol = WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP;
			header.m_message = (uint)protocol;
			header.m_size = 8;
		}
		public override byte[] PacketEncoder()
		{
			return GetHeaderByte();
		}
	}

	//-----------------------------
	//Client->Server
	////CM_MAPMOVE_RESERVE_FIELD
	//요청 : 12
	//응답 : SM_MAPMOVE_RESERVE_FIELD
	//-----------------------------
	public class Request_ReserveField : RequestPacket
	{
		public uint mapId;
		/// <summary>
		/// The int map id is cast to uint, so in an unchecked context a negative value is
		/// reinterpreted as a large unsigned one. It is written at offset 8, giving a 12-byte
		/// packet.
		/// </summary>
		public Request_ReserveField(WorldMap_CM_Protocol _protocol, int _mapId)
		{
            protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 12;
			mapId = (uint)_mapId;
			packetByte = new byte[(int)header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int size = 0;

			size += SetByteData(GetHeaderByte(), size);
			size += SetByteData(Packet_Encoder.GetBytes(mapId), size);

			return packetByte;
		}
	}
	//-----------------------------
	//Server->Client
	////SM_MAPMOVE_RESERVE_FIELD
	//요청 : 
	//응답 : 6
	//-----------------------------
	public class Receive_ReserveField : ReceivePacket
	{
		public string ip;
		public ushort port;

		public Receive_ReserveField(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 1; //ip 4*BYTE

			ip = string.Format("{0}.{1}.{2}.{3}", _packetByte[idx++], _packetByte[idx++], _packetByte[idx++], _packetByte[idx++]);

			size = 2; //PORT WORD
			port = Packet_Encoder.GetUInt16(size, idx, _packetByte);
		}
	}

	//-----------------------------
	//Server->Client
	////SM_MAPMOVE_ZONEINFO
	//요청 :
	//응답 : 2 + 192*heroCount + 2 + 6*mapbuffCount + 2 + 5*minimapmonCount
	//-----------------------------
	public class Receive_ZoneInfo : ReceivePacket
	{
		public ushort heroCount;
		public List<CSPACKET_HEROINFO> lst_hero;

		public ushort mapbuffCount;
		public List<CSPACKET_MAPBUFFINFO> lst_mapbuff;

		public ushort minimapmonCount;
		public List<CSPACKET_MINIMAPMON> lst_minimapmon;

		public Receive_ZoneInfo() { }
		/// <summary>
		/// Offsets depend on the counts. With heroCount 2, the heroes occupy bytes 10..393,
		/// mapbuffCount is read at 394 and buff records start at 396. With mapbuffCount 1, the
		/// minimap count then sits at 402 and its 5-byte records start at 404. A count of zero
		/// skips its loop and leaves an empty list.
		/// </summary>
		public Receive_ZoneInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 2;

			heroCount = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_hero = new List<CSPACKET_HEROINFO>();
			size = 192;
			for (int i = 0; i < heroCount; ++i)
			{
				lst_hero.Add(new CSPACKET_HEROINFO(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			size = 2;
			mapbuffCount = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_mapbuff = new List<CSPACKET_MAPBUFFINFO>();
			size = 6;
			for (int i = 0; i < mapbuffCount; ++i)
			{
				lst_mapbuff.Add(new CSPACKET_MAPBUFFINFO(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			size = 2;
			minimapmonCount = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_minimapmon = new List<CSPACKET_MINIMAPMON>();
			size = 5;
			for (int i = 0; i < minimapmonCount; ++i)
			{
				lst_minimapmon.Add(new CSPACKET_MINIMAPMON(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}
		}
	}

	//-----------------------------
	//Server->Client
	////SM_MAPMOVE_ZONEBUFF
	//요청 : 8+4
	//응답 : 10
	//-----------------------------
	public class Receive_ZoneMapBuff : ReceivePacket
	{
		public ushort buffID;
		public uint remainTime;
		public uint value;

		public Receive_ZoneMapBuff() { }
		/// <summary>
		/// buffID is at offset 8, remainTime at 10 and value at 14, ending at byte 18.
		/// </summary>
		public Receive_ZoneMapBuff(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 2;

			buffID = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			size = 4;
			remainTime = Packet_Encoder.GetUInt32(size, idx, _packetByte);
			idx += size;

			size = 4;
			value = Packet_Encoder.GetUInt32(size, idx, _packetByte);
			idx += size;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_MAPMOVE_ZONENEW_HERO
	//요청 : 8
	//응답 : 192
	//-----------------------------
	public class Receive_ZoneNewHero : ReceivePacket
	{
		public CSPACKET_HEROINFO heroInfo;

		public Receive_ZoneNewHero() { }
		public Receive_ZoneNewHero(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			// A single 192-byte hero record at offset 8, the same width used per hero in
			// Receive_ZoneInfo.
			uint idx = 8;
			uint size = 192;

			heroInfo = new CSPACKET_HEROINFO(Packet_Encoder.GetByte(size, idx, _packetByte));
		}
	}

	//-----------------------------
	//Server->Client
	////SM_MAPMOVE_ZONEREMOVE_OBJ
	//요청 : 8+4
	//응답 : 
	//-----------------------------
	public class Receive_ZoneRemoveObject : ReceivePacket
	{
		/// <summary>
		/// Reads only the 4-byte object id at offset 8 into the inherited objectID.
		/// </summary>
		public Receive_ZoneRemoveObject(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packetByte);
		}
	}
}
