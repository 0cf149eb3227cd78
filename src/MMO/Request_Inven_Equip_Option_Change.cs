/*
 * Builds the request to change options on an equipment item and parses the reply. The constructor
 * turns a list of option slot numbers into a seven-entry flag array, where 1 marks a slot to
 * change. PacketEncoder writes the header, the 8-byte item DB index and the seven flag bytes in
 * that order. The reply passes 65 bytes after the header to
 * CSPACKET_INVEN_EQUIP_OPTION_CHANGE_RLT.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MMO
{
    public class Request_Inven_Equip_Option_Change : RequestPacket
    {
        public CSPACKET_INVEN_EQUIP_OPTION_CHANGE_INFO info;
        public Request_Inven_Equip_Option_Change(WorldMap_CM_Protocol _protocol,
            long _itemDB_index,
            List<long> _list_slot_num)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 7 flag bytes = 23.
            header.m_size = 23;

            info = new CSPACKET_INVEN_EQUIP_OPTION_CHANGE_INFO();
            info.item_DB_index = (ulong)_itemDB_index;

            info.option_slot = new byte[7];

            for (int i = 0; i < info.option_slot.Length; ++i)
            {
                info.option_slot[i] = 0;
            }

            // Each listed number is used directly as an index, so it must lie in 0..6; a repeated
            // number sets the same flag again. For example [0, 3] gives flags 1,0,0,1,0,0,0.
            for (int i = 0; i < _list_slot_num.Count; ++i)
            {
                int idx = (int)_list_slot_num[i];
                info.option_slot[idx] = 1;
            }
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);

            for(int i = 0; i < info.option_slot.Length; ++i)
            {
                size += SetByteData(info.option_slot[i], size);
            }
           
            return packetByte;
        }
    }
    public class Receive_Inven_Equip_Option_Change : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_OPTION_CHANGE_RLT info;

        public Receive_Inven_Equip_Option_Change(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // The result block is 65 bytes following the header.
            size = 65;
            info = new CSPACKET_INVEN_EQUIP_OPTION_CHANGE_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
