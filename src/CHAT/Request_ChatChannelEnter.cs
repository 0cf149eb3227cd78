/*
 * Builds a channel enter request that is only the 8-byte header. The header is written into the
 * preallocated packetByte, and each PacketEncoder call returns that same array.
 */
namespace CHAT
{
    public class Request_ChatChannelEnter : RequestPacket
    {
        public Request_ChatChannelEnter(Chat_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            header.m_size = (uint)8;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            SetByteData(GetHeaderByte(), 0);

            return packetByte;
        }
    }
}
