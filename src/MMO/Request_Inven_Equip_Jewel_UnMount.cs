/*
 * Builds the request to remove a jewel from a slot of an equipment item and parses the reply. The
 * request is the header, the 8-byte item DB index and a 1-byte slot, written in that order by
 * PacketEncoder. The reply passes 9 bytes after the header to
 * CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_RLT.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Equip_Jewel_UnMount : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_INFO info;

        public Request_Inven_Equip_Jewel_UnMount(WorldMap_CM_Protocol _protocol,
            long _itemDB_index,
            int _jewel_slot)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 1 jewel_slot = 17.
            header.m_size = 17;

            info = new CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_INFO();
            info.item_DB_index = (ulong)_itemDB_index;
            info.jewel_slot = (byte)_jewel_slot;    

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);

            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);
            size += SetByteData(info.jewel_slot, size);

            return packetByte;
        }
    }
    public class Receive_Inven_Equip_Jewel_UnMount : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_RLT info;

        public Receive_Inven_Equip_Jewel_UnMount(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // The result block is 9 bytes, read from offset 8 to 17.
            size = 9;
            info = new CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
