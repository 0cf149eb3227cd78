/*
 * Decodes the version check reply: four int version parts followed by a ushort result. Each read
 * uses an explicit size and is followed by a manual increase of the offset.
 */
namespace MMO
{
    public class Receive_Client_Version_Check : ReceivePacket
    {
        public int nVersion1;
        public int nVersion2;
        public int nVersion3;
        public int nVersion4;

        public ushort nResult;

        public Receive_Client_Version_Check() : base()
        {

        }

        public Receive_Client_Version_Check(WorldMap_SM_Protocol smProtocol, byte[] packet) : base(smProtocol, packet)
        {
            uint offset = 8;
            uint size = sizeof(int);

            // The four ints fill bytes 8 to 23, each 4 bytes wide, with the offset moving 8, 12,
            // 16, 20 and ending at 24.
            nVersion1 = Packet_Encoder.GetInt32(size, offset, packet);
            offset += size;
            nVersion2 = Packet_Encoder.GetInt32(size, offset, packet);
            offset += size;
            nVersion3 = Packet_Encoder.GetInt32(size, offset, packet);
            offset += size;
            nVersion4 = Packet_Encoder.GetInt32(size, offset, packet);
            offset += size;

            size = sizeof(ushort);

            // The size switches to 2 so the result is read from bytes 24 and 25.
            nResult = Packet_Encoder.GetUInt16(size, offset, packet);
            offset += size;

            protocol = smProtocol;
        }

    }
}
