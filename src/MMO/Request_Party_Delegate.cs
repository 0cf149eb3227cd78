/*
 * Builds a 16-byte request: the 8-byte header followed by the 8-byte party member key, the same
 * width that Receive_Party_Delegate reads.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_Delegate : RequestPacket
    {
        public ulong partyMemberKey;

        public Request_Party_Delegate(WorldMap_CM_Protocol _protocol, ulong _memberKey)
        {
            protocol = _protocol;


            header.m_message = (uint)protocol;
            header.m_size = 16;//Header 4 + 8
            partyMemberKey = _memberKey;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The ulong key fills offsets 8 to 15, exactly up to the end of packetByte.
            index += SetByteData(Packet_Encoder.GetBytes(partyMemberKey), index);
            return packetByte;
        }
    }
}
