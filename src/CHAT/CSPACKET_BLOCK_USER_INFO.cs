/*
 * Parses a block-user packet: a 4-byte character type at offset 0, then a 34-byte nickname field
 * read as Unicode from offset 4.
 */
using MMO;

namespace CHAT
{
    public struct CSPACKET_BLOCK_USER_INFO
    {
        public uint char_type;
        public string block_nick;
        public CSPACKET_BLOCK_USER_INFO(byte[] packet)
        {
            uint seek = 0;
            uint size = sizeof(uint);
            char_type = Packet_Encoder.GetUInt32(size, seek, packet);
            seek += size;
            size = 34;
            block_nick = Packet_Encoder.GetStringToUnicode(size, seek, packet);
            seek += size;
        }
    }
}
