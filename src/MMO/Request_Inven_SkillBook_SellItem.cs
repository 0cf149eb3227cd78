/*
 * Builds a variable-length request to sell skill book items by DB index and parses the reply. The
 * constructor sizes the buffer from the list length and copies the indexes. PacketEncoder writes
 * the header, a 2-byte count and each 8-byte index. The reply reads the gold total, a count and
 * that many 8-byte indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace MMO
{
    public class Request_Inven_SkillBook_SellItem : RequestPacket
    {
        public ushort item_count;     // 판매할 아이템 갯수
        public ulong[] item_list;           // 아이템 전체리스트 중 판매할 아이템(dbidx)

        public Request_Inven_SkillBook_SellItem(WorldMap_CM_Protocol _protocol, List<long> _items)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 2 count + 8 per item; three items give 10 + 24 = 34.
            header.m_size = (uint)(10 + _items.Count * 8);
            // The count is cast to 16 bits; the size above and item_list use the full list count.
            item_count = (ushort)_items.Count;
            item_list = new ulong[_items.Count];
            for (int i = 0; i < item_count; ++i)
            {
                item_list[i] = (ulong)_items[i];
            }
            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);

            size += SetByteData(Packet_Encoder.GetBytes(item_count), size);
            // Loops over item_count, so the indexes written match the 2-byte count sent before
            // them.
            for (int i = 0; i < item_count; ++i)
            {
                size += SetByteData(Packet_Encoder.GetBytes(item_list[i]), size);
            }
            return packetByte;
        }
    }
    public class Receive_Inven_SkillBook_SellItem : ReceivePacket
    {
        public ulong final_gold;        // 변경된 골드 값
        public ushort item_count;       // 판매 처리된 개수
        public List<ulong> item_list;   // 판매 처리된 아이템리스트

        public Receive_Inven_SkillBook_SellItem(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // Layout after the header: 8-byte gold at 8, 2-byte count at 16, then indexes at 18,
            // 26, 34 and so on.
            size = 8;
            final_gold = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 2;
            item_count = Packet_Encoder.GetUInt16(size, offset, _bytes);
            offset += size;

            size = 8;
            item_list = new List<ulong>();

            for (int i = 0; i < item_count; ++i)
            {
                item_list.Add(Packet_Encoder.GetUInt64(size, offset, _bytes));
                offset += size;
            }
        }
    }
}
