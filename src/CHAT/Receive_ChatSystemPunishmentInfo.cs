/*
 * Decodes a punishment notice whose only payload is rest_second, a 16-bit value at bytes 8-9, so
 * it ranges from 0 to 65535.
 */
namespace CHAT
{
    public class Receive_ChatSystemPunishmentInfo : ReceivePacket
    {
        public ushort rest_second;

        public Receive_ChatSystemPunishmentInfo()
        {
        }
        public Receive_ChatSystemPunishmentInfo(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            rest_second = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
