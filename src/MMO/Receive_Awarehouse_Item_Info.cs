/*
 * Decodes the server's warehouse listing packet: slot size, stored gold, then three count-prefixed
 * lists of equipment, count-type and skill book records. One cursor, now, starts after the header
 * and advances by each field's width, so the fields must be read in exactly this order. Each list
 * record is taken as a fixed-width block from GetByte and passed to its struct's constructor.
 */
using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// 창고 아이템 리스트 정보
    /// </summary>
    public class Receive_Awarehouse_Item_Info : ReceivePacket
    {
        /// <summary>
        /// 창고 수량
        /// </summary>
        public ushort nAwrehouseSize;
        /// <summary>
        /// 창고 골드
        /// </summary>
        public ulong nAwarhouseGold;
        /// <summary>
        /// 장비 아이템 수량
        /// </summary>
        public ushort nEquipItemCount;
        /// <summary>
        /// 장비 아이템 리스트
        /// </summary>
        public List<CSPACKET_EQUIPITEMINFO> listEquipItems;
        /// <summary>
        /// 수량형 아이템 수량
        /// </summary>
        public ushort nCountItemCount;
        /// <summary>
        /// 수량형 아이템 리스트
        /// </summary>
        public List<CSPACKET_INVEN_COUNT_INFO> listCountItems;
        /// <summary>
        /// 기술책 아이템 수량
        /// </summary>
        public ushort nSkillBookItemCount;
        /// <summary>
        /// 기술책 아이템 리스트
        /// </summary>
        public List<CSPACKET_SKILLBOOKITEMINFO> listSkillBookItems;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Item_Info() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_Item_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Payload fields begin right after the header, so the cursor starts at SizeOfHeader.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.SHORT_SIZE;

            nAwrehouseSize = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            size = Packet_Encoder.LONG_SIZE;
            nAwarhouseGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;

            size = Packet_Encoder.SHORT_SIZE;
            nEquipItemCount = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            // The list is created before the loop, so a zero count still leaves an empty list
            // rather than null.
            listEquipItems = new List<CSPACKET_EQUIPITEMINFO>();

            // Each equipment record is a fixed 79-byte block; with nEquipItemCount = 3 the loop
            // moves the cursor 237 bytes before the count-item count is read.
            size = 79;

            // When the count is zero the cursor does not move, so the next count is read straight
            // after this one.
            for (int i = 0; i < nEquipItemCount; i++)
            {
                CSPACKET_EQUIPITEMINFO itemInfo = new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, now, _packet));
                listEquipItems.Add(itemInfo);
                now += size;
            }

            size = Packet_Encoder.SHORT_SIZE;
            nCountItemCount = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            listCountItems = new List<CSPACKET_INVEN_COUNT_INFO>();

            // Count-type item records are 6 bytes each, so the cursor moves 6 per entry.
            size = 6;

            for (int i = 0; i < nCountItemCount; i++)
            {
                CSPACKET_INVEN_COUNT_INFO itemInfo = new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, now, _packet));
                listCountItems.Add(itemInfo);
                now += size;
            }

            size = Packet_Encoder.SHORT_SIZE;
            nSkillBookItemCount = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            listSkillBookItems = new List<CSPACKET_SKILLBOOKITEMINFO>();

            // Skill book records are 19 bytes each, and this is the last block read from the
            // packet.
            size = 19;

            for (int i = 0; i < nSkillBookItemCount; i++)
            {
                CSPACKET_SKILLBOOKITEMINFO itemInfo = new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, now, _packet));
                listSkillBookItems.Add(itemInfo);
                now += size;
            }

        }
    }
}
