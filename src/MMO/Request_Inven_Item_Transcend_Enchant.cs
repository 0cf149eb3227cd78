/*
 * Builds the request to enchant a transcended item with a material item and parses the reply. The
 * request is the header followed by two 8-byte DB indexes, target first, then material. The reply
 * reads a result byte, the item index, a final enchant level byte and the material index in
 * sequence.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Item_Transcend_Enchant : RequestPacket
    {
        public ulong nItemDBIndex;
        public ulong nMaterialItemDBIndex;
        public Request_Inven_Item_Transcend_Enchant(WorldMap_CM_Protocol _protocol,
                                             long _itemDB_index,
                                             long _materialItem)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 nItemDBIndex + 8 nMaterialItemDBIndex = 24.
            header.m_size = 24;

            nItemDBIndex = (ulong)_itemDB_index;
            nMaterialItemDBIndex = (ulong)_materialItem;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(nItemDBIndex), size);
            size += SetByteData(Packet_Encoder.GetBytes(nMaterialItemDBIndex), size);
            return packetByte;
        }
    }
    public class Receive_Inven_Item_Transcend_Enchant : ReceivePacket
    {
        public byte nResult;
        public ulong nItemDBIndex;
        public byte nFinalEnchantLevel;
        public ulong nMaterialItemDBIndex;

        public Receive_Inven_Item_Transcend_Enchant(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // A null buffer leaves all fields at 0.
            if (_packet == null)
            {
                return;
            }

            uint offset = 8;

            // offset is passed by reference into each read, so the statement order here is the
            // wire order of the reply.
            nResult = Packet_Encoder.GetByte(ref offset, _packet);
            nItemDBIndex = Packet_Encoder.GetUInt64(ref offset, _packet);
            nFinalEnchantLevel = Packet_Encoder.GetByte(ref offset, _packet);
            nMaterialItemDBIndex = Packet_Encoder.GetUInt64(ref offset, _packet);
        }
    }
}
