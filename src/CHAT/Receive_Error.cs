/*
 * Decodes an error reply: a 32-bit packetID followed by a 16-bit error code, read from offset 8
 * through a shared cursor.
 */
namespace CHAT
{
    public class Receive_Error : ReceivePacket
    {
        public uint packetID;
        public ushort errorCode;

        public Receive_Error(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint pos = 8;
            packetID = MMO.Packet_Encoder.GetUInt32(ref pos, _packet);
            errorCode = MMO.Packet_Encoder.GetUInt16(ref pos, _packet);
        }
    }
}
