/*
 * Builds the memory finish request from a caller-supplied info record. The constructor sizes the
 * buffer from the header plus the listed field widths. PacketEncoder writes the header and then
 * six fields of the record in order.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Game_Finish_Memory : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO sinfo;
        public Request_Game_Finish_Memory(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO data)
        {
            header.m_message = ((uint)_protocol);
            header.m_size = RequestPacket.HeaderSize
                /*CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO*/
                + sizeof(uint)
                + sizeof(uint)
                + sizeof(int)
                + sizeof(uint)
                + sizeof(ushort)
                + sizeof(byte)
              ;

            packetByte = new byte[header.m_size];

            sinfo = data;
        }

        /// <summary>
        /// Each field is appended at the offset returned by the previous SetByteData call, so the
        /// write order here is the byte order on the wire. nIsStageClear is converted to ushort
        /// before encoding, so it takes two bytes.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nStartTocken), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nMonsterKillCount), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageClearTime), size);
            size += SetByteData(Packet_Encoder.GetBytes((ushort)sinfo.nIsStageClear), size);
            size += SetByteData(Packet_Encoder.GetBytes(sinfo.nStagePauseTime), size);
            return packetByte;
        }
    }
}
