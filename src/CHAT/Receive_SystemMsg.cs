/*
 * Decodes a system message notice: a 32-bit msgId at bytes 8-11 and a msgType byte at 12, with pos
 * advanced by hand after each read.
 */
namespace CHAT
{
    public class Receive_SystemMsg : ReceivePacket
    {
        public uint msgId;
        public byte msgType;
        
        public Receive_SystemMsg(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint pos = 8;
            uint readNum = sizeof(uint);
            msgId = MMO.Packet_Encoder.GetUInt32(readNum, pos, _packet);
            pos += readNum;

            readNum = sizeof(byte);
            msgType = MMO.Packet_Encoder.GetByte(pos, _packet);
            pos += readNum;
        }
    }
}
