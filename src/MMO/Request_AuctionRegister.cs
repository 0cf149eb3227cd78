/*
 * Builds the client's auction-register request and decodes the server's result record from offset
 * 8. The constructor allocates packetByte at the 8-byte header plus the info record's PACKET_SIZE.
 * PacketEncoder then writes five fields back to back after the header.
 */
using System;
using UnityEngine;

namespace MMO
{
	public class Request_AuctionRegister : RequestPacket
	{

		public CSPACKET_AUCTION_REGISTER_INFO sinfo;
	
		public Request_AuctionRegister(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_REGISTER_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_REGISTER_INFO.PACKET_SIZE);
			packetByte = new byte[header.m_size];

			sinfo = data ; 
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			// The field order here is the wire order: item DB index, item id, quantity, password
			// flag, then sell price, each starting where the previous write ended.
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nItemDBIndex),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nItemDb),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nItemQty),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.bNeedPassword),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(sinfo.nUserSellPrice),iOffset);

			return packetByte;
		}
	}

	public class Receive_AuctionRegister : ReceivePacket
	{
      	public CSPACKET_AUCTION_REGISTER_RLT sInfo;


		public Receive_AuctionRegister() : base()
		{

		}

		public Receive_AuctionRegister(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
             uint offset = 8;
			 
			uint packetSize = (uint)CSPACKET_AUCTION_REGISTER_RLT.PACKET_SIZE;

			sInfo = new CSPACKET_AUCTION_REGISTER_RLT( Packet_Encoder.GetByte(packetSize, offset, _packet));
			offset += packetSize;

		}
	}
}
