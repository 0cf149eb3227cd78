/*
 * Builds the client's auction search-by-nickname request and decodes the reply. The reply has the
 * same layout as the item search reply: a result record at offset 8, a 16-bit count, then that
 * many item records. The request payload is a fixed 34-byte nickname slot, the order-by value and
 * the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace MMO
{
	public class Request_AuctionSearchByNick : RequestPacket
	{

		public CSPACKET_AUCTION_SEARCH_BYNICK_INFO sinfo;
	
		public Request_AuctionSearchByNick(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_SEARCH_BYNICK_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size =  (uint)(8 + CSPACKET_AUCTION_SEARCH_BYNICK_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);


            // The nickname slot is 34 bytes and Encoding.Unicode writes 2 bytes per UTF-16 code
            // unit, so at most 17 fit; a 5-character name fills 10 bytes and leaves 24 zero bytes.
            // A longer name makes GetBytes throw ArgumentException, and a null name throws on
            // Length first.
            Int32 size = 34;
            byte[] spot = new byte[size];
            Encoding.Unicode.GetBytes(sinfo.wstrNickName, 0, sinfo.wstrNickName.Length, spot, 0);
            iOffset += SetByteData(spot, iOffset);

			iOffset += SetByteData(sinfo.nOrderBy,iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nPage),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionSearchByNick : ReceivePacket
	{
      	public CSPACKET_AUCTION_SEARCH_RLT sinfo;
        public UInt16 nListCount;
        public List<CSPACKET_AUCTION_ITEM_INFO> listAuctionItem;


		public Receive_AuctionSearchByNick() : base()
		{

		}

		public Receive_AuctionSearchByNick(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
            uint offset = 8;
                uint size = 0;

                size = (uint)CSPACKET_AUCTION_SEARCH_RLT.PACKET_SIZE;
                sinfo = new CSPACKET_AUCTION_SEARCH_RLT(Packet_Encoder.GetByte(size, offset, _packet));
                offset += size;

                size = 2;
                nListCount = Packet_Encoder.GetUInt16(size, offset, _packet);
                offset += size;

                // A count of 0 leaves listAuctionItem empty but non-null.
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
