/*
 * Builds the combat start request: a header, a one-byte combat type and an 8-byte rival user
 * index. The constructor sizes the buffer and PacketEncoder writes the parts in that order.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Game_Start_Combat : RequestPacket
    {
        byte nCombatType;
        ulong nRivalUserIdx;
        public Request_Game_Start_Combat(WorldMap_CM_Protocol _protocol, int CombatType, long _rival_idx)
        {
            header.m_message = ((uint)_protocol);

            header.m_size = RequestPacket.HeaderSize
                + sizeof(byte)
              + sizeof(ulong)
              ;

            packetByte = new byte[header.m_size];

            nCombatType = (byte)CombatType;
            // Casting the signed index to ulong keeps its bit pattern, so -1 is sent as
            // 18446744073709551615.
            nRivalUserIdx = (ulong)_rival_idx;
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(nCombatType, size);
            size += SetByteData(Packet_Encoder.GetBytes(nRivalUserIdx), size);
            return packetByte;
        }
    }
}
