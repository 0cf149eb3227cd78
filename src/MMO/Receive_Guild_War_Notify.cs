using System;
#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif


namespace MMO
{
    /// <summary>
    /// [명령어]   
    /// [설명] 길드전 상태
    /// </summary>
    /// <since>2018-9-13</since>
	public class Receive_GuildWarInfo : ReceivePacket
    {
		public ushort	guild_war_state ;

		public Receive_GuildWarInfo(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
		{
			UInt32 offset = Packet_Encoder.BASIC_HEADER_SIZE;

			UInt32 size = 2;        //size = sizeof(ushort);
			this.guild_war_state = Packet_Encoder.GetUInt16(size, offset, packetByte);
			offset += size;
		}
	}

    /// <summary>
    /// [명령어]   
    /// [설명] 길드전 개인별 결과
    /// </summary>
    /// <since>2018-9-13</since>
    public class Receive_GuildWarUserWinLose : ReceivePacket
    {
		public bool isSuccess;

		public string attacker_nick;     //스트링 length + 유니코드
		public string defender_nick;     //스트링 length + 유니코드

		public ushort stars;
		public ushort destroyed_rate;

        public byte m_nAttackNum;

		public Receive_GuildWarUserWinLose(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
		{
			UInt32 offset = Packet_Encoder.BASIC_HEADER_SIZE;

			UInt32 size = 1;        //size = sizeof(bool);
			this.isSuccess = Packet_Encoder.GetBool(size, offset, packetByte);
			offset += size;

    		size = 2;         
            UInt32 length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.attacker_nick = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            offset += size;
            this.attacker_nick = this.attacker_nick.Substring(0, this.attacker_nick.IndexOf('\0')); 

    		size = 2;  
            length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.defender_nick = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            offset += size;
            this.defender_nick = this.defender_nick.Substring(0, this.defender_nick.IndexOf('\0')); 

    		size = 2;        //size = sizeof(ushort);
			this.stars = Packet_Encoder.GetUInt16(size, offset, packetByte);
			offset += size;

    		size = 2;        //size = sizeof(ushort);
			this.destroyed_rate = Packet_Encoder.GetUInt16(size, offset, packetByte);
			offset += size;

            this.m_nAttackNum = Packet_Encoder.GetByte(ref offset, packetByte);
		}
	}

    /// <summary>
    /// [명령어]   
    /// [설명] 길드전 매치별 결과(최종결과 알림)
    /// </summary>
    /// <since>2018-9-13</since>
    public class Receive_GuildWarRegularReport : ReceivePacket
    {
		public string guild_name_1;     //스트링 length + 유니코드
		public ushort total_star_1;

		public string guild_name_2;     //스트링 length + 유니코드
		public ushort total_star_2;

		public Receive_GuildWarRegularReport(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
		{
			UInt32 offset = Packet_Encoder.BASIC_HEADER_SIZE;

    		UInt32 size = 2;         
            UInt32 length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.guild_name_1 = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            offset += size;
            this.guild_name_1 = this.guild_name_1.Substring(0, this.guild_name_1.IndexOf('\0')); 

    		size = 2;        //size = sizeof(ushort);
			this.total_star_1 = Packet_Encoder.GetUInt16(size, offset, packetByte);
			offset += size;

    		size = 2;  
            length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.guild_name_2 = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            offset += size;
            this.guild_name_2 = this.guild_name_2.Substring(0, this.guild_name_2.IndexOf('\0')); 
    		
            size = 2;        //size = sizeof(ushort);
			this.total_star_2 = Packet_Encoder.GetUInt16(size, offset, packetByte);
			offset += size;
		}
	}

    /// <summary>
    /// [명령어]   
    /// [설명] 길드전 매치별 전투 시작
    /// </summary>
    /// <since>2018-9-13</since>
    public class Receive_GuildWarUserBattleStart : ReceivePacket
    {
		public string attacker;
		public string defender;

		public Receive_GuildWarUserBattleStart(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
		{
			UInt32 offset = Packet_Encoder.BASIC_HEADER_SIZE;

			UInt32 size = 2;         
            UInt32 length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.attacker = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            offset += size;
            this.attacker = this.attacker.Substring(0, this.attacker.IndexOf('\0')); 

    		size = 2;        //size = sizeof(ushort);
			length = Packet_Encoder.GetUInt16(size, offset, packetByte);
            offset += size;

            size = length * 2;
            this.defender = Packet_Encoder.GetStringToUnicode(size, offset, packetByte);
            this.defender = this.defender.Substring(0, this.defender.IndexOf('\0')); 
		}
	}
}//namespace MMO
