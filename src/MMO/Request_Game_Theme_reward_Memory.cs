/*
 * Builds the theme-reward request: a header followed by one 32-bit theme id, with the buffer sized
 * to exactly those two parts.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Game_Theme_reward_Memory : RequestPacket
    {
        uint nThemeID;

        public Request_Game_Theme_reward_Memory(WorldMap_CM_Protocol _protocol, int themeID)
        {
            header.m_message = ((uint)_protocol);
            header.m_size = RequestPacket.HeaderSize + sizeof(uint);
            packetByte = new byte[header.m_size];

            // A negative id is cast to uint by bit pattern, so -1 is sent as 4294967295.
            nThemeID = (uint)themeID;
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(nThemeID), size);
            return packetByte;
        }
    }
}
