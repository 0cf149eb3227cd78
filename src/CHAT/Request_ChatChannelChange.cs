/*
 * Builds a 12-byte channel change request: the header followed by the channel id as a 32-bit
 * value.
 */
namespace CHAT
{
    public class Request_ChatChannelChange : RequestPacket
    {
        public uint channelID;

        public Request_ChatChannelChange(Chat_CM_Protocol _protocol, float _channelID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            header.m_size = (uint)(8 + sizeof(uint));
            // The float is truncated toward zero, so 2.9 is sent as channel 2.
            channelID = (uint)_channelID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int point = 0;

            point += SetByteData(GetHeaderByte(), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(channelID), point);

            return packetByte;
        }
    }
}
