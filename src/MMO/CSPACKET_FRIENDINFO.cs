/*
 * Decodes one friend-list entry of 51 bytes: a fixed 34-byte nickname cut at its first '\0', then
 * character id, level, a logon byte and a last-logoff value.
 */
using System;

namespace MMO {
	//------------------------------------------------------------------------
	/* 나의 친구 정보 */
	public struct CSPACKET_FRIENDINFO {
		public const int _SIZE = (int)PacketSize.SIZE_FRIEND_INFO; // 34 + 4 + 4 + 1 + 8
		public string	nickName;
		public UInt32	nCharacter;
		public UInt32	nCharacterLevel;
		public byte		nIsLogon;
		public UInt64	nLastLogoffTime;

		public	CSPACKET_FRIENDINFO( byte[] packet ) {
			UInt32 point				= 0;

			UInt32 size					= 32 + 2;
			nickName					= Packet_Encoder.GetStringToUnicode( size, point, packet );
			point += size;

			// The trim happens after point has moved past the full 34 bytes, so a short name does
			// not shift later fields. The string must contain a '\0'.
			nickName					= nickName.Substring( 0, nickName.IndexOf( '\0' ) );

			size						= 4;
			nCharacter					= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size						= 4;
			nCharacterLevel				= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size						= 1;
			nIsLogon					= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			size						= 8;
			nLastLogoffTime				= Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;
		}

		public void Init() {
			nickName					= string.Empty;
			nCharacter					= 0;
			nCharacterLevel				= 0;
		}
	};
}
