/*
 * Builds the client's auction re-register request and decodes the server's result record, which is
 * read as PACKET_SIZE bytes from offset 8. The request buffer is allocated in the constructor at 8
 * plus the info record's PACKET_SIZE. PacketEncoder fills it with the header, auction index and
 * password flag in that order.
 */
using System;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionReRegister : RequestPacket
	{

		public CSPACKET_AUCTION_REREGISTER_INFO sinfo;
	
		public Request_AuctionReRegister(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_REREGISTER_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_REREGISTER_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nAuctionIdx),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.bNeedPassword),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionReRegister : ReceivePacket
	{
      	public CSPACKET_AUCTION_REREGISTER_RLT sInfo;


		public Receive_AuctionReRegister() : base()
		{

		}

		public Receive_AuctionReRegister(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
             uint offset = 8;
			 
			uint packetSize = (uint)CSPACKET_AUCTION_REREGISTER_RLT.PACKET_SIZE;

			sInfo = new CSPACKET_AUCTION_REREGISTER_RLT( Packet_Encoder.GetByte(packetSize, offset, _packet));
			offset += packetSize;

		}
	}
}
