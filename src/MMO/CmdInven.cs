/*
 * Builds and parses inventory and shop packets: costume show toggles, item locks, the shop price
 * catalog, mission package changes and enchant effect updates. Requests fix their buffer size in
 * the constructor, and PacketEncoder writes the header and then the fields. Replies read from
 * EmSoc.SocketSize onward. Two reading styles appear: an explicit size with manual offset
 * advances, and ref-offset calls where Packet_Encoder and the CSPACKET constructors move the
 * shared offset themselves, so entries must be read strictly in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	/// <summary>
	///  코스튬 착용/해제 설정
	/// 0x00020410
	/// </summary>
	public class Request_Inven_Costume_Setting_Change : RequestPacket
	{
		public byte nSlotid;
		public byte nShow;
		public Request_Inven_Costume_Setting_Change(WorldMap_CM_Protocol _protocol, int _slotID, bool _show)
		{
			header.m_message = (uint)_protocol;
			header.m_size = EmSoc.DefSize + 2;
			packetByte = new byte[header.m_size];

			// The slot id is truncated to a byte, and the bool is sent as 1 or 0, filling the two
			// bytes reserved by DefSize + 2.
			nSlotid = (byte)_slotID;
			if (_show == true)
				nShow = 1;
			else
				nShow = 0;
		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(nSlotid, offset);
			offset += SetByteData(nShow, offset);

			return packetByte;
		}
	}
	/// <summary>
	///  코스튬 착용/해제 설정
	/// 0x00020410
	/// </summary>
	public class Receive_Inven_Costume_Setting_Change : ReceivePacket
	{
		public byte nSlotId; // 아이템 슬롯
		public bool nShow; // 착용/미착용

        public Receive_Inven_Costume_Setting_Change() : base() { }
        public Receive_Inven_Costume_Setting_Change(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint offset = EmSoc.SocketSize;
			uint size = 1;

			nSlotId = Packet_Encoder.GetByte(offset, _packet); offset += size;
			byte bResult = 0;
			bResult = Packet_Encoder.GetByte(offset, _packet); 
			// Any nonzero byte counts as shown, not only 1.
			if (bResult.Equals((byte)0))
			{
				nShow = false;
			}
			else
			{
				nShow = true;
			}
		}
	}
	/// <summary>
	/// 상점 가격정보 리스트 요청
	/// 0x00020600
	/// </summary>
	public class Request_Shop_Costume_Infos : RequestPacket
	{
		public uint nShopVersion;
		public Request_Shop_Costume_Infos(WorldMap_CM_Protocol _protocol, int _ShopVersion)
		{			
			header.m_message = (uint)_protocol;
			header.m_size = EmSoc.DefSize + 4;

			packetByte = new byte[header.m_size];
			this.nShopVersion = (uint)_ShopVersion;			
		}
		public override byte[] PacketEncoder()
		{	
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);	
			offset += SetByteData(Packet_Encoder.GetBytes(nShopVersion),offset);		
						
			return packetByte;
		}
	}

	/// <summary>
	/// 상점 가격정보 리스트 결과
	/// 0x00020600
	/// </summary>
	public class Receive_Shop_Costume_Infos : ReceivePacket
	{
		public uint nShopVersion;
        public byte nNewVersion;
		public ushort nCount_listPurchaseLimit;
		public List<CSPACKET_SHOP_PURCHASE_LIMIT> listPurchaselimit;
		public ushort nCountlistCostume;
		public List<CSPACKET_SHOP_TBL_PACKAGEGOODS> listCostume;

        public Receive_Shop_Costume_Infos() : base() { }
        public Receive_Shop_Costume_Infos(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Layout after the header: a 4-byte shop version, a 1-byte new-version flag, a 2-byte
			// count followed by that many purchase-limit entries, then a 2-byte count followed by
			// that many goods entries. Each ref call moves offset past what it read, so an entry
			// constructor that consumes the wrong width shifts everything after it.
			uint offset = EmSoc.SocketSize;
			nShopVersion = Packet_Encoder.GetUInt32(ref offset, _packet);
			nNewVersion = Packet_Encoder.GetByte(ref offset, _packet);

            nCount_listPurchaseLimit = Packet_Encoder.GetUInt16(ref offset, _packet);
			listPurchaselimit = new List<CSPACKET_SHOP_PURCHASE_LIMIT>();
			for (int i = 0; i < nCount_listPurchaseLimit; i++)
			{
				listPurchaselimit.Add(new CSPACKET_SHOP_PURCHASE_LIMIT(ref offset, _packet));
			}
			
			nCountlistCostume = Packet_Encoder.GetUInt16(ref offset, _packet);
			listCostume = new List<CSPACKET_SHOP_TBL_PACKAGEGOODS>();

			for (int i = 0; i < nCountlistCostume; i++)
			{
				listCostume.Add(new CSPACKET_SHOP_TBL_PACKAGEGOODS(ref offset, _packet));
			}
			
			// 값 보정
			uint nHeroTextMin = 0;
			// Adds 10000, 20000 or 30000 to the first four m_nGoods_Value entries when m_nBuy_Job
			// equals one of three specific values, and adds 0 otherwise. For example, a goods
			// value of 5 with m_nBuy_Job 10103001 becomes 20005. Every entry's m_nGoods_Value must
			// hold at least four elements.
			for ( int i = 0; i < listCostume.Count; i++ )
			{
				// Reset for each entry so that an offset from an earlier entry never carries over.
				nHeroTextMin = 0;
				if ( listCostume[i].m_nBuy_Job.Equals( 10102001u ))
				{
					nHeroTextMin = 10000;
				}
				else if ( listCostume[i].m_nBuy_Job.Equals( 10103001u ))
				{
					nHeroTextMin = 20000;
				}
				else if ( listCostume[i].m_nBuy_Job.Equals( 10104001u ))
				{
					nHeroTextMin = 30000;
				}
			
				listCostume[i].m_nGoods_Value[0] += nHeroTextMin;
				listCostume[i].m_nGoods_Value[1] += nHeroTextMin;
				listCostume[i].m_nGoods_Value[2] += nHeroTextMin;
				listCostume[i].m_nGoods_Value[3] += nHeroTextMin;
				
			}
		}
	}	
	/// <summary>
	/// 장비 아이템 잠금/잠금해제
	/// 0x000204050
	/// </summary>
	public class Request_Inven_Equip_ItemLock : RequestPacket
	{
		public ulong itemIndex;
		public byte itemLock;
        public Request_Inven_Equip_ItemLock(WorldMap_CM_Protocol protocol, ulong itemIndex, bool itemLock)
		{
            header.m_message = (uint)protocol;
			// 9 payload bytes: the 8-byte item index followed by the lock flag, stored as 1 for
			// locked and 0 otherwise.
			header.m_size = EmSoc.DefSize + 9;
			packetByte = new byte[header.m_size];

			this.itemIndex = itemIndex;
			this.itemLock = 0;
			if (itemLock)
				this.itemLock = 1;
		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(itemIndex), offset);
			offset += SetByteData(itemLock, offset);

			return packetByte;
		}
	}
	/// <summary>
	/// 장비 아이템 잠금/잠금해제
	/// 0x000204050
    /// ACK GS OK
	/// </summary>
	public class Receive_Inven_Equip_ItemLock : ReceivePacket
	{
		public ulong itemIndex;
		public byte itemLock;
        public Receive_Inven_Equip_ItemLock() 
			: base()
		{ 
		}
        public Receive_Inven_Equip_ItemLock(WorldMap_SM_Protocol protocol, byte[] packet)
			: base(protocol, packet)
        { 
            uint offset = EmSoc.SocketSize;
			uint size = 8;
			// Mirrors the request layout: an 8-byte item index, then a 1-byte lock state.
			itemIndex = Packet_Encoder.GetUInt64(size, offset, packet); offset += size;
			size = 1;
			itemLock = Packet_Encoder.GetByte(offset, packet); offset += size;
		}
	}	
	/// <summary>
	///  상점 패키지 상품 상태 변경시
	/// 0x00020603
	/// </summary>
	public class Receive_Shop_MissionPackage_Info_Change : ReceivePacket
	{
		public ushort count;
		public List<CSPACKET_SHOP_MISSION_PACKAGE_CHANGE_INFO> listMissions;

        public Receive_Shop_MissionPackage_Info_Change() : base() { }
        public Receive_Shop_MissionPackage_Info_Change(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint offset = EmSoc.SocketSize;
			// A 2-byte count followed by that many change entries, each constructor advancing
			// offset by ref. A count of 0 leaves an empty list rather than null.
			count = Packet_Encoder.GetUInt16(ref offset, _packet);
			listMissions = new List<CSPACKET_SHOP_MISSION_PACKAGE_CHANGE_INFO>();
			for (int i = 0; i < count; i++)
			{
				listMissions.Add(new CSPACKET_SHOP_MISSION_PACKAGE_CHANGE_INFO(ref offset, _packet));
			}
		}
	}
	/// <summary>
	///  강화 효과 변경
	/// 0x00020411
	/// </summary>
	public class Receive_ChangeEnchantEffect : ReceivePacket
	{
		public uint nObjectID;	// 오브젝트ID
		public byte nWeaponEnchantLevel;

        public Receive_ChangeEnchantEffect() : base() { }
        public Receive_ChangeEnchantEffect(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint offset = EmSoc.SocketSize;
			uint size = 4;
			// A 4-byte object id, then a 1-byte weapon enchant level, 5 payload bytes in total.
			nObjectID = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size; 

			size = 1;
			nWeaponEnchantLevel = Packet_Encoder.GetByte(offset, _packet); offset += size;

		}
	}
}
