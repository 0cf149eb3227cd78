/*
 * Builds the header-only request for grow-stage basic info and parses its variable-length reply. A
 * single running Offset walks the reply: a 120-byte summary record, then a 2-byte count and that
 * many 5-byte stage records, then a second 2-byte count and that many 2-byte theme records. The
 * reads must stay in this order, because every later position depends on the counts already
 * consumed.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /*****************************************육성 스테이지 기본정보 요청 패킷**********************************************/
    public class Request_Basic_Info_Grow : RequestPacket
    {
        public Request_Basic_Info_Grow(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = (uint)_protocol; header.m_size = 8; packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            return packetByte;
        }
    }
    /***************************************육성 스테이지 기본정보 응답 패킷***********************************************/
    public class Receive_Basic_Info_Grow : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_INFO sInfo;                         //난이도별 이어하기와 소탕 횟수 정보
        public List<CSPACKET_SINGLE_DUNGEON_GROW_STAGE_INFO> listStage;         //챕터별 스테이지 클리어 정보 리스트
        public List<CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO> listTheme;  //챕터별 보상 획득 데이터
        /// <summary>
        /// The parameterless constructor leaves sInfo and both lists unassigned.
        /// </summary>
        public Receive_Basic_Info_Grow() { }
        public Receive_Basic_Info_Grow(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: with 3 stages the count is at 128, the stage records span offsets 130 to
            // 144, the theme count is read at 145, and the themes start at 147.
            uint Offset = 8; 

            uint len = 120;
            sInfo = new CSPACKET_SINGLE_DUNGEON_GROW_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            ushort List1Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 5;
            listStage = new List<CSPACKET_SINGLE_DUNGEON_GROW_STAGE_INFO>();
            // A zero count skips the loop and leaves an empty list, not null; counts are ushort,
            // so each list holds at most 65535 records.
            for (int i = 0; i < List1Count; i++)
            {
                listStage.Add(new CSPACKET_SINGLE_DUNGEON_GROW_STAGE_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort List2Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 2;
            listTheme = new List<CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO>();
            for (int i = 0; i < List2Count; i++)
            {
                listTheme.Add(new CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
