/*
 * Decodes the check-in reply: after the 8-byte header, bytes 8-9 hold a 16-bit result, read the
 * same way as the check-out reply.
 */
namespace CHAT
{
    public class Receive_AccountCheckIn : ReceivePacket
    {
        public ushort result;

        public Receive_AccountCheckIn(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            int resultSize = 2;
            byte[] resultByte = new byte[resultSize];
            System.Array.Copy(packetByte, 8, resultByte, 0, resultSize);
            result = MMO.Packet_Encoder.GetUInt16(resultByte);
        }
    }
}
