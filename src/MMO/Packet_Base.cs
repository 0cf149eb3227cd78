/*
 * Decodes fixed-layout binary records, such as quest, achievement, item, equipment, stat and skill
 * book data, from byte arrays into value structs. Each byte[] constructor starts at offset 0 of
 * the array it gets and reads fields in declaration order through Packet_Encoder, adding each
 * field's size to a local offset, so the field order here is the wire order. Some structs also
 * have a (ref uint startPoint, byte[]) constructor that reads from a caller-held cursor, so
 * several records can be decoded back to back from one larger buffer. Nested records are built by
 * passing the three-argument GetByte result to the inner struct's byte[] constructor. Init
 * methods, where present, zero scalar fields so an instance can be reused.
 */
namespace MMO
{
	/// <summary>
	/// Quest scroll progress record of 20 bytes: partyIndex at 0..7, scrollType at 8..11, questID
	/// at 12..15 and value at 16..19.
	/// </summary>
	public struct CSPACKET_QUESTSCROLLINFO
	{
		public ulong partyIndex;  //파티 퀘스트에서 사용
		public uint scrollType;
		public uint questID;
		public uint value;

		/// <summary>
		/// Reads from offset 0 of b, so b must begin at this record; any bytes after offset 19 are
		/// ignored.
		/// </summary>
		public CSPACKET_QUESTSCROLLINFO(byte[] b)
		{
			uint start = 0;
			uint length = sizeof(ulong);
			partyIndex = Packet_Encoder.GetUInt64(length, start, b);
			start += length;
			// The width drops from the ulong size to the uint size here, and that value is kept
			// for all three remaining fields, so scrollType is read at offset 8.
			length = sizeof(uint);
			scrollType = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
			// length is still sizeof(uint) from the step above, so questID is read at offset 12.
			questID = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
			value = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
		}

		/// <summary>
		/// Resets all four fields so a reused instance carries nothing from an earlier decode.
		/// </summary>
		public void Init()
		{
			partyIndex = 0;
			scrollType = 0;
			questID = 0;
			value = 0;
		}
	}

	public struct CSPACKET_ACHIEVEMENTINFO
	{
		public uint ID; 
		public uint value;

		/// <summary>
		/// Eight bytes: ID at offset 0, value at offset 4.
		/// </summary>
		public CSPACKET_ACHIEVEMENTINFO(byte[] b)
		{
			uint start = 0;
			uint length = sizeof(uint);
			ID = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
			value = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
		}

		public void Init()
		{
			ID = 0;
			value = 0;
		}
	}

	public struct CSPACKET_ACHIEVEMENT_DONEINFO
	{
		public uint ID;

		/// <summary>
		/// A single uint at offset 0; the record is four bytes.
		/// </summary>
		public CSPACKET_ACHIEVEMENT_DONEINFO(byte[] b)
		{
			uint start = 0;
			uint length = sizeof(uint);
			ID = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
		}

		public void Init()
		{
			ID = 0;
		}
	}

	public struct CSPACKET_DAILYQUEST_INFO
	{
		public uint ID; 
		public uint value;
		public ulong resetDate;

		/// <summary>
		/// 16 bytes: two uints, then a ulong; resetDate starts at offset 8 because ID and value
		/// fill 0..7.
		/// </summary>
		public CSPACKET_DAILYQUEST_INFO(byte[] b)
		{
			uint start = 0;
			uint length = sizeof(uint);
			ID = Packet_Encoder.GetUInt32(length, start, b);
			start += length;
			value = Packet_Encoder.GetUInt32(length, start, b);
			start += length;

			// The width is switched to the ulong size before resetDate is read at offset 8.
			length = sizeof(ulong);
			resetDate = Packet_Encoder.GetUInt64(length, start, b);
			start += length;
		}

		public void Init()
		{
			ID = 0;
			value = 0;
			resetDate = 0;
		}
	}

	public struct CSPACKET_DAILYQUEST_DONEINFO
	{
		public uint ID;
		public ulong resetDate;

		/// <summary>
		/// 12 bytes with no padding between the fields: ID at 0..3, then resetDate at 4..11.
		/// </summary>
		public CSPACKET_DAILYQUEST_DONEINFO(byte[] b)
		{
			uint start = 0;
			uint length = sizeof(uint);
			ID = Packet_Encoder.GetUInt32(length, start, b);
			start += length;

			length = sizeof(ulong);
			resetDate = Packet_Encoder.GetUInt64(length, start, b);
			start += length;
		}

		public void Init()
		{
			ID = 0;
			resetDate = 0;
		}
	}

	public struct CSPACKET_GAUGEINFO
	{
		public ushort maxGauge;
		public ushort gauge;

		/// <summary>
		/// Four bytes: maxGauge at offset 0 and gauge at offset 2. idx and TypeSize play the roles
		/// that start and length play in the structs above. There is no Init, so a default instance
		/// simply holds zeros.
		/// </summary>
		public CSPACKET_GAUGEINFO(byte[] _byte)
		{
			uint idx = 0;
			uint TypeSize = sizeof(ushort);
			maxGauge = Packet_Encoder.GetUInt16(TypeSize, idx, _byte);
			idx += TypeSize;

			TypeSize = sizeof(ushort);
			gauge = Packet_Encoder.GetUInt16(TypeSize, idx, _byte);
			idx += TypeSize;
		}
	}

	// 획득 아이템 정보
	public struct CSPACKET_REWARDCOLLECTITEM
	{
		public uint itemID;
		public uint itemType;
		public uint itemCount;

		/// <summary>
		/// 12 bytes of three uints in the order itemID, itemType, itemCount, at offsets 0, 4 and 8.
		/// </summary>
		public CSPACKET_REWARDCOLLECTITEM(byte[] _bytes)
		{
			uint idx = 0;
			uint TypeSize = sizeof(uint);
			itemID = Packet_Encoder.GetUInt32(TypeSize, idx, _bytes);
			idx += TypeSize;

			TypeSize = sizeof(uint);
			itemType = Packet_Encoder.GetUInt32(TypeSize, idx, _bytes);
			idx += TypeSize;

			TypeSize = sizeof(uint);
			itemCount = Packet_Encoder.GetUInt32(TypeSize, idx, _bytes);
			idx += TypeSize;
		}
	}

	public struct CSPACKET_OTHERHEROINFO
    {
		public uint objectID;
		public uint character;
		public int power;

		/// <summary>
		/// 12 bytes: objectID at 0 and character at 4 as unsigned values, then power at 8.
		/// </summary>
		public CSPACKET_OTHERHEROINFO(byte[] _bytes)
		{
			uint idx = 0;
			uint TypeSize = sizeof(uint);
			objectID = Packet_Encoder.GetUInt32(TypeSize, idx, _bytes);
			idx += TypeSize;

			TypeSize = sizeof(uint);
			character = Packet_Encoder.GetUInt32(TypeSize, idx, _bytes);
			idx += TypeSize;

			// power is read through GetInt into a signed int, unlike the two unsigned fields
			// before it.
			TypeSize = sizeof(int);
			power = Packet_Encoder.GetInt(TypeSize, idx, _bytes);
			idx += TypeSize;
		}
	}

	public struct CSPACKET_MONSTERBOOKINFO
	{
		public uint nIndex;
		public uint nValue;

		/// <summary>
		/// Two uints back to back: nIndex at offset 0 and nValue at offset 4.
		/// </summary>
		public CSPACKET_MONSTERBOOKINFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			nIndex = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nValue = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}		

		public void Init()
		{
			nIndex = 0;
			nValue = 0;
		}
	}

	// 체력, 공격력 등의 스테이터,변경 되는 오브젝트
	public struct CSPACKET_STATUS_INFO
	{
		/// <summary>
		/// Size and _SIZE are the same PacketSize value. Both constructors consume six bytes: a
		/// ushort id followed by a float.
		/// </summary>
		public const int Size = (int)PacketSize.SIZE_STATUS_INFO, _SIZE = Size; // 2 + 4
		public ushort status_id;
		public float value;

		/// <summary>
		/// Offset-0 form, for an array that holds just this record.
		/// </summary>
		public CSPACKET_STATUS_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ushort);
			status_id = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(float);
			value = Packet_Encoder.GetFloat(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}

		/// <summary>
		/// Cursor form. startPoint is passed by ref to each read and is never changed here
		/// directly, so the caller's cursor ends wherever the two reads leave it. That lets the
		/// next record in the same buffer be decoded from there.
		/// </summary>
		public CSPACKET_STATUS_INFO(ref uint startPoint, byte[] packet)
		{
			status_id = Packet_Encoder.GetUInt16(ref startPoint, packet);
			value = Packet_Encoder.GetFloat(ref startPoint, packet);
		}
	}

	// 스테이터스창 통합
	public struct CSPACKET_HERO_STATWINDOW_ALLINFO
	{
		/// <summary>
		/// Twenty bytes in all: four base stats at 0..7, the four user_select_stat entries at
		/// 8..15, then the two max values.
		/// </summary>
		public const int _SIZE = (int)PacketSize.SIZE_HERO_STATWINDOW_ALLINFO; // 8 + 8 + 2 + 2
		public ushort strength;
		public ushort dexterity;
		public ushort intelligence;
		public ushort vital;
		/// <summary>
		/// The constructor always allocates four entries. A default-constructed instance holds null
		/// here.
		/// </summary>
		public ushort[] user_select_stat;
		public ushort max_attack_damage;
		public ushort max_critical_attack;

		public CSPACKET_HERO_STATWINDOW_ALLINFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ushort);
			strength = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			dexterity = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			intelligence = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			vital = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			// The array size and the loop bound are both 4. Reading starts at offset 8, so entry i
			// is at 8 + 2*i.
			user_select_stat = new ushort[4];
			read_length = sizeof(ushort);
			for (int i_changed_stat = 0; i_changed_stat < 4; i_changed_stat++) // [8=4*2]
			{
				user_select_stat[i_changed_stat] = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}

			// max_attack_damage is at offset 16 and max_critical_attack at offset 18.
			read_length = sizeof(ushort);
			max_attack_damage = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			max_critical_attack = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	// 스테이터스 스탯
	public struct CSPACKET_HEROINFO_STAT
	{
		public const int _SIZE = (int)PacketSize.SIZE_HEROINFO_STAT; // 4 * 2
		public ushort strength;
		public ushort dexterity;
		public ushort intelligence;
		public ushort vital;

		/// <summary>
		/// Same first eight bytes as the status window record: strength, dexterity, intelligence
		/// and vital at offsets 0, 2, 4 and 6.
		/// </summary>
		public CSPACKET_HEROINFO_STAT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ushort);
			strength = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			dexterity = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			intelligence = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			vital = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	// 장비 아이템
	public struct CSPACKET_EQUIPITEMINFO
	{
		/// <summary>
		/// Size, _SIZE and PACKET_SIZE are one PacketSize value. The byte[] constructor's widths
		/// add up to 79: 8 + 4 + 1 + 1 + 4 + 1 + 1 + 7*4 + 4 + 6*4 + 1 + 1 + 1.
		/// </summary>
		public const int Size = (int)PacketSize.SIZE_EQUIPITEMINFO, _SIZE = Size, PACKET_SIZE = Size; // 79
		// 아이템 기본 정보
		public ulong uniqueID;  // 인덱스
		public uint itemID;  // 아이템 아이디
		public byte quality_grade;  // 아이템 등급
		public byte level;  // 레벨
		public uint exp;  // 경험치
		public byte enchant_level;  // 인첸, 강화 단계

		// 장비 기본 정보
		public byte equipType;  // 장비 종류
		public CSPACKET_RANDOMOPTION[] list_random_option;  // 옵션 7개
		public CSPACKET_ATTRIBUTE attribute;  // 장비 속성, 무속성(0), 불(1), 얼음(2), 바람(3) ...
		public uint[] list_jewel;  // 보석 6개
		public byte equipSet;  // 장착한 인덱스(먼저 갱신 받은 캐릭터 전용)
		public byte belong;		// 소속
		public byte itemLock;	// 아이템 잠금

		/// <summary>
		/// Offset trace: uniqueID 0, itemID 8, quality_grade 12, level 13, exp 14..17,
		/// enchant_level 18, equipType 19, options 20..47, attribute 48..51, jewels 52..75,
		/// equipSet 76, belong 77, itemLock 78.
		/// </summary>
		public CSPACKET_EQUIPITEMINFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			uniqueID = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			itemID = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			// Single-byte fields use the two-argument GetByte. read_length is set only so the
			// offset moves on by one.
			read_length = sizeof(byte);
			quality_grade = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			level = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			exp = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			enchant_level = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equipType = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			// Each of the seven options gets four bytes. The three-argument GetByte result at the
			// current offset goes to CSPACKET_RANDOMOPTION's constructor, then the offset moves on
			// by 4. Changing read_length here shifts every later field.
			list_random_option = new CSPACKET_RANDOMOPTION[7];
			read_length = sizeof(uint);
			for (int i_option = 0; i_option < 7; i_option++) // [28=7*4]
			{
				list_random_option[i_option] = new CSPACKET_RANDOMOPTION(Packet_Encoder.GetByte(read_length, startPoint, packet));
				startPoint = startPoint + read_length;
			}

			// attribute is built the same way from the next four bytes, at offset 48.
			read_length = sizeof(uint);
			attribute = new CSPACKET_ATTRIBUTE(Packet_Encoder.GetByte(read_length, startPoint, packet));
			startPoint = startPoint + read_length;

			// Six jewel ids of four bytes each, starting at offset 52 and ending at 75.
			list_jewel = new uint[6];
			read_length = sizeof(uint);
			for (int i_jewel = 0; i_jewel < 6; i_jewel++) // [24=6*4]
			{
				list_jewel[i_jewel] = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}

			read_length = sizeof(byte);
			equipSet = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			belong = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			itemLock = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
		}

		/// <summary>
		/// Cursor form for records packed one after another. Fields are read in the same order as
		/// the byte[] constructor, but positions come only from the ref cursor, and options and
		/// attribute use their own ref constructors. For both constructors to agree on the 79-byte
		/// layout, each of those nested reads has to consume four bytes, matching the fixed widths
		/// used above.
		/// </summary>
		public CSPACKET_EQUIPITEMINFO(ref uint startPoint, byte[] packet)
		{
			uniqueID = Packet_Encoder.GetUInt64(ref startPoint, packet);
			itemID = Packet_Encoder.GetUInt32(ref startPoint, packet);
			quality_grade = Packet_Encoder.GetByte(ref startPoint, packet);
			level = Packet_Encoder.GetByte(ref startPoint, packet);
			exp = Packet_Encoder.GetUInt32(ref startPoint, packet);
			enchant_level = Packet_Encoder.GetByte(ref startPoint, packet);
			equipType = Packet_Encoder.GetByte(ref startPoint, packet);

			list_random_option = new CSPACKET_RANDOMOPTION[7];
			for (int i_option = 0; i_option < 7; i_option++)
			{
				list_random_option[i_option] = new CSPACKET_RANDOMOPTION(ref startPoint, packet);
			}

			attribute = new CSPACKET_ATTRIBUTE(ref startPoint, packet);

			list_jewel = new uint[6];
			for (int i_jewel = 0; i_jewel < 6; i_jewel++)
			{
				list_jewel[i_jewel] = Packet_Encoder.GetUInt32(ref startPoint, packet);
			}

			equipSet = Packet_Encoder.GetByte(ref startPoint, packet);
			belong = Packet_Encoder.GetByte(ref startPoint, packet);
			itemLock = Packet_Encoder.GetByte(ref startPoint, packet);
		}

		/// <summary>
		/// Resets the scalar identity, level and equip fields. belong and attribute are not reset
		/// either, so they keep values from an earlier decode.
		/// </summary>
		public void Init()
		{
			uniqueID = 0;
			itemID = 0;
			quality_grade = 0;
			level = 0;
			exp = 0;
			enchant_level = 0;

			equipType = 0;       // 장착 인덱스
			equipSet = 0;        // 장착한 세트 번호(먼저 들어오는 캐릭터의 정보로 착용된 것만 들어온다)
			itemLock = 0;
			// 옵션 정보는 init 불필요
			// 보석은 배열이라 안 만지겠음
		}
	}

	// 장비 착용 해제
	public struct CSPACKET_EQUIPITEM_UNEQUIP_INFO
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIPITEM_UNEQUIP_INFO; // 1 + 1
		public byte equip_set;  // 어떤 set인지
		public byte equip_type;  // 어떤 슬롯 번호 착용 중인지

		/// <summary>
		/// Two bytes: equip_set at offset 0 and equip_type at offset 1.
		/// </summary>
		public CSPACKET_EQUIPITEM_UNEQUIP_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_type = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	public struct CSPACKET_EQUIPITEM_UNEQUIP_RLT
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIPITEM_UNEQUIP_RLT; // 1 + 1
		public byte equip_set;  // 어떤 set인지
		public byte equip_type;  // 어떤 슬롯 번호 착용 중인지

		/// <summary>
		/// Same two-byte layout as the request record above, so the same offsets apply.
		/// </summary>
		public CSPACKET_EQUIPITEM_UNEQUIP_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_type = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
		} // [2 = 1+1]
	}

	// 장비창 착용
	public struct CSPACKET_INVEN_EQUIP_EQUIP_INFO
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIP_EQUIP_INFO; // 8 + 1 + 1
		public ulong item_DB_index;  // 착용하려는 아이템 인덱스
		public byte equip_set;   // 몇번째 설정 슬롯에 착용하는지
		public byte equip_type;  // 착용 슬롯 번호

		/// <summary>
		/// Ten bytes: the 8-byte item index, then equip_set at offset 8 and equip_type at offset 9.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_EQUIP_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_type = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	public struct CSPACKET_INVEN_EQUIP_EQUIP_RLT
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIP_EQUIP_RLT; // 8 + 1 + 1
		public ulong item_DB_index;  // 착용하려는 아이템 인덱스
		public byte equip_set;   // 몇번째 설정 슬롯에 착용하는지
		public byte equip_type;  // 착용 슬롯 번호

		/// <summary>
		/// Mirrors the request layout field for field, so the reply decodes with identical offsets.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_EQUIP_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			equip_type = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	// 자동 착용
	public struct CSPACKET_INVEN_EQUIP_AUTOEQUIP_INFO
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIP_AUTO_EQUIP_INFO; // 1 + 8 * 8
		public byte equip_set;   // 몇번째 설정 슬롯에 착용하는지
		public ulong[] item_DB_index;  // 착용하려는 아이템 인덱스

		/// <summary>
		/// 65 bytes: equip_set at offset 0, then eight ulong item indexes starting at offset 1.
		/// Element i sits at 1 + 8*i, so element 7 occupies 57..64; no alignment padding follows
		/// the leading byte.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_AUTOEQUIP_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet); // [1]
			startPoint = startPoint + read_length;

			// The array length of 8 matches the loop bound. A default instance has a null
			// item_DB_index.
			item_DB_index = new ulong[8];
			read_length = sizeof(ulong);
			for (int i_equip_index = 0; i_equip_index < 8; i_equip_index++) // [64=8*8]
			{
				item_DB_index[i_equip_index] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}
			// [65 = 8x8 + 1]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT
	{
		public const int _SIZE = (int)PacketSize.SIZE_INVEN_EQUIP_AUTO_EQUIP_RLT; // 1 + 8 * 8
		public byte equip_set;   // 몇번째 설정 슬롯에 착용하는지
		public ulong[] item_DB_index;  // 착용하려는 아이템 인덱스

		/// <summary>
		/// Same 65-byte layout as the auto-equip request above.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(byte);
			equip_set = Packet_Encoder.GetByte(startPoint, packet); // [1]
			startPoint = startPoint + read_length;

			item_DB_index = new ulong[8];
			read_length = sizeof(ulong);
			for (int i_equip_index = 0; i_equip_index < 8; i_equip_index++) // [64=8*8]
			{
				item_DB_index[i_equip_index] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}
			// [65 = 8x8 + 1]
		}
	}
	// 장비 업그레이드(옵션 변경)
	public struct CSPACKET_INVEN_EQUIP_OPTION
	{
		public ushort option_id;
		public uint option_value;
		public byte option_slot;

		/// <summary>
		/// Seven-byte option record, decoded on its own and also nested in the upgrade and
		/// option-change replies: option_id at 0..1, option_value at 2..5, option_slot at 6.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_OPTION(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ushort);
			option_id = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			option_value = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			option_slot = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
			// [7=2+4+1]
		}
	}

	// 장비 강화
	public struct CSPACKET_INVEN_EQUIP_LEVELUP_INFO
	{
		public ulong item_DB_index; // 강화할 아이템
		public ulong[] resourceItem_DB_index;  // 재료

		/// <summary>
		/// 88 bytes: the target index at 0..7, then ten material indexes, element i at 8 + 8*i.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_LEVELUP_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			// All ten slots are always read, whatever their values.
			resourceItem_DB_index = new ulong[10];
			read_length = sizeof(ulong);
			for (int i_resource_item = 0; i_resource_item < 10; i_resource_item++) // [80=8*10]
			{
				resourceItem_DB_index[i_resource_item] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}
		}
	}

	public struct CSPACKET_INVEN_EQUIP_LEVELUP_RLT
	{
		public ulong item_DB_index; // 강화한 아이템
		public byte item_level;
		public uint item_exp;
		public ulong[] resourceItem_DB_index;  // 재료
		public ulong final_gold;

		/// <summary>
		/// 101 bytes: index 0..7, item_level at 8, item_exp 9..12, then ten materials filling
		/// 13..92, so final_gold is read last at 93..100.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_LEVELUP_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			item_level = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			item_exp = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			resourceItem_DB_index = new ulong[10];
			read_length = sizeof(ulong);
			for (int i_resource_item = 0; i_resource_item < 10; i_resource_item++) // [80=8*10]
			{
				resourceItem_DB_index[i_resource_item] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}

			read_length = sizeof(ulong);
			final_gold = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [101 = 8 + 1 + 4 + 8x10 + 8]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_UPGRADE_INFO
	{
		public ulong item_DB_index; // 강화할 아이템
		public uint supplementItemID; // 증폭제사용
		public ulong[] resourceItem_DB_index;  // 재료

		/// <summary>
		/// 28 bytes: item index 0..7, supplementItemID 8..11, then two material indexes at offsets
		/// 12 and 20.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_UPGRADE_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			supplementItemID = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			resourceItem_DB_index = new ulong[2];
			read_length = sizeof(ulong);
			for (int i_resource_item = 0; i_resource_item < 2; i_resource_item++) // [16=8*2]
			{
				resourceItem_DB_index[i_resource_item] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}
		}
	}

	public struct CSPACKET_INVEN_EQUIP_UPGRADE_RLT
	{
		public ulong item_DB_index; // 강화한 아이템(이 인자가 유효한 데이터가 아니라면 강화실패에 대한 처리 진행)
		public uint item_new_index; // 새로 생성된 아이템
		public CSPACKET_INVEN_EQUIP_OPTION item_option;
		public uint upgradeStoneItem_id;
		public ushort upgradeStoneItem_value;
		public ulong[] resourceItem_DB_index;  // 재료
		public ulong final_gold;

		/// <summary>
		/// Offsets: item_DB_index 0, item_new_index 8, item_option 12..18, upgradeStoneItem_id
		/// 19..22, upgradeStoneItem_value 23..24, materials at 25 and 33, final_gold 41..48, for 49
		/// bytes in all.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_UPGRADE_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			item_new_index = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			// read_length is set to the nested record's width, 7, rather than a primitive size.
			// The bytes fetched at offset 12 go to CSPACKET_INVEN_EQUIP_OPTION's byte[]
			// constructor, which parses them from its own offset 0.
			read_length = 7;
			item_option = new CSPACKET_INVEN_EQUIP_OPTION(Packet_Encoder.GetByte(read_length, startPoint, packet));
			startPoint = startPoint + read_length; // [7]

			read_length = sizeof(uint);
			upgradeStoneItem_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			upgradeStoneItem_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			resourceItem_DB_index = new ulong[2];
			read_length = sizeof(ulong);
			for (int i_resource_item = 0; i_resource_item < 2; i_resource_item++) // [16=8*2]
			{
				resourceItem_DB_index[i_resource_item] = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}

			read_length = sizeof(ulong);
			final_gold = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [49 = 8 + 4 + 7 + 4 + 2 + 8x2 + 8]
		}
	}

	// 보석
	public struct CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_INFO
	{
		public ulong item_DB_index; // 대상 장비 인덱스
		public byte jewel_slot; // 장착 보석 슬롯
		public uint jewel_item_id; // 장착 보석 id

		/// <summary>
		/// 13 bytes with no alignment padding: index 0..7, jewel_slot at 8, and the uint id at
		/// 9..12.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			jewel_slot = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			jewel_item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [13 = 8 + 1 + 4]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_RLT
	{
		public ulong item_DB_index; // 대상 장비 인덱스
		public byte jewel_slot; // 장착 보석 슬롯
		public uint jewel_item_id; // 장착 보석 id
		public ushort jewel_item_qty; // 표식 보석 수량

		/// <summary>
		/// Same first 13 bytes as the mount request, plus jewel_item_qty at 13..14.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_JEWEL_MOUNT_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			jewel_slot = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			jewel_item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			jewel_item_qty = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [15 = 8 + 1 + 4 + 2]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_INFO
	{
		public ulong item_DB_index; // 대상 장비 인덱스
		public byte jewel_slot; // 장착 보석 슬롯

		/// <summary>
		/// Nine bytes: the 8-byte index followed by the slot byte at offset 8.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			jewel_slot = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
			// [9 = 8 + 1]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_RLT
	{
		public ulong item_DB_index; // 대상 장비 인덱스
		public byte jewel_slot; // 장착 보석 슬롯

		/// <summary>
		/// Identical nine-byte layout to the unmount request.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_JEWEL_UNMOUNT_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			jewel_slot = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
			// [9 = 8 + 1]
		}
	}

	// 장비 옵션 변경
	public struct CSPACKET_INVEN_EQUIP_OPTION_CHANGE_INFO
	{
		public ulong item_DB_index; // 장비 옵션 바꾸려는 아이템 인덱스
		public byte[] option_slot; // 교체할 옵션 슬롯들

		public CSPACKET_INVEN_EQUIP_OPTION_CHANGE_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			// Seven slot bytes are read one at a time from offset 8. The array exists only after
			// this constructor runs.
			option_slot = new byte[7];
			read_length = sizeof(byte);
			for (int i_option = 0; i_option < 7; i_option++) // [7]
			{
				option_slot[i_option] = Packet_Encoder.GetByte(startPoint, packet);
				startPoint = startPoint + read_length;
			}
			// [15 = 8 + 7]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_OPTION_CHANGE_RLT
	{
		public ulong item_DB_index; // 장비 옵션 바꾸려는 아이템 인덱스
		public ulong final_cash_green; // 이벤트 보유 중인 유료 재화
		public CSPACKET_INVEN_EQUIP_OPTION[] option; // 옵션 변경

		/// <summary>
		/// 65 bytes: two ulongs, then seven 7-byte option records. Option i starts at 16 + 7*i, so
		/// the last one spans 58..64.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_OPTION_CHANGE_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ulong);
			final_cash_green = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			option = new CSPACKET_INVEN_EQUIP_OPTION[7];
			// read_length holds the nested record width, so each iteration advances the offset by
			// 7.
			read_length = 7;
			for (int i_option = 0; i_option < 7; i_option++) // [49=7*7]
			{
				option[i_option] = new CSPACKET_INVEN_EQUIP_OPTION(Packet_Encoder.GetByte(read_length, startPoint, packet));
				startPoint = startPoint + read_length;
			}
			// [65 = 8 + 8 + 49]
		}
	}

	// 장비 수량 구매
	public struct CSPACKET_INVEN_EQUIP_BUYSLOT_RLT
	{
		public ushort final_invenSlot_qty; // 과금 구매 후 최종 인벤토리 슬롯 수
		public ulong final_cash_green; // 과금 구매 후 최종 유료 재화

		/// <summary>
		/// Ten bytes: ushort slot count at 0..1, then final_cash_green at 2..9, with no padding
		/// before the ulong.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_BUYSLOT_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ushort);
			final_invenSlot_qty = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ulong);
			final_cash_green = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}
	// 인첸 강화
	public struct CSPACKET_INVEN_EQUIP_ENCHANT_INFO
	{
		public ulong item_DB_index; // 강화할 아이템
		public uint[] resource_item_id;  // 재료 아이템 id

		/// <summary>
		/// 24 bytes: item index, then four uint material ids at offsets 8, 12, 16 and 20.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_ENCHANT_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			resource_item_id = new uint[4];
			read_length = sizeof(uint);
			for (int i_resource_item = 0; i_resource_item < 4; i_resource_item++) // [16=4*4]
			{
				resource_item_id[i_resource_item] = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
				startPoint = startPoint + read_length;
			}
			// [24 = 8 + 16]
		}
	}

	public struct CSPACKET_INVEN_EQUIP_ENCHANT_RLT
	{
		public ulong item_DB_index; // 강화한 아이템
		public byte old_enchant_level;
		public byte new_enchant_level;
		public byte result_type;
		public byte guard;

		/// <summary>
		/// 12 bytes: index at 0..7, then four single bytes at 8, 9, 10 and 11, in the order old
		/// level, new level, result_type, guard.
		/// </summary>
		public CSPACKET_INVEN_EQUIP_ENCHANT_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			item_DB_index = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			old_enchant_level = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			new_enchant_level = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			result_type = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			guard = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;
			// [12 = 8 + 1 + 1 + 1 + 1]
		}
	}

	// 통합 아이템 행동
	public struct CSPACKET_INVEN_COUNT_INFO
	{
		/// <summary>
		/// Size, _SIZE and PACKET_SIZE share one PacketSize value. The constructor consumes six
		/// bytes: a uint id then a ushort quantity.
		/// </summary>
		public const int Size = (int)PacketSize.SIZE_INVEN_COUNT_INFO, _SIZE = Size, PACKET_SIZE = Size; // 4 + 2
		public uint item_id; // 아이템 ID
		public ushort item_qty; // 수량

		public CSPACKET_INVEN_COUNT_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			item_qty = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [6 = 4 + 2]
		}
	}

	// 판매
	public struct CSPACKET_INVEN_COUNT_SELLITEM_INFO
	{
		public uint item_id; //판매할 아이템
		public ushort sell_value;   //판매 전송 수

		/// <summary>
		/// Six bytes, the same shape as the count record above: item_id at 0..3, sell_value at
		/// 4..5.
		/// </summary>
		public CSPACKET_INVEN_COUNT_SELLITEM_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			sell_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	public struct CSPACKET_INVEN_COUNT_SELLITEM_RLT
	{
		public uint item_id; // 아이템 ID
		public ushort item_value;
		public ulong final_gold; // 판매 후 최종 금액

		/// <summary>
		/// 14 bytes; final_gold starts at offset 6, directly after the ushort.
		/// </summary>
		public CSPACKET_INVEN_COUNT_SELLITEM_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			item_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ulong);
			final_gold = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [14 = 4 + 2 + 8]
		}
	}
	// 조합
	public struct CSPACKET_INVEN_COUNT_UPGRADEITEM_COMBINE_INFO
	{
		public uint item_id;
		public ushort new_item_value;

		/// <summary>
		/// Six bytes: item_id at 0..3 and new_item_value at 4..5.
		/// </summary>
		public CSPACKET_INVEN_COUNT_UPGRADEITEM_COMBINE_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			new_item_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}
	}

	public struct CSPACKET_INVEN_COUNT_UPGRADEITEM_COMBINE_RLT
	{
		public uint item_id;
		public ushort item_value;
		public uint new_item_id;
		public ushort new_item_value;
		public ulong final_gold; // 조합 후 최종 금액

		/// <summary>
		/// 20 bytes: original id and quantity at offsets 0 and 4, resulting id and quantity at 6
		/// and 10, and final_gold at 12..19.
		/// </summary>
		public CSPACKET_INVEN_COUNT_UPGRADEITEM_COMBINE_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			item_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			new_item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			new_item_value = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ulong);
			final_gold = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [20 = 4 + 2 + 4 + 2 + 8]
		}
	}
	// 사용
	public struct CSPACKET_INVEN_COUNT_USE_INFO
	{
		public uint item_id; // 사용할 아이템 ID

		/// <summary>
		/// Four bytes holding only the item id.
		/// </summary>
		public CSPACKET_INVEN_COUNT_USE_INFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [4]
		}
	}

	public struct CSPACKET_INVEN_COUNT_USE_RLT
	{ // 에러 시 펑션에서 아이템 수 원복
		public uint item_id; // 사용한 아이템 ID
		public ushort item_use_qty; // 사용 수량
		public ushort item_final_qty; // 최종 수량(클라의 수량 갱신용)

		/// <summary>
		/// Eight bytes: id at 0..3, item_use_qty at 4..5, item_final_qty at 6..7.
		/// </summary>
		public CSPACKET_INVEN_COUNT_USE_RLT(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(uint);
			item_id = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			item_use_qty = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			item_final_qty = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
			// [8 = 4 + 2 + 2]
		}
	}

	// 스킬 관련
	public struct CSPACKET_SKILLBOOK
	{
		public ulong nSkillBookIdx;
		public uint nID;
		public uint nPercent;
		public uint nLifeTime;
		public uint nValue;
		public ulong nEquipSkillIdx;

		/// <summary>
		/// 32 bytes: nSkillBookIdx 0..7, nID 8, nPercent 12, nLifeTime 16, nValue 20, and
		/// nEquipSkillIdx 24..31.
		/// </summary>
		public CSPACKET_SKILLBOOK(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			nSkillBookIdx = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nID = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nPercent = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nLifeTime = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nValue = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ulong);
			nEquipSkillIdx = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;
		}

		/// <summary>
		/// Zeroes all six fields so the instance can be refilled.
		/// </summary>
		public void Init()
		{
			nSkillBookIdx = 0;
			nID = 0;
			nPercent = 0;
			nLifeTime = 0;
			nValue = 0;
			nEquipSkillIdx = 0;
		}
	}

	// 인벤토리 창 시작시 전송 정보
	public struct CSPACKET_SKILLBOOKITEMINFO
	{
		/// <summary>
		/// Size, _SIZE and PACKET_SIZE are one PacketSize value. Unlike CSPACKET_SKILLBOOK,
		/// percent, lifetime and count are ushorts here and a belong byte is added. The record is
		/// therefore 19 bytes rather than 32, and neither struct can decode the other's data.
		/// </summary>
		public const int Size = (int)PacketSize.SIZE_SKILLBOOK_INFO, _SIZE = Size, PACKET_SIZE = Size; // 8 + 4 + 2 + 2 + 2 + 1
		public ulong nSkillBookIdx;
		public uint nID;						// 스킬 북에 적용 되는 스킬 ID
		public ushort nPercent;				// 스킬북에 적용되는 확률 값
		public ushort nLifeTime;				// 스킬북에 적용되는 지속 시간
		public ushort nValue;					// 스킬북에 적용되는 시전 횟수
		public byte belong;     // 소속

		/// <summary>
		/// Offsets: nSkillBookIdx 0, nID 8, nPercent 12, nLifeTime 14, nValue 16, belong 18.
		/// </summary>
		public CSPACKET_SKILLBOOKITEMINFO(byte[] packet)
		{
			uint startPoint = 0;
			uint read_length = sizeof(ulong);
			nSkillBookIdx = Packet_Encoder.GetUInt64(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(uint);
			nID = Packet_Encoder.GetUInt32(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			nPercent = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			nLifeTime = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(ushort);
			nValue = Packet_Encoder.GetUInt16(read_length, startPoint, packet);
			startPoint = startPoint + read_length;

			read_length = sizeof(byte);
			belong = Packet_Encoder.GetByte(startPoint, packet);
			startPoint = startPoint + read_length;

			// [19=8+4+2+2+2+1]
		}

		/// <summary>
		/// Cursor form: six ref reads in the same order as the offset-0 constructor, with no local
		/// offset. With the cursor carried over, consecutive entries can be decoded from one
		/// buffer.
		/// </summary>
		public CSPACKET_SKILLBOOKITEMINFO(ref uint startPoint, byte[] _bytes)
		{
			nSkillBookIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
			nID = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			nPercent = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			nLifeTime = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			nValue = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			belong = Packet_Encoder.GetByte(ref startPoint, _bytes);

			// [19=8+4+2+2+2+1]
		}

		/// <summary>
		/// Zeroes the five numeric fields only; belong is left as it was.
		/// </summary>
		public void Init()
		{
			nSkillBookIdx = 0;
			nID = 0;
			nPercent = 0;
			nLifeTime = 0;
			nValue = 0;
		}
	}
}
