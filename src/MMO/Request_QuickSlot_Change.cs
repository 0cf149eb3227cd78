/*
 * Builds a 14-byte quick slot request: the 8-byte header, the 2-byte slot number at offset 8 and
 * the 4-byte item id at offset 10.
 */
using UnityEngine;


namespace MMO
{
    //퀵슬롯 번호와 아이템 ID 를 담아 보낸다.
    public class Request_QuickSlot_Change : RequestPacket
    {
        public ushort slotID;
        public uint itemID;
        public Request_QuickSlot_Change(WorldMap_CM_Protocol _protocol,int _slotID,int _itemID)
        {
            protocol = _protocol;
            // Both int arguments are narrowed. The slot keeps only 16 bits, so 65536 would be sent
            // as 0, and a negative item id wraps.
            slotID = (ushort)_slotID;
            itemID = (uint)_itemID;

            header.m_message = (uint)protocol;
            header.m_size = 14;//Header 4 + 2 + 8
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(slotID), index);
            index += SetByteData(Packet_Encoder.GetBytes(itemID), index);
            return packetByte;
        }
    }
}
