/*
 * Three buff-related server messages are decoded here. Each constructor first hands the whole
 * packet to the ReceivePacket base. It then copies a fixed-length slice that starts right after
 * the 8-byte header and wraps that slice in a record type. The slices are 70 bytes for a buff, 12
 * bytes for a buff ending and 19 bytes for a buff hit.
 */
namespace MMO
{
    public class Receive_Buff : ReceivePacket
    {
        public CSPACKET_BUFFINFO buffInfo;

        public Receive_Buff()
        {
        }

        public Receive_Buff(WorldMap_SM_Protocol _protocol, byte[] _b) : base(_protocol, _b)
        {
            // The payload starts at offset 8 because the first 8 bytes are the header. This
            // matches the 8-byte header-only requests built elsewhere with header.m_size = 8.
            uint start = 8;
            uint dataSize = 70;
            buffInfo = new CSPACKET_BUFFINFO(Packet_Encoder.GetByte(dataSize, start, _b));
            start += dataSize;
        }
    }

    public class Receive_BuffEnd : ReceivePacket
    {
        public CSPACKET_BUFFENDINFO endInfo;

        public Receive_BuffEnd()
        {
        }

        public Receive_BuffEnd(WorldMap_SM_Protocol _protocol, byte[] _b)
            : base(_protocol, _b)
        {
            uint start = 8;
            uint dataSize = 12;
            endInfo = new CSPACKET_BUFFENDINFO(Packet_Encoder.GetByte(dataSize, start, _b));
            start += dataSize;
        }
    }

    public class Receive_UserBuffStruck : ReceivePacket
    {
        public CSPACKET_BUFFSTRUCK buffStruck;

        public Receive_UserBuffStruck(WorldMap_SM_Protocol _protocol, byte[] _b)
            : base(_protocol, _b)
        {
            uint start = 8;
            uint dataSize = 19;
            buffStruck = new CSPACKET_BUFFSTRUCK(Packet_Encoder.GetByte(dataSize, start, _b));
            start += dataSize;
        }
    }
}
