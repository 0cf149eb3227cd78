/*
 * Packet classes for hero equipment, appearance and skill-slot messages. Each request class fills
 * its header in the constructor, with the protocol id as m_message and the total byte count as
 * m_size, and PacketEncoder then writes the header and any payload into the packetByte buffer that
 * the constructor sized. Each receive class parses a server byte array in its constructor. Parsing
 * starts at offset 8, just after the header, and moves a running index forward by each field's
 * width. Fixed-size blocks are cut out with Packet_Encoder.GetByte and passed to CSPACKET_
 * structure constructors.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	//-----------------------------
	//Server->Client
	////SM_HEROINFO_EQUIP
	//요청 : 패킷전송하지않고 Lobby,MapInBrief에 저장됨.
	//응답 : HeroInfoUpdate+24 (수정될게 있을때만 날림)
	//-----------------------------

	//-----------------------------
	//Client->Server
	////CM_HEROINFO_EQUIP
	//요청 : 8
	//응답 : SM_HEROINFO_EQUIP
	//-----------------------------
	public class Request_HeroEquip : RequestPacket
	{
		/// <summary>
		/// This is a header-only request: m_size 8 means the packet is exactly the 8-byte header,
		/// so packetByte is allocated at that length and there is no payload.
		/// </summary>
		public Request_HeroEquip(WorldMap_CM_Protocol _protocol)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 8;
			packetByte = new byte[(int)header.m_size];
		}
		/// <summary>
		/// Writes the header bytes at offset 0 of the buffer sized in the constructor and returns
		/// that same field array, so repeated calls overwrite and return one buffer.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			SetByteData(GetHeaderByte(), 0);

			return packetByte;
		}
	}

	public class Receive_HeroEquip : ReceivePacket
	{
		public CSPACKET_HEROINFO_EQUIP equips;

		public Receive_HeroEquip()
		{ }
		/// <summary>
		/// Layout after the 8-byte header: the object id as a 4-byte value at offset 8, then a
		/// 24-byte equipment block at offset 12, so the reads run up to byte 36.
		/// </summary>
		public Receive_HeroEquip(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs 
			idx += size;

			size = 24;
			equips = new CSPACKET_HEROINFO_EQUIP(Packet_Encoder.GetByte(size, idx, _packet));
			idx += size;
		}
	}

    //-----------------------------
    //Client->Server
    ////CM_HEROINFO_EQUIP
    //요청 : 8
    //응답 : SM_HEROINFO_EQUIP
    //-----------------------------
    public class Request_Field_HeroEquip : RequestPacket
	{
		/// <summary>
		/// Same header-only layout as Request_HeroEquip; only the protocol value passed in tells
		/// the two apart on the wire.
		/// </summary>
		public Request_Field_HeroEquip(WorldMap_CM_Protocol _protocol)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 8;
			packetByte = new byte[(int)header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			SetByteData(GetHeaderByte(), 0);

			return packetByte;
		}
	}

	public class Receive_Field_HeroEquip : ReceivePacket
	{
		public CSPACKET_HEROINFO_EQUIP equips;

		public Receive_Field_HeroEquip()
		{ }
		/// <summary>
		/// Parses the same 36-byte layout as Receive_HeroEquip: the object id at 8 and the
		/// equipment block at 12.
		/// </summary>
		public Receive_Field_HeroEquip(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs 
			idx += size;

			size = 24;
			equips = new CSPACKET_HEROINFO_EQUIP(Packet_Encoder.GetByte(size, idx, _packet));
			idx += size;
		}
	}

    

    //-----------------------------
    //Server->Client
    ////SM_LOBBY_CHANGESHAPE
    //요청 : 
    //응답 : HEROINFO_SM_EQUIP + HEROINFO_SM_COSTUME +12
    //-----------------------------
    public class Receive_Lobby_ChangeShape : ReceivePacket
	{
		public uint[] equip_items; //ItemUID
		public byte nWeaponEnchantLevel;
		public uint[] nCostume;
		public byte[] nCostumeShow;

        public Receive_Lobby_ChangeShape()
		{ }
		/// <summary>
		/// Fields are packed with no padding: the object id at 8, four 4-byte equip ids at 12..27,
		/// one enchant byte at 28, four 4-byte costume ids starting at the odd offset 29, then four
		/// show flags at 45..48, ending at byte 49.
		/// </summary>
		public Receive_Lobby_ChangeShape(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs 
			idx += size;

			size = 4;
			equip_items = new uint[4];
			for (int i = 0; i < equip_items.LongLength; i++)
			{
				equip_items[i] = Packet_Encoder.GetUInt32(size, idx, _packet);
				idx += size;
			}

			size = 1;
			nWeaponEnchantLevel = Packet_Encoder.GetByte(idx, _packet);
			idx += size;

			size = 4;
			nCostume = new uint[4];
			for (int i = 0; i < nCostume.LongLength; i++)
			{
				nCostume[i] = Packet_Encoder.GetUInt32(size, idx, _packet);
				idx += size;
			}

			size = 1;
			nCostumeShow = new byte[4];
			for (int i = 0; i < nCostumeShow.LongLength; i++)
			{
				nCostumeShow[i] = Packet_Encoder.GetByte(idx, _packet);
				idx += size;
			}
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_CHANGESHAPE
	//요청 : 
	//응답 : HEROINFO_SM_EQUIP + HEROINFO_SM_COSTUME +12
	//-----------------------------
	public class Receive_Field_ChangeShape : ReceivePacket
	{
		public uint[] equip_items; //ItemUID
		public byte nWeaponEnchantLevel;
		public uint[] nCostume;
		public byte[] nCostumeShow;

		public Receive_Field_ChangeShape()
		{ }
		/// <summary>
		/// Same packed 49-byte layout as Receive_Lobby_ChangeShape; only the protocol differs.
		/// </summary>
		public Receive_Field_ChangeShape(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs 
			idx += size;

			size = 4;
			equip_items = new uint[4];
			for (int i = 0; i < equip_items.LongLength; i++)
			{
				equip_items[i] = Packet_Encoder.GetUInt32(size, idx, _packet);
				idx += size;
			}

			size = 1;
			nWeaponEnchantLevel = Packet_Encoder.GetByte(idx, _packet);
			idx += size;

			size = 4;
			nCostume = new uint[4];
			for (int i = 0; i < nCostume.LongLength; i++)
			{
				nCostume[i] = Packet_Encoder.GetUInt32(size, idx, _packet);
				idx += size;
			}

			size = 1;
			nCostumeShow = new byte[4];
			for (int i = 0; i < nCostumeShow.LongLength; i++)
			{
				nCostumeShow[i] = Packet_Encoder.GetByte(idx, _packet);
				idx += size;
			}
		}
	}

	//-----------------------------
	//Client->Server
	////CM_SKILL_CHANGE
	//요청 : 번호(4)*현재 스킬 세팅 수(Actor.SkillList.MaxSkillNum)
	//응답 : SM_SKILL_CHANGE
	//-----------------------------
	public class Request_Skill_Change : RequestPacket
	{
		public uint[] m_nSelectSkill;
		/// <summary>
		/// SkillIDs must hold at least Define.MAX_HEROSKILL_SLOT_NORMAL entries, or the List
		/// indexer throws. Entries past that count are ignored. For example, with 4 slots the
		/// packet would be 8 + 4*4 = 24 bytes.
		/// </summary>
		public Request_Skill_Change(WorldMap_CM_Protocol _protocol, List<uint> SkillIDs)
		{
            protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + sizeof(uint) * Define.MAX_HEROSKILL_SLOT_NORMAL;
			m_nSelectSkill = new uint[Define.MAX_HEROSKILL_SLOT_NORMAL];
			for (int i = 0; i < Define.MAX_HEROSKILL_SLOT_NORMAL; i++)
			{
				m_nSelectSkill[i] = SkillIDs[i];
			}
			packetByte = new byte[(int)header.m_size];
		}
		/// <summary>
		/// Writes the header at 0 and then each slot id at 8 + 4*i, advancing the offset by the
		/// value each SetByteData call returns.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			int size = 0;
			size += SetByteData(GetHeaderByte(), size);
			for (int i = 0; i < Define.MAX_HEROSKILL_SLOT_NORMAL; i++)
			{
				size += SetByteData(Packet_Encoder.GetBytes(m_nSelectSkill[i]), size);
			}
			return packetByte;
		}
	}

	public class Receive_Skill_Change : ReceivePacket
	{
		public uint nObjectId;
		public uint[] m_nSelectSkill;   // 선택된 스킬 정보(STATUS_SKILL_SLOT_COUNT)

		public Receive_Skill_Change()
		{ }
		/// <summary>
		/// The object id goes into nObjectId rather than the inherited objectID. Slot ids follow
		/// from offset 12, one 4-byte value per slot, and the slot count comes from Define, not
		/// from the packet.
		/// </summary>
		public Receive_Skill_Change(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 4;

			nObjectId = Packet_Encoder.GetUInt32(size, idx, _packet); //참조 : Packet_server.cs
			idx += size;

			m_nSelectSkill = new uint[Define.MAX_HEROSKILL_SLOT_NORMAL];

			for (int i = 0; i < Define.MAX_HEROSKILL_SLOT_NORMAL; i++)
			{
				m_nSelectSkill[i] = Packet_Encoder.GetUInt32(size, idx, _packet);
				idx += size;
			}
		}
	}
}
