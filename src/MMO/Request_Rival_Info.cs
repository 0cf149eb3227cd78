/*
 * Builds the rival-info request: the header plus a single rival-type byte, so the buffer is
 * HeaderSize + 1 bytes long.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Rival_Info : RequestPacket
    {
        byte nRivalType;
        public Request_Rival_Info(WorldMap_CM_Protocol _protocol, int RivalType)
        {
            header.m_message = ((uint)_protocol);
            header.m_size = RequestPacket.HeaderSize + sizeof(byte);
            packetByte = new byte[header.m_size];

            nRivalType = (byte)RivalType;
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            // Written right after the header bytes, at the offset the previous SetByteData call
            // returned.
            size += SetByteData(nRivalType, size);
            return packetByte;
        }
    }
}
