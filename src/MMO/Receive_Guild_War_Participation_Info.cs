using System.Collections.Generic;
#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif

namespace MMO
{
    //길드전 참가시 수신되는 결과
	public class Receive_Guild_War_Participation_Info : ReceivePacket
    {
        public uint m_nGuildWarState;       //길드전 상태
        public CSPACKET_Guild_War_History   m_GuildWarHistory;          //이전 길드전 결과
        public CSPACKET_Guild_War_Matching_Info m_GuildWarMatchingInfo; //길드전 매칭 정보

        //내길드 정보
        public CSPACKET_Guild_Info_Summary m_MyGuildInfo;   //나의 길드전 요약 정보
        public List<CSPACKET_Guild_Member_Summary> m_listMyGuildMembers = new List<CSPACKET_Guild_Member_Summary>(); //나의 길드원들 정보
        public List<CSPACKET_Guild_War_Unit> m_listMyGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();             //나의 길드가 배치한 대형몬
        public List<CSPACKET_Guild_War_Setting> m_listMyGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();    //나의 길드가 배치ㅔㅇ
        public uint m_nMyMaxBattleCnt;          //나의 길드 최대 도전 횟수

        //상대길드 정보
        public CSPACKET_Guild_Info_Summary m_DestGuildInfo;//상대의 길드전 요약 정보
        public List<CSPACKET_Guild_Member_Summary> m_listDestGuildMembers = new List<CSPACKET_Guild_Member_Summary>(); //상대의 길드원들 정보
        public List<CSPACKET_Guild_War_Unit> m_listDestGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();             //상대의 길드가 배치한 대형몬
        public List<CSPACKET_Guild_War_Setting> m_listDestGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();    //상대의 길드가 배치ㅔㅇ
        public uint m_nDestMaxBattleCnt;        //상대의 길드 최대 도전 횟수

        public Receive_Guild_War_Participation_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

            this.m_nGuildWarState = Packet_Encoder.GetUInt32(ref offset, _packetByte);
            this.m_GuildWarHistory = new CSPACKET_Guild_War_History(ref offset, _packetByte);
            this.m_GuildWarMatchingInfo = new CSPACKET_Guild_War_Matching_Info(ref offset, _packetByte);

            //내 길드 정보
            this.m_MyGuildInfo = new CSPACKET_Guild_Info_Summary(ref offset, _packetByte);

            ushort count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listMyGuildMembers.Add(new CSPACKET_Guild_Member_Summary(ref offset, _packetByte));

            count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listMyGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offset, _packetByte));

            count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listMyGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offset, _packetByte));

            this.m_nMyMaxBattleCnt = Packet_Encoder.GetUInt32(ref offset, _packetByte);

            //상대 길드 정보
            this.m_DestGuildInfo = new CSPACKET_Guild_Info_Summary(ref offset, _packetByte);

            count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listDestGuildMembers.Add(new CSPACKET_Guild_Member_Summary(ref offset, _packetByte));

            count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listDestGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offset, _packetByte));

            count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i< count; i++)
                this.m_listDestGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offset, _packetByte));

            this.m_nDestMaxBattleCnt = Packet_Encoder.GetUInt32(ref offset, _packetByte);
        }
    }
}//namespace MMO
