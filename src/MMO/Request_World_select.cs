/*
 * Sends a world selection as a ushort world id written after the header.
 */
using UnityEngine;

namespace MMO
{
    public class Request_World_select : RequestPacket
    {
        public ushort nWorldID;
        
        public Request_World_select(WorldMap_CM_Protocol _protocol, int _worldID)
        {
            header.m_message = (uint)_protocol;
            header.m_size = 8 + 2;

            packetByte = new byte[header.m_size];

            // The int is cast to ushort without a range check, so in C#'s default unchecked
            // context high bits are dropped. For example, 65537 becomes 1.
            nWorldID = (ushort)_worldID;

            protocol = _protocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);

            offset += SetByteData(Packet_Encoder.GetBytes(nWorldID), offset);

            return packetByte;
        }
    }
}
