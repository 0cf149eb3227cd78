/*
 * Packets describing objects entering and leaving the client's sector. They cover a bulk snapshot
 * of heroes, monsters, buffs and gimmicks, single-object additions, removal by id list or by
 * single id, gimmick count changes and sector state changes. Each constructor parses from offset
 * 8, after the 8-byte header, using fixed record widths: 43 bytes for heroes, 58 for monsters, 40
 * for buffs and 41 for gimmicks. The same widths appear in both the bulk and the single-object
 * packets, so changing a structure's size means changing every place it is read.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

namespace MMO
{
	//-----------------------------
	//Server->Client
	////SM_FIELD_NEWINFO_HERO
	//요청 : 
	//응답 : 2 + 43 * count + 2 + 58 * count2 + 2 + 40 * count3 + 2 + 41 * count4
	//-----------------------------
	public class Receive_SectorNewInfo : ReceivePacket
	{
		public ushort count;
		public List<CSPACKET_OBJINFO_HERO> lst_hero;
		public ushort count2;
		public List<CSPACKET_OBJINFO_MONSTER> lst_monster;
		public ushort count3;
		public List<CSPACKET_OBJINFO_BUFF> lst_buff;
		public ushort count4;
		public List<CSPACKET_OBJINFO_GIMMICK> lst_gimmick;

		/// <summary>
		/// Four sections come in a fixed order, each a 2-byte count followed by that many records,
		/// so each count's position depends on all earlier counts. With count 1 and count2 0, the
		/// hero occupies bytes 10..52, count2 is at 53, count3 is at 55 and count4 is at 57 +
		/// 40*count3.
		/// </summary>
		public Receive_SectorNewInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 2;

			count = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_hero = new List<CSPACKET_OBJINFO_HERO>();
			size = 43;
			for (int i = 0; i < count; i++)
			{
				lst_hero.Add(new CSPACKET_OBJINFO_HERO(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			size = 2;
			count2 = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_monster = new List<CSPACKET_OBJINFO_MONSTER>();
			size = 58;
			for (int i = 0; i < count2; i++)
			{
				lst_monster.Add(new CSPACKET_OBJINFO_MONSTER(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			size = 2;
			count3 = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_buff = new List<CSPACKET_OBJINFO_BUFF>();
			size = 40;
			for (int i = 0; i < count3; i++)
			{
				lst_buff.Add(new CSPACKET_OBJINFO_BUFF(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			size = 2;
			count4 = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_gimmick = new List<CSPACKET_OBJINFO_GIMMICK>();
			size = 41;
			for (int i = 0; i < count4; i++)
			{
				lst_gimmick.Add(new CSPACKET_OBJINFO_GIMMICK(Packet_Encoder.GetByte(size, idx, _packetByte)));
				idx += size;
			}

			protocol = _protocol;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_REMOVEINFO
	//요청 : 8
	//응답 : 2 + 4 * count (Lobby:6)
	//-----------------------------
	public class Receive_SectorRemoveInfo : ReceivePacket
	{
		public ushort count;
		public List<uint> lst_infos;

		/// <summary>
		/// A 2-byte count at offset 8 is followed by that many 4-byte ids from offset 10. A count
		/// of 3 puts the ids at 10, 14 and 18 and ends at 22; a count of 0 yields an empty list.
		/// </summary>
		public Receive_SectorRemoveInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 2;

			count = Packet_Encoder.GetUInt16(size, idx, _packetByte);
			idx += size;

			lst_infos = new List<uint>();
			size = sizeof(uint);
			for (int i = 0; i < count; i++)
			{
				lst_infos.Add(Packet_Encoder.GetUInt32(size, idx, _packetByte));
				idx += size;
			}

			protocol = _protocol;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_NEW_HERO
	//요청 : 
	//응답 : 43
	//-----------------------------
	public class Receive_SectorNewHero : ReceivePacket
	{
		public CSPACKET_OBJINFO_HERO heroInfo;

		/// <summary>
		/// A 43-byte hero record at offset 8, matching the per-hero width in Receive_SectorNewInfo.
		/// </summary>
		public Receive_SectorNewHero(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 43;

			heroInfo = new CSPACKET_OBJINFO_HERO(Packet_Encoder.GetByte(size, idx, _packet));
			idx += size;
		}
	}
	//-----------------------------
	//Server->Client
	////SM_FIELD_NEW_MONSTER
	//요청 : 
	//응답 : 58
	//-----------------------------
	public class Receive_SectorNewMonster : ReceivePacket
	{
		public CSPACKET_OBJINFO_MONSTER monsterInfo;

		/// <summary>
		/// A 58-byte monster record at offset 8, the same width used per monster in
		/// Receive_SectorNewInfo.
		/// </summary>
		public Receive_SectorNewMonster(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 58;

			monsterInfo = new CSPACKET_OBJINFO_MONSTER(Packet_Encoder.GetByte(size, idx, _packet));
			idx += size;

			protocol = _protocol;
		}
	}
	//-----------------------------
	//Server->Client
	////SM_FIELD_NEWBUFF
	//요청 : 41
	//응답 : 40
	//-----------------------------
	public class Receive_SectorNewBuff : ReceivePacket
	{
		public CSPACKET_OBJINFO_BUFF buffInfo;

		/// <summary>
		/// A 40-byte buff record at offset 8, the same width used per buff in
		/// Receive_SectorNewInfo.
		/// </summary>
		public Receive_SectorNewBuff(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 40;

			buffInfo = new CSPACKET_OBJINFO_BUFF(Packet_Encoder.GetByte(size, idx, _packet));
			idx += size;
		}
	}
	//-----------------------------
	//Server->Client
	////SM_FIELD_NEW_GIMMICK
	//요청 : 
	//응답 : 41
	//-----------------------------
	public class Receive_SectorNewGimmick : ReceivePacket
	{
		public CSPACKET_OBJINFO_GIMMICK info;

		public Receive_SectorNewGimmick(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Passes width 41 and offset 8 as literals rather than through idx and size variables,
			// with the same meaning as in the other parsers.
			info = new CSPACKET_OBJINFO_GIMMICK(Packet_Encoder.GetByte(41, 8, _packet));
		}
	}


	//-----------------------------
	//Server->Client
	////SM_FIELD_GIMMICK_COUNTCHANGED
	//요청 : 
	//응답 : 8*(gimmickindex*4+Count*4) (Lobby:8)
	//-----------------------------
	public class Receive_GimmickCountChanged : ReceivePacket
	{
		public uint count;

		/// <summary>
		/// objectID is at offset 8 and a 4-byte count at 12, 16 bytes in all.
		/// </summary>
		public Receive_GimmickCountChanged(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs
			idx += size;

			size = 4;
			count = Packet_Encoder.GetUInt32(size, idx, _packet);
			idx += size;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_REMOVE_OBJ
	//요청 : 
	//응답 : 4
	//-----------------------------
	public class Receive_SectorRemoveObject : ReceivePacket
	{
		/// <summary>
		/// Reads only the 4-byte object id at offset 8.
		/// </summary>
		public Receive_SectorRemoveObject(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packetByte);

			protocol = _protocol;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_SECTOR_STATECHANGE
	//요청 : 
	//응답 : 8
	//-----------------------------
	public class Receive_SectorStateChange : ReceivePacket
	{
		public byte stateNew;

		/// <summary>
		/// The default constructor sets both fields to zero for an instance built without a packet.
		/// </summary>
		public Receive_SectorStateChange()
		{
			objectID = 0;
			stateNew = 0;
		}
		/// <summary>
		/// objectID is at offset 8, then a single state byte at 12, ending at byte 13.
		/// </summary>
		public Receive_SectorStateChange(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packetByte);
			idx += size;

			size = 1;
			stateNew = Packet_Encoder.GetByte(idx, _packetByte);
			idx += size;
		}
	}
}
