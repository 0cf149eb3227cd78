/*
 * Builds the client's auction-buy request and decodes the server's result. The constructor sizes
 * packetByte as the 8-byte header plus the info record's PACKET_SIZE. PacketEncoder then writes
 * the header, auction index and password into it in that order.
 */
using System;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionBuy : RequestPacket
	{

		public CSPACKET_AUCTION_BUY_INFO sinfo;
	
		public Request_AuctionBuy(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_BUY_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_BUY_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			// Each SetByteData return value is added to iOffset, so every field lands directly
			// after the previous one.
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nAuctionIdx),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nPassword),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionBuy : ReceivePacket
	{
      	public CSPACKET_AUCTION_BUY_RLT sinfo;


		public Receive_AuctionBuy() : base()
		{

		}

		public Receive_AuctionBuy(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
            uint offset = 8;

                UInt32 size = 0;

                size = (uint)CSPACKET_AUCTION_BUY_RLT.PACKET_SIZE;
                sinfo = new CSPACKET_AUCTION_BUY_RLT(Packet_Encoder.GetByte(size, offset, _packet));
                offset += size;
		}
	}
}
