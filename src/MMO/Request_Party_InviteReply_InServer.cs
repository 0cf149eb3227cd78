/*
 * Builds a 14-byte invite reply: the 8-byte header, the 4-byte object id at offset 8 and the
 * 2-byte reply code at offset 12.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_InviteReply_InServer : RequestPacket
    {
        public uint masterObjectID;
        public ushort reply;

        public Request_Party_InviteReply_InServer(WorldMap_CM_Protocol _protocol, uint _objectID, ushort _reply)
        {
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            header.m_size = 14;//Header 4 + 4 + 2
            masterObjectID = _objectID;
            reply = _reply;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            // The id is written before the reply, so the reply code ends exactly at byte 14, the
            // end of packetByte.
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(masterObjectID), index);
            index += SetByteData(Packet_Encoder.GetBytes(reply), index);
            return packetByte;
        }
    }
}
