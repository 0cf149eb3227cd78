/*
 * Decodes skill records and the rune entries inside them. A skill is 52 bytes: id and level, three
 * 8-byte rune entries, then slot number, unlock level, sort index and an 8-byte skill-book index.
 * Each type has two constructors. One reads a buffer from offset 0. The other reads from a ref
 * offset and advances it, so a caller can walk consecutive skills in one buffer.
 */
using System;
using System.Collections.Generic;

namespace MMO {
	//------------------------------------------------------------------------
	/* 스킬 룬 정보 */
	public struct	CSPACKET_RUNEINFO {
		public UInt32	nID;
		public UInt32	nLv;

		public	CSPACKET_RUNEINFO( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 4;

			nID = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			nLv = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}
		
		public CSPACKET_RUNEINFO( ref UInt32 startPoint, byte[] _bytes ) {
			nID		= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			nLv		= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
		}
		public void Init()
		{
			nID		= 0;
			nLv		= 0;
		}
	};

	//------------------------------------------------------------------------
	/* 스킬 정보 */
	public struct CSPACKET_SKILLINFO {
		public const int Size = (int)PacketSize.SIZE_SKILL_INFO; // 4 + 4 + 3 * 8 + 4 + 4 + 4 + 8
		public UInt32					skillID;
		public UInt32					skillLevel;
		public List<CSPACKET_RUNEINFO>	listRune;
		public UInt32					slotNum;
		public UInt32					unlockLevel;
		public UInt32					sortIndex;
		public UInt64					skillBookIdx;

		public	CSPACKET_SKILLINFO( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 4;

			skillID = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
			
			skillLevel = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
			
			size = 8;
			listRune = new List<CSPACKET_RUNEINFO>();
			// Exactly three runes are read, from 8-byte blocks at offsets 8, 16 and 24, so
			// listRune always ends up with 3 entries.
			for( int i = 0; i < 3; ++i ) {
				listRune.Add( new CSPACKET_RUNEINFO( Packet_Encoder.GetByte( size, point, packet) ) );
				point = point + size;
			}

			size = 4;
			slotNum = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			unlockLevel = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			sortIndex = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size = 8;
			skillBookIdx = Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;
		}
		
		public CSPACKET_SKILLINFO( ref UInt32 startPoint, byte[] _bytes ) {
			skillID			= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			skillLevel		= Packet_Encoder.GetUInt32( ref startPoint, _bytes );

			listRune			= new List<CSPACKET_RUNEINFO>();
			// startPoint is passed on to each rune, so the runes consume their 8 bytes in place
			// and the slotNum read starts right after the third one.
			for( int i = 0; i < 3; ++i ) {
				listRune.Add( new CSPACKET_RUNEINFO( ref startPoint, _bytes ) );
			}

			slotNum				= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			unlockLevel			= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			sortIndex			= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			skillBookIdx		= Packet_Encoder.GetUInt64( ref startPoint, _bytes );
		}
	};
}
