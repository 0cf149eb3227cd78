/*
 * Turns raw byte arrays from the server into typed C# structs, with one struct per message layout.
 * Each constructor walks its buffer with a running offset that starts at 0. It reads a field
 * through a Packet_Encoder helper at that offset, then adds the field's byte width before the next
 * read. This means the order of reads is the wire order, and fields are packed with no padding or
 * alignment. Fixed-width text slots are decoded and cut at their first NUL, and nested records are
 * sliced out by byte count and handed to their own struct constructors.
 */
namespace MMO
{

    #region 패킷 구조체

    /// <summary>
    /// TCP 접속시 전달되는 데이터 구조체
    /// </summary>
    public struct SOCKADDR_IN
    {
        /// <summary>
        /// The 16 bytes are laid out as family at offset 0, port at 2, four address bytes at 4 to 7
        /// and eight filler bytes at 8 to 15, the same shape as the sockets sockaddr_in record.
        /// </summary>
        public ushort sin_family;
        public ushort sin_port;
        /// <summary>
        /// The four address bytes are kept as separate fields in received order, so s_b1 is the
        /// byte at offset 4 and s_b4 the byte at offset 7.
        /// </summary>
        public byte s_b1, s_b2, s_b3, s_b4;
        public byte[] sin_zero;

        /// <summary>
        /// sP is the read cursor and len the width of the current field. The constructor does no
        /// length check of its own, so the buffer must hold at least the 16 bytes it reads.
        /// </summary>
        public SOCKADDR_IN(byte[] _packet)
        {
            uint sP = 0;
            uint len = sizeof(ushort);

            sin_family = Packet_Encoder.GetUInt16(len, sP, _packet);
            sP += len;

            len = sizeof(ushort);
            sin_port = Packet_Encoder.GetUInt16(len, sP, _packet);
            sP += len;

            // len is set to 1 once here and reused for the four address bytes and all eight filler
            // bytes. The single-byte GetByte overload takes no length, so len only advances sP.
            len = sizeof(byte);
            s_b1 = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            s_b2 = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            s_b3 = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            s_b4 = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            // The filler is read one byte at a time into a fresh 8-element array. After the loop
            // sP has reached 16.
            sin_zero = new byte[8];
            for(int i=0; i<8; ++i)
            {
                sin_zero[i] = Packet_Encoder.GetByte(sP, _packet);
                sP += len;
            }
            
        }
    }

    /// <summary>
    /// 계정 고유 정보 구조체 ACCOUNT_ID
    /// </summary>
    public struct ACCOUNT_ID
    {
        public string deviceID;
        public ulong account;
        public uint loginKey;
        public ulong tocken;

        /// <summary>
        /// Layout is a 33-byte UTF-8 device ID slot at 0, account at 33, loginKey at 41 and tocken
        /// at 45, for 53 bytes in all.
        /// </summary>
        public ACCOUNT_ID(byte[] _b)
        {
            uint sP = 0;
            uint len = sizeof(byte) * 33;

            // The text is cut at its first NUL just below, so the 33-byte slot must contain one.
            // Without it, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            deviceID = Packet_Encoder.GetStringToUTF8(len, sP, _b);
            sP += len;

            // 널문자 이후 지운다.
            deviceID = deviceID.Substring(0, deviceID.IndexOf('\0'));

            // account starts at offset 33 however short the device ID text was, because sP moved
            // by the full slot width and not by the trimmed string length.
            len = sizeof(ulong);
            account = Packet_Encoder.GetUInt64(len, sP, _b);
            sP += len;

            len = sizeof(uint);
            loginKey = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof(ulong);
            tocken = Packet_Encoder.GetUInt64(len, sP, _b);
            sP += len;
        }
    };

    /// <summary>
    /// 오브젝트 구조체
    /// </summary>
    public struct CSPACKET_OBJINFO
    {
        public uint objectID;
        public uint zenID;
        public uint hp;
        public uint maxHp;
        public int actionState;
        public vector2 pos, dir, dest;

        /// <summary>
        /// 44 bytes: objectID, zenID, hp and maxHp fill offsets 0 to 15, actionState is a signed
        /// int at 16, then pos, dir and dest start at 20, 28 and 36.
        /// </summary>
        public CSPACKET_OBJINFO(byte[] packet)
        {
            uint sP = 0;
            uint len = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            len = sizeof(uint);
            zenID = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            len = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            len = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            len = sizeof(int);
            actionState = Packet_Encoder.GetInt(len, sP, packet);
            sP += len;

            // len is set to 8, two floats, once and reused unchanged for pos, dir and dest.
            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, sP, packet);
            sP += len;

            dir = Packet_Encoder.GetVector2(len, sP, packet);
            sP += len;

            dest = Packet_Encoder.GetVector2(len, sP, packet);
            sP += len;
        }
    };

	/// <summary>
    /// 로비 캐릭터 정보 구조체
    /// </summary>
    public struct CSPACKET_LOBBY_HEROINFO
    {
        // Object에 대한 정보
        public uint object_id;
        public string nickName;
        public uint character;
        public string guild_name;
        public uint guild_icon_id;
        public byte grade_in_guild;		//해당 유저의 길드 내 계급
        public uint guildOccupyCastleID;
        public byte pkState;
        public byte mode;
        public byte icon2;
        public ushort level;
        public uint[] equip;
        public vector2 pos;
        public vector2 dir;
        public byte EnchantEffectLevel;
        public uint title_id;
        public uint vehicleID;
        public byte vehicleOn;
        public byte jobStep;
        public uint[] costume;
        public byte[] nCostumeShow;

        /// <summary>
        /// Trace of offsets: object_id 0, nickName 4 to 37, character 38, guild_name 42 to 91,
        /// guild_icon_id 92, grade 96, castle 97, pkState 101, mode 102, icon2 103, level 104,
        /// equip 106 to 121, enchant 122, pos 123, dir 131, title 139, vehicle 143, vehicleOn 147,
        /// jobStep 148, costume 149, show flags 165 to 168. That makes 169 bytes. Reordering any
        /// read shifts every later field.
        /// </summary>
        public CSPACKET_LOBBY_HEROINFO( byte[] packet )
        {
            uint startPointFinder = 0;

            // This first width is overwritten on the next line before it is used.
            uint byteLength = sizeof( uint );

            byteLength = sizeof( uint );
            object_id = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            // sizeof(char) is 2 in C#, so the nickname slot is 34 bytes, room for 17 two-byte
            // characters. The cursor moves by all 34 before trimming, and the trim needs a NUL
            // inside the slot or Substring throws.
            byteLength = sizeof( char ) * 17;
            nickName = Packet_Encoder.GetStringToUnicode( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;
            nickName = nickName.Substring( 0, nickName.IndexOf( '\0' ) );

            byteLength = sizeof( uint );
            character = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            // The guild name slot is 25 two-byte characters, 50 bytes at offsets 42 to 91. It is
            // trimmed at the first NUL under the same rule as the nickname.
            byteLength = sizeof( char ) * 25;
            guild_name = Packet_Encoder.GetStringToUnicode( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;
            guild_name = guild_name.Substring( 0, guild_name.IndexOf( '\0' ) );


            byteLength = sizeof( uint );
            guild_icon_id = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            // The single-byte GetByte overload takes only the offset. byteLength is set just so
            // the cursor advances by one.
            byteLength = sizeof( byte );
            grade_in_guild = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( uint );
            guildOccupyCastleID = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            pkState = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            mode = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            icon2 = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( ushort );
            level = Packet_Encoder.GetUInt16( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            // 셋팅할 아이템
            equip = new uint[4];
            // Four equipment ids of 4 bytes each, 16 bytes at offsets 106 to 121. The array is
            // always allocated with exactly four entries.
            byteLength = sizeof( uint );
            for( int i = 0; i < 4; ++i ) {
                equip[i] = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
                startPointFinder += byteLength;
            }

            byteLength = sizeof( byte );
            EnchantEffectLevel = Packet_Encoder.GetByte( startPointFinder, packet ); // 인첸트 이펙트 레벨
            startPointFinder += byteLength;

            // pos at 123 and dir at 131 are each two floats, 8 bytes. They sit at odd offsets
            // because nothing before them is padded.
            byteLength = sizeof( float ) * 2;
            pos = Packet_Encoder.GetVector2( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( float ) * 2;
            dir = Packet_Encoder.GetVector2( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( uint );
            title_id = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet ); // 영웅 타이틀
            startPointFinder += byteLength;

            byteLength = sizeof( uint );
            vehicleID = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            vehicleOn = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            jobStep = Packet_Encoder.GetByte( startPointFinder, packet ); // 직업차수
            startPointFinder += byteLength;

            // 의상
            costume = new uint[4];
            // Four costume ids fill offsets 149 to 164. The four show flags that follow end the
            // record at byte 168.
            byteLength = sizeof( uint );
            for( int i = 0; i < 4; ++i ) {
                costume[i] = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
                startPointFinder += byteLength;
            }

            // CHANGINGCOSTUME
            nCostumeShow = new byte[4];
            byteLength = sizeof( byte );
            for( int i = 0; i < 4; ++i ) {
                nCostumeShow[i] = Packet_Encoder.GetByte( startPointFinder, packet );
                startPointFinder += byteLength;
            }

            // CHANGINGCOSTUME_END

        }
        /// <summary>
        /// An object_id of 0 marks an empty record. A default-constructed struct has object_id 0,
        /// so it reports invalid.
        /// </summary>
        public bool IsValid() {
            return object_id != 0;
        }
        /// <summary>
        /// Only object_id is cleared, so IsValid turns false while every other field, arrays
        /// included, keeps its previous value.
        /// </summary>
        public void Init() {
            object_id = 0;
        }
    }

	/// <summary>
    /// (일반 유저)자신의 캐릭터 구조체 HERO
    /// </summary>
    [System.Serializable]
    public struct CSPACKET_HEROINFO
    {
        // Object에 대한 정보
        public uint object_id;
        public string nickName;
        public uint character;
        public uint hp;
        public uint maxHp;
        public string guild_name;
        public uint guild_icon_id;
        public byte grade_in_guild;		//해당 유저의 길드 내 계급
        public uint guildOccupyCastleID; // 해당 유저의 길드가 점령하고 있는 성 ID
        public byte temp;
        public byte state;
        public byte pkMode;
        public byte pkState;
        public ushort level;
        public uint[] equip;
        public ushort[] selectSkills;
        public vector2 pos;
        public vector2 dir;
        public float moveSpeed;
        public float attackSpeed;
        public byte EnchantEffectLevel;
        public uint title_id;
        public uint vehicleID;
        public byte vehicleOn;
        public byte jobStep;
        public uint[] costume;
        public byte[]  nCostumeShow;

        /// <summary>
        /// Same pattern as the lobby record, but with hp and maxHp after character, temp, state and
        /// pkMode in the flag area, three skill ids and two speeds. The total comes to 192 bytes,
        /// with the last show flag at offset 191.
        /// </summary>
        public CSPACKET_HEROINFO(byte[] packet)
        {
            uint startPointFinder = 0;

            uint byteLength = sizeof(uint);

            byteLength = sizeof(uint);
            object_id = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(char) * 17;
            nickName = Packet_Encoder.GetStringToUnicode(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;
            nickName = nickName.Substring(0, nickName.IndexOf('\0'));

            byteLength = sizeof(uint);
            character = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            // hp at 38 and maxHp at 42 push guild_name to offsets 50 to 99, so this record cannot
            // be parsed with the lobby offsets.
            byteLength = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(char) * 25;
            guild_name = Packet_Encoder.GetStringToUnicode(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;
            guild_name = guild_name.Substring(0, guild_name.IndexOf('\0'));


            byteLength = sizeof(uint);
            guild_icon_id = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(byte);
            grade_in_guild = Packet_Encoder.GetByte(startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(uint);
            guildOccupyCastleID = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            // temp is read at offset 109 and stored. It must be consumed either way, since
            // skipping the byte would shift state, pkMode and every later field by one.
            byteLength = sizeof(byte);
            temp = Packet_Encoder.GetByte(startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(byte);
            state = Packet_Encoder.GetByte(startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(byte);
            pkMode = Packet_Encoder.GetByte(startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(byte);
            pkState = Packet_Encoder.GetByte(startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(ushort);
            level = Packet_Encoder.GetUInt16(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            // 셋팅할 아이템
            equip = new uint[4];
            byteLength = sizeof(uint);
            for( int i = 0; i < 4; ++i ) 
            {
                equip[i] = Packet_Encoder.GetUInt32(byteLength, startPointFinder, packet);
                startPointFinder += byteLength;
            }

            // On the wire, EnchantEffectLevel sits at offset 131, after the equipment and before
            // selectSkills, although it is declared later among the fields. The constructor's read
            // order, not declaration order, defines the layout.
            byteLength = sizeof(byte);
            EnchantEffectLevel = Packet_Encoder.GetByte(startPointFinder, packet); // 인첸트 이펙트 레벨
            startPointFinder += byteLength;

            // Three 2-byte skill ids occupy offsets 132 to 137, so pos starts at 138.
            selectSkills = new ushort[3];
            byteLength = sizeof(ushort);
            for( int i = 0; i < 3; ++i ) 
            {
                selectSkills[i] = Packet_Encoder.GetUInt16( byteLength, startPointFinder, packet );
                startPointFinder += byteLength;
            }

            byteLength = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            // moveSpeed at 154 and attackSpeed at 158 are single 4-byte floats, read after dir at
            // 146.
            byteLength = sizeof(float);
            moveSpeed = Packet_Encoder.GetFloat(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(float);
            attackSpeed = Packet_Encoder.GetFloat(byteLength, startPointFinder, packet);
            startPointFinder += byteLength;

            byteLength = sizeof(uint);
            title_id = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet ); // 영웅 타이틀
            startPointFinder += byteLength;

            byteLength = sizeof( uint );
            vehicleID = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            vehicleOn = Packet_Encoder.GetByte( startPointFinder, packet );
            startPointFinder += byteLength;

            byteLength = sizeof( byte );
            jobStep = Packet_Encoder.GetByte( startPointFinder, packet ); // 직업차수
            startPointFinder += byteLength;

            // 의상            
            costume = new uint[4];
            byteLength = sizeof( uint );
            for( int i = 0; i < 4; ++i ) {
                costume[i] = Packet_Encoder.GetUInt32( byteLength, startPointFinder, packet );
                startPointFinder += byteLength;
            }

            // CHANGINGCOSTUME
            nCostumeShow = new byte[4];
            byteLength = sizeof( byte );
            // The four show flags at 188 to 191 are the last bytes consumed.
            for( int i = 0; i < 4; ++i ) {
                nCostumeShow[i] = Packet_Encoder.GetByte( startPointFinder, packet );
                startPointFinder += byteLength;
            }

            // CHANGINGCOSTUME_END
        }
        /// <summary>
        /// Same rule as the lobby record: zero means empty, and Init below clears nothing but this
        /// id.
        /// </summary>
        public bool IsValid()
        {
            return object_id != 0;
        }
        public void Init()
        {
            object_id = 0;
        }
    };

	/// <summary>
    /// 유저의 스킬과 속성이 변경될 때 보낼 패킷 구조체 HERO_ABLITY
    /// </summary>
    public struct CSPACKET_HEROINFO_ABLITY
    {
        public uint characterID;

        public ushort newLevel, str, dex, intelli, vit;


        /// <summary>
        /// 14 bytes: characterID at 0, then five 2-byte values, newLevel at 4, str at 6, dex at 8,
        /// intelli at 10 and vit at 12.
        /// </summary>
        public CSPACKET_HEROINFO_ABLITY(byte[] _byte)
        {
            uint startPoint = 0;
            uint len = sizeof(uint);

            characterID = Packet_Encoder.GetUInt32(len, startPoint, _byte);
            startPoint += len;

            len = sizeof(ushort);
            newLevel = Packet_Encoder.GetUInt16(len, startPoint, _byte);
            startPoint += len;

            len = sizeof(ushort);
            str = Packet_Encoder.GetUInt16(len, startPoint, _byte);
            startPoint += len;

            len = sizeof(ushort);
            dex = Packet_Encoder.GetUInt16(len, startPoint, _byte);
            startPoint += len;

            len = sizeof(ushort);
            intelli = Packet_Encoder.GetUInt16(len, startPoint, _byte);
            startPoint += len;

            len = sizeof(ushort);
            vit = Packet_Encoder.GetUInt16(len, startPoint, _byte);
            startPoint += len;
        }
    }

	/// <summary>
    /// (다른유저)자신의 캐릭터 구조체  OBJINFO_HERO
    /// </summary>
    public struct CSPACKET_OBJINFO_HERO
    {
        /// <summary>
        /// The first five fields, id, type, state, pos and dir, form a 22-byte header. The monster,
        /// buff and gimmick records read it in the same order before their own fields.
        /// </summary>
        public uint objectID;
        public byte objectType;
        public byte objectState;
        public vector2 pos, dir;
        //CHARACTER
        public uint hp, maxHp;
        public float moveSpeed, attackSpeed;
        public uint title_id;
        public byte jobStep;

        /// <summary>
        /// After the 22-byte header come hp at 22, maxHp at 26, moveSpeed at 30, attackSpeed at 34,
        /// title_id at 38 and jobStep at 42, for 43 bytes.
        /// </summary>
        public CSPACKET_OBJINFO_HERO(byte[] _packet)
        {
            uint sP = 0;
            uint len = sizeof(uint);
            objectID = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof( byte );
            objectType = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            len = sizeof(byte);
            objectState = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;
                        
            len = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            moveSpeed = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            attackSpeed = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            title_id = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof( byte );
            // This last read uses the overload that takes sP by reference. The len assigned just
            // above is not passed to it.
            jobStep = Packet_Encoder.GetByte( ref sP, _packet );
        }
    }

    /// <summary>
    /// 로비 선택시 자신의 캐릭터 구조체
    /// </summary>
    public struct CSPACKET_LOBBY_HEROINFO_DETAIL 
    {
        public ushort inventorySize;
        public ulong crytal_green;
        public ulong crytal_red;
        public uint pkGold;
        public long lastFreeBoxOpenTime;
        public byte[] bead;
        public ulong totalMineExp;
        public uint hp;
        public uint maxHp;
        public int nBattlePower;
        public ushort itemInvenMaxSize;
        public byte equipSet;
        public ulong charTotalExp;
        public ulong uGuildKey;
        public ulong nGuildPoint;
        public ulong nGuildContribution;
        public ulong nCharGold;
        public byte nTutorial;
        public ulong nMileage;

        /// <summary>
        /// Offsets: inventorySize 0, crystals 2 and 10, pkGold 18, lastFreeBoxOpenTime 22, bead 30
        /// to 34, totalMineExp 35, hp 43, maxHp 47, nBattlePower 51, itemInvenMaxSize 55, equipSet
        /// 57, charTotalExp 58, guild key 66, guild point 74, contribution 82, gold 90, tutorial
        /// 98, mileage 99 to 106. That makes 107 bytes.
        /// </summary>
        public CSPACKET_LOBBY_HEROINFO_DETAIL( byte[] _packet ) {
            
            uint sP = 0; //startPoint
            uint len = sizeof( ushort );
            inventorySize = Packet_Encoder.GetUInt16( len, sP, _packet );
            sP += len;

            len = sizeof( ulong );
            crytal_green = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            len = sizeof( ulong );
            crytal_red = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;


            len = sizeof( uint );  //pkGold
            pkGold = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( long );  //lastFreeBoxOpenTime
            lastFreeBoxOpenTime = Packet_Encoder.GetInt64( len, sP, _packet );
            sP += len;

            // This GetByte overload takes a length and returns an array, unlike the offset-only
            // one that returns a single byte. It yields the 5 bytes at 30 to 34.
            len = sizeof( byte ) * 5;
            bead = Packet_Encoder.GetByte( len, sP, _packet );
            sP += len;

            len = sizeof( ulong );
            totalMineExp = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            len = sizeof( uint );
            hp = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( uint );
            maxHp = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            // The width comes from sizeof(uint) while the value is read as a signed int. Both are
            // 4 bytes in C#, so the cursor lands on 55 either way.
            len = sizeof( uint );
            nBattlePower = Packet_Encoder.GetInt( len, sP, _packet );
            sP += len;

            len = sizeof( ushort );
            itemInvenMaxSize = Packet_Encoder.GetUInt16( len, sP, _packet );
            sP += len;

            len = sizeof( byte );
            equipSet = Packet_Encoder.GetByte( sP, _packet );
            sP += len;

            len = sizeof( ulong );
            charTotalExp = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            len = sizeof( ulong );
            uGuildKey = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            len = sizeof( ulong );
            nGuildPoint = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            // len is not reset here. It still holds sizeof(ulong) from the guild point read, so
            // contribution is read as 8 bytes at offset 82.
            nGuildContribution = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            // 캐릭터 보유 골드 정보
            len = sizeof( ulong );
            nCharGold = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            // 캐릭터 튜토리얼 완료 정보
            len = sizeof( byte );
            // The tutorial byte at 98 is the only single byte in the tail, which puts the 8-byte
            // mileage at 99.
            nTutorial = Packet_Encoder.GetByte( sP, _packet );
            sP += len;

            // 캐릭터 마이리지
            len = sizeof( ulong );
            nMileage = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;
        }
    };

    /// <summary>
    /// 캐릭터 정보 구조체 HERO_DETAIL
    /// </summary>
    public struct CSPACKET_HEROINFO_DETAIL
    {
        public byte[] bead;
        public ushort inventorySize;
        public uint fragmentCount;
        public ulong crytal_green;
        public ulong crytal_red;
        public uint pkGoldPoint;
        public long lastFreeBoxOpenTime;
        public uint pkPoint;
        public ulong totalMineExp;
        public int nBattlePower;
        public ushort itemInvenMaxSize;
        public byte equipSet;
        public ulong charTotalExp;
        public ulong uGuildKey;
        public ulong nGuildPoint;
        public ulong nGuildContribution;
        public ulong nCharGold;
        public byte nTutorial;
        public ulong nMileage;

        /// <summary>
        /// Here bead leads at offsets 0 to 4, and fragmentCount (7) and pkPoint (39) are added. The
        /// record has no hp or maxHp, and it also ends at byte 106 with mileage at 99.
        /// </summary>
        public CSPACKET_HEROINFO_DETAIL(byte[] _packet)
        {
            bead = new byte[5];
            uint sP = 0; //startPoint
            uint len = sizeof(byte) * 5; // bead
            bead = Packet_Encoder.GetByte(len, sP, _packet);
            sP += len;

            len = sizeof(ushort);
            inventorySize = Packet_Encoder.GetUInt16(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            fragmentCount = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(ulong);
            crytal_green = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            len = sizeof(ulong);
            crytal_red = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;


            len = sizeof(uint);  //pkGold
            pkGoldPoint = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(long);  //lastFreeBoxOpenTime
            lastFreeBoxOpenTime = Packet_Encoder.GetInt64(len, sP, _packet);
            sP += len;

            // pkPoint sits between lastFreeBoxOpenTime at 31 and totalMineExp at 43. Parsing this
            // record with the lobby detail offsets would misread everything after pkGoldPoint.
            len = sizeof(uint);  //pkPoint
            pkPoint = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(ulong); //totalMineExp
            totalMineExp = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            len = sizeof(int);  //battlePower
            nBattlePower = Packet_Encoder.GetInt(len, sP, _packet);
            sP += len;

            len = sizeof(ushort);
            itemInvenMaxSize = Packet_Encoder.GetUInt16(len, sP, _packet);
            sP += len;

            len = sizeof(byte);
            equipSet = Packet_Encoder.GetByte(sP, _packet);
            sP += len;
            
            len = sizeof(ulong);
            charTotalExp = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            len = sizeof(ulong);
            uGuildKey = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            len = sizeof(ulong);
            nGuildPoint = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            // As in the lobby detail, len keeps its 8-byte value from the previous read, so
            // contribution is read at 82.
            nGuildContribution = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            // 캐릭터 보유 골드 정보
            len = sizeof( ulong );
            nCharGold = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            // 캐릭터 튜토리얼 완료 정보
            len = sizeof( byte );
            nTutorial = Packet_Encoder.GetByte( sP, _packet );
            sP += len;

            // 캐릭터 마이리지
            len = sizeof( ulong );
            nMileage = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;
        }
    };

    // PK_HISTORY
    public struct CSPACKET_PK_HISTROY
	{
		public long historyIDX;
		public byte pkType;
		public string nickName;
        public string guildName;

        /// <summary>
        /// 93 bytes: historyIDX 8 bytes at 0, pkType at 8, nickName 34 bytes at 9 to 42, guildName
        /// 50 bytes at 43 to 92. Both names must contain a NUL within their slot.
        /// </summary>
        public CSPACKET_PK_HISTROY( byte[] _packet ) {

            uint sP = 0; //startPoint
            uint len = sizeof( long );
            historyIDX = Packet_Encoder.GetInt64( len, sP, _packet );
            sP += len;

            len = sizeof( byte );
            pkType = Packet_Encoder.GetByte( sP, _packet );
            sP += len;

            len = sizeof( char ) * 17;
            nickName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            sP += len;
            nickName = nickName.Substring( 0, nickName.IndexOf( '\0' ) );

            len = sizeof( char ) * 25;
            guildName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            sP += len;
            guildName = guildName.Substring( 0, guildName.IndexOf( '\0' ) );

        }
		
	};
    // PK_HISTORY_END

    // PK_DROPITEM_INFO
    public struct CSPACKET_PK_ITEM_DROP_INFO
	{
		public string nickName;
        public ulong equipItem;
		public CSPACKET_INVEN_COUNT_INFO consumeItemInfo;
        public ulong skillBookItem;

        /// <summary>
        /// 56 bytes: nickName 0 to 33, equipItem 34 to 41, the consume record 42 to 47,
        /// skillBookItem 48 to 55.
        /// </summary>
        public CSPACKET_PK_ITEM_DROP_INFO( byte[] _packet ) {
            uint sP = 0; //startPoint
            uint len = sizeof( char ) * 17; //nickName
            nickName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            sP += len;
            nickName = nickName.Substring( 0, nickName.IndexOf( '\0' ) );

            len = sizeof( ulong ); //equipItem
            equipItem = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;

            len = sizeof( byte ) * 6; // consumeItem
            // The 6 bytes are taken out as an array and parsed by CSPACKET_INVEN_COUNT_INFO's own
            // byte-array constructor. The width written here, not that struct, decides where
            // skillBookItem starts.
            consumeItemInfo = new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( len, sP, _packet ) );
            sP += len;

            len = sizeof( ulong ); // skillbook
            skillBookItem = Packet_Encoder.GetUInt64( len, sP, _packet );
            sP += len;
        }
	};
    // PK_DROPITEM_INFO_END

    // PK_DROPITEM_GET_INFO
    public struct CSPACKET_PK_DROPITEM_GET_INFO
	{
		public string nickName;
		public CSPACKET_EQUIPITEMINFO equipItemInfo;
		public CSPACKET_INVEN_COUNT_INFO consumeItemInfo;
		public CSPACKET_SKILLBOOKITEMINFO skillbookItemInfo;

        /// <summary>
        /// 138 bytes: nickName 0 to 33, equipment record 34 to 112, consume record 113 to 118,
        /// skill book record 119 to 137. Each nested record gets only its own slice, so its
        /// constructor reads from offset 0 of that slice.
        /// </summary>
        public CSPACKET_PK_DROPITEM_GET_INFO( byte[] _packet ) {
            uint sP = 0; //startPoint
            uint len = sizeof( char ) * 17; //nickName
            nickName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            sP += len;
            nickName = nickName.Substring( 0, nickName.IndexOf( '\0' ) );

            // The slice widths 79, 6 and 19 are fixed here. If a nested struct's layout changes,
            // these counts must change with it, or every later slice starts at the wrong byte.
            len = sizeof( byte ) * 79;
            equipItemInfo = new CSPACKET_EQUIPITEMINFO( Packet_Encoder.GetByte( len, sP, _packet ) );
            sP += len;

            len = sizeof( byte ) * 6; // consumeItem
            consumeItemInfo = new CSPACKET_INVEN_COUNT_INFO( Packet_Encoder.GetByte( len, sP, _packet ) );
            sP += len;

            len = sizeof( byte ) * 19; // skillbook
            skillbookItemInfo = new CSPACKET_SKILLBOOKITEMINFO( Packet_Encoder.GetByte( len, sP, _packet ) );
            sP += len;
        }
	};
    // PK_DROPITEM_GET_INFO_END

    // PK_RESULT_INFO
    public struct CSPACKET_PK_RESULT_INFO
	{
		public uint attacker_object_id;
		public uint target_object_id;
		public uint pk_gold;
        /// <summary>
        /// Three 4-byte values at offsets 0, 4 and 8, 12 bytes in all.
        /// </summary>
        public CSPACKET_PK_RESULT_INFO( byte[] _packet ) {
            uint sP = 0; //startPoint
            uint len = sizeof( uint ); //attacker_object_id
            attacker_object_id = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( uint ); //target_object_id
            target_object_id = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( uint ); //pk_gold
            pk_gold = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;
        }
	};
    // PK_RESULT_INFO_END

    // GUILD_INFO
    public struct CSPACKET_HERO_GUILD_INFO		
	{
		public ulong uGuildKey;
		public string wstrGuildName;
		public uint nGuildMark;
		public byte nGradeInGuild;

        /// <summary>
        /// 63 bytes: guild key at 0, guild name 50 bytes at 8 to 57, mark at 58, grade byte at 62.
        /// </summary>
        public CSPACKET_HERO_GUILD_INFO(byte[] _packet)
        {
            uint sP = 0; //startPoint
            uint len = sizeof(ulong);
            uGuildKey = Packet_Encoder.GetUInt64(len, sP, _packet);
            sP += len;

            len = sizeof( char ) * 25;
            wstrGuildName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            // Trimming before advancing has no effect on the offset, because sP moves by the fixed
            // 50-byte slot, not by the trimmed length.
            wstrGuildName = wstrGuildName.Substring( 0, wstrGuildName.IndexOf( '\0' ) );
            sP += len;

            len = sizeof( uint );
            nGuildMark = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( byte );
            nGradeInGuild = Packet_Encoder.GetByte( sP, _packet );
            sP += len;
        }
	};

	// GUILD_INFO_FOR_OTHER
	// 로비에서 다른 유저를 클릭했을 경우에 길드 정보만 보여줌
	public struct CSPACKET_HERO_GUILD_INFO_FOR_OTHER
	{
		public uint nObjectID;
		public string wstrGuildName;
		public uint nGuildMark;

        /// <summary>
        /// 58 bytes: object id at 0, guild name slot at 4 to 53, mark at 54. The name slot must
        /// hold a NUL.
        /// </summary>
        public CSPACKET_HERO_GUILD_INFO_FOR_OTHER( byte[] _packet ) {
            uint sP = 0; //startPoint
            uint len = sizeof( uint );
            nObjectID = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;

            len = sizeof( char ) * 25;
            wstrGuildName = Packet_Encoder.GetStringToUnicode( len, sP, _packet );
            wstrGuildName = wstrGuildName.Substring( 0, wstrGuildName.IndexOf( '\0' ) );
            sP += len;

            len = sizeof( uint );
            nGuildMark = Packet_Encoder.GetUInt32( len, sP, _packet );
            sP += len;
        }
	};

    // HERO_EQUIP
    public struct CSPACKET_HEROINFO_EQUIP
	{
		public uint objectID;
		public uint character;
		public uint[] equips;
        public uint[] costume;
        public byte[] nCostumeShow;

        /// <summary>
        /// The reads cover 24 bytes: objectID at 0, character at 4 and four equipment ids at 8 to
        /// 23.
        /// </summary>
        public CSPACKET_HEROINFO_EQUIP(byte[] packet)
        {
            uint sP = 0; //startPoint
            uint len = sizeof(uint);
            objectID = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            len = sizeof(uint);
            character = Packet_Encoder.GetUInt32(len, sP, packet);
            sP += len;

            equips = new uint[4];
            len = sizeof(uint);
            for(int i=0; i<4; ++i)
            {
                equips[i] = Packet_Encoder.GetUInt32(len, sP, packet);
                sP += len;
            }
            costume = new uint[4];

            len = sizeof(byte);
            nCostumeShow = new byte[4];
        }
	};

    // CHARACTERLIST_CHARINFO
    public struct CSPACKET_CHARACTERLIST_CHARINFO 
	{
		public uint characterType;
		public ulong characterExp;
		public byte characterJobStep;
		public uint characterBattlePower;
		
		/// <summary>
		/// The offset belongs to the caller and is passed by reference. The constructor never adds
		/// to it itself, so moving past each of the four fields depends on the ref overloads of
		/// Packet_Encoder. The caller can then continue from _startPoint after this returns.
		/// </summary>
		public CSPACKET_CHARACTERLIST_CHARINFO(ref uint _startPoint, byte[] _packet)
		{
			characterType = Packet_Encoder.GetUInt32(ref _startPoint, _packet);
			characterExp = Packet_Encoder.GetUInt64(ref _startPoint, _packet);
			characterJobStep = Packet_Encoder.GetByte(ref _startPoint, _packet);
			characterBattlePower = Packet_Encoder.GetUInt32(ref _startPoint, _packet);
		}
	};

	/// <summary>
    /// Mob 구조체 OBJINFO_MONSTER
    /// </summary>
    public struct CSPACKET_OBJINFO_MONSTER
    {
        public uint objectID;
        public byte objectType;
        public byte objectState;
        public vector2 pos, dir;
        //monster
        public uint zenID;
        public uint hp, maxHp, shieldHp, shieldMaxHp;
        public vector2 destnation;
        public float moveSpeed, attackSpeed;

        /// <summary>
        /// After the shared 22-byte header: zenID 22, hp 26, maxHp 30, shieldHp 34, shieldMaxHp 38,
        /// destination 42 to 49, moveSpeed 50, attackSpeed 54, for 58 bytes.
        /// </summary>
        public CSPACKET_OBJINFO_MONSTER(byte[] _packet)
        {
            uint sP = 0;
            uint len = sizeof(uint);
            objectID = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof( byte );
            objectType = Packet_Encoder.GetByte(sP, _packet);
            sP += len;
                        
            len = sizeof(byte);
            objectState = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            // monster
            len = sizeof(uint);
            zenID = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            shieldHp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            shieldMaxHp = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            // The destination vector follows the shield values rather than the header's pos and
            // dir, so it starts at offset 42.
            len = sizeof(float) * 2;
            destnation = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            moveSpeed = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            attackSpeed = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;
        }
    };

    /// <summary>
    /// Buff 구조체 OBJINFO_BUFF
    /// </summary>
    public struct CSPACKET_OBJINFO_BUFF
    {
        public uint objectID;
        public byte objectType;
        public byte objectState;
        public vector2 pos, dir;

        public ushort buffID;
        public uint ownerID;
        public float range;
        public uint duration;
        public float value;

        /// <summary>
        /// After the 22-byte header: buffID is 2 bytes at 22, ownerID at 24, range at 28, duration
        /// at 32, value at 36, for 40 bytes.
        /// </summary>
        public CSPACKET_OBJINFO_BUFF(byte[] _packet)
        {
            uint sP = 0;

            uint len = sizeof(uint);
            objectID = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            // object가 buff라는 것을 만들어준다.
            len = sizeof( byte );
            objectType = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            len = sizeof(byte);
            objectState = Packet_Encoder.GetByte(sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            len = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(len, sP, _packet);
            sP += len;

            // Buff
            len = sizeof( ushort );
            // buffID is only 2 bytes, unlike the 4-byte ids elsewhere, which is why ownerID starts
            // at 24 rather than 26.
            buffID = Packet_Encoder.GetUInt16(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            ownerID = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            range = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;

            len = sizeof(uint);
            duration = Packet_Encoder.GetUInt32(len, sP, _packet);
            sP += len;

            len = sizeof(float);
            value = Packet_Encoder.GetFloat(len, sP, _packet);
            sP += len;            
        }
    };

    /// <summary>
    /// Gimmick 구조체 OBJINFO_GIMMICK
    /// </summary>
    public struct CSPACKET_OBJINFO_GIMMICK
    {
        public uint objectID;
        public byte objectType;
        public byte objectState;
        public vector2 pos, dir;

        public uint ownerId;
        public uint zenID;
        public ushort gimmickID;
        public byte gimmickType;
        public uint durationTime;
        public uint count;

        /// <summary>
        /// After the 22-byte header: ownerId 22, zenID 26, gimmickID 2 bytes at 30, gimmickType at
        /// 32, durationTime 33, count 37, for 41 bytes.
        /// </summary>
        public CSPACKET_OBJINFO_GIMMICK(byte[] _b)
        {
            uint sP = 0;
            uint len = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;
            
            len = sizeof( byte );
            objectType = Packet_Encoder.GetByte(sP, _b);
            sP += len;

            len = sizeof(byte);
            objectState = Packet_Encoder.GetByte(sP, _b);
            sP += len;

            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, sP, _b);
            sP += len;

            len = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(len, sP, _b);
            sP += len;

            // Gimmick
            len = sizeof(uint);
            ownerId = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof(uint);
            zenID = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof( ushort );
            gimmickID = Packet_Encoder.GetUInt16(len, sP, _b);
            sP += len;

            // The one-byte gimmickType leaves durationTime and count at odd offsets 33 and 37. The
            // encoder reads them at those offsets as given.
            len = sizeof( byte );
            gimmickType = Packet_Encoder.GetByte(sP, _b);
            sP += len;

            len = sizeof(uint);
            durationTime = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof(uint);
            count = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;            
        }
    };

    /// <summary>
    /// 바뀌는 능력치만 전달할 구조체 OBJ_ABILITY
    /// </summary>
    public struct CSPACKET_OBJ_ABILITY
    {
        /// <summary>
        /// 바뀌는 능력치만 이 구조체에 담아서 보낸다.
        /// </summary>
        public uint objectID;
        public float moveSpeed, attackSpeed;
        public uint hp, maxHp;

        /// <summary>
        /// 20 bytes. The two speeds come before hp and maxHp, the reverse of the hero and monster
        /// records, so the hero offsets cannot be reused here.
        /// </summary>
        public CSPACKET_OBJ_ABILITY(byte[] _b)
        {
            uint sP = 0;
            uint len = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof(float);
            moveSpeed = Packet_Encoder.GetFloat(len, sP, _b);
            sP += len;

            len = sizeof(float);
            attackSpeed = Packet_Encoder.GetFloat(len, sP, _b);
            sP += len;

            len = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;

            len = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(len, sP, _b);
            sP += len;
        }
    };

	/// <summary>
    /// 몬스터 정보 구조체 MOBINFO
    /// </summary>
    [System.Serializable]
    public struct CSPACKET_MOBINFO
    {
        public uint object_id;
        public uint monster_id;
        public uint hp;
        public uint maxHp;
        public vector2 pos;
        public vector2 dir;

        /// <summary>
        /// 32 bytes: object_id, monster_id, hp and maxHp at 0 to 15, then pos at 16 and dir at 24.
        /// </summary>
        public CSPACKET_MOBINFO(byte[] _packetByte)
        {
            uint len = sizeof(uint);
            uint startPointFinder = 0;
            object_id = Packet_Encoder.GetUInt32(len, startPointFinder, _packetByte);
            startPointFinder += len;

            len = sizeof(uint);
            monster_id = Packet_Encoder.GetUInt32(len, startPointFinder, _packetByte);
            startPointFinder += len;

            len = sizeof(uint);
            hp = Packet_Encoder.GetUInt32(len, startPointFinder, _packetByte);
            startPointFinder += len;

            len = sizeof(uint);
            maxHp = Packet_Encoder.GetUInt32(len, startPointFinder, _packetByte);
            startPointFinder += len;

            len = sizeof(float) * 2;
            pos = Packet_Encoder.GetVector2(len, startPointFinder, _packetByte);
            startPointFinder += len;

            len = sizeof(float) * 2;
            dir = Packet_Encoder.GetVector2(len, startPointFinder, _packetByte);
            startPointFinder += len;
        }
        bool IsValid()
        {
            return object_id != 0;
        }
        /// <summary>
        /// As in the hero records, only object_id is reset, and the other fields keep their values.
        /// </summary>
        public void Init()
        {
            object_id = 0;
        }
    };

    #endregion
}
