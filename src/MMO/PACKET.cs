/*
 * Decodes binary message bodies into value structs, one struct per message shape. Each constructor
 * reads its fields in a fixed order from offset 0 of the given byte array. It keeps a running
 * cursor that advances by each field's width after the Packet_Encoder call that reads it, so the
 * order of the lines is the wire layout, and reordering or resizing one field shifts every field
 * after it. Nested records are fetched as a byte array with the three-argument GetByte overload,
 * and the nested constructor then parses from its own offset 0. Array counts are hard-coded,
 * except in CSPACKET_OPEN_GACHYA, which reads its count from an earlier field.
 */
namespace MMO
{
    /// <summary>
    /// Layout is 22 bytes: object_id at 0–3, actionType at 4–5, position at 6–13 and destination at
    /// 14–21, with each vector2 stored as two 4-byte floats.
    /// </summary>
    public struct CSPACKET_ACTIONBASE
    {
        public uint object_id;
        public ushort actionType;
        public vector2 position;
        public vector2 destination;
        public CSPACKET_ACTIONBASE(byte[] _packetByte)
        {
            // _size holds the width of the field about to be read, and _move_index holds its start
            // offset; both must be updated after every read so that the next read begins where
            // this one ended.
            uint _size = sizeof(uint);
            uint _move_index = 0;
            this.object_id = Packet_Encoder.GetUInt32(_size, _move_index, _packetByte);
            _move_index += _size;

            _size = sizeof(ushort);
            actionType = Packet_Encoder.GetUInt16(_size, _move_index, _packetByte);
            _move_index += _size;

            _size = sizeof(float) * 2;
            position = Packet_Encoder.GetVector2(_size, _move_index, _packetByte);
            _move_index += _size;

            _size = sizeof(float) * 2;
            destination = Packet_Encoder.GetVector2(_size, _move_index, _packetByte);
            _move_index += _size;
        }
    }

    /// <summary>
    /// 20-byte layout: objectID (4), then pos at offset 4 and dir at offset 12, each 8 bytes.
    /// </summary>
    public struct CSPACKET_HEROMOVE
    {
        public uint objectID;
        public vector2 pos, dir;

        public CSPACKET_HEROMOVE(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            // A single size value of 8 serves both vector reads, because pos and dir are the same
            // width.
            size = sizeof(float) * 2;

            pos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            dir = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 21-byte layout: objectID (4), moveType (1 byte at offset 4), pos at 5 and dest at 13, so the
    /// vectors start at odd offsets.
    /// </summary>
    public struct CSPACKET_MONMOVE
    {
        public uint objectID;
        public byte moveType;
        public vector2 pos, dest;

        public CSPACKET_MONMOVE(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            // GetByte takes no size argument in this overload, but size is still set to 1 so the
            // cursor advance after the read stays correct.
            size = sizeof(byte);

            moveType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(float) * 2;

            pos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            dest = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 34-byte layout: objectID (4), then three vectors pos, newPos and dir at offsets 4, 12 and
    /// 20, then skillID (2) at 28 and coolTime (4) at 30.
    /// </summary>
    public struct CSPACKET_ATTACK
    {
        public uint objectID;
        public vector2 pos, newPos;
        public vector2 dir;
        public ushort skillID;
        public uint coolTime;

        public CSPACKET_ATTACK(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(float) * 2;

            pos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            newPos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            dir = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            // The size must be reset before each field whose width differs from the previous one;
            // leaving it at 8 here would read skillID from the wrong span and push coolTime past
            // its bytes.
            size = sizeof(ushort);

            skillID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            coolTime = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 38-byte layout: objectID (4), actionType (1), newPos (8), damageType (1), damage (4,
    /// signed), hp (4), then four signed element-damage values (16), starting at offset 22.
    /// </summary>
    public struct CSPACKET_NORMALSTRUCK
    {
        public uint objectID;
        public byte actionType;
        public vector2 newPos;
        public byte damageType;
        public int damage;
        public uint hp;
        public System.Collections.Generic.List<int> lstElementDamage;

        public CSPACKET_NORMALSTRUCK(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            actionType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(float) * 2;

            newPos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            damageType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(int);

            damage = Packet_Encoder.GetInt(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            hp = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(int);

            // The element list always receives exactly four entries, read as consecutive 4-byte
            // ints; the count is fixed by the loop, not read from the packet.
            lstElementDamage = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage.Add(Packet_Encoder.GetInt(size, curIdx, packet));
                curIdx += size;
            }
        }
    }

    /// <summary>
    /// Same 38-byte layout and field order as CSPACKET_NORMALSTRUCK, decoded by a separate but
    /// identical constructor, so a layout change must be made in both.
    /// </summary>
    public struct CSPACKET_SKILLSTRUCK
    {
        public uint objectID;
        public byte actionType;
        public vector2 newPos;
        public byte damageType;
        public int damage;
        public uint hp;
        public System.Collections.Generic.List<int> lstElementDamage;

        public CSPACKET_SKILLSTRUCK(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            actionType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(float) * 2;

            newPos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            damageType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(int);

            damage = Packet_Encoder.GetInt(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            hp = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(int);

            lstElementDamage = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage.Add(Packet_Encoder.GetInt(size, curIdx, packet));
                curIdx += size;
            }
        }
    }

    /// <summary>
    /// The fields read below total 4 + 8 + 8 + 2 + 4 + 40 + 4 = 70 bytes, which is the sum noted
    /// beside PACKET_SIZE; attackerID is read at offset 66.
    /// </summary>
    public struct CSPACKET_BUFFINFO
    {
        public const int PACKET_SIZE = (int)PacketSize.SIZE_BUFFINFO; // 4 + 8 + 8 + 2 + 4 + 10 * 4 + 4
        public uint objectID;
        public vector2 pos, dir;
        public ushort buffID;
        public uint durationTime;
        public float[] value;
        public uint attackerID;

        public CSPACKET_BUFFINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(float) * 2;

            pos = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            dir = Packet_Encoder.GetVector2(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ushort);

            buffID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            durationTime = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(float);

            // value is a new 10-element array on every decode; each float is 4 bytes, so the ten
            // values span offsets 26 through 65.
            value = new float[10];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = Packet_Encoder.GetFloat(size, curIdx, packet);
                curIdx += size;
            }

            size = sizeof(uint);

            attackerID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 12-byte layout: objectID (4), buffID (2) at 4, attackerID (4) at 6, skillID (2) at 10.
    /// </summary>
    public struct CSPACKET_BUFFENDINFO
    {
        public uint objectID;
        public ushort buffID;
        public uint attackerID;
        public ushort skillID;

        public CSPACKET_BUFFENDINFO(byte[] _packet)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.buffID = Packet_Encoder.GetUInt16(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(uint);
            attackerID = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(ushort);
            skillID = Packet_Encoder.GetUInt16(_size, _curIndex, _packet);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// 10-byte layout with no object id: buffID (2), AffectTime (4) at offset 2, fValue (4) at
    /// offset 6. fValue is decoded as a signed 32-bit integer despite its name.
    /// </summary>
    public struct CSPACKET_SPECIALBUFFINFO
    {
        public const int PACKET_SIZE = (int)PacketSize.SIZE_SPECIALBUFF_INFO; // 2 + 4 + 4
        public ushort buffID;
        public uint AffectTime;
        public int fValue;

        public CSPACKET_SPECIALBUFFINFO(byte[] _packet)
        {
            uint _curIndex = 0;
            uint _size = sizeof(ushort);
            this.buffID = Packet_Encoder.GetUInt16(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(uint);
            this.AffectTime = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(int);
            this.fValue = Packet_Encoder.GetInt32(_size, _curIndex, _packet);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// 19-byte layout: objectID (4), buffID (2), damageType (1), damage (4, signed) at offset 7, hp
    /// (4) at 11, attackerID (4) at 15.
    /// </summary>
    public struct CSPACKET_BUFFSTRUCK
    {
        public uint objectID;
        public ushort buffID;
        public byte damageType;
        public int damage;
        public uint hp;
        public uint attackerID;

        public CSPACKET_BUFFSTRUCK(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ushort);

            buffID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            damageType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;

            size = sizeof(int);

            damage = Packet_Encoder.GetInt(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            hp = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            attackerID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 86-byte layout for one attacker and one target: objectID, oldPos, newPos and skillID take
    /// offsets 0–21; targetID is at 22; targetPos and targetNewPos are at 26 and 34; damage1 and
    /// damage2 are at 42 and 46; targetHP is at 50; the two four-int element lists are at 54 and
    /// 70.
    /// </summary>
    public struct CSPACKET_GRABATTACK
    {
        public uint objectID;
        public vector2 oldPos, newPos;
        public ushort skillID;
        public uint targetID;
        public vector2 targetPos, targetNewPos;
        public int damage1, damage2;
        public uint targetHP;
        public System.Collections.Generic.List<int> lstElementDamage1, lstElementDamage2;

        public CSPACKET_GRABATTACK(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.oldPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            this.newPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.skillID = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.targetID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.targetPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            this.targetNewPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            this.damage1 = Packet_Encoder.GetInt(_size, _curIndex, _b);
            _curIndex += _size;

            this.damage2 = Packet_Encoder.GetInt(_size, _curIndex, _b);
            _curIndex += _size;


            _size = sizeof(uint);
            this.targetHP = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            // The first element list is fully read before the second starts, so lstElementDamage1
            // comes from offsets 54–69 and lstElementDamage2 from 70–85.
            _size = sizeof(int);
            lstElementDamage1 = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage1.Add(Packet_Encoder.GetInt(_size, _curIndex, _b));
                _curIndex += _size;
            }

            _size = sizeof(int);
            lstElementDamage2 = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage2.Add(Packet_Encoder.GetInt(_size, _curIndex, _b));
                _curIndex += _size;
            }
        }
    }

    /// <summary>
    /// 37-byte layout: objectID (4), newPos (8), damageType (1) at offset 12, damage (4) at 13, hp
    /// (4) at 17, and four element-damage ints starting at 21.
    /// </summary>
    public struct CSPACKET_GRABSTRUCK
    {
        public uint objectID;
        public vector2 newPos;
        public byte damageType;
        public int damage;
        public uint hp;
        public System.Collections.Generic.List<int> lstElementDamage;

        public CSPACKET_GRABSTRUCK(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.newPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(byte);
            this.damageType = Packet_Encoder.GetByte(_curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            this.damage = Packet_Encoder.GetInt(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.hp = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            lstElementDamage = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage.Add(Packet_Encoder.GetInt(_size, _curIndex, _b));
                _curIndex += _size;
            }
        }
    }

    /// <summary>
    /// 16-byte layout holding two consecutive 8-byte unsigned values.
    /// </summary>
    public struct CSPACKET_PARTYINFO
    {
        public ulong partyID;
        public ulong partyMasterKey;

        public CSPACKET_PARTYINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ulong);

            partyID = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

            partyMasterKey = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;
        }

        /// <summary>
        /// Zeroes both fields in place. Because this is a struct, calling Init on a copy (for
        /// example, an element read out of a List) leaves the stored value unchanged.
        /// </summary>
        public void Init()
        {
            this.partyID = 0;
            this.partyMasterKey = 0;
        }
    }

    /// <summary>
    /// 58-byte layout: partyMemberKey (8), a 34-byte nickname field at offset 8, then charType,
    /// charLevel, regionCode and objectID as 4-byte values at 42, 46, 50 and 54.
    /// </summary>
    public struct CSPACKET_PARTYMEMBERINFO
    {
        public const int _SIZE = (int)PacketSize.SIZE_PARTY_MEMBERINFO; // 8 + 34 + 4 * 4
        public ulong partyMemberKey;
        public string nickName;
        public uint charType;
        public uint charLevel;
        public uint regionCode;
        public uint objectID;

        public CSPACKET_PARTYMEMBERINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ulong);

            partyMemberKey = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

            // The nickname occupies a fixed 34 bytes whatever the name's length, and the cursor
            // always advances by the full 34.
            size = 34;

            nickName = Packet_Encoder.GetStringToUnicode(size, curIdx, packet);
            curIdx += size;
            // The name is cut at the first '\0' so the padding is dropped. If the decoded text
            // holds no '\0', IndexOf returns -1 and Substring throws ArgumentOutOfRangeException,
            // which aborts the whole constructor.
            nickName = nickName.Substring(0, nickName.IndexOf('\0'));

            size = sizeof(uint);

            charType = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            charLevel = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            regionCode = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;


        }

        /// <summary>
        /// Clears only objectID; the key, nickname and other fields keep their values.
        /// </summary>
        public void Init()
        {
            this.objectID = 0;
        }
    }

    /// <summary>
    /// 198-byte layout: boardID (8), a 22-byte title at offset 8, then four member records of 42
    /// bytes each, starting at offsets 30, 72, 114 and 156.
    /// </summary>
    public struct CSPACKET_PARTY_BOARDINFO
    {
        public ulong boardID;
        public string titleName;
        public CSPACKET_PARTY_BOARD_MEMBERINFO[] memberInfo;

        public CSPACKET_PARTY_BOARDINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ulong);

            boardID = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

            size = 22;

            titleName = Packet_Encoder.GetStringToUnicode(size, curIdx, packet);
            curIdx += size;
            titleName = titleName.Substring(0, titleName.IndexOf('\0'));
            
            memberInfo = new CSPACKET_PARTY_BOARD_MEMBERINFO[4];

            // Each member record is 34 + 4 * 2 = 42 bytes, which must match what
            // CSPACKET_PARTY_BOARD_MEMBERINFO reads: a 34-byte nickname followed by two uints.
            size = 34 + sizeof(uint) * 2;

            for (int i = 0; i < 4; i++)
            {
                // The 42-byte span at curIdx is fetched as its own array, so the nested
                // constructor parses it starting from offset 0 rather than from curIdx.
                memberInfo[i] = new CSPACKET_PARTY_BOARD_MEMBERINFO(Packet_Encoder.GetByte(size, curIdx, packet));
                curIdx += size;
            }
        }

        /// <summary>
        /// Resets only boardID; titleName and the memberInfo array are left as they were.
        /// </summary>
        public void Init()
        {
            this.boardID = 0;
        }
    }

    /// <summary>
    /// 42-byte record used only as a nested element of the board info: a null-terminated 34-byte
    /// nickname, then charType at 34 and charLevel at 38.
    /// </summary>
    public struct CSPACKET_PARTY_BOARD_MEMBERINFO
    {
        public string nickname;
        public uint charType;
        public uint charLevel;

        public CSPACKET_PARTY_BOARD_MEMBERINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = 34;
            nickname = Packet_Encoder.GetStringToUnicode(size, curIdx, packet);
            curIdx += size;
            // This has the same '\0' cut as the other name fields, so an all-text field with no
            // terminator throws here as well.
            nickname = nickname.Substring(0, nickname.IndexOf('\0'));

            size = sizeof(uint);

            charType = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            charLevel = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;
        }

        public void Init()
        {
        }
    }

    /// <summary>
    /// Decodes a single 22-byte title field and trims it at the first '\0', the same as the title
    /// inside CSPACKET_PARTY_BOARDINFO.
    /// </summary>
    public struct CSPACKET_PARTY_BOARD_INSERTINFO
    {
        public string titleName;

        public CSPACKET_PARTY_BOARD_INSERTINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = 22;

            titleName = Packet_Encoder.GetStringToUnicode(size, curIdx, packet);
            curIdx += size;
            titleName = titleName.Substring(0, titleName.IndexOf('\0'));
        }
    }

    public struct CSPACKET_PARTYCALLED
    {
        /// <summary>
        /// _SIZE is 8, exactly the one ulong the constructor reads.
        /// </summary>
        public const int _SIZE = sizeof(ulong);
        public ulong partyUserKey;

        public CSPACKET_PARTYCALLED(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ulong);

            partyUserKey = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.partyUserKey = 0;
        }
    }

    /// <summary>
    /// 51-byte layout: objectID (4), curPos and curDir (8 each) at 4 and 12, skillID (2) at 20,
    /// targetID (4) at 22, damageType (1) at 26, damage (4) at 27, hp (4) at 31, and four
    /// element-damage ints from 35.
    /// </summary>
    public struct CSPACKET_ARCHER_ATTACK
    {
        public uint objectID;
        public vector2 curPos;
        public vector2 curDir;
        public ushort skillID;
        public uint targetID;
        public byte damageType;
        public int damage;
        public uint hp;
        public System.Collections.Generic.List<int> lstElementDamage;

        public CSPACKET_ARCHER_ATTACK(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.curPos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            this.curDir = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.skillID = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.targetID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(byte);
            this.damageType = Packet_Encoder.GetByte(_curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            this.damage = Packet_Encoder.GetInt(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.hp = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            lstElementDamage = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage.Add(Packet_Encoder.GetInt(_size, _curIndex, _b));
                _curIndex += _size;
            }
        }
    }

    /// <summary>
    /// 5-byte layout: channelID (4) followed by a single state byte at offset 4.
    /// </summary>
    public struct CSPACKET_CHANNELINFO
    {
        public uint channelID;
        public byte state;

        public CSPACKET_CHANNELINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            channelID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            state = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;
        }
    }

    /// <summary>
    /// 26-byte layout: objectID, pos, dir, skillID, coolTime. This is the same prefix as
    /// CSPACKET_ATTACK but without newPos, so skillID sits at offset 20 instead of 28.
    /// </summary>
    public struct CSPACKET_ARCHER_SKILL_NONTARGET
    {
        public uint objectID;
        public vector2 pos, dir;
        public ushort skillID;
        public uint coolTime;

        public CSPACKET_ARCHER_SKILL_NONTARGET(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.pos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            this.dir = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.skillID = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.coolTime = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// 55-byte layout that extends CSPACKET_ARCHER_SKILL_NONTARGET's 26 bytes with targetID (4),
    /// damageType (1), damage (4), hp (4) and four element-damage ints starting at offset 39.
    /// </summary>
    public struct CSPACKET_ARCHER_SKILL_TARGET
    {
        public uint objectID;
        public vector2 pos, dir;
        public ushort skillID;
        public uint coolTime;
        public uint targetID;
        public byte damageType;
        public int damage;
        public uint hp;
        public System.Collections.Generic.List<int> lstElementDamage;

        public CSPACKET_ARCHER_SKILL_TARGET(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.objectID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float) * 2;
            this.pos = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            this.dir = Packet_Encoder.GetVector2(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.skillID = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.coolTime = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.targetID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(byte);
            this.damageType = Packet_Encoder.GetByte(_curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            this.damage = Packet_Encoder.GetInt(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.hp = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(int);
            lstElementDamage = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                lstElementDamage.Add(Packet_Encoder.GetInt(_size, _curIndex, _b));
                _curIndex += _size;
            }
        }
    }

    /// <summary>
    /// 8-byte record: a 4-byte statusID followed by a 4-byte float statusValue at offset 4.
    /// </summary>
    public struct CSPACKET_ITEM_RANDOM_OPTION
    {
        public uint statusID;
        public float statusValue;

        public CSPACKET_ITEM_RANDOM_OPTION(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.statusID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(float);
            this.statusValue = Packet_Encoder.GetFloat(_size, _curIndex, _b);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// 20-byte layout: itemDBIndex (8), then itemID, itemType and itemValue as 4-byte values at 8,
    /// 12 and 16.
    /// </summary>
    public struct CSPACKET_REWARDITEMINFO
    {
        public ulong itemDBIndex;
        public uint itemID;
        public uint itemType;
        public uint itemValue;

        public CSPACKET_REWARDITEMINFO(byte[] _packet)
        {
            uint _curIndex = 0;
            uint _size = sizeof(ulong);
            this.itemDBIndex = Packet_Encoder.GetUInt64(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(uint);
            this.itemID = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(uint);
            this.itemType = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;

            _size = sizeof(uint);
            this.itemValue = Packet_Encoder.GetUInt32(_size, _curIndex, _packet);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// Variable-length layout: itemID, itemLevel and itemType (4 bytes each), randomOptionSize (2)
    /// at offset 12, then randomOptionSize 8-byte option records from offset 14, then setGroup (2).
    /// For example, a count of 3 puts the options at 14, 22 and 30, and setGroup at 38.
    /// </summary>
    public struct CSPACKET_OPEN_GACHYA
    {
        public uint itemID;
        public uint itemLevel;
        public uint itemType;
        public ushort randomOptionSize;
        public CSPACKET_ITEM_RANDOM_OPTION[] itemOptions;
        public ushort setGroup;

        public CSPACKET_OPEN_GACHYA(byte[] _b)
        {
            uint _curIndex = 0;
            uint _size = sizeof(uint);
            this.itemID = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.itemLevel = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(uint);
            this.itemType = Packet_Encoder.GetUInt32(_size, _curIndex, _b);
            _curIndex += _size;

            _size = sizeof(ushort);
            this.randomOptionSize = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;
            // The array is sized from the count just read, so a count of 0 yields an empty array,
            // the loop is skipped, and setGroup is read directly at offset 14.
            itemOptions = new CSPACKET_ITEM_RANDOM_OPTION[randomOptionSize];

            // Each option record is 4 + 4 = 8 bytes, matching the two fields
            // CSPACKET_ITEM_RANDOM_OPTION reads from its own offset 0.
            _size = sizeof(uint) + sizeof(float);
            for (int i = 0; i < randomOptionSize; i++)
            {
                itemOptions[i] = new CSPACKET_ITEM_RANDOM_OPTION(Packet_Encoder.GetByte(_size, _curIndex, _b));
                _curIndex += _size;
            }

            _size = sizeof(ushort);
            this.setGroup = Packet_Encoder.GetUInt16(_size, _curIndex, _b);
            _curIndex += _size;
        }
    }

    /// <summary>
    /// 3-byte record: monZenID (2) followed by a one-byte flag at offset 2, decoded through
    /// GetBool.
    /// </summary>
    public struct CSPACKET_INDUNOPENCONDITION
    {
        public ushort monZenID;
        public bool terminated;

        public CSPACKET_INDUNOPENCONDITION(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ushort);

            monZenID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            terminated = Packet_Encoder.GetBool(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.monZenID = 0;
            this.terminated = false;
        }
    }

    /// <summary>
    /// 20-byte layout: indunID (2), isOpen (1) at 2, remainTime (4) at 3, four 3-byte condition
    /// records at 7, 10, 13 and 16, then indunType (1) at 19.
    /// </summary>
    public struct CSPACKET_PARTYINDUNINFO
    {
        public ushort indunID;
        public bool isOpen;
        public uint remainTime;
        public System.Collections.Generic.List<CSPACKET_INDUNOPENCONDITION> lst_condition;
        public byte indunType;

        public CSPACKET_PARTYINDUNINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ushort);

            indunID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            isOpen = Packet_Encoder.GetBool(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            remainTime = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            // sizeof(bool) is 1 in C#, so each condition record is 3 bytes, matching the ushort
            // plus one-byte flag that CSPACKET_INDUNOPENCONDITION reads.
            size = sizeof(ushort) + sizeof(bool);

            lst_condition = new System.Collections.Generic.List<CSPACKET_INDUNOPENCONDITION>();
            for (int i = 0; i < 4; i++)
            {
                lst_condition.Add(new CSPACKET_INDUNOPENCONDITION(Packet_Encoder.GetByte(size, curIdx, packet)));
                curIdx += size;
            }

            size = sizeof(byte);

            indunType = Packet_Encoder.GetByte(curIdx, packet);
            curIdx += size;
        }

        /// <summary>
        /// Resets only indunID and isOpen; remainTime, the condition list and indunType keep their
        /// values.
        /// </summary>
        public void Init()
        {
            indunID = 0;
            isOpen = false;
        }
    }

    /// <summary>
    /// 6-byte layout: buffID (2) followed by remainTime (4) at offset 2.
    /// </summary>
    public struct CSPACKET_MAPBUFFINFO
    {
        public ushort buffID;
        public uint remainTime;

        public CSPACKET_MAPBUFFINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ushort);

            buffID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            remainTime = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.buffID = 0;
            this.remainTime = 0;
        }
    }

    /// <summary>
    /// 5-byte layout: zenID (4) followed by a one-byte existence flag at offset 4.
    /// </summary>
    public struct CSPACKET_MINIMAPMON
    {
        public uint zenID;
        public bool isExist;

        public CSPACKET_MINIMAPMON(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            zenID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            isExist = Packet_Encoder.GetBool(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.zenID = 0;
            this.isExist = false;
        }
    }

    /// <summary>
    /// Reads itemID, itemLevel and itemEquipType (4 bytes each) at offsets 0, 4 and 8, then a fixed
    /// seven option entries, then setGroup.
    /// </summary>
    public struct CSPACKET_ITEMINFO
    {
        public uint itemID;
        public uint itemLevel;
        public uint itemEquipType;
        public System.Collections.Generic.List<CSPACKET_ITEM_RANDOM_OPTION> lst_randomOption;
        public ushort setGroup;

        public CSPACKET_ITEMINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            itemID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            itemLevel = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            itemEquipType = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            lst_randomOption = new System.Collections.Generic.List<CSPACKET_ITEM_RANDOM_OPTION>();
            // Seven entries are always read, whatever the data holds. The cursor moves by size (4)
            // per entry, so setGroup is read at 12 + 7 * 4 = 40.
            for (int i = 0; i < 7; i++)
            {
                lst_randomOption.Add(new CSPACKET_ITEM_RANDOM_OPTION(Packet_Encoder.GetByte(size, curIdx, packet)));
                curIdx += size;
            }

            size = sizeof(ushort);
            setGroup = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

        }

        /// <summary>
        /// Zeroes the scalar fields only; lst_randomOption keeps its list reference and contents.
        /// </summary>
        public void Init()
        {
            this.itemID = 0;
            this.itemLevel = 0;
            this.itemEquipType = 0;
            this.setGroup = 0;
        }
    }

    /// <summary>
    /// 4-byte record of two ushorts. It can be decoded either from an array that starts at the
    /// record, or in place from a shared array at a caller-supplied offset.
    /// </summary>
    public struct CSPACKET_RANDOMOPTION
    {
        public ushort statusID;
        public ushort value;

        public CSPACKET_RANDOMOPTION(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ushort);

            statusID = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ushort);

            value = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;
        }

        /// <summary>
        /// startPoint is passed by ref to both reads, so whatever offset the encoder leaves in it
        /// carries into the second read and back to the caller. The second read only reaches the
        /// value field if the first read moves startPoint past statusID.
        /// </summary>
        public CSPACKET_RANDOMOPTION(ref uint startPoint, byte[] packet)
        {
            this.statusID = Packet_Encoder.GetUInt16(ref startPoint, packet);
            this.value = Packet_Encoder.GetUInt16(ref startPoint, packet);
        }
    }

    /// <summary>
    /// 4-byte record of two ushorts, id then value, with the same pair of constructors as
    /// CSPACKET_RANDOMOPTION.
    /// </summary>
    public struct CSPACKET_ATTRIBUTE
    {
        public ushort id;
        public ushort value;

        public CSPACKET_ATTRIBUTE(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ushort);

            id = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ushort);

            value = Packet_Encoder.GetUInt16(size, curIdx, packet);
            curIdx += size;
        }

        /// <summary>
        /// As in CSPACKET_RANDOMOPTION, the shared ref offset links the two reads and reports the
        /// final position back to the caller.
        /// </summary>
        public CSPACKET_ATTRIBUTE(ref uint startPoint, byte[] packet)
        {
            this.id = Packet_Encoder.GetUInt16(ref startPoint, packet);
            this.value = Packet_Encoder.GetUInt16(ref startPoint, packet);
        }
    }

    /// <summary>
    /// 12-byte layout: item_ID (4), quality_grade (4) at offset 4, and a 4-byte attribute record at
    /// offset 8, which is parsed by CSPACKET_ATTRIBUTE from its own offset 0.
    /// </summary>
    public struct CSPACKET_REWARD_EQUIPITEMINFO
    {
        public uint item_ID;
        public uint quality_grade;
        public CSPACKET_ATTRIBUTE _attribute;

        public CSPACKET_REWARD_EQUIPITEMINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            item_ID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            quality_grade = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ushort) * 2;

            _attribute = new CSPACKET_ATTRIBUTE(Packet_Encoder.GetByte(size, curIdx, packet));
            curIdx += size;
        }

        /// <summary>
        /// Zeroes item_ID and quality_grade only; _attribute is left unchanged.
        /// </summary>
        public void Init()
        {
            this.item_ID = 0;
            this.quality_grade = 0;
        }
    }

    /// <summary>
    /// 20-byte record: itemDBIndex (8), then itemType, itemID and itemAmount as 4-byte values at 8,
    /// 12 and 16.
    /// </summary>
    public struct CSPACKET_BOSSRAID_ITEM
    {
        public ulong itemDBIndex;
        public uint itemType;
        public uint itemID;
        public uint itemAmount;

        /// <summary>
        /// Builds an entry with only an item id and every other field zeroed, without touching any
        /// packet data. As a struct constructor, it must assign every field.
        /// </summary>
        public CSPACKET_BOSSRAID_ITEM(uint _id)
        {
            itemDBIndex = 0;
            itemType = 0;
            itemID = _id;
            itemAmount = 0;
        }
        public CSPACKET_BOSSRAID_ITEM(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(ulong);

            itemDBIndex = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

            size = sizeof(uint);

            itemType = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            itemID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            itemAmount = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

        }

        /// <summary>
        /// Leaves itemDBIndex as it was, while zeroing the other three fields.
        /// </summary>
        public void Init()
        {
            this.itemType = 0;
            this.itemID = 0;
            this.itemAmount = 0;
        }
    }

    /// <summary>
    /// 217-byte layout: objectID (4), totalExp (8) at 4, isLevelUp (1) at 12, level (4) at 13, then
    /// ten 20-byte item records from offset 17.
    /// </summary>
    public struct CSPACKET_BOSSRAID_REWARD
    {
        public uint objectID;
        public ulong totalExp;
        public bool isLevelUp;
        public uint level;
        public System.Collections.Generic.List<CSPACKET_BOSSRAID_ITEM> normalReward, addReward;

        public CSPACKET_BOSSRAID_REWARD(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            objectID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ulong);

            totalExp = Packet_Encoder.GetUInt64(size, curIdx, packet);
            curIdx += size;

            size = sizeof(byte);

            isLevelUp = Packet_Encoder.GetBool(size,curIdx,packet);
            curIdx += size;

            size = sizeof(uint);

            level = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            size = sizeof(ulong) + sizeof(uint) * 3;

            normalReward = new System.Collections.Generic.List<CSPACKET_BOSSRAID_ITEM>();
            addReward = new System.Collections.Generic.List<CSPACKET_BOSSRAID_ITEM>();
            // The ten item records are split at index 5: entries 0–4 at offsets 17, 37, 57, 77 and
            // 97 go to normalReward, and entries 5–9 at offsets 117 through 197 go to addReward.
            // Each list therefore always holds exactly five items.
            int halfSize = 5;
            for(int i = 0; i < halfSize; i++)
            {
                normalReward.Add(new CSPACKET_BOSSRAID_ITEM(Packet_Encoder.GetByte(size, curIdx, packet)));
                curIdx += size;
            }
            // This loop continues from i = 5 and does not reset curIdx, so it picks up right after
            // the fifth normal item. Its five iterations depend only on the bounds 5 and 10.
            for(int i = halfSize; i < 10; i++)
            {
                addReward.Add(new CSPACKET_BOSSRAID_ITEM(Packet_Encoder.GetByte(size, curIdx, packet)));
                curIdx += size;
            }
        }

        public void Init()
        {
            this.objectID = 0;
        }
    }

    /// <summary>
    /// 16-byte layout of four consecutive uints: ID, value, grade, changeCount. A single size value
    /// of 4 serves all four reads.
    /// </summary>
    public struct CSPACKET_QUESTVALUE
    {
        public uint ID;
        public uint value;
        public uint grade;
        public uint changeCount;

        public CSPACKET_QUESTVALUE(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            ID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            value = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            grade = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

            changeCount = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.ID = 0;
            this.value = 0;
            this.grade = 0;
            this.changeCount = 0;
        }
    }

    /// <summary>
    /// 4-byte layout holding only questID.
    /// </summary>
    public struct CSPACKET_QUESTDONEINFO
    {
        public uint questID;

        public CSPACKET_QUESTDONEINFO(byte[] packet)
        {
            uint curIdx = 0;
            uint size = sizeof(uint);

            questID = Packet_Encoder.GetUInt32(size, curIdx, packet);
            curIdx += size;

        }

        public void Init()
        {
            this.questID = 0;
        }
    }
}
