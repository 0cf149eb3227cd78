/*
 * Builds the client's item-making request and decodes the server's result. The request is 18
 * bytes: the header, two 32-bit values and two single-byte flags. The reply is read in order from
 * offset 8: a 32-bit id, then counted lists of single-byte results, equipment records and
 * skill-book records. Each count is 16 bits, and each list starts right after its count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Request_MakeItem : RequestPacket
	{
        public UInt32 m_nID;
        public UInt32 m_nValue;
        public byte m_nUseProtectItem;
        public byte m_nUserSuccessItem;


		public Request_MakeItem(WorldMap_CM_Protocol _protocol, int itemId, int value, byte protectItem, byte successItem)
		{
			header.m_message = (uint)_protocol;
			// 18 = 8-byte header + 4 (id) + 4 (value) + 1 + 1 for the two flags.
			header.m_size = (uint)(8 + 4 + 4 + 1 + 1);
			packetByte = new byte[header.m_size];

            // Negative ints wrap here, so -1 is sent as 4294967295.
            m_nID = (uint)itemId;
            m_nValue = (uint)value;
            m_nUseProtectItem = protectItem;
            m_nUserSuccessItem = successItem;
		}

		public override byte[] PacketEncoder()
		{
			Int32 iOffset = 0;
			iOffset += SetByteData(GetHeaderByte(), iOffset);

			iOffset += SetByteData(Packet_Encoder.GetBytes(m_nID),iOffset);
			iOffset += SetByteData(Packet_Encoder.GetBytes(m_nValue),iOffset);
			iOffset += SetByteData(m_nUseProtectItem, iOffset);
			iOffset += SetByteData(m_nUserSuccessItem, iOffset);

			return packetByte;
		}
	}

	public class Receive_MakeItem : ReceivePacket
	{
		public uint nID;
        public ushort nCountResult;
		public List<byte> listResult;
        public UInt16 nCountEquips;
        public List<CSPACKET_EQUIPITEMINFO> listEquips;
        public UInt16 nCountBooks;
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

		public Receive_MakeItem() : base()
		{

		}

		public Receive_MakeItem(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
              uint offset = 8;
                UInt32 size = 0;

                size = sizeof(UInt32);
                nID = Packet_Encoder.GetUInt32(size, offset, _packet);
                offset += size;

                size = sizeof(UInt16);
                nCountResult = Packet_Encoder.GetUInt16(size, offset, _packet);
                offset += size;
                listResult = new List<byte>();

                // Results take one byte each: with nCountResult 3 they sit at offsets 14, 15 and
                // 16, and the equipment count is then read at 17.
                size = 1;
                for (Int32 i = 0; i < nCountResult; i++)
                {
                    listResult.Add(Packet_Encoder.GetByte(offset, _packet));
                    offset += size;
                }


                size = 2;
                nCountEquips = Packet_Encoder.GetUInt16(size, offset, _packet);
                offset += size;

                listEquips = new List<CSPACKET_EQUIPITEMINFO>();
                // Equipment record i starts 2 bytes after its count plus i * PACKET_SIZE; in the
                // case above, at 19 + i * PACKET_SIZE.
                size = (uint)CSPACKET_EQUIPITEMINFO.PACKET_SIZE;
                for (Int32 i = 0; i < nCountEquips; i++)
                {
                    CSPACKET_EQUIPITEMINFO info = new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, offset, _packet));
                    offset += size;

                    listEquips.Add(info);
                }

                size = sizeof(UInt16);
                // The skill-book count comes right after the last equipment record, so its
                // position depends on both earlier counts.
                nCountBooks = Packet_Encoder.GetUInt16(size, offset, _packet);
                offset += size;

                listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
                size = (uint)CSPACKET_SKILLBOOKITEMINFO.PACKET_SIZE;
                for (Int32 i = 0; i < nCountBooks; i++)
                {
                    CSPACKET_SKILLBOOKITEMINFO info = new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, offset, _packet));
                    offset += size;

                    listBooks.Add(info);
                }
		}
	}
}
