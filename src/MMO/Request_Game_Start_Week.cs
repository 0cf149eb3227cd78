/*
 * Starts a weekly run: the 12-byte request holds the header and nStageID. The reply carries a
 * 91-byte start result, then a count-prefixed list of 6-byte status records and a count-prefixed
 * list of 52-byte skill records, parsed in that order with one running Offset.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /***************************************주간 스테이지 시작 기본정보 요청 패킷***********************************************/
    public class Request_Game_Start_Week : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO sinfo;
        public Request_Game_Start_Week(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO data)
        {
            header.m_message = (uint)_protocol; header.m_size = 12; packetByte = new byte[header.m_size];
            sinfo = data;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), Offset);
            return packetByte;
        }
    }
    /***************************************주간 스테이지 시작 기본정보 응답 패킷***********************************************/
    public class Receive_Game_Start_Week : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_WEEK_START_RESULT sInfo;   //시작 기본정보 응답 결과
        /// <summary>
        /// Both lists share this field, so after parsing it holds the skill count.
        /// </summary>
        public ushort nCount;
        public List<CSPACKET_STATUS_INFO> listChar;    //대미지 계산에 필요한 정보
        public List<CSPACKET_SKILLINFO> listSkill;     //스킬 정보
        public Receive_Game_Start_Week() { }
        public Receive_Game_Start_Week(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: the status count is at 99 (8 + 91); with 5 status records they span 101 to
            // 130, and the skill count is at 131.
            uint Offset = 8; 

            uint len = 91;
            sInfo = new CSPACKET_SINGLE_DUNGEON_WEEK_START_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listChar = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < nCount; i++)
            {
                listChar.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }

            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 52;
            listSkill = new List<CSPACKET_SKILLINFO>();
            // A zero skill count leaves listSkill empty rather than null.
            for (int i = 0; i < nCount; i++)
            {
                listSkill.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
