/*
 * Encodes a weekly-stage finish report into a 27-byte request and parses the reply. The request
 * writes six fields of the supplied record after the header in a fixed order. The reply holds a
 * 63-byte result record, then three count-prefixed lists of 79-byte equipment, 6-byte currency and
 * 19-byte skill-book records, read in that order with one running Offset.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /***************************************주간 스테이지 완료 정보 요청 패킷***********************************************/
    public class Request_Game_Finish_Week : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO sinfo;
        public Request_Game_Finish_Week(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO data)
        {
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
            // nIsStageClear goes through the ushort overload of GetBytes.
            Offset += SetByteData(Packet_Encoder.GetBytes((ushort)sinfo.nIsStageClear), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStagePauseTime), Offset);
            return packetByte;
        }
    }
    /******************************************주간 스테이지 완료 정보 응답 패킷***********************************************/

    public class Receive_Game_Finish_Week : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_RESULT sInfo;   //주간 미션 시작 완료 정보 응답 결과
        /// <summary>
        /// nCount is reused for every list's count, so after parsing it holds the skill-book count,
        /// not the equipment count.
        /// </summary>
        public ushort nCount;
        public List<CSPACKET_EQUIPITEMINFO> listEquip;             //게임에서 획득한 장비 목록
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;           //게임 소모 재화 목록
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;         //획득한 스킬북 리스트
        public Receive_Game_Finish_Week() { }
        public Receive_Game_Finish_Week(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: with no equipment and 1 cost entry, the equipment count is at 71, the cost
            // count at 73, the entry at 75 to 80, and the book count at 81.
            uint Offset = 8; 

            uint len = 63;
            sInfo = new CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 79;
            listEquip = new List<CSPACKET_EQUIPITEMINFO>();
            for (int i = 0; i < nCount; i++)
            {
                listEquip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }

            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (int i = 0; i < nCount; i++)
            {
                listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 19;
            listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int i = 0; i < nCount; i++)
            {
                listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
