/*
 * Builds the request to enchant an equipped item using up to four resource item ids and parses the
 * reply. The constructor copies the ids into a fixed four-slot array. PacketEncoder writes the
 * header, the 8-byte DB index and all four slots in that order. The reply passes 12 bytes after
 * the header to CSPACKET_INVEN_EQUIP_ENCHANT_RLT.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MMO
{
    public class Request_Inven_Equip_Enchant : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_ENCHANT_INFO info;
        public Request_Inven_Equip_Enchant(WorldMap_CM_Protocol _protocol,
            long _itemDB_index,
            List<int> _list_resource_item_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header bytes + 8 for item_DB_index + 4 slots * 4 bytes = 32.
            header.m_size = 32;

            info = new CSPACKET_INVEN_EQUIP_ENCHANT_INFO();
            info.item_DB_index = (ulong)_itemDB_index;

            // The array always has four slots so the payload stays 32 bytes; slots the list
            // doesn't fill keep the default 0, so ids [a, b] go out as [a, b, 0, 0].
            info.resource_item_id = new uint[4];

            for(int i = 0; i < _list_resource_item_id.Count; ++i)
            {
                info.resource_item_id[i] = (uint)_list_resource_item_id[i];
            }

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);

            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);

            // Writes every slot, including zero ones, so the byte count matches header.m_size.
            for(int i =0; i < info.resource_item_id.Length;++ i)
            {
                size += SetByteData(Packet_Encoder.GetBytes(info.resource_item_id[i]), size);
            }

            return packetByte;
        }
    }

    public class Receive_Inven_Equip_Enchant : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_ENCHANT_RLT info;
        public Receive_Inven_Equip_Enchant(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 12;
            info = new CSPACKET_INVEN_EQUIP_ENCHANT_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
