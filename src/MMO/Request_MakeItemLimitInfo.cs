/*
 * Requests the item-making limit data with a header-only packet and decodes the reply as a 16-bit
 * count followed by that many limit records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MMO
{
	public class Request_MakeItemLimitInfo : RequestPacket
	{
		public Request_MakeItemLimitInfo(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;

			header.m_message = (uint)_protocol;
			// The payload is empty, so the packet is just the 8-byte header.
			header.m_size = (uint)(8);

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			return packetByte;
		}
	}

	public class Receive_MakeItemLimitInfo : ReceivePacket
	{
		public Receive_MakeItemLimitInfo() : base()
		{
		}

		public UInt16 listCount;
        public List<CSPACKET_MAKEITEM_LIMIT_INFO> listInfo;

		public Receive_MakeItemLimitInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
                        UInt32 offset = 8;
                        listCount = Packet_Encoder.GetUInt16(ref offset, _packet);
                        listInfo = new List<CSPACKET_MAKEITEM_LIMIT_INFO>();
                        for (Int32 i = 0; i < listCount;i++)
                        {
                            // Each record's constructor takes the shared offset by ref, so that
                            // constructor decides how far to move it, and the next record starts
                            // where the previous one stopped.
                            listInfo.Add(new CSPACKET_MAKEITEM_LIMIT_INFO(ref offset,_packet));
                        }
 
		}
	}
}
