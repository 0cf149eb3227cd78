/*
 * Builds a donation request made of the header followed by a 4-byte donation type and an 8-byte
 * quantity.
 */
using System;
using System.Text;

namespace MMO
{
    //작업지시서 2조 1024 GC 제거
    public class Request_Guild_Donation : RequestPacket
    {
        uint nDonationType;
        ulong nDonationQty;
        public Request_Guild_Donation(WorldMap_CM_Protocol _protocol, int _DonationType, int _DonationQty)
        {
            protocol = _protocol;
			header.m_message = (uint)protocol;
			// 12 is 4 bytes for nDonationType plus 8 for nDonationQty; the type is written at
			// header size and the quantity at header size + 4.
			header.m_size = Packet_Encoder.BASIC_HEADER_SIZE + 12;
			packetByte = new byte[header.m_size];

			nDonationType = (uint)_DonationType;
			nDonationQty = (ulong)_DonationQty;
        }

        public override byte[] PacketEncoder()
		{
			int offset = 0;
			
			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

            //길드 기부 정보
			offset += SetByteData(Packet_Encoder.GetBytes(nDonationType), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(nDonationQty), offset);
			
			return packetByte;
		}
    }
} // namespace MMO
