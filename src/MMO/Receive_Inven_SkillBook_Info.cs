/*
 * Parses a server message with a 2-byte item_count followed by that many fixed 19-byte records,
 * turning each record into a CSPACKET_SKILLBOOKITEMINFO in list.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace MMO
{
    public class Receive_Inven_SkillBook_Info : ReceivePacket
    {
        public ushort item_count;

        public List<CSPACKET_SKILLBOOKITEMINFO> list;

        public Receive_Inven_SkillBook_Info(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 2;
            item_count = Packet_Encoder.GetUInt16(size, offset, _bytes);
            offset += size;

            // Each record spans 19 bytes, so with item_count 2 the records start at offsets 10 and
            // 29; a count of 0 leaves list empty.
            size = 19;
            list = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int i = 0; i < item_count; ++i)
            {
                list.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, offset, _bytes)));
                offset += size;
            }
        }
    }
}
