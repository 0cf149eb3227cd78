/*
 * Builds a 12-byte party invite: the 8-byte header, then the 4-byte object id of the invited
 * target.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_Invite_InServer : RequestPacket
    {
        public uint destObjectId;

        public Request_Party_Invite_InServer(WorldMap_CM_Protocol _protocol, uint _objectID)
        {
            protocol = _protocol;


            header.m_message = (uint)protocol;
            header.m_size = 12;//Header 4 + 4
            destObjectId = _objectID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The id fills offsets 8 to 11, so nothing remains after it.
            index += SetByteData(Packet_Encoder.GetBytes(destObjectId), index);

            return packetByte;
        }
    }
}
