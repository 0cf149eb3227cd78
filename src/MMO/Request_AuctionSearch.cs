/*
 * Builds the client's auction search request and decodes the server's search result with its item
 * list. The request payload is the item name id, the order-by value and the page, written in that
 * order after the header. The reply holds a fixed-size result record at offset 8, then a 16-bit
 * item count, then that many fixed-size item records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionSearch : RequestPacket
	{

		public CSPACKET_AUCTION_SEARCH_INFO sinfo;
	
		public Request_AuctionSearch(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_SEARCH_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_SEARCH_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nItemNameID),iOffset);
			// nOrderBy goes to SetByteData without Packet_Encoder.GetBytes. Its returned length
			// still advances iOffset before the page is written.
			iOffset += SetByteData(sinfo.nOrderBy, iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nPage),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionSearch : ReceivePacket
	{
      	public CSPACKET_AUCTION_SEARCH_RLT sinfo;
        public UInt16 nListCount;
        public List<CSPACKET_AUCTION_ITEM_INFO> listAuctionItem;


		public Receive_AuctionSearch() : base()
		{

		}

		public Receive_AuctionSearch(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
                uint offset = 8;
                    UInt32 size = 0;

                    size = (uint)CSPACKET_AUCTION_SEARCH_RLT.PACKET_SIZE;
                    sinfo = new CSPACKET_AUCTION_SEARCH_RLT(Packet_Encoder.GetByte(size, offset, _packet));
                    offset += size;

                    size = 2;
                    // The count sits at 8 + CSPACKET_AUCTION_SEARCH_RLT.PACKET_SIZE. Item i then
                    // starts at that position + 2 + i * CSPACKET_AUCTION_ITEM_INFO.PACKET_SIZE,
                    // and a count of 0 leaves an empty list.
                    nListCount = Packet_Encoder.GetUInt16(size, offset, _packet);
                    offset += size;

                    listAuctionItem = new List<CSPACKET_AUCTION_ITEM_INFO>();
                    size = (uint)CSPACKET_AUCTION_ITEM_INFO.PACKET_SIZE;
                    for (Int32 i = 0; i < nListCount; i++)
                    {
                        CSPACKET_AUCTION_ITEM_INFO info = new CSPACKET_AUCTION_ITEM_INFO(Packet_Encoder.GetByte(size, offset, _packet));
                        offset += size;

                        listAuctionItem.Add(info);
                    }
		}
	}
}
