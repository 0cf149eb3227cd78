/*
 * Builds the memory start request: the buffer holds the header plus one start-info record, and
 * PacketEncoder writes the header and then the record's stage id.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Game_Start_Memory : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO sinfo;
        public Request_Game_Start_Memory(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO data)
        {
            header.m_message = ((uint)_protocol);

            // The body size comes from the record's declared Size rather than from summing
            // individual fields.
            header.m_size = RequestPacket.HeaderSize
                + CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO.Size;

            packetByte = new byte[header.m_size];

            sinfo = data;

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), size);
            return packetByte;
        }
    }
}
