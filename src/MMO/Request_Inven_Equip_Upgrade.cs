/*
 * Builds the request to upgrade an equipment item with a supplement item and up to two resource
 * items, and parses the reply. The constructor stores the ids and pads the resource list into a
 * fixed two-slot array. PacketEncoder writes the header, the 8-byte item index, the 4-byte
 * supplement id and both 8-byte resource slots in that order into the buffer sized up front. The
 * reply hands 49 bytes after the header to CSPACKET_INVEN_EQUIP_UPGRADE_RLT.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

namespace MMO
{
    public class Request_Inven_Equip_Upgrade : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_UPGRADE_INFO info;

        public Request_Inven_Equip_Upgrade(WorldMap_CM_Protocol _protocol,
            long _itemDB_index,
            int _supplementItem_id,
            List<long> _resourceItems)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 4 supplementItemID + 2 slots * 8 bytes = 36.
            header.m_size = 36;

            info = new CSPACKET_INVEN_EQUIP_UPGRADE_INFO();
            info.item_DB_index = (ulong)_itemDB_index;
            info.supplementItemID = (uint)_supplementItem_id;

            info.resourceItem_DB_index = new ulong[2];
            // A list of one resource sends [r1, 0]; resources after the second are not sent.
            for (int i = 0; i < info.resourceItem_DB_index.Length; ++i)
            {
                if (i < _resourceItems.Count)
                {
                    info.resourceItem_DB_index[i] = (ulong)_resourceItems[i];
                }
                else
                {
                    info.resourceItem_DB_index[i] = 0;
                }

            }
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            // The supplement id sits between the item index and the resource slots, at offsets 16
            // to 20; this order is the wire layout.
            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.supplementItemID), size);
            for (int i = 0; i < info.resourceItem_DB_index.Length; ++i)
            {
                size += SetByteData(Packet_Encoder.GetBytes(info.resourceItem_DB_index[i]), size);
            }
            return packetByte;
        }
    }
    public class Receive_Inven_Equip_Upgrade : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_UPGRADE_RLT info;

        public Receive_Inven_Equip_Upgrade(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 49;
            info = new CSPACKET_INVEN_EQUIP_UPGRADE_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
