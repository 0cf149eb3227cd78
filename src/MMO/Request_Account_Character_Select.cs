/*
 * Sends the chosen character type as a uint after the header.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Account_Character_Select : RequestPacket
    {
        public uint characterType;

        public Request_Account_Character_Select(WorldMap_CM_Protocol _protocol,uint data)
        {
            header.m_message = (uint)_protocol;
            // 8 header bytes plus the 4-byte uint character type make 12 bytes, which the
            // encoder's two writes fill exactly.
            header.m_size = 8 + 4;
            characterType = data;
            packetByte = new byte[header.m_size];
            protocol = _protocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(characterType), offset);

            return packetByte;
        }
    }
}
