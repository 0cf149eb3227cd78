/*
 * Requests the reward for a grow-stage theme and parses the result. The 12-byte request is the
 * header plus nThemeID as a uint. The reply has a 2-byte result record, then a count-prefixed list
 * of 79-byte equipment records and a count-prefixed list of 6-byte currency records.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /*********************************************육성 스테이지 보상 지급 요청 패킷**********************************************/
    public class Request_Game_Theme_reward_Grow : RequestPacket
    {
        uint nThemeID; 
        public Request_Game_Theme_reward_Grow(WorldMap_CM_Protocol _protocol, int themeID)
        {
            header.m_message = (uint)_protocol; header.m_size = 12; packetByte = new byte[header.m_size];
            // The int is converted without a range check, so in the default unchecked context a
            // themeID of -1 becomes 4294967295.
            nThemeID = (uint)themeID;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(nThemeID), Offset);
            return packetByte;
        }
    }
    /*****************************************육성 스테이지 보상 지급 응답 패킷***********************************************/
    public class Receive_Game_Theme_reward_Grow : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_RESULT sInfo;  //테마 보상 지급 결과
        public List<CSPACKET_EQUIPITEMINFO> listEquip;                  //장비 보상 리스트
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;                //보상 비용 리스트
        public Receive_Game_Theme_reward_Grow() { }
        public Receive_Game_Theme_reward_Grow(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: the equipment count is at 10 (8 + 2); one equipment record spans 12 to 90,
            // and the currency count is then read at 91.
            uint Offset = 8; 
            uint len = 2;
            sInfo = new CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            ushort List1Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 79;
            listEquip = new List<CSPACKET_EQUIPITEMINFO>();
            for (int i = 0; i < List1Count; i++)
            {
                listEquip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
            len = 2;
            ushort List2Count = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 6;
            listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
            // Zero counts produce empty lists rather than null.
            for (int i = 0; i < List2Count; i++)
            {
                listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
