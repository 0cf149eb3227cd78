/*
 * Builds outgoing client messages and parses incoming server messages for equipment restore,
 * achievements, daily quests, the shop and in-app purchases, shop missions, new-post and
 * friend-request flags, and event missions. Each request class sets the header's message code and
 * total byte size in its constructor and allocates packetByte to exactly that size. Its
 * PacketEncoder then writes the 8-byte header followed by the fields, in order, into that buffer.
 * Each receive class gets the whole received array, hands it to its base, and reads its own fields
 * starting at index 8, just past the header.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	//WorldMap_CM_INVEN_EQUIP_RESTORE_INFO

	// 창고보관함 목록 
	public class Request_Inven_Equip_RestoreBox_List : RequestPacket
	{
		/// <summary>
		/// The message has no body, so the size of 8 covers only the header.
		/// </summary>
		public Request_Inven_Equip_RestoreBox_List(WorldMap_CM_Protocol protocol)
		{
			header.m_message = (uint)protocol;
			header.m_size = 8;
			packetByte = new byte[header.m_size];
		}

		/// <summary>
		/// Only the header is written, so the returned buffer is the 8 bytes allocated in the
		/// constructor.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);

			return packetByte;
		}
	}

	// 장비 복원 요청 @ WorldMap_CM_INVEN_EQUIP_RESTORE_INFO
	public class Request_Inven_Equip_Restore : RequestPacket
	{
		/// <summary>
		/// Sent as an unsigned 64-bit value even though callers pass a signed one.
		/// </summary>
		public ulong nItemDBIndex;

		/// <summary>
		/// The size of 16 is the 8-byte header plus the 8-byte index. The unchecked cast keeps the
		/// bit pattern, so a negative index such as -1 goes out as 18446744073709551615.
		/// </summary>
		public Request_Inven_Equip_Restore(WorldMap_CM_Protocol protocol, Int64 itemDBIndex)
		{
			header.m_message = (uint)protocol;
			header.m_size = 16;
			packetByte = new byte[header.m_size];

			nItemDBIndex = (ulong)itemDBIndex;
		}

        /// <summary>
        /// Writes the header at offset 0 and the index at offset 8, which fills the 16-byte buffer
        /// exactly.
        /// </summary>
        public override byte[] PacketEncoder()
        {
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(nItemDBIndex), offset);

			return packetByte;
        }
    }

    // MMORPG 업적 완료
    public class Request_Achievement_Complete : RequestPacket
	{
		uint m_nAchievementID;
		/// <summary>
		/// The size of 12 is the header plus one 4-byte ID. The int is reinterpreted as uint, so
		/// negative IDs wrap.
		/// </summary>
		public Request_Achievement_Complete(WorldMap_CM_Protocol _protocol, int AchievementID)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 12;
			m_nAchievementID = (uint)AchievementID;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nAchievementID), offset);
			return packetByte;
		}
	}

	public class Receive_Achievement_Complete : ReceivePacket
	{
		public uint m_nAchievementID;
		/// <summary>
		/// The ID is read from bytes 8 to 11, right after the header.
		/// </summary>
		public Receive_Achievement_Complete(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint TargetIndex = 8;
			uint TargetSize = 4;

			m_nAchievementID = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;
		}
	}

	public class Request_Achievement_All_Complete : RequestPacket
	{
		/// <summary>
		/// Header-only request. The server learns what to do from the message code alone.
		/// </summary>
		public Request_Achievement_All_Complete(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			return packetByte;
		}
	}

	public class Request_Daily_Quest_All_Complete : RequestPacket
	{
		byte m_nDailyQuestType;
		/// <summary>
		/// The size is set to the header plus one byte for the quest type.
		/// </summary>
		public Request_Daily_Quest_All_Complete(WorldMap_CM_Protocol _protocol, byte nDailyQuestType)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 9;
			m_nDailyQuestType = nDailyQuestType;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes((ushort)m_nDailyQuestType), offset);
			return packetByte;
		}
	}

	public class Receive_Achievement_All_Complete : ReceivePacket
	{
		public List<uint> listAchievement;

		/// <summary>
		/// Layout after the header: a 2-byte count at index 8, then that many 4-byte IDs starting
		/// at index 10. For example, a count of 3 reads IDs from bytes 10–13, 14–17 and 18–21. A
		/// count of 0 leaves the list empty.
		/// </summary>
		public Receive_Achievement_All_Complete(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint TargetIndex = 8;
			uint TargetSize = 2;
			ushort wCount = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 4;

			listAchievement = new List<uint>();
			for (int i = 0; i < wCount; ++i)
			{
				listAchievement.Add(Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes));
				TargetIndex += TargetSize;
			}
		}
	}

	public class Receive_Daily_Quest_All_Complete : ReceivePacket
	{
		public List<uint> listDailyQuest;

		/// <summary>
		/// Layout after the header: a 1-byte quest type at index 8, a 2-byte count at index 9, then
		/// 4-byte IDs from index 11. For example, a count of 2 reads bytes 11–14 and 15–18.
		/// </summary>
		public Receive_Daily_Quest_All_Complete(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint TargetIndex = 8;
			uint TargetSize = 1;
			byte dailyQuestType = Packet_Encoder.GetByte(TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 2;
			ushort wCount = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 4;

			listDailyQuest = new List<uint>();
			for (int i = 0; i < wCount; ++i)
			{
				listDailyQuest.Add(Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes));
				TargetIndex += TargetSize;
			}
		}
	}

	// 상점 정보 요청
	public class Request_Shop_All_Infos : RequestPacket
	{
		/// <summary>
		/// Sent in the body so the server can compare it with its own shop version.
		/// </summary>
		uint nShopVersion;

		public Request_Shop_All_Infos(WorldMap_CM_Protocol _protocol, uint version_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// The size of 12 is the header plus the 4-byte version.
			header.m_size = 12;
			nShopVersion = version_;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(nShopVersion), offset);

			return packetByte;
		}
	}

	// 상점 정보 전달
	public class Receive_Shop_All_Infos : ReceivePacket
	{
		/// <summary>
		/// The version the server reports, read first after the header.
		/// </summary>
		public uint nShopVersion;
		public byte nNewVersion;
		public byte nIAPExist;

		public ushort nCount_listFreeTicket;
		public ushort nCount_listPurchasePackage;
		public ushort nCount_listPurchasePackageMission;
		public ushort nCount_listPurchaseLimit;


		/// <summary>
		/// These are static, so every parse of this message overwrites them for all readers, not
		/// just for this instance.
		/// </summary>
		public static byte MAX_PACKAGE_COUNT;
		public static byte MAX_MISSION_PACKAGE_REWARD_COUNT;

		public ushort nCount_listShop;
		public ushort nCount_listPackageGoods;
		public ushort nCount_listMissionPackage;
		public ushort nCount_listShopPurchaseID;
		public ushort nCount_listPopularItem;

		public List<CSPACKET_SHOP_FREETICKET> listFreeTicket = new List<CSPACKET_SHOP_FREETICKET>();
		public List<CSPACKET_SHOP_PURCHASEPACKAGE> listPurchasePackage = new List<CSPACKET_SHOP_PURCHASEPACKAGE>();
		public List<CSPACKET_SHOP_PURCHASEPACKAGEMISSION> listPurchasePackageMission = new List<CSPACKET_SHOP_PURCHASEPACKAGEMISSION>();
		public List<CSPACKET_SHOP_PURCHASE_LIMIT> listPurchaseLimit = new List<CSPACKET_SHOP_PURCHASE_LIMIT>();

		public List<CSPACKET_SHOP_TBL_SHOP> listShop = new List<CSPACKET_SHOP_TBL_SHOP>();
		public List<CSPACKET_SHOP_TBL_PACKAGEGOODS> listPackageGoods = new List<CSPACKET_SHOP_TBL_PACKAGEGOODS>();
		public List<CSPACKET_SHOP_TBL_MISSIONPACKAGE> listMissionPackage = new List<CSPACKET_SHOP_TBL_MISSIONPACKAGE>();
		public List<CSPACKET_SHOP_TBL_PURCHASEID> listShopPurchaseID = new List<CSPACKET_SHOP_TBL_PURCHASEID>();
		public List<CSPACKET_SHOP_TBL_POPULARITEM> listPopularItem = new List<CSPACKET_SHOP_TBL_POPULARITEM>();

		/// <summary>
		/// Parses in two stages. Four count-prefixed lists are read from the raw packet, then the
		/// rest of the packet is zlib-decompressed and five more count-prefixed lists are read from
		/// the decompressed bytes.
		/// </summary>
		public Receive_Shop_All_Infos(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			// Reading starts after the 8-byte header. The ref overloads take the position by
			// reference, so each read continues where the previous one stopped.
			uint nIndex = 8;

			nShopVersion = Packet_Encoder.GetUInt32(ref nIndex, _bytes);
			nNewVersion = Packet_Encoder.GetByte(ref nIndex, _bytes);
			nIAPExist = Packet_Encoder.GetByte(ref nIndex, _bytes);

			// Each list is a 2-byte count followed by that many records. Each record's constructor
			// is handed nIndex by ref, so the next read starts past the bytes that record used.
			nCount_listFreeTicket = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listFreeTicket; i++)
				listFreeTicket.Add(new CSPACKET_SHOP_FREETICKET(ref nIndex, _bytes));

			nCount_listPurchasePackage = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listPurchasePackage; i++)
				listPurchasePackage.Add(new CSPACKET_SHOP_PURCHASEPACKAGE(ref nIndex, _bytes));

			nCount_listPurchasePackageMission = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listPurchasePackageMission; i++)
				listPurchasePackageMission.Add(new CSPACKET_SHOP_PURCHASEPACKAGEMISSION(ref nIndex, _bytes));

			nCount_listPurchaseLimit = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listPurchaseLimit; i++)
				listPurchaseLimit.Add(new CSPACKET_SHOP_PURCHASE_LIMIT(ref nIndex, _bytes));



			// Everything from the current position to the end of the packet is the compressed
			// block. For example, with a 500-byte packet and nIndex at 120, the last 380 bytes are
			// copied and decompressed. This block must be last, because nothing after it is read
			// from the raw packet.
			byte[] recvBytes = new byte[_bytes.Length - nIndex];
			Array.Copy(_bytes, nIndex, recvBytes, 0, _bytes.Length - nIndex);
			// From here on, _bytes refers to the decompressed data, not to the received packet.
			_bytes = CommonMethod.ZLibDecompress(recvBytes);

			// Positions in the decompressed buffer start at 0, so the index is reset rather than
			// kept from the raw packet.
			nIndex = 0;

			MAX_PACKAGE_COUNT = Packet_Encoder.GetByte(ref nIndex, _bytes);
			MAX_MISSION_PACKAGE_REWARD_COUNT = Packet_Encoder.GetByte(ref nIndex, _bytes);

			// Same count-then-records pattern as the first stage, now applied to the decompressed
			// table data.
			nCount_listShop = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listShop; i++)
				listShop.Add(new CSPACKET_SHOP_TBL_SHOP(ref nIndex, _bytes));

			nCount_listPackageGoods = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listPackageGoods; i++)
				listPackageGoods.Add(new CSPACKET_SHOP_TBL_PACKAGEGOODS(ref nIndex, _bytes));

			nCount_listMissionPackage = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listMissionPackage; i++)
				listMissionPackage.Add(new CSPACKET_SHOP_TBL_MISSIONPACKAGE(ref nIndex, _bytes));

			nCount_listShopPurchaseID = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listShopPurchaseID; i++)
				listShopPurchaseID.Add(new CSPACKET_SHOP_TBL_PURCHASEID(ref nIndex, _bytes));

			nCount_listPopularItem = Packet_Encoder.GetUInt16(ref nIndex, _bytes);
			for (int i = 0; i < nCount_listPopularItem; i++)
				listPopularItem.Add(new CSPACKET_SHOP_TBL_POPULARITEM(ref nIndex, _bytes));
		}
	}
	/// <summary>
	/// Carries no body. Receiving the message code is the whole signal.
	/// </summary>
	public class Receive_Shop_Refill_Ticket_Can_Use : ReceivePacket
	{
		public Receive_Shop_Refill_Ticket_Can_Use(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
		}
	}
	// [[[IAP 캐쉬 지급용]]]
	// 인앱 구매 예약 (IAP)
	public class Request_Shop_InApp_Reserve : RequestPacket
	{
		CSPACKET_SHOP_INAPP_RESERVE_INFO info;

		/// <summary>
		/// The size depends on the store ID and product string, so it is taken from the info
		/// object's own size rather than being a constant.
		/// </summary>
		public Request_Shop_InApp_Reserve(WorldMap_CM_Protocol _protocol, byte storeID, string wstrProductID)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;

			info = new CSPACKET_SHOP_INAPP_RESERVE_INFO(storeID, wstrProductID);
			// For example, if info reports 40 bytes, the buffer is 48 bytes.
			header.m_size = 8 + info.GetPacketSize();

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			// The info object writes itself into this packet's buffer at offset 8, and its return
			// value is added to offset like the other field writes.
			offset += info.SetByte(this, offset);


			return packetByte;
		}
	}

	// 인앱 구매 예약 (IAP) result
	public class Receive_Shop_InApp_Reserve : ReceivePacket
	{
		public CSPACKET_SHOP_INAPP_RESERVE_RESULT result;

		public Receive_Shop_InApp_Reserve(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint index = 8;
			// The result object is handed the read position by ref, starting just past the header.
			result = new CSPACKET_SHOP_INAPP_RESERVE_RESULT(ref index, _bytes);
		}
	}

	// 인앱 구매 예약 (IAP) SO7 웹상점 대응
	public class Request_Shop_InApp_Reserve_SO7 : RequestPacket
	{
		CSPACKET_SHOP_INAPP_RESERVE_INFO_SO7 info;

		/// <summary>
		/// Like the plain reserve request, but the platform type is also packed into the info
		/// object, which changes the body size it reports.
		/// </summary>
		public Request_Shop_InApp_Reserve_SO7(WorldMap_CM_Protocol _protocol,byte storeID, byte platformType, string wstrProductID)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;

			info = new CSPACKET_SHOP_INAPP_RESERVE_INFO_SO7(storeID, platformType, wstrProductID);
			header.m_size = 8 + info.GetPacketSize();

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += info.SetByte(this, offset);


			return packetByte;
		}
	}

	// 인앱 구매 예약 (IAP) result
	public class Receive_Shop_InApp_Reserve_SO7 : ReceivePacket
	{
		public CSPACKET_SHOP_INAPP_RESERVE_RESULT_SO7 result;

		public Receive_Shop_InApp_Reserve_SO7(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint index = 8;
			// Parses the result with the same by-ref position pattern as the non-SO7 reserve
			// reply.
			result = new CSPACKET_SHOP_INAPP_RESERVE_RESULT_SO7(ref index, _bytes);
		}
	}

	// 인앱 구매 완료 (IAP)
	public class Request_Shop_InApp_Complete : RequestPacket
	{
		CSPACKET_SHOP_INAPP_COMPLETE_INFO info;

		public Request_Shop_InApp_Complete(WorldMap_CM_Protocol _protocol, byte storeID, string wstrOrderID, string wstrReceipt)
		{
			protocol = _protocol;

			// The body holds the order ID and receipt strings, and its size comes from the info
			// object.
			info = new CSPACKET_SHOP_INAPP_COMPLETE_INFO(wstrOrderID, wstrReceipt);
			header.m_message = (uint)protocol;
			// The header plus the variable body size, cast to the header field's type.
			header.m_size = (uint)(8 + info.GetPacketSize());
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += info.SetByte(this, offset);

			return packetByte;
		}
	}

	public class Receive_Shop_InApp_Complete : ReceivePacket
	{
		/// <summary>
		/// No body is read. Only the message code matters.
		/// </summary>
		public Receive_Shop_InApp_Complete(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
		}
	}


	// SO7 미소비형 결제상품 구매 완료
	public class Request_Iap_OneStore_NoConsume : RequestPacket
	{
		List<IAP_ONESTORE_NOCONSUME_INFO> listNoConsume;

		/// <summary>
		/// The size starts at 10, which is the 8-byte header plus a 2-byte item count, and each
		/// item's own size is then added. For example, two items of 20 bytes each give 50. A null
		/// list throws at the Count access.
		/// </summary>
		public Request_Iap_OneStore_NoConsume(WorldMap_CM_Protocol _protocol, List<IAP_ONESTORE_NOCONSUME_INFO> listNoConsume)
		{
			protocol = _protocol;

			this.listNoConsume = listNoConsume;

			header.m_message = (uint)protocol;
			header.m_size = 10;		// Header(8)+UNITY(2)
			for (int i = 0; i < listNoConsume.Count; i++)
			{
				header.m_size += this.listNoConsume[i].GetPacketSize();
			}

			packetByte = new byte[header.m_size];


		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			// The count goes out as 2 bytes, matching the 2 bytes reserved in the constructor's
			// starting size of 10.
			ushort nListCount = (ushort)listNoConsume.Count;
			offset += SetByteData(Packet_Encoder.GetBytes(nListCount), offset);
			for (int i = 0; i < listNoConsume.Count; i++)
			{
				// Here the return value replaces offset instead of being added to it. Each item's
				// SetByte is therefore treated as returning the position just after the bytes it
				// wrote.
				offset = listNoConsume[i].SetByte(this, offset);
			}
			return packetByte;
		}
	}

	// 상점 아이템 구매
	public class Request_Shop_Buy : RequestPacket
	{
		uint m_nShopVersion;
		uint m_nShopID;
		byte m_nShopType;   // 0: Purchase Package, 1: Mission Package, 2 : Search
		byte m_nPayType;    // 0: SkyCrystal, 1: Gold, 2 : SeedShop SeedCharge
		public Request_Shop_Buy(WorldMap_CM_Protocol _protocol, uint m_nShopVersion_, uint m_nShopID_, byte m_nShopType_, byte m_nPayType_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// 18 = 8 header + 4 version + 4 shop ID + 1 shop type + 1 pay type.
			header.m_size = 18;

			m_nShopVersion = m_nShopVersion_;
			m_nShopID = m_nShopID_;
			m_nShopType = m_nShopType_;
			m_nPayType = m_nPayType_;

			LogMgr.Log(LogEnum.Default, "_protocol : " + _protocol + ", m_nShopVersion_ : " + m_nShopVersion_ + ", m_nShopID_ : " + m_nShopID_ + ", m_nShopType_ : " + m_nShopType_ + ", m_nPayType_ : " + m_nPayType_);

			// The buffer is allocated after the fields are set, but PacketEncoder writes the field
			// values, so the order of these two steps does not matter.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nShopVersion), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nShopID), offset);
			// Single bytes are written directly, with no GetBytes conversion.
			offset += SetByteData(m_nShopType, offset);
			offset += SetByteData(m_nPayType, offset);
			return packetByte;
		}
	}

	public class Receive_Shop_Buy : ReceivePacket
	{
		public uint m_nShopVersion;

		public ushort nCountWealth;
		public List<CSPACKET_WEALTHINFO> listWealth;

		public ushort nCountEquips;
		public List<CSPACKET_EQUIPITEMINFO> listEquips;

		public ushort nCountCosts;
		public List<CSPACKET_INVEN_COUNT_INFO> listCost;

		public ushort nCountBooks;
		public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

		public ushort nCountPackages;
		public List<CSPACKET_SHOPPACKAGEINFO> listPackage;

		public ushort nCountMissions;
		public List<CSPACKET_SHOPMISSIONINFO> listPackageMissions;

		/// <summary>
		/// After a 4-byte shop version, six count-prefixed lists follow, each of fixed-width
		/// records: wealth 20 bytes, equipment 79, costs 6, skill books 19, packages 41, missions
		/// 25. Each record is built from a slice of TargetSize bytes at TargetIndex. For example,
		/// with 2 wealth records the count sits at 12–13, the records span 14–53, and the equipment
		/// count starts at 54.
		/// </summary>
		public Receive_Shop_Buy(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			uint TargetIndex = 8;
			uint TargetSize = 4;

			m_nShopVersion = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			// 재화
			TargetSize = 2;
			nCountWealth = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 20;

			listWealth = new List<CSPACKET_WEALTHINFO>();
			for (int i = 0; i < nCountWealth; ++i)
			{
				listWealth.Add(new CSPACKET_WEALTHINFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				TargetIndex += TargetSize;
			}

			// 장비리스트
			TargetSize = 2;
			nCountEquips = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			// Every equipment record is taken as exactly 79 bytes. If the server's record width
			// changed, every later list would be read from the wrong position.
			TargetSize = 79;

			listEquips = new List<CSPACKET_EQUIPITEMINFO>();
			for (int i = 0; i < nCountEquips; ++i)
			{
				listEquips.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				TargetIndex += TargetSize;
			}

			// 비용(기본)
			TargetSize = 2;
			nCountCosts = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 6;

			listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
			for (int i = 0; i < nCountCosts; ++i)
			{
				listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				TargetIndex += TargetSize;
			}



			// 스킬북
			TargetSize = 2;
			nCountBooks = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 19;

			listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
			for (int i = 0; i < nCountBooks; ++i)
			{
				listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				TargetIndex += TargetSize;
			}

			// 패키지
			TargetSize = 2;
			nCountPackages = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 41;

			listPackage = new List<CSPACKET_SHOPPACKAGEINFO>();
			for (int i = 0; i < nCountPackages; ++i)
			{
				listPackage.Add(new CSPACKET_SHOPPACKAGEINFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				TargetIndex += TargetSize;
			}

			// 미션
			TargetSize = 2;
			nCountMissions = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 25;

			listPackageMissions = new List<CSPACKET_SHOPMISSIONINFO>();
			for (int i = 0; i < nCountMissions; ++i)
			{
				listPackageMissions.Add(new CSPACKET_SHOPMISSIONINFO(Packet_Encoder.GetByte(TargetSize, TargetIndex, _bytes)));
				// After the last list, TargetIndex points just past the mission records.
				TargetIndex += TargetSize;
			}
		}
	}

	// 상점 아이템 결제 (MDO)
	public class Request_Shop_Buy_Billing : RequestPacket
	{
		uint m_nShopID;
		byte m_nShopType;			// 0: Purchase Package, 1: Mission Package
		byte m_nServerType;
		string strPurchaseToken;

		public Request_Shop_Buy_Billing(WorldMap_CM_Protocol _protocol, uint m_nShopID_, byte m_nShopType_, byte m_nServerType_, string purchase_token_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// The header, shop ID, shop type and server type are followed by a fixed 2050-byte
			// token area.
			header.m_size = 2064;			// 8 + 4 + 1 + 1 + 2050

			m_nShopID = m_nShopID_;
			m_nShopType = m_nShopType_;
			m_nServerType = m_nServerType_;
			strPurchaseToken = purchase_token_;

			LogMgr.Log(LogEnum.Default, "_protocol : " + _protocol + ", m_nShopID_ : " + m_nShopID_ + ", m_nShopType_ : " + m_nShopType_);

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nShopID), offset);
			offset += SetByteData(m_nShopType, offset);
			offset += SetByteData(m_nServerType, offset);

			// string Conversion
			int arraySize = 2050;

			byte[] purchase_token_bytes = new byte[arraySize];
			System.Text.Encoding.Unicode.GetBytes(strPurchaseToken, 0, strPurchaseToken.Length, purchase_token_bytes, 0);
			// The whole 2050-byte array is copied, padding included, so the packet always has its
			// declared size.
			offset += SetByteData(purchase_token_bytes, offset);

			return packetByte;
		}
	}

	// 상점 아이템 사전 구매 가능 체크
	public class Request_Shop_Buy_Pre_Check : RequestPacket
	{
		uint m_nShopVersion;
		uint m_nShopID;
		byte m_nShopType;   // 0: Purchase Package, 1: Mission Package, 2 : Search
		public Request_Shop_Buy_Pre_Check(WorldMap_CM_Protocol _protocol, uint m_nShopVersion_, uint m_nShopID_, byte m_nShopType_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 17;	// 8 + 4 + 4 + 1
			m_nShopVersion = m_nShopVersion_;
			m_nShopID = m_nShopID_;
			m_nShopType = m_nShopType_;

			// Logs the purchase parameters when the request is built, not when it is sent.
			LogMgr.Log(LogEnum.Default, "_protocol : " + _protocol + ", m_nShopVersion_ : " + m_nShopVersion_ + ", m_nShopID_ : " + m_nShopID_ + ", m_nShopType_ : " + m_nShopType_);

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nShopVersion), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nShopID), offset);
			offset += SetByteData(m_nShopType, offset);
			// Writes 17 bytes in total, which fills the buffer allocated in the constructor.
			return packetByte;
		}
	}

	public class Receive_Shop_Buy_Pre_Check : ReceivePacket
	{
		public uint m_nShopVersion;
		public uint m_nShopID;
		public byte m_nShopType;
		public Receive_Shop_Buy_Pre_Check(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			// Reply layout: version at bytes 8–11, shop ID at 12–15 and shop type at byte 16. This
			// mirrors the pre-check request body.
			uint TargetIndex = 8;
			uint TargetSize = 4;

			m_nShopVersion = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 4;
			m_nShopID = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 1;
			// The single-byte overload takes only the index, with no size argument.
			m_nShopType = Packet_Encoder.GetByte(TargetIndex, _bytes);
			TargetIndex += TargetSize;
		}
	}

	public class Request_Shop_Mission_Complete : RequestPacket
	{
		ulong m_nPackageIdx;
		uint m_nMissionID;

		public Request_Shop_Mission_Complete(WorldMap_CM_Protocol _protocol, ulong m_nPackageIdx_, uint m_nMissionID_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// 20 = 8 header + 8 package index + 4 mission ID.
			header.m_size = 20;

			m_nPackageIdx = m_nPackageIdx_;
			m_nMissionID = m_nMissionID_;

			// Logs when the request is built, before it is encoded.
			LogMgr.Log(LogEnum.Default, "_protocol : " + _protocol + ", m_nPackageIdx_ : " + m_nPackageIdx_ + ", m_nMissionID_ : " + m_nMissionID_);

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nPackageIdx), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(m_nMissionID), offset);
			return packetByte;
		}
	}

	public class Receive_Shop_Mission_Complete : ReceivePacket
	{

		public ulong m_nPackageIdx;
		public ushort m_nPackageCurValue;
		public byte m_nPackageIsGetReward;
		public ulong m_nPackageCompleteDate;

		public uint m_nMissionID;
		public uint m_nMissionValue;
		public byte m_nMissionIsComplete;
		public ulong m_nMissionUpdateDate;

		public Receive_Shop_Mission_Complete(WorldMap_SM_Protocol _protocol, byte[] _bytes)
			: base(_protocol, _bytes)
		{
			// Layout after the header, with byte ranges: package index 8–15, current value 16–17,
			// reward flag 18, completion date 19–26, mission ID 27–30, mission value 31–34,
			// complete flag 35, update date 36–43. The packet spans 44 bytes in total.
			uint TargetIndex = 8;
			uint TargetSize = 8;

			m_nPackageIdx = Packet_Encoder.GetUInt64(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 2;
			m_nPackageCurValue = Packet_Encoder.GetUInt16(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			// Each flag is one byte and is stored as a raw byte, not converted to bool.
			TargetSize = 1;
			m_nPackageIsGetReward = Packet_Encoder.GetByte(TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 8;
			m_nPackageCompleteDate = Packet_Encoder.GetUInt64(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 4;
			m_nMissionID = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 4;
			m_nMissionValue = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 1;
			m_nMissionIsComplete = Packet_Encoder.GetByte(TargetIndex, _bytes);
			TargetIndex += TargetSize;

			TargetSize = 8;
			m_nMissionUpdateDate = Packet_Encoder.GetUInt64(TargetSize, TargetIndex, _bytes);
			TargetIndex += TargetSize;
		}
	}

    public class Request_Shop_PPurChaseLimit_Init : RequestPacket
    {
        public uint shopID;
        
        /// <summary>
        /// The int ID is cast to uint, so a negative value wraps.
        /// </summary>
        public Request_Shop_PPurChaseLimit_Init(WorldMap_CM_Protocol _protocol, int id)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12; // Header(8) + 4(uint)

            shopID = (uint)id;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(shopID), offset);
            return packetByte;
        }
    }
    public class Receive_Shop_PPurchaseLimit_Init : ReceivePacket
    {
        public ushort specialBuffID;    // 서버도 ushort임, uint 아님.
        public uint shopID;

        public Receive_Shop_PPurchaseLimit_Init(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            // The buff ID is read from bytes 8–9 and the shop ID from bytes 10–13. The ref
            // overloads move nIndex forward between the two reads.
            uint nIndex = 8;

            specialBuffID = Packet_Encoder.GetUInt16(ref nIndex, _packet);
            shopID = Packet_Encoder.GetUInt32(ref nIndex, _packet);
        }

        /// <summary>
        /// Builds the same data from plain values without parsing any bytes, so no packet array is
        /// passed to the base class.
        /// </summary>
        public Receive_Shop_PPurchaseLimit_Init(ushort _specialBuffID, uint _shopID)
        {
            specialBuffID = _specialBuffID;
            shopID = _shopID;
        }
    }

    // 4. Hero Last Read Date Exists
    public class Receive_HeroNewDataExists : ReceivePacket
    {
        public bool bPostExists;            // Y : Post는 있고 클라는 마지막으로 확인한 버전보다 더 높음
        public bool bFriendRequestExists;   // Y : FriendRequest는 있고 클라는 마지막으로 확인한 버전보다 더 높음

        public Receive_HeroNewDataExists(WorldMap_SM_Protocol _protocol, byte[] _bytes)
            : base(_protocol, _bytes)
        {
            // Two one-byte flags: post at index 8 and friend request at index 9.
            uint TargetIndex = 8;
            uint TargetSize = 1;

            bPostExists = Packet_Encoder.GetBool(TargetSize, TargetIndex, _bytes);
            TargetIndex += TargetSize;

            TargetSize = 1;

            bFriendRequestExists = Packet_Encoder.GetBool(TargetSize, TargetIndex, _bytes);
            TargetIndex += TargetSize;
        }
    }

    // SM_HEROPOST_NEW_CHECK 를 위한 저장 구조체
    public class Receive_HeroNewPostExists : ReceivePacket
    {
        public bool bPostExists;            // bPostExists Y : Post는 있고 클라는 마지막으로 확인한 버전보다 더 높음

        public Receive_HeroNewPostExists(WorldMap_SM_Protocol _protocol, byte[] _bytes)
            : base(_protocol, _bytes)
        {
            // A single one-byte flag at index 8.
            uint TargetIndex = 8;
            uint TargetSize = 1;

            bPostExists = Packet_Encoder.GetBool(TargetSize, TargetIndex, _bytes);
            TargetIndex += TargetSize;
        }
    }

    // SM_HERO_FRIEND_NEW_CHECK 를 위한 저장 구조체
    public class Receive_HeroNewFriendExists : ReceivePacket
    {
        public bool bFriendRequestExists;   // bFriendRequestExists Y : FriendRequest는 있고 클라는 마지막으로 확인한 버전보다 더 높음

        public Receive_HeroNewFriendExists(WorldMap_SM_Protocol _protocol, byte[] _bytes)
            : base(_protocol, _bytes)
        {
            // Reads the same one-byte flag at index 8 as the post check, but stores it as the
            // friend-request flag.
            uint TargetIndex = 8;
            uint TargetSize = 1;

            bFriendRequestExists = Packet_Encoder.GetBool(TargetSize, TargetIndex, _bytes);
            TargetIndex += TargetSize;
        }
    }

    public class Request_Event_Complete : RequestPacket
    {
        public uint eventID;
        public byte dayConstant;
        public uint missionID;

        /// <summary>
        /// Creates an instance with only field defaults. The other constructor is the one that sets
        /// the header and allocates the buffer PacketEncoder writes into.
        /// </summary>
        public Request_Event_Complete()
        {
        }

        public Request_Event_Complete(WorldMap_CM_Protocol _protocol, uint _eventID, byte _dayConstant, uint _missionID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // Event ID, day byte and mission ID, written in that order after the header.
            header.m_size = 17;		/* 8 + 4 + 1 + 4 */
            eventID = _eventID;
            dayConstant = _dayConstant;
            missionID = _missionID;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(eventID), offset);
            offset += SetByteData(dayConstant, offset);
            // The mission ID lands at bytes 13–16, the last four bytes of the 17-byte buffer.
            offset += SetByteData(Packet_Encoder.GetBytes(missionID), offset);

            return packetByte;
        }
    }

    public class Receive_Event_Complete : ReceivePacket
    {
        public uint eventID;
        public byte dayConstant;
        public uint missionID;

        /// <summary>
        /// Reads the same 9-byte layout the request writes: event ID at 8–11, day byte at 12 and
        /// mission ID at 13–16.
        /// </summary>
        public Receive_Event_Complete(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            uint TargetIndex = 8;
            uint TargetSize = 4;

            eventID = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _packetByte);
            TargetIndex += TargetSize;

            TargetSize = 1;
            dayConstant = Packet_Encoder.GetByte(TargetIndex, _packetByte);
            TargetIndex += TargetSize;

            TargetSize = 4;
            missionID = Packet_Encoder.GetUInt32(TargetSize, TargetIndex, _packetByte);
            TargetIndex += TargetSize;
        }
    }
}
