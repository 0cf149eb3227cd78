/*
 * Builds the request to use a counted inventory item and parses the reply. The request is the
 * header plus a 4-byte item id, written by PacketEncoder into the buffer that the constructor
 * sized. The reply passes the 8 bytes after the header to CSPACKET_INVEN_COUNT_USE_RLT.
 */
using LitJson;
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Count_Use : RequestPacket
    {
        public CSPACKET_INVEN_COUNT_USE_INFO info;

        public Request_Inven_Count_Use(WorldMap_CM_Protocol _protocol, int _item_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header bytes + 4 for item_id = 12.
            header.m_size = 12;

            info = new CSPACKET_INVEN_COUNT_USE_INFO();
            info.item_id = (uint)_item_id;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.item_id), size);

            return packetByte;
        }
    }

    public class Receive_Inven_Count_Use : ReceivePacket
    {
        public CSPACKET_INVEN_COUNT_USE_RLT info;

        public Receive_Inven_Count_Use(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // The result block is 8 bytes, read from offset 8 to 16.
            size = 8;
            info = new CSPACKET_INVEN_COUNT_USE_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
