/*
 * Builds the request to mount a jewel into a slot of an equipment item and parses the reply.
 * PacketEncoder writes the header, the 8-byte item DB index, a 1-byte slot and a 4-byte jewel id
 * in that order into the buffer sized by the constructor. The reply passes 15 bytes after the
 * header to CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_RLT.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Equip_Jewel_Mount : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_INFO info;

        public Request_Inven_Equip_Jewel_Mount(WorldMap_CM_Protocol _protocol,
            long _itemDB_index,
            int _jewel_slot,
            int _jewel_item_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 1 jewel_slot + 4 jewel_item_id = 21.
            header.m_size = 21;

            info = new CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_INFO();
            info.item_DB_index = (ulong)_itemDB_index;
            // Only the low 8 bits of _jewel_slot are kept.
            info.jewel_slot = (byte)_jewel_slot;
            info.jewel_item_id = (uint)_jewel_item_id;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);

            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);
            // The slot is a single byte, so it is passed to SetByteData as it is, with no
            // Packet_Encoder.GetBytes call.
            size += SetByteData(info.jewel_slot, size);
            size += SetByteData(Packet_Encoder.GetBytes(info.jewel_item_id), size);

            return packetByte;
        }
    }
    public class Receive_Inven_Equip_Jewel_Mount : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_RLT info;

        public Receive_Inven_Equip_Jewel_Mount(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 15;
            info = new CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
