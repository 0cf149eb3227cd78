/*
 * Defines a header-only request for basic endless-dungeon info and the parser for its reply, which
 * reads one 87-byte record after the 8-byte header. The request's packetByte is sized to
 * header.m_size, so its 8 bytes hold only the header that PacketEncoder writes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /*****************************************무한던젼 스테이지 기본정보 요청 패킷**********************************************/
    public class Request_Basic_Info_Endless : RequestPacket
    {
        public Request_Basic_Info_Endless(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = (uint)_protocol; header.m_size = 8; packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            // Offset advances by SetByteData's return value, but nothing follows the header, so
            // the advanced value goes unused.
            Offset += SetByteData(GetHeaderByte(), Offset);
            return packetByte;
        }
    }
    /***************************************무한던젼 스테이지 기본정보 응답 패킷***********************************************/
    public class Receive_Basic_Info_Endless : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_ENDLESS_INFO sInfo;   //난이도별 이어하기 정보
        public Receive_Basic_Info_Endless() { }
        public Receive_Basic_Info_Endless(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; //헤더부분
            // This length sets how many bytes the record constructor receives and has to track
            // that record's wire size.
            uint len = 87;
            sInfo = new CSPACKET_SINGLE_DUNGEON_ENDLESS_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
        }
    }
}
