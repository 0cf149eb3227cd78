/*
 * Builds the check-out request, which is only the 8-byte header with m_size 8. The parameterless
 * constructor leaves both header fields at their defaults.
 */
namespace CHAT
{
    public class Request_AccountCheckOut : RequestPacket
    {
        public Request_AccountCheckOut()
        {
        }

        public Request_AccountCheckOut(Chat_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_size = 8;
            header.m_message = (uint)protocol;
        }

        public override byte[] PacketEncoder()
        {
            byte[] headerByte = GetHeaderByte();
            return headerByte;
        }
    }
}
