/*
 * Builds the rival-change request: a header, then one byte for the rival type and one for the pay
 * type, written in that order.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Rival_Change : RequestPacket
    {
        byte nRivalType;
        byte nPayType;

        public Request_Rival_Change(WorldMap_CM_Protocol _protocol, int RivalType, int PayType)
        {
            header.m_message = ((uint)_protocol);
            header.m_size = RequestPacket.HeaderSize
                + sizeof(byte)
                + sizeof(byte);
            packetByte = new byte[header.m_size];

            // Both values are truncated to their low 8 bits, so a pay type of 257 would be sent as
            // 1.
            nRivalType = (byte)RivalType;
            nPayType = (byte)PayType;
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(nRivalType, size);
            size += SetByteData(nPayType, size);
            return packetByte;
        }
    }
}
