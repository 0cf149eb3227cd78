/*
 * Parses the server packets that report rewards, collected loot, item count changes and quick-slot
 * contents, and builds the header-only item-open request and the quick-slot use request. Each
 * receive class parses in its constructor, starting its cursor after the header and advancing it
 * by each field's width. Counted lists are a 2-byte count followed by fixed-size records handed to
 * CSPACKET_ types. The quick-slot info packets instead let CSPACKET_QUICKSLOT_INFO move a shared
 * cursor by reference, so the record sizes for those live in that type.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MMO
{
	public class Receive_Hero_Reward : ReceivePacket
	{
		public uint targetObjectID;
		public ulong addExp;
		public uint level;
		public ulong exp;
		public bool isLevelUp;
		public uint addGold;
		public UInt16 count;
		public List<CSPACKET_REWARDITEMINFO> lst_item;

		/// <summary>
		/// Leaves every field at its default and lst_item null; only the other constructor reads a
		/// packet.
		/// </summary>
		public Receive_Hero_Reward()
		{
		}

		public Receive_Hero_Reward(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// Layout from byte 8 is objectID and targetObjectID (4 each), addExp (8) at 16, level
			// (4) at 24 and exp (8) at 28. After those come the isLevelUp byte at 36, addGold (4)
			// at 37 and the item count at 41.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			targetObjectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			addExp = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			level = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			exp = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 1;
			isLevelUp = Packet_Encoder.GetBool(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			addGold = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 2;
			count = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			lst_item = new List<CSPACKET_REWARDITEMINFO>();
			// Reward item records are 20 bytes each from byte 43; with count 2 they are read at 43
			// and 63.
			nFieldSize = 20;
			for(int i =0; i < count; i++)
			{
				lst_item.Add(new CSPACKET_REWARDITEMINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
	}

	public class Receive_Monster_Reward_Info : ReceivePacket
    {
		public uint targetObjectID;
		public ulong addExp;
		public ulong addGold;
		public uint addRedCash;
		public ulong finalExp;
		public ulong finalGold;
		public ulong finalRedCash;
		public UInt16 level;
		public Boolean isLevelUp;
		public UInt16 equip_item_count;
		public List<CSPACKET_EQUIPITEMINFO> lst_equip_item;
		public UInt16 count_item_count;
		public List<CSPACKET_INVEN_COUNT_INFO> lst_count_item;
		public UInt16 skillbook_item_count;
		public List<CSPACKET_SKILLBOOKITEMINFO> lst_skillbook_item;
		
		/// <summary>
		/// Leaves all three lists null; only the parsing constructor fills them.
		/// </summary>
		public Receive_Monster_Reward_Info()
		{
		}

		public Receive_Monster_Reward_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte):base(_protocol, _packetByte)
		{
			// Unlike Receive_Hero_Reward, this packet has no objectID, so targetObjectID sits at
			// 8. Then come the 8-byte addExp at 12 and addGold at 20, the 4-byte addRedCash at 28,
			// and the 8-byte finalExp, finalGold and finalRedCash at 32, 40 and 48.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			targetObjectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			addExp = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			addGold = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			addRedCash = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			finalExp = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			finalGold = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			finalRedCash = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 2;
			// level is 2 bytes at 56, isLevelUp is at 58 and the equipment count at 59, so
			// equipment records begin at 61.
			level = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 1;
			isLevelUp = Packet_Encoder.GetBool(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 2;
			equip_item_count = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			// Three lists follow in turn, each a 2-byte count then its records: 79-byte equipment,
			// 6-byte counted items and 19-byte skill books. Each later count sits right after the
			// previous list, so with 1 equipment record the counted-item count is at 140.
			nFieldSize = 79;
			lst_equip_item = new List<CSPACKET_EQUIPITEMINFO>();
			for(int i=0;i<equip_item_count;i++)
			{
				lst_equip_item.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
			nFieldSize = 2;
			count_item_count = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 6;
			lst_count_item = new List<CSPACKET_INVEN_COUNT_INFO>();
			for(int i=0;i<count_item_count;i++)
			{
				lst_count_item.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
			nFieldSize = 2;
			skillbook_item_count = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 19;
			lst_skillbook_item = new List<CSPACKET_SKILLBOOKITEMINFO>();
			for(int i=0;i<skillbook_item_count;i++)
			{
				lst_skillbook_item.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
	}

	public class Request_Item_Open : RequestPacket
	{
		public Request_Item_Open(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
			// Header-only request: the size is the header length, and PacketEncoder returns
			// GetHeaderByte's array without allocating packetByte.
			header.m_size = INDEX_BASE_PACKET;
			header.m_message = (UInt32)protocol;
		}

		public override byte[] PacketEncoder()
		{
			Byte[] packet = GetHeaderByte();
			return packet;
		}
	}

	public class Receive_CollectReward : ReceivePacket
    {
		public UInt32 targetObjectID;
		public ulong addExp;
		public ulong totalExp;
		public UInt16 level;
		public UInt16 itemListCount;
		public List<CSPACKET_INVEN_COUNT_INFO> lst_ItemList;

		public Receive_CollectReward(WorldMap_SM_Protocol _protocol, byte [] _packet) : base(_protocol, _packet)
		{
			// Offsets relative to the header's end are objectID at 0, targetObjectID at 4, addExp
			// at 8, totalExp at 16, level at 24 and the item count at 26. The 6-byte item records
			// therefore start at 28.
			UInt32 nTotalField= INDEX_BASE_PACKET;
			UInt32 nFieldSize = sizeof(uint);

			nFieldSize = sizeof(uint);
			objectID= Packet_Encoder.GetUInt32(nFieldSize,nTotalField,_packet);  
			nTotalField += nFieldSize;
			nFieldSize = sizeof(uint);
			targetObjectID= Packet_Encoder.GetUInt32(nFieldSize,nTotalField,_packet); 
			nTotalField += nFieldSize;
			nFieldSize = sizeof(ulong);
			addExp= Packet_Encoder.GetUInt64(nFieldSize,nTotalField,_packet); 
			nTotalField += nFieldSize;
			nFieldSize = sizeof(ulong);
			totalExp= Packet_Encoder.GetUInt64(nFieldSize,nTotalField,_packet);  
			nTotalField += nFieldSize;
			nFieldSize = sizeof(UInt16);
			level= Packet_Encoder.GetUInt16(nFieldSize,nTotalField,_packet); 
			nTotalField += nFieldSize;
			nFieldSize = sizeof(UInt16);
			itemListCount= Packet_Encoder.GetUInt16(nFieldSize,nTotalField,_packet); 
			nTotalField += nFieldSize;
			lst_ItemList = new List<CSPACKET_INVEN_COUNT_INFO>();
			nFieldSize = 6;
			for(int i=0;i<itemListCount;i++)
			{
				lst_ItemList.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packet)));
				nTotalField += nFieldSize;
			}
		}
	}

    public class Receive_ItemCountChanged : ReceivePacket
    {
        public UInt32 itemID;
        public Int32 value;
        public UInt32 itemCount;

        public Receive_ItemCountChanged()
        {
        }

        public Receive_ItemCountChanged(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Three 4-byte fields: itemID, the signed change value and itemCount.
            UInt32 nTotalField = INDEX_BASE_PACKET;
            UInt32 nFieldSize = sizeof(UInt32);
            nFieldSize = sizeof(UInt32);
            itemID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;
            nFieldSize = sizeof(Int32);
            // value is read as a signed 32-bit integer, so it can carry negative changes.
            value = Packet_Encoder.GetInt(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;
            nFieldSize = sizeof(UInt32);
            itemCount = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;
        }
    }
    public class Receive_QuickSlotInfo : ReceivePacket
    {
        public UInt16 count;
        public List<UInt16> slotID;
        public List<UInt32> itemID;
        
        public Receive_QuickSlotInfo()
        {
        }

        public Receive_QuickSlotInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // The count is followed by that many interleaved pairs, each a 2-byte slot id then a
            // 4-byte item id; pair i starts at header + 2 + 6i.
            UInt32 nTotalField = INDEX_BASE_PACKET;
            UInt32 nFieldSize = sizeof(UInt16);
            nFieldSize = sizeof(UInt16);
            count = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;

            slotID = new List<ushort>();
            itemID = new List<uint>();

            // slotID and itemID are parallel lists: entry i of one belongs with entry i of the
            // other, and both end with count entries.
            for (int i = 0; i < count; i++)
            {
                nFieldSize = sizeof(UInt16);
                slotID.Add(Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packet));
                nTotalField += nFieldSize;
                
                nFieldSize = sizeof(UInt32);
                itemID.Add(Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet));
                nTotalField += nFieldSize;
            }
        }
    }

    public class Receive_Hero_Quickslot_Infos : ReceivePacket
    {
        public UInt16 listCount;
        public List<CSPACKET_QUICKSLOT_INFO> lst_quickInfo;
        
    	public Receive_Hero_Quickslot_Infos(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
    	{
    		UInt32 nTotalField= INDEX_BASE_PACKET;
    		// This read and each record take nTotalField by reference, and the loop never moves it
    		// itself, so each record starts wherever the previous read left the cursor.
    		listCount= Packet_Encoder.GetUInt16(ref nTotalField,_packet);  
            lst_quickInfo = new List<CSPACKET_QUICKSLOT_INFO>();
            for (int i = 0; i < listCount; i++)
            {
                lst_quickInfo.Add(new CSPACKET_QUICKSLOT_INFO(ref nTotalField, _packet));
            }
    	}
    }

	public class Receive_Hero_Quickslot_Info : ReceivePacket
	{
		public CSPACKET_QUICKSLOT_INFO quickSlotInfo;
		
		public Receive_Hero_Quickslot_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			UInt32 nTotalField= INDEX_BASE_PACKET;
			// The body is one quick-slot record, read from the header's end through the same
			// by-reference cursor.
			quickSlotInfo = new CSPACKET_QUICKSLOT_INFO(ref nTotalField, _packet);  
		}
	}

    public class Request_Use_QuickSlot : RequestPacket
    {
        public UInt16 slotID;

        public Request_Use_QuickSlot(WorldMap_CM_Protocol _protocol, int _slotID)
        {
            protocol = _protocol;
            // Cast to ushort, so in the default unchecked context values above 65535 keep only
            // their low 16 bits (65537 becomes 1).
            slotID = (ushort)_slotID;
            
            header.m_message = (UInt32)protocol;
            // 10 bytes: the header plus the 2-byte slotID.
            header.m_size = 8 + 2;
            packetByte = new Byte[header.m_size];
        }
        public override Byte[] PacketEncoder()
        {
            int nTotalField = 0;
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(Packet_Encoder.GetBytes(slotID), nTotalField);
            return packetByte;
        }
    }
}
