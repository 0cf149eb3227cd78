/*
 * Builds the request to sell a counted inventory item and parses the server's reply. The
 * constructor sizes packetByte from header.m_size, and PacketEncoder then writes the header, a
 * 4-byte item id and a 2-byte sell value into it in that order, so it must run after construction.
 * The reply hands the 14 bytes after the header to CSPACKET_INVEN_COUNT_SELLITEM_RLT.
 */
using LitJson;
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Count_SellItem : RequestPacket
    {
        public CSPACKET_INVEN_COUNT_SELLITEM_INFO info;

        public Request_Inven_Count_SellItem(WorldMap_CM_Protocol _protocol, int _item_id, int _sell_value)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header bytes + 4 for item_id + 2 for sell_value = 14; this must change if a
            // written field is added or resized.
            header.m_size = 14;

            info = new CSPACKET_INVEN_COUNT_SELLITEM_INFO();
            info.item_id = (uint)_item_id;
            // The cast keeps only the low 16 bits of _sell_value.
            info.sell_value = (ushort)_sell_value;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;
            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.item_id), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.sell_value), size);
            return packetByte;
        }
    }
    public class Receive_Inven_Count_SellItem : ReceivePacket
    {
        public CSPACKET_INVEN_COUNT_SELLITEM_RLT info;

        public Receive_Inven_Count_SellItem(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 14;
            info = new CSPACKET_INVEN_COUNT_SELLITEM_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
