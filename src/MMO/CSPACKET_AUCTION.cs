/*
 * Decodes the client-server auction messages from raw byte arrays into value structs: register,
 * re-register, unregister, search, buy and settle-up requests and results, plus the listing
 * records they carry. Each constructor walks the buffer from offset 0 with a running point,
 * reading one fixed-width field with Packet_Encoder and then advancing point by that field's size,
 * so the order of the reads is the wire layout. Listing records embed
 * CSPACKET_AUCTION_EQUIPITEMINFO and CSPACKET_AUCTION_SKILLBOOKITEMINFO by handing each one its
 * own block of bytes, which that struct then parses from its own offset 0. Init sets the fields it
 * lists back to zero, false or string.Empty.
 */
using System;

namespace MMO {
	//------------------------------------------------------------------------
	/* 장터 등록 정보 */
	public struct CSPACKET_AUCTION_REGISTER_INFO {
		/// <summary>
		/// The layout is fixed at 19 bytes: nItemDBIndex at offset 0, nItemDb at 8, nItemQty at 12,
		/// bNeedPassword at 14 and nUserSellPrice at 15.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_REGISTER_INFO; // 8 + 4 + 2 + 1 + 4
		public UInt64	nItemDBIndex;	// 장터에 등록할 아이템 DB Index
		public UInt32	nItemDb;		// 아이템 DB 번호
		public UInt16	nItemQty;		// 아이템 수량
		public bool		bNeedPassword;	// 비밀번호 필요?
		public UInt32	nUserSellPrice;	// 유저가 판매하고 싶은 가격

		/// <summary>
		/// Expects packet to begin at this record. Each block sets size, reads size bytes at point,
		/// then advances point, so moving a block changes every later offset.
		/// </summary>
		public	CSPACKET_AUCTION_REGISTER_INFO( byte[] packet ) {
			UInt32 point	= 0;
			UInt32 size		= 8;
			nItemDBIndex	= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size			= 4;
			nItemDb			= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;

			size			= 2;
			nItemQty		= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;

			size			= 1;
			bNeedPassword	= Packet_Encoder.GetBool( size, point, packet );
			point += size;

			size			= 4;
			nUserSellPrice	= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
		}

		public void Init() {
			nItemDBIndex	= 0;
			nItemDb			= 0;
			nItemQty		= 0;
			bNeedPassword	= false;
			nUserSellPrice	= 0;
		}
	};

	//------------------------------------------------------------------------
	/* 장터 등록 결과 */
	public struct CSPACKET_AUCTION_REGISTER_RLT {
		/// <summary>
		/// 22 bytes: nAuctionIdx at offset 0, nItemDBIndex at 8, nItemIDB at 16 and nItemQty at 20.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_REGISTER_RLT; // 8 + 8 + 4 + 2
		public UInt64	nAuctionIdx;	// 장터에 등록된 Index
		public UInt64	nItemDBIndex;	// 아이템 DB Index
		public UInt32	nItemIDB;		// 아이템 DB 번호
		public UInt16	nItemQty;		// 아이템 수량

		public	CSPACKET_AUCTION_REGISTER_RLT( byte[] packet ) {
			UInt32 point	= 0;
			UInt32 size		= 8;
			nAuctionIdx		= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size			= 8;
			nItemDBIndex	= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size			= 4;
			nItemIDB		= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;

			size			= 2;
			nItemQty		= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx		= 0;
			nItemDBIndex	= 0;
			nItemIDB		= 0;
			nItemQty		= 0;
		}
	};
	//------------------------------------------------------------------------
	/* 장터 재등록 요청 */
	public struct CSPACKET_AUCTION_REREGISTER_INFO {
		/// <summary>
		/// The 8-byte listing index sits at offset 0 and the 1-byte password flag at offset 8.
		/// </summary>
		public const int PACKET_SIZE = 8 + 1;
		public UInt64	nAuctionIdx;	// 장터에 등록된 Index
		public bool		bNeedPassword;	// 비밀번호 필요?

		public	CSPACKET_AUCTION_REREGISTER_INFO( byte[] packet ) {
			UInt32 point	= 0;
			UInt32 size		= 8;
			nAuctionIdx		= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;
			size			= 1;
			bNeedPassword	= Packet_Encoder.GetBool( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx		= 0;
			bNeedPassword	= false;
		}
	};
	//------------------------------------------------------------------------
	/* 장터 재등록 결과 */
	public struct CSPACKET_AUCTION_REREGISTER_RLT {
		/// <summary>
		/// The result carries only the 8-byte listing index, read from offset 0.
		/// </summary>
		public const int PACKET_SIZE = 8;
		public UInt64	nAuctionIdx;	// 장터에 등록된 Index

		public	CSPACKET_AUCTION_REREGISTER_RLT( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 8;
			nAuctionIdx = Packet_Encoder.GetUInt64( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx = 0;
		}
	};
	//------------------------------------------------------------------------
	/* 장터 등록 내역 취소 (등록 취소, 판매 완료 정산) */
	public struct CSPACKET_AUCTION_UNREGISTER_INFO {
		/// <summary>
		/// The request body is only the 8-byte listing index at offset 0.
		/// </summary>
		public const int PACKET_SIZE = 8;
		public UInt64 nAuctionIdx;	// 장터에 등록된 Index

		public	CSPACKET_AUCTION_UNREGISTER_INFO( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 8;
			nAuctionIdx = Packet_Encoder.GetUInt64( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx = 0;
		}
	};

	//------------------------------------------------------------------------
	/* 장비 아이템 정보 */
	public struct CSPACKET_AUCTION_EQUIPITEMINFO {
		/// <summary>
		/// The wire layout totals 68 bytes: 12 for the six scalars (4 + 1 + 1 + 4 + 1 + 1), 28 for
		/// seven 4-byte random options, 4 for sAttribute and 24 for six jewel ids. The listing
		/// records below hand it exactly 68 bytes.
		/// </summary>
		public UInt32							nItemId;
		public byte								nQualityGrade;
		public byte								nItemLevel;
		public UInt32							nItemExp;
		public byte								enchant_level;
		public byte								nEquipType;
		public CSPACKET_RANDOMOPTION[]			sRandomOption;
		public CSPACKET_ATTRIBUTE				sAttribute;
		public UInt32[]							nJewels;

		public	CSPACKET_AUCTION_EQUIPITEMINFO( byte[] packet ) {
			UInt32 point		= 0;

			UInt32 size			= 4;
			nItemId				= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size				= 1;
			// The two-argument GetByte reads the single byte at point. size stays 1, so the same
			// step also moves point past nItemLevel.
			nQualityGrade		= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			nItemLevel			= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			size				= 4;
			nItemExp			= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size				= 1;
			enchant_level		= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			size				= 1;
			nEquipType			= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			// Seven option slots are always allocated, and each is built from its own 4-byte
			// block. The array length is fixed at 7 whatever the content.
			sRandomOption		= new CSPACKET_RANDOMOPTION[ 7 ];
			size				= 4;
			for( int i = 0; i < 7; i++ ) {
				sRandomOption[i] = new CSPACKET_RANDOMOPTION( Packet_Encoder.GetByte( size, point, packet ) );
				point = point + size;
			}

			size				= 4;
			// sAttribute comes from the 4-byte block after the seventh option, at offset 40 (12 +
			// 28).
			sAttribute			= new CSPACKET_ATTRIBUTE( Packet_Encoder.GetByte( size, point, packet ) );
			point = point + size;

			// Six jewel ids follow at offsets 44, 48, 52, 56, 60 and 64, which ends the record at
			// byte 68.
			nJewels				= new UInt32[ 6 ];
			size				= 4;
			for( int i = 0; i < 6; i++ ) {
				nJewels[i]		= Packet_Encoder.GetUInt32( size, point, packet );
				point = point + size;
			}
		}

		public void Init() {
			nItemId				= 0;
			nQualityGrade		= 0;
			nItemLevel			= 0;
			nItemExp			= 0;
			nEquipType			= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 스킬북 아이템 정보 */
	public struct CSPACKET_AUCTION_SKILLBOOKITEMINFO {
		/// <summary>
		/// 10-byte layout: nItemId at 0, then three 2-byte values at 4, 6 and 8. size is set to 2
		/// once and is reused for all three reads.
		/// </summary>
		public UInt32						nItemId;
		public UInt16						nPercent;
		public UInt16						nLifeTime;
		public UInt16						nValue;

		public CSPACKET_AUCTION_SKILLBOOKITEMINFO( byte[] packet ) {
			UInt32 point		= 0;

			UInt32 size			= 4;
			nItemId				= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size				= 2;
			nPercent			= Packet_Encoder.GetUInt16( size, point, packet );
			point = point + size;
			
			nLifeTime			= Packet_Encoder.GetUInt16( size, point, packet );
			point = point + size;
			
			nValue				= Packet_Encoder.GetUInt16( size, point, packet );
			point = point + size;
		}

		public void Init() {
			nItemId				= 0;
			nPercent			= 0;
			nLifeTime			= 0;
			nValue				= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 경매장 아이템 정보 */
	public struct CSPACKET_AUCTION_ITEM_INFO {
		/// <summary>
		/// The sum is 139 bytes. The nested blocks take fixed places: counts at 8 (6 bytes), equip
		/// at 14 (68), skill book at 82 (10), nickname at 92 (34), price at 126, expiry at 130 and
		/// the password flag at 138.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_ITEM_INFO; // 8 + 6 + 68 + 10 + 34 + 4 + 8 + 1
		public	UInt64									nAuctionIdx;		// Primary	
		/// <summary>
		/// All three item shapes are decoded from every listing record, each from its fixed block.
		/// </summary>
		public	CSPACKET_INVEN_COUNT_INFO				countItemInfo;
		public	CSPACKET_AUCTION_EQUIPITEMINFO			equipItemInfo;
		public	CSPACKET_AUCTION_SKILLBOOKITEMINFO		skillbookItemInfo;
		public	string									wstrNickName;		// 등록한 유저 닉네임
		public	UInt32									nSellPrice;			// 판매 가격
		public	UInt64									nExpireDatatime;	// 등록자 만료일(+3일	 유저 시간 기준)
		public	bool									bPassword;			// 비밀번호 유/무

		public	CSPACKET_AUCTION_ITEM_INFO( byte[] packet ) {
			UInt32 point		= 0;

			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 6;
			// The sized GetByte hands the block of size bytes at point to the nested constructor.
			// That size must equal the nested struct's own layout (6, 68 or 10), or every later
			// field shifts.
			countItemInfo		= new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 68;
			equipItemInfo		= new CSPACKET_AUCTION_EQUIPITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 10;
			skillbookItemInfo	= new CSPACKET_AUCTION_SKILLBOOKITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			// The nickname is a fixed 34-byte field (32 + 2). point advances by the full width
			// even when the name is shorter.
			size				= 32 + 2;
			wstrNickName		= Packet_Encoder.GetStringToUnicode( size, point, packet );
			// Keeps only the text before the first '\0'. The decoded string must contain one,
			// because IndexOf would return -1 and Substring would throw.
			wstrNickName		= wstrNickName.Substring( 0, wstrNickName.IndexOf( '\0' ) );
			point += size;

			size				= 4;
			nSellPrice			= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;

			size				= 8;
			nExpireDatatime			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 1;
			bPassword			= Packet_Encoder.GetBool( size, point, packet );
			point				= point + size;
		}

		public void Init() {
			nAuctionIdx			= 0;
			wstrNickName		= string.Empty;
			nSellPrice			= 0;
			nExpireDatatime			= 0;
			bPassword			= false;
		}
	};

	//------------------------------------------------------------------------
	/* 경매장 등록 아이템 정보(판매자) */
	public struct CSPACKET_AUCTION_MYITEM_INFO {
		/// <summary>
		/// 143 bytes: the 139-byte listing layout, then a 4-byte nPassword at offset 139.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_MYITEM_INFO; // 139 + 4
		public	UInt64									nAuctionIdx;		// Primary	
		public	CSPACKET_INVEN_COUNT_INFO				countItemInfo;
		public	CSPACKET_AUCTION_EQUIPITEMINFO			equipItemInfo;
		public	CSPACKET_AUCTION_SKILLBOOKITEMINFO		skillbookItemInfo;
		public	string									wstrNickName;		// 등록한 유저 닉네임
		public	UInt32									nSellPrice;			// 판매 가격
		public	UInt64									nExpireDatatime;	// 등록자 만료일(+3일)
		public	bool									bPassword;			// 비밀번호 유/무
		public	UInt32									nPassword;			// 비밀번호(있는 경우에만)

		public	CSPACKET_AUCTION_MYITEM_INFO( byte[] packet ) {
			UInt32 point		= 0;

			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 6;
			countItemInfo		= new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 68;
			equipItemInfo		= new CSPACKET_AUCTION_EQUIPITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 10;
			skillbookItemInfo	= new CSPACKET_AUCTION_SKILLBOOKITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 32 + 2;
			wstrNickName		= Packet_Encoder.GetStringToUnicode( size, point, packet );
			wstrNickName		= wstrNickName.Substring( 0, wstrNickName.IndexOf( '\0' ) );
			point += size;

			size				= 4;
			nSellPrice			= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;

			size				= 8;
			nExpireDatatime			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 1;
			bPassword			= Packet_Encoder.GetBool( size, point, packet );
			point				= point + size;

			// nPassword is read in every case, so its 4 bytes are present on the wire even when
			// bPassword is false.
			size				= 4;
			nPassword			= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;
		}

		public void Init() {
			nAuctionIdx			= 0;
			wstrNickName		= string.Empty;
			nSellPrice			= 0;
			nExpireDatatime			= 0;
			bPassword			= false;
			nPassword			= 0;
		}
	};

	//------------------------------------------------------------------------
	/* 경매장 판매/구매 아이템 정보(정산) */
	public struct CSPACKET_AUCTION_SOLDITEM_INFO {
		/// <summary>
		/// The sum is 166 bytes. bMySell is read after the skill-book block, at offset 92, not in
		/// its declared position. The seller name then starts at 93, the buyer name at 127, the
		/// price at 161 and bSettleup at 165.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_SOLDITEM_INFO; // 8 + 6 + 68 + 10 + 1 + 34 + 34 + 4 + 1
		public	UInt64									nAuctionIdx;			// Primary
		public	bool									bMySell;
		public	CSPACKET_INVEN_COUNT_INFO				countItemInfo;
		public	CSPACKET_AUCTION_EQUIPITEMINFO			equipItemInfo;
		public	CSPACKET_AUCTION_SKILLBOOKITEMINFO		skillbookItemInfo;
		public	string									wstrNickName;			// 등록한 유저 닉네임
		public	string									wstrBuyerNickName;		// 구매자 유저 닉네임
		public	UInt32									nSellPrice;				// 판매 가격
		public	bool									bSettleup;				// 정산여부(true 정산 완료 상태, false 정산 요청 상태)

		public	CSPACKET_AUCTION_SOLDITEM_INFO( byte[] packet ) {
			UInt32 point		= 0;

			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 6;
			countItemInfo		= new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 68;
			equipItemInfo		= new CSPACKET_AUCTION_EQUIPITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 10;
			skillbookItemInfo	= new CSPACKET_AUCTION_SKILLBOOKITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 1;
			bMySell				= Packet_Encoder.GetBool( size, point, packet );
			point				= point + size;

			size				= 32 + 2;
			wstrNickName		= Packet_Encoder.GetStringToUnicode( size, point, packet );
			// Only a non-empty string is trimmed and an empty one is kept as read. A non-empty one
			// must still contain a '\0'.
			if( !string.IsNullOrEmpty( wstrNickName ) ) {
				wstrNickName		= wstrNickName.Substring( 0, wstrNickName.IndexOf( '\0' ) );
			}
			point += size;

			// The buyer name reuses the 34-byte size from the seller name block, so it starts 34
			// bytes later.
			wstrBuyerNickName	= Packet_Encoder.GetStringToUnicode( size, point, packet );
			if( !string.IsNullOrEmpty( wstrBuyerNickName ) ) {
				wstrBuyerNickName	= wstrBuyerNickName.Substring( 0, wstrBuyerNickName.IndexOf( '\0' ) );
			}
			point += size;

			size				= 4;
			nSellPrice			= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;

			size				= 1;
			bSettleup			= Packet_Encoder.GetBool( size, point, packet );
			point				= point + size;
		}

		public void Init() {
			nAuctionIdx			= 0;
			bMySell				= false;
			wstrNickName		= string.Empty;
			wstrBuyerNickName	= string.Empty;
			nSellPrice			= 0;
			bSettleup			= false;
		}
	};

	//------------------------------------------------------------------------
	/* 아이템 종류로 장터 검색 */
	public struct CSPACKET_AUCTION_SEARCH_INFO {
		/// <summary>
		/// 9 bytes: nItemNameID at offset 0, nOrderBy at 4 and nPage at 5.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_SEARCH; // 4 + 1 + 4
		public UInt32	nItemNameID;
		public byte		nOrderBy;	// eAUCTION_ORDER_INDEX
		public UInt32	nPage;

		public	CSPACKET_AUCTION_SEARCH_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;
			nItemNameID			= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size				= 1;
			nOrderBy			= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			size				= 4;
			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}

		public void Init() {
			nItemNameID			= 0;
			nOrderBy			= 0;
			nPage				= 0;
		}
	}

	//------------------------------------------------------------------------
	/* 유저명으로 장터 검색 */
	public struct CSPACKET_AUCTION_SEARCH_BYNICK_INFO {
		/// <summary>
		/// 39 bytes: the 34-byte nickname, then nOrderBy at offset 34 and nPage at 35.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_SEARCH_BYNICK; // 34 + 1 + 4
		public string	wstrNickName;
		public byte		nOrderBy;	// eAUCTION_ORDER_INDEX
		public UInt32	nPage;

		public	CSPACKET_AUCTION_SEARCH_BYNICK_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 32 + 2;
			wstrNickName		= Packet_Encoder.GetStringToUnicode( size, point, packet );
			// As in the listing records, the name must contain a '\0' and is cut at the first one.
			wstrNickName		= wstrNickName.Substring( 0, wstrNickName.IndexOf( '\0' ) );
			point = point + size;

			size				= 1;
			nOrderBy			= Packet_Encoder.GetByte( point, packet );
			point = point + size;

			size				= 4;
			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}

		public void Init() {
			wstrNickName		= string.Empty;
			nOrderBy			= 0;
			nPage				= 0;
		}
	}

	//------------------------------------------------------------------------
	/* 자신이 판매/구매 목록 요청 */
	public struct CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO {
		/// <summary>
		/// Both "mine" list requests carry only a 4-byte page number at offset 0, and the two have
		/// the same layout.
		/// </summary>
		public const int PACKET_SIZE = 4;
		public UInt32	nPage;

		public	CSPACKET_AUCTION_SEARCH_MINE_SELL_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;

			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;
		}

		public void Init() {
			nPage				= 0;
		}
	}

	//------------------------------------------------------------------------
	/* 자신이 판매/구매 목록 요청 */
	public struct CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO {
		public const int PACKET_SIZE = 4;
		public UInt32	nPage;

		public	CSPACKET_AUCTION_SEARCH_MINE_SOLD_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;

			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point				= point + size;
		}

		public void Init() {
			nPage				= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 지정 아이템 검색 결과 */
	public struct CSPACKET_AUCTION_SEARCH_RLT {
		/// <summary>
		/// nTotalPage is at offset 0 and nPage at 4. Both use the same 4-byte size.
		/// </summary>
		public const int PACKET_SIZE = 4 + 4;
		public UInt32	nTotalPage;
		public UInt32	nPage;
		
		public	CSPACKET_AUCTION_SEARCH_RLT( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;

			nTotalPage			= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
			
			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
		}

		public void Init() {
			nTotalPage			= 0;
			nPage				= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 지정 아이템 검색 결과(내판매목록요청) */
	public struct CSPACKET_AUCTION_SEARCH_MINE_SELL_RLT {
		/// <summary>
		/// 12 bytes: two 4-byte page counters, then two 2-byte quantities at offsets 8 and 10.
		/// </summary>
		public const int PACKET_SIZE = 4 + 4 + 2 + 2;
		public UInt32	nTotalPage;
		public UInt32	nPage;
		public UInt16	nSellItemQuy;				// 판매 요청 수(경매장 종료일*) * 나의 최대 등록 가능한 아이템 수 제한
		public UInt16	nExpiredSellItemQty;		// 결제 만료된 판매 아이템 수
		
		public	CSPACKET_AUCTION_SEARCH_MINE_SELL_RLT( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;

			nTotalPage			= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
			
			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;

			size				= 2;
			nSellItemQuy		= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;

			nExpiredSellItemQty	= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;
		}

		public void Init() {
			nTotalPage			= 0;
			nPage				= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 지정 아이템 검색 결과(내판매목록요청) */
	public struct CSPACKET_AUCTION_SEARCH_MINE_SOLD_RLT {
		/// <summary>
		/// 14 bytes: page counters at 0 and 4, then three 2-byte quantities at 8, 10 and 12.
		/// </summary>
		public const int PACKET_SIZE = 4 + 4 + 2 + 2 + 2;
		public UInt32	nTotalPage;
		public UInt32	nPage;
		public UInt16	nRecentSoldItemQuy;			// 최근 판매된 수량(3일)
		public UInt16	nRecentBuyItmQty;			// 최근 구매한 수량(3일)
		public UInt16	nNeedSettleupItemQuy;		// 정산 요창 수량(결제 대기)
		
		public	CSPACKET_AUCTION_SEARCH_MINE_SOLD_RLT( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 4;

			nTotalPage			= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
			
			nPage				= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;

			size				= 2;
			nRecentSoldItemQuy	= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;

			nRecentBuyItmQty	= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;

			nNeedSettleupItemQuy	= Packet_Encoder.GetUInt16( size, point, packet );
			point += size;
		}

		public void Init() {
			nTotalPage			= 0;
			nPage				= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 아이템 구매 요청 정보 */
	public struct CSPACKET_AUCTION_BUY_INFO {
		/// <summary>
		/// 12 bytes. nPassword is always present, at offset 8.
		/// </summary>
		public const int PACKET_SIZE = 8 + 4;
		public UInt64	nAuctionIdx;	// 고유 번호
		public UInt32	nPassword;		// 비밀번호(있는 경우)

		public	CSPACKET_AUCTION_BUY_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 4;
			nPassword			= Packet_Encoder.GetUInt32( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx			= 0;
			nPassword			= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 아이템 구매 결과 정보 */
	public struct CSPACKET_AUCTION_BUY_RLT {
		/// <summary>
		/// 112 bytes. The wire order is the index, the equip block at 8 (79 bytes), the count block
		/// at 87 (6) and the skill-book block at 93 (19), which differs from the declared field
		/// order. These blocks are the larger CSPACKET_EQUIPITEMINFO and
		/// CSPACKET_SKILLBOOKITEMINFO, not the 68- and 10-byte auction versions.
		/// </summary>
		public const int PACKET_SIZE = (int)PacketSize.SIZE_AUCTION_BUY_RLT; // 8 + 79 + 6 + 19
		public UInt64								nAuctionIdx;	// 고유 번호
		public CSPACKET_INVEN_COUNT_INFO			countItemInfo;
		public CSPACKET_EQUIPITEMINFO				equipItemInfo;
		public CSPACKET_SKILLBOOKITEMINFO			skillbookItemInfo;

		public	CSPACKET_AUCTION_BUY_RLT( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			size				= 79;
			equipItemInfo		= new CSPACKET_EQUIPITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 6;
			countItemInfo		= new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;

			size				= 19;
			skillbookItemInfo	= new CSPACKET_SKILLBOOKITEMINFO( Packet_Encoder.GetByte( size, point, packet ) );
			point += size;
		}

		public void Init() {
			nAuctionIdx			= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 아이템 정산 요청 정보 */
	public struct CSPACKET_AUCTION_SETTLEUP_INFO {
		/// <summary>
		/// 8 bytes, holding just the listing index.
		/// </summary>
		public const int PACKET_SIZE = 8;
		public UInt64	nAuctionIdx;	// 고유 번호

		public	CSPACKET_AUCTION_SETTLEUP_INFO( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx			= 0;
		}
	}
	//------------------------------------------------------------------------
	/* 아이템 정산 결과 정보 */
	public struct CSPACKET_AUCTION_SETTLEUP_RLT {
		/// <summary>
		/// 16 bytes: nAuctionIdx at 0 and nGetCrystalRed at 8. size stays 8 for both reads.
		/// </summary>
		public const int PACKET_SIZE = 8 + 8;
		public UInt64	nAuctionIdx;
		public UInt64	nGetCrystalRed;

		public	CSPACKET_AUCTION_SETTLEUP_RLT( byte[] packet ) {
			UInt32 point		= 0;
			UInt32 size			= 8;
			nAuctionIdx			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;

			nGetCrystalRed			= Packet_Encoder.GetUInt64( size, point, packet );
			point += size;
		}

		public void Init() {
			nAuctionIdx			= 0;
			nGetCrystalRed		= 0;
		}
	}
}
