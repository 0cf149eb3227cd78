/*
 * Builds the transcend request for an item and parses the reply. The request holds a type byte,
 * the item's 8-byte DB index, two 1-byte flags for rate and protect items and a material item's
 * 8-byte DB index. PacketEncoder writes them after the header in that order into the buffer the
 * constructor sized. The reply reads its fields one after another with offset passed by reference,
 * so the field order there defines the layout.
 */
using UnityEngine;
using LitJson;

namespace MMO
{
    public class Request_Inven_Item_Transcend : RequestPacket
    {
        public byte nType;
        public ulong nItemDBIndex;
        public byte nUseRateItem;
        public byte nUseProtectItem;
        public ulong nMaterialItemDBIndex;
        public Request_Inven_Item_Transcend(WorldMap_CM_Protocol _protocol,
                                             int _type,
                                             long _itemDB_index,
                                             int _rateItem,
                                             int _protectItem,
                                             long _materialItem)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 1 nType + 8 nItemDBIndex + 1 nUseRateItem + 1 nUseProtectItem + 8
            // nMaterialItemDBIndex = 27.
            header.m_size = 27;

            nType = (byte)_type;
            nItemDBIndex = (ulong)_itemDB_index;
            nUseRateItem = (byte)_rateItem;
            nUseProtectItem = (byte)_protectItem;
            nMaterialItemDBIndex = (ulong)_materialItem;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            // The type byte comes first after the header, before the item index.
            size += SetByteData(nType, size);
            size += SetByteData(Packet_Encoder.GetBytes(nItemDBIndex), size);
            size += SetByteData(nUseRateItem, size);
            size += SetByteData(nUseProtectItem, size);
            size += SetByteData(Packet_Encoder.GetBytes(nMaterialItemDBIndex), size);
            return packetByte;
        }
    }

    public class Receive_Inven_Item_Transcend : ReceivePacket
    {
        public byte nResult;
        public ulong nItemDBIndex;
        public uint nAddOptionId;
        public uint nAddOptionValue;
        public uint nSocketCount;
        public ulong nMaterialItemDBIndex;

        public Receive_Inven_Item_Transcend(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // With a null buffer every field keeps its default of 0.
            if (_packet == null)
            {
                return;
            }

            // The position is shared by reference with each reader call instead of being stepped
            // by explicit sizes here, so the reads must stay in wire order: result, item index,
            // option id, option value, socket count, material index.
            uint offset = 8;

            nResult = Packet_Encoder.GetByte(ref offset, _packet);
            nItemDBIndex = Packet_Encoder.GetUInt64(ref offset, _packet);
            nAddOptionId = Packet_Encoder.GetUInt32(ref offset, _packet);
            nAddOptionValue = Packet_Encoder.GetUInt32(ref offset, _packet);
            nSocketCount = Packet_Encoder.GetUInt32(ref offset, _packet);
            nMaterialItemDBIndex = Packet_Encoder.GetUInt64(ref offset, _packet);
        }
    }
}
