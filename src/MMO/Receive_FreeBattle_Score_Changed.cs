using System;

namespace MMO
{
	//앱에서 사용안함 지울까 고민했지만 클라에서는 시간 남으면 추가 개발 가능성이 있으니..
	//난투전 필드에서 각종 이벤트로 인해 스코어가 변화되었음을 알린다.
	public class Receive_FreeBattle_Score_Changed : ReceivePacket
	{
		public byte	m_nNotifyType;		//변화된 이유
		public uint m_nChangeScore;		//변화된 점수, 보상이면 + 벌칙이면 -
		public uint m_nTotalScore;		//현재 점수
		public uint m_nSurviveTime;		//유지된 시간
        public string m_strKiller;      //m_nNotifyType이 0x02일경우 검사, 길이 + 글자
        public string m_strDead;        //m_nNotifyType이 0x02일경우 검사, 길이 + 글자

		public Receive_FreeBattle_Score_Changed() { }
		public Receive_FreeBattle_Score_Changed(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			// The notify type is a single byte read at the current offset.
			size = 1;
			m_nNotifyType = Packet_Encoder.GetByte(offset, _packet);
			offset += size;

			size = 4;
			m_nChangeScore = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 4;
			m_nTotalScore = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 4;
			m_nSurviveTime = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

            // Each name is a fixed 34-byte field and is cut at its first '\0'; both names are
            // always read, whatever the notify type.
            size = 34;
			m_strKiller = Packet_Encoder.GetStringToUnicode(size, offset, _packet);
			offset += size;
            m_strKiller = m_strKiller.Substring(0, m_strKiller.IndexOf('\0')); 

			// It reuses size 34 from the killer field, so the two fields stay the same width.
			m_strDead = Packet_Encoder.GetStringToUnicode(size, offset, _packet);
			offset += size;
            m_strDead = m_strDead.Substring(0, m_strDead.IndexOf('\0')); 
		}
	}//public class Receive_FreeBattle_Score_Changed : ReceivePacket
}//namespace MMO
