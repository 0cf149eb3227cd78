/*
 * Starts a grow run with a main and a sub character. The 16-byte request carries the header, then
 * nSubCharacter and nStageID in that order. The reply is read strictly in sequence with one
 * Offset: a 20-byte result, then for the main character a 71-byte record, a count-prefixed list of
 * 6-byte status records and a count-prefixed list of 52-byte skill records, then the same three
 * parts again for the sub character. Where the sub character's data begins depends on both
 * main-character counts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /***************************************육성 스테이지 시작 기본정보 요청 패킷***********************************************/
    public class Request_Game_Start_Grow : RequestPacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_START_INFO sinfo;
        public Request_Game_Start_Grow(WorldMap_CM_Protocol _protocol, CSPACKET_SINGLE_DUNGEON_GROW_START_INFO data)
        {
            // 16 bytes leaves 8 after the header for the two fields PacketEncoder writes.
            header.m_message = (uint)_protocol; header.m_size = 16; packetByte = new byte[header.m_size];
            sinfo = data;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nSubCharacter), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(sinfo.nStageID), Offset);
            return packetByte;
        }
    }
    /***************************************육성 스테이지 시작 기본정보 응답 패킷***********************************************/
    public class Receive_Game_Start_Grow : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_START_RESULT sInfo;  //육성모드 시작기본정보 결과
        public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharMain;        //본캐 기본정보
        public List<CSPACKET_STATUS_INFO> listCharMain;                 //본캐 능력치정보 리스트
        public List<CSPACKET_SKILLINFO> listSkillMain;                  //본캐 스킬정보 리스트
        public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharSub;         //서브 기본정보
        public List<CSPACKET_STATUS_INFO> listCharSub;                  //서브 능력치정보 리스트
        public List<CSPACKET_SKILLINFO> listSkillSub;                   //서브 스킬정보 리스트
        /// <summary>
        /// The parameterless constructor leaves all seven fields unassigned.
        /// </summary>
        public Receive_Game_Start_Grow() { }
        public Receive_Game_Start_Grow(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: with 2 main status records and 1 main skill, the main status count is at
            // 99, the skill count at 113, and the sub record starts at 167.
            uint Offset = 8; 

            uint len = 20;
            sInfo = new CSPACKET_SINGLE_DUNGEON_GROW_START_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 71;
            sCharMain = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            ushort List1Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listCharMain = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < List1Count; i++)
            {
                listCharMain.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort List2Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 52;
            listSkillMain = new List<CSPACKET_SKILLINFO>();
            for (int i = 0; i < List2Count; i++)
            {
                listSkillMain.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            // The sub record is read at whatever Offset the main skill list ended on, with the
            // same 71-byte length as the main record.
            len = 71;
            sCharSub = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            ushort List3Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listCharSub = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < List3Count; i++)
            {
                listCharSub.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort List4Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 52;
            listSkillSub = new List<CSPACKET_SKILLINFO>();
            // Zero counts give empty lists; each list has its own ushort count, so each holds up
            // to 65535 entries.
            for (int i = 0; i < List4Count; i++)
            {
                listSkillSub.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
