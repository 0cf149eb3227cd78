/*
 * Builds a request for server kill info: the header followed by a 32-bit event ID, 12 bytes that
 * PacketEncoder writes into packetByte.
 */
using MMO;
namespace MMO
{
    public class Request_ServerKill_Info : RequestPacket
    {
        public uint eventID;
        public Request_ServerKill_Info()
        {
            
        }
        public Request_ServerKill_Info(WorldMap_CM_Protocol _protocol, int _eventID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12;
            // After the cast, a negative _eventID is sent as its unsigned bit pattern.
            eventID = (uint)_eventID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;
            sbindex += SetByteData(GetHeaderByte(), sbindex);
            sbindex += SetByteData(Packet_Encoder.GetBytes(eventID), sbindex);
            return packetByte;
        }
    }
}
