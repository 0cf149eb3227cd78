/*
 * Sends a grow-stage finish report and parses the reward reply. The 25-byte request holds the
 * header, then five fields of the supplied record in a fixed order; unlike the endless and weekly
 * finish requests, it has no monster-kill count. The reply is read with one running Offset: a
 * 60-byte result record, then three count-prefixed lists of 79-byte equipment records, 6-byte
 * currency records and 19-byte skill-book records.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /***************************************육성 스테이지 완료 정보 요청 패킷***********************************************/
    public class Request_Game_Finish_Grow : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO sinfo;
        public Request_Game_Finish_Grow(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO data)
        {
            // data is kept in sinfo and is converted to bytes only when PacketEncoder is called.
            header.m_message = (uint)_protocol; header.m_size = 25; packetByte = new byte[header.m_size];
            sinfo = data;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStartTocken), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageClearTime), Offset);
            // nIsStageClear is encoded through the ushort overload.
            Offset += SetByteData(Packet_Encoder.GetBytes((ushort)sinfo.nIsStageClear), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStagePauseTime), Offset);
            return packetByte;
        }
    }
    /**************************************육성 스테이지 완료 정보 응답 패킷***********************************************/
    public class Receive_Game_Finish_Grow : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_FINISH_RESULT sInfo; //소모 재화 종류와 보상 스테이지

        public List<CSPACKET_EQUIPITEMINFO> listEquip;                  //획득 장비
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;                //소모 재화
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;              //획득 스킬북
        /// <summary>
        /// The parameterless constructor leaves sInfo and all three lists unassigned.
        /// </summary>
        public Receive_Game_Finish_Grow() { }
        public Receive_Game_Finish_Grow(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: with 2 equipment items the equipment count sits at 68, the items fill 70 to
            // 227, and the cost count is read at 228.
            uint Offset = 8; 

            uint len = 60;
            sInfo = new CSPACKET_SINGLE_DUNGEON_GROW_FINISH_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            ushort nEquipCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 79;
            listEquip = new List<CSPACKET_EQUIPITEMINFO>();
            // Each count is read just before its list, so the lists must be consumed in this
            // order; a count of 0 leaves that list empty.
            for (int i = 0; i < nEquipCount; i++)
            {
                listEquip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort nCostCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (int i = 0; i < nCostCount; i++)
            {
                listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort nBookCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 19;
            listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int i = 0; i < nBookCount; i++)
            {
                listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
