/*
 * Decodes the server's reply to equipment disassembly: a 64-bit item DB index at offset 8, a
 * 16-bit count at offset 16, then that many cost records from offset 18.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 장비 해체
    /// </summary>
	public class Receive_Inven_Equip_Disassemble : ReceivePacket
	{
        public ulong nItemDBIndex;
        public UInt16 nCount;
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;

		public Receive_Inven_Equip_Disassemble(WorldMap_SM_Protocol protocol, byte[] packet) : base(protocol, packet)
		{
                uint offset = 8;
                UInt32 size = 0;

                size = sizeof(UInt64);
                nItemDBIndex = Packet_Encoder.GetUInt64(size, offset, packet);
                offset += size;

				size = 2;
				nCount = Packet_Encoder.GetUInt16(size, offset, packet);
				offset += size;

                listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
                // Each cost record is stepped over as 6 bytes, so with nCount 2 the records occupy
                // bytes 18–23 and 24–29. A count of 0 leaves listCost empty.
                size = (uint)(0x06);
                for (Int32 i = 0; i < nCount; i++)
                {
                    CSPACKET_INVEN_COUNT_INFO info = new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, offset, packet));
                    offset += size;
                    listCost.Add(info);
                }
                
		}
	}
}
