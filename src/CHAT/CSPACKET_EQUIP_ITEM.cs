/*
 * Parses an equipped-item packet by reading fixed-width fields in order and advancing seek by each
 * field's size, so every offset depends on all the sizes before it.
 */
using MMO;

namespace CHAT
{
    public struct CSPACKET_EQUIP_ITEM
    {
        public ulong uniqueID;
        public uint itemID;
        public byte quality_grade;
        public ushort level;
        public CSPACKET_RANDOMOPTION[] list_random_option;
        public CSPACKET_ATTRIBUTE attribute;
        public uint[] list_jewel;

        public CSPACKET_EQUIP_ITEM(byte[] packet)
        {
            uint seek = 0;
            uint size = sizeof(ulong);
            uniqueID = Packet_Encoder.GetUInt64(size, seek, packet);
            seek += size;
            size = sizeof(uint);
            itemID = Packet_Encoder.GetUInt32(size, seek, packet);
            seek += size;
            size = sizeof(byte);
            // The single quality byte sits at offset 12, after the 8-byte ID and the 4-byte item
            // ID, so level starts at 13.
            quality_grade = Packet_Encoder.GetByte(seek, packet);
            seek += size;
            size = sizeof(ushort);
            level = Packet_Encoder.GetUInt16(size, seek, packet);
            seek += size;
            // Seven options of 9 bytes each cover offsets 15 through 77; for example, option 2
            // starts at 15 + 2×9 = 33.
            list_random_option = new CSPACKET_RANDOMOPTION[7];
            size = 9;
            for (int i = 0; i < 7; i++)
            {
                list_random_option[i] = new CSPACKET_RANDOMOPTION(Packet_Encoder.GetByte(size, seek, packet));
                seek += size;
            }
            // The 8-byte attribute block starts at offset 78, right after the seventh option.
            size = 8;
            attribute = new CSPACKET_ATTRIBUTE(Packet_Encoder.GetByte(size, seek, packet));
            seek += size;
            // Six 4-byte jewel IDs fill offsets 86 to 109, so the whole layout spans 110 bytes.
            list_jewel = new uint[6];
            size = sizeof(uint);
            for (int i = 0; i < 6; i++)
            {
                list_jewel[i] = Packet_Encoder.GetUInt32(size, seek, packet);
                seek += size;
            }
        }
    }
}
