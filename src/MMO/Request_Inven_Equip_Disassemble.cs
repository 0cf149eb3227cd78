/*
 * Builds the client's equipment-disassembly request: a 16-byte packet made of the 8-byte header
 * followed by the item's 64-bit DB index.
 */
using System;
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 장비 해체
    /// </summary>
	public class Request_Inven_Equip_Disassemble : RequestPacket
	{
        public ulong nItemDBIndex;

        public Request_Inven_Equip_Disassemble(WorldMap_CM_Protocol protocol, long itemDBIndex)
        {
            header.m_message = (uint)protocol;
            header.m_size = (uint)(8 + 8);
            packetByte = new byte[header.m_size];

            // The signed index is reinterpreted as unsigned, so -1 would be sent as
            // 18446744073709551615, while non-negative values pass unchanged.
            nItemDBIndex = (ulong)itemDBIndex;
        }

        public override byte[] PacketEncoder()
        {
            Int32 iOffset = 0;
            iOffset += SetByteData(GetHeaderByte(), iOffset);
            iOffset += SetByteData(Packet_Encoder.GetBytes(nItemDBIndex), iOffset);                        

            return packetByte;
        }
	}
}
