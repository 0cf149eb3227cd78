/*
 * Decodes the result of a sent chat: a success flag in byte 8 and a 16-bit chat type in bytes
 * 9-10.
 */
namespace CHAT
{
    public class Receive_ChatResult : ReceivePacket
    {
        public bool isSuccess;
        public ushort chat_type;

        public Receive_ChatResult() {
        }

        public Receive_ChatResult(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(byte);
            isSuccess = MMO.Packet_Encoder.GetBool(readbyte, pos, packetByte);
            pos += readbyte;

            // Fields are packed without padding, so this 16-bit value starts at the odd offset 9.
            readbyte = sizeof(ushort);
            chat_type = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
