/*
 * Serializes an endless-mode finish report into a 27-byte request: the header, then six fields of
 * the supplied record written back to back in a fixed order. No field carries a tag, so this order
 * has to match the layout the receiver expects.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /***************************************자유 스테이지 완료 정보 요청 패킷***********************************************/
    public class Request_Game_Finish_Endless : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO sinfo;
        public Request_Game_Finish_Endless(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO data)
        {
            // 27 must equal the header plus the encoded widths of the six fields; packetByte is
            // allocated once here at that size.
            header.m_message = (uint)_protocol; header.m_size = 27; packetByte = new byte[header.m_size];
            sinfo = data;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStartTocken), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nMonsterKillCount), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageClearTime), Offset);
            // nIsStageClear is cast so that it is encoded through the ushort overload of GetBytes.
            Offset += SetByteData(Packet_Encoder.GetBytes((ushort)sinfo.nIsStageClear), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStagePauseTime), Offset);
            return packetByte;
        }
    }
}
