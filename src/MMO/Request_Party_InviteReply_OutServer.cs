/*
 * Builds a 14-byte invite reply: the 8-byte header, the 4-byte invite key at offset 8 and the
 * 2-byte reply code at offset 12.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_InviteReply_OutServer : RequestPacket
    {
        public uint partyInviteKey;
        public ushort reply;

        public Request_Party_InviteReply_OutServer(WorldMap_CM_Protocol _protocol, uint _key, ushort _reply)
        {
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            header.m_size = 14;//Header 4 + 4 + 2
            // The key is a 4-byte value, the same width that Receive_Party_Invite_OutServer reads
            // as partyInviteKey.
            partyInviteKey = _key;
            reply = _reply;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(partyInviteKey), index);
            index += SetByteData(Packet_Encoder.GetBytes(reply), index);
            return packetByte;
        }
    }
}
