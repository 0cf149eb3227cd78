/*
 * Parses a server message with a 2-byte count followed by that many fixed 6-byte records, turning
 * each record into a CSPACKET_INVEN_COUNT_INFO in item_info.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


namespace MMO
{
    public class Receive_Inven_Count_Info : ReceivePacket
    {
        public ushort count;
        public List<CSPACKET_INVEN_COUNT_INFO> item_info;

        public Receive_Inven_Count_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Reading starts past the 8-byte header, so entry i begins at 10 + 6*i; with count 3
            // the records sit at 10, 16 and 22, and a count of 0 leaves item_info empty.
            uint offset = 8;

            uint size = 2;

            count = Packet_Encoder.GetUInt16(size, offset, _packet);
            offset += size;

            item_info = new List<CSPACKET_INVEN_COUNT_INFO>();

            size = 6;
            for (int i = 0; i < count; ++i)
            {
                item_info.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, offset, _packet)));
                offset += size;
            }
        }
    }
}
