/*
 * Builds the client's auction settle-up request, whose payload is only the auction index after the
 * 8-byte header. It decodes the server's reply as one fixed-size result record read from offset 8.
 */
using System;
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 경매장 정산 요청 패킷
    /// </summary>
	public class Request_AuctionSettleup : RequestPacket
	{

		public CSPACKET_AUCTION_SETTLEUP_INFO sinfo;
	
		public Request_AuctionSettleup(WorldMap_CM_Protocol _protocol, CSPACKET_AUCTION_SETTLEUP_INFO data)
		{
			header.m_message = (uint)_protocol;
			header.m_size = (uint)(8 + CSPACKET_AUCTION_SETTLEUP_INFO.PACKET_SIZE);
			// packetByte is allocated once here at 8 + PACKET_SIZE bytes, and PacketEncoder writes
			// into it starting at 0.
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
    /// <summary>
    /// 경매장 정산 응답 패킷
    /// </summary>
	public class Receive_AuctionSettleup : ReceivePacket
	{
      	public CSPACKET_AUCTION_SETTLEUP_RLT sinfo;


		public Receive_AuctionSettleup() : base()
		{

		}

		public Receive_AuctionSettleup(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
            uint offset = 8;
                uint size = 0;

                size = (uint)CSPACKET_AUCTION_SETTLEUP_RLT.PACKET_SIZE;
                // The reply must hold at least 8 + PACKET_SIZE bytes for this read.
                sinfo = new CSPACKET_AUCTION_SETTLEUP_RLT(Packet_Encoder.GetByte(size, offset, _packet));
                offset += size;
		}
	}
}
