/*
 * Builds the client's request for a page of the player's sold auction entries and decodes the
 * reply. The request sends only the page number after the header. The reply has a result record at
 * offset 8, a 16-bit count, then that many CSPACKET_AUCTION_SOLDITEM_INFO records read back to
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionSearchMineSold : RequestPacket
	{

		public CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO sinfo;
	
		public Request_AuctionSearchMineSold(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nPage),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionSearchMineSold : ReceivePacket
	{
      	public CSPACKET_AUCTION_SEARCH_MINE_SOLD_RLT sinfo;
        public UInt16 nListCount;
        public List<CSPACKET_AUCTION_SOLDITEM_INFO> listAuctionItem;


		public Receive_AuctionSearchMineSold() : base()
		{

		}

		public Receive_AuctionSearchMineSold(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
              uint offset = 8;
              UInt32 size = 0;

              size = (uint)CSPACKET_AUCTION_SEARCH_MINE_SOLD_RLT.PACKET_SIZE;
              sinfo = new CSPACKET_AUCTION_SEARCH_MINE_SOLD_RLT(Packet_Encoder.GetByte(size, offset, _packet));
              offset += size;

              size = 2;
              // The count is read right after the result record, and sold item i starts at 8 +
              // result size + 2 + i * item size.
              nListCount = Packet_Encoder.GetUInt16(size, offset, _packet);
              offset += size;

              // A count of 0 leaves listAuctionItem empty rather than null.
              listAuctionItem = new List<CSPACKET_AUCTION_SOLDITEM_INFO>();
              size = (uint)CSPACKET_AUCTION_SOLDITEM_INFO.PACKET_SIZE;
              for (Int32 i = 0; i < nListCount; i++)
              {
                  CSPACKET_AUCTION_SOLDITEM_INFO info = new CSPACKET_AUCTION_SOLDITEM_INFO(Packet_Encoder.GetByte(size, offset, _packet));
                  offset += size;

                  listAuctionItem.Add(info);
              }
		}
	}
}
