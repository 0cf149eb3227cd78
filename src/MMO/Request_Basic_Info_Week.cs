/*
 * Pairs a header-only request for weekly-stage basic info with a parser that copies one fixed
 * 24-byte record, starting just after the 8-byte header, into sInfo.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /*****************************************주간 스테이지 기본정보 요청 패킷**********************************************/
    public class Request_Basic_Info_Week : RequestPacket
    {
        public Request_Basic_Info_Week(WorldMap_CM_Protocol _protocol)
        {
            // A header.m_size of 8 means the packet is only the header; the message id is the
            // protocol enum value cast to uint.
            header.m_message = (uint)_protocol; header.m_size = 8; packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            return packetByte;
        }
    }
    /***************************************주간 스테이지 기본정보 응답 패킷***********************************************/
    public class Receive_Basic_Info_Week : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_WEEK_INFO sInfo; //주간미션 기본정보 응답 결과   
        public Receive_Basic_Info_Week() { }
        public Receive_Basic_Info_Week(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; 
            // No count or list follows this record, so Offset is not advanced after the read.
            uint len = 24;
            sInfo = new CSPACKET_SINGLE_DUNGEON_WEEK_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
        }
    }
}
