/*
 * Builds the combat reward request: the constructor narrows the reward type to a byte, and
 * PacketEncoder writes the header followed by that value.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Game_Reward_Combat : RequestPacket
    {
        byte nRewardType;
        public Request_Game_Reward_Combat(WorldMap_CM_Protocol _protocol, int RewardType)
        {
            header.m_message = ((uint)_protocol);

            header.m_size = RequestPacket.HeaderSize
                + sizeof(byte);
            packetByte = new byte[header.m_size];

            // The cast keeps only the low 8 bits, so 256 becomes 0 and 300 becomes 44.
            nRewardType = (byte)RewardType;
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes((ushort)nRewardType), size);
            return packetByte;
        }
    }
}
