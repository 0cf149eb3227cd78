/*
 * Builds the client's request to share an item: the 8-byte header followed by the item's 64-bit DB
 * index, 16 bytes in all.
 */
using System;
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 아이템 공유
    /// </summary>
	public class Request_Inven_Share_ItemInfo : RequestPacket
	{
        public ulong nItemDBIndex;

        public Request_Inven_Share_ItemInfo(WorldMap_CM_Protocol _protocol, long _itemDBIndex)
        {
            header.m_message = (uint)_protocol;
            header.m_size = (uint)(8 + 8);
            packetByte = new byte[header.m_size];

            // A negative index wraps to a large unsigned value through this cast, while
            // non-negative ones keep their value.
            nItemDBIndex = (ulong)_itemDBIndex;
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
