/*
 * Builds a 16-byte request: the 8-byte header followed by the 8-byte party member key, laid out
 * like Request_Party_Delegate.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_Moveto_Member : RequestPacket
    {
        public ulong partyMemberKey;

        public Request_Party_Moveto_Member(WorldMap_CM_Protocol _protocol, ulong _memberKey)
        {
            protocol = _protocol;


            header.m_message = (uint)_protocol;
            header.m_size = 16;//Header 4 + 8
            partyMemberKey = _memberKey;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The key fills offsets 8 to 15, ending at the last byte of the packet.
            index += SetByteData(Packet_Encoder.GetBytes(partyMemberKey), index);

            return packetByte;
        }
    }
}
