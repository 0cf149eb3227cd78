/*
 * Builds the request to level up an equipment item by consuming resource items, and parses the
 * reply. The constructor copies up to ten resource DB indexes into a fixed ten-slot array, padding
 * the rest with zero. PacketEncoder writes the header, the target's 8-byte index and all ten
 * 8-byte slots into the buffer the constructor sized. The reply hands 101 bytes after the header
 * to CSPACKET_INVEN_EQUIP_LEVELUP_RLT.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace MMO
{
    public class Request_Inven_Equip_LevelUp : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_LEVELUP_INFO info;
        public Request_Inven_Equip_LevelUp(WorldMap_CM_Protocol _protocol,
                                        long _itemDB_index,
                                        List<long> _resourceItems)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 10 slots * 8 bytes = 96.
            header.m_size = 96;

            info = new CSPACKET_INVEN_EQUIP_LEVELUP_INFO();
            info.item_DB_index = (ulong)_itemDB_index;

            info.resourceItem_DB_index = new ulong[10];
            // Entries past the list's end become 0, so three resources give [r1, r2, r3, 0, 0, 0,
            // 0, 0, 0, 0]; entries beyond the tenth are not sent.
            for (int i = 0; i < info.resourceItem_DB_index.Length; ++i)
            {
                if(i < _resourceItems.Count)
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
            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);
            // All ten slots are written, zeros included, to fill exactly 96 bytes.
            for (int i = 0; i < info.resourceItem_DB_index.Length; ++i)
            {
                size += SetByteData(Packet_Encoder.GetBytes(info.resourceItem_DB_index[i]), size);
            }
            return packetByte;
        }
    }

    public class Receive_Inven_Equip_LevelUp : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_LEVELUP_RLT info;

        public Receive_Inven_Equip_LevelUp(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 101;
            info = new CSPACKET_INVEN_EQUIP_LEVELUP_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
