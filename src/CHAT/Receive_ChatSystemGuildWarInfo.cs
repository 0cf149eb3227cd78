/*
 * Decodes a guild war state notice whose payload is one 16-bit value at bytes 8-9, stored as
 * received without any range check.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildWarInfo : ReceivePacket
    {
        public ushort guild_war_state;

        public Receive_ChatSystemGuildWarInfo()
        {
        }
        public Receive_ChatSystemGuildWarInfo(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            guild_war_state = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
