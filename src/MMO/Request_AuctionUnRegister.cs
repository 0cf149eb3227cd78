/*
 * Builds the client's request to withdraw an auction entry, sending only the auction index, and
 * decodes the reply. The reply is read as four consecutive fields from offset 8: a 64-bit auction
 * index, an equipment record, a countable-item record and a skill-book record.
 */
using System;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionUnRegister : RequestPacket
	{

		public CSPACKET_AUCTION_UNREGISTER_INFO sinfo;
	
		public Request_AuctionUnRegister(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_UNREGISTER_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_UNREGISTER_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nAuctionIdx),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionUnRegister : ReceivePacket
	{
      	public UInt64 nActionIdx;
		public CSPACKET_EQUIPITEMINFO equipItemInfo;
        public CSPACKET_INVEN_COUNT_INFO consumeItemInfo;
        public CSPACKET_SKILLBOOKITEMINFO skillbookItemInfo;


		public Receive_AuctionUnRegister() : base()
		{

		}

		public Receive_AuctionUnRegister(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
             uint offset = 8;
				uint size = 0;

				size = sizeof(UInt64);
				nActionIdx = Packet_Encoder.GetUInt64(size, offset, _packet);
				offset += size;

				// All three item records are read on every reply, each at the offset where the
				// previous one ended: equipment at 16, the count record at 16 + equipment size,
				// and the skill book after that.
				size = (uint)CSPACKET_EQUIPITEMINFO.PACKET_SIZE;
				equipItemInfo = new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, offset, _packet));
				offset += size;

      			size = (uint)CSPACKET_INVEN_COUNT_INFO.PACKET_SIZE;
				consumeItemInfo = new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, offset, _packet));
				offset += size;

				size = (uint)CSPACKET_SKILLBOOKITEMINFO.PACKET_SIZE;
				skillbookItemInfo = new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, offset, _packet));
				offset += size;
		}
	}
}
