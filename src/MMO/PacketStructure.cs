/*
 * Decodes fixed-layout packet bodies from byte arrays into structs, one struct per message. Each
 * byte[] constructor walks the buffer from offset 0. It keeps the running offset in Point and the
 * width of the current field in _Size, passes both to Packet_Encoder, then adds the width, so the
 * fields sit back to back with no padding between them. Fixed-width text is read as 33 bytes of
 * UTF-8 or 34 bytes of two-byte characters, and the Unicode names are cut at their first NUL. Init
 * puts fields back to zero or empty, while CSPACKET_MAKEITEM_LIMIT_INFO reads from an offset owned
 * by the caller and passed by reference.
 */
namespace MMO
{
    public struct CSPACKET_SINGLE_DUNGEON_COMBAT_START_RESULT
    {
        public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_COMBAT_START_RESULT; // 8 + 8 + 1 + 1 + 4 + 2
        public ulong nStartTocken;
        public ulong nRivalUserIdx;
        public byte nFreePlayCount;
        public byte nFreePlayReset;
        public uint nDungeonTicketItemID;
        public ushort nDungeonTicketItemQty;

        /// <summary>
        /// The reads below put the fields at offsets 0, 8, 16, 17, 18 and 22 and stop at 24, the
        /// same total as the sum beside Size.
        /// </summary>
        public CSPACKET_SINGLE_DUNGEON_COMBAT_START_RESULT(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof( ulong );
            this.nStartTocken = Packet_Encoder.GetUInt64( _Size, Point, packet );
            Point += _Size;
            _Size = sizeof( ulong );
            this.nRivalUserIdx = Packet_Encoder.GetUInt64( _Size, Point, packet );
            Point += _Size;
            _Size = sizeof( byte );
            // The single-byte reads take only the offset, yet _Size is still set to 1 first so
            // that Point moves on by one.
            this.nFreePlayCount = Packet_Encoder.GetByte( Point, packet );
            Point += _Size;
            _Size = sizeof( byte );
            this.nFreePlayReset = Packet_Encoder.GetByte( Point, packet );
            Point += _Size;
            _Size = sizeof( uint );
            this.nDungeonTicketItemID = Packet_Encoder.GetUInt32( _Size, Point, packet );
            Point += _Size;
            _Size = sizeof( ushort );
            this.nDungeonTicketItemQty = Packet_Encoder.GetUInt16( _Size, Point, packet );
            Point += _Size;

            return;
        }
        public void Init()
        {
            this.nStartTocken = 0;
            this.nRivalUserIdx = 0;
            this.nFreePlayCount = 0;
            this.nFreePlayReset = 0;
            this.nDungeonTicketItemID = 0;
            this.nDungeonTicketItemQty = 0;
        }
    }
    public struct CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO
    {
        public ulong nStartTocken;
        public byte nCombatType;
        public ulong nRivalUserIdx;
        public ushort nStageClearTime;
        public byte nIsStageClear;
        public ushort nStagePauseTime;

        /// <summary>
        /// Fields are read in declaration order at offsets 0, 8, 9, 17, 19 and 20, which is 22
        /// bytes in all. The 8-byte rival index starts at the odd offset 9 because nothing is
        /// aligned.
        /// </summary>
        public CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof( ulong );
            this.nStartTocken = Packet_Encoder.GetUInt64( _Size, Point, packet );
            Point += _Size;
            _Size = sizeof( byte );
            this.nCombatType = Packet_Encoder.GetByte( Point, packet );
            Point += _Size;
            _Size = sizeof( ulong );
            this.nRivalUserIdx = Packet_Encoder.GetUInt64( _Size, Point, packet );
            Point += _Size;
            // _Size is set to sizeof(ushort) at this point, so this read passes 2 and advances
            // Point by 2.
            _Size = sizeof( ushort );
            this.nStageClearTime = Packet_Encoder.GetUInt16( _Size, Point, packet );
            Point += _Size;
            _Size = sizeof( byte );
            this.nIsStageClear = Packet_Encoder.GetByte( Point, packet );
            Point += _Size;
            _Size = sizeof( ushort );
            // Point is not moved after this last read because no field follows it.
            this.nStagePauseTime = Packet_Encoder.GetUInt16( _Size, Point, packet );

            return;
        }
        public void Init()
        {
            this.nStartTocken = 0;
            this.nCombatType = 0;
            this.nRivalUserIdx = 0;
            this.nStageClearTime = 0;
            this.nIsStageClear = 0;
            this.nStagePauseTime = 0;
        }
    }
    public struct CSPACKET_USER_LOGIN_INFO
    {
        public ulong nUserID;
        public ulong nTimeStamp;
        public string strSign;
        
        /// <summary>
        /// Reads the user ID at offset 0, the timestamp at 8 and a 33-byte UTF-8 signature at 16,
        /// which is 49 bytes in all. Unlike the Unicode name fields, strSign is not cut at a NUL
        /// here, so whatever GetStringToUTF8 returns for those 33 bytes is kept as it is.
        /// </summary>
        public CSPACKET_USER_LOGIN_INFO(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof( ulong );
            this.nUserID = Packet_Encoder.GetUInt64( _Size, Point, packet ); // sizeof(ulong)
            Point += _Size;
            _Size = sizeof( ulong );
            this.nTimeStamp = Packet_Encoder.GetUInt64( _Size, Point, packet ); // sizeof(ulong)
            Point += _Size;
            _Size = 32 + 1;
            this.strSign = Packet_Encoder.GetStringToUTF8( _Size, Point, packet ); // 32 + NULL
        }
    }
    public struct CSPACKET_USER_LOGIN_INFO_UNITY
    {
        public string strAccountName;
        public ulong nTempTockenKey;

        public CSPACKET_USER_LOGIN_INFO_UNITY(byte[] packet)
        {
            uint Point = 0;
            // 16 characters plus NULL, 2 bytes per character, like the other Unicode fields, so the
            // token key is read from byte offset 34.
            uint _Size = ( 16 + 1 ) * 2;
            this.strAccountName = Packet_Encoder.GetStringToUnicode( _Size, Point, packet );
            // Keeping only the text before the first NUL turns a 5-character name into a
            // 5-character string instead of one that carries the padding.
            this.strAccountName = this.strAccountName.Substring(0, this.strAccountName.IndexOf('\0'));
            Point += _Size;
            _Size = sizeof( ulong );
            this.nTempTockenKey = Packet_Encoder.GetUInt64( _Size, Point, packet );
            Point += _Size;
        }
        public void Init()
        {
            this.strAccountName = string.Empty;
            this.nTempTockenKey = 0;
        }
    }
    public struct CSPACKET_USER_LOGIN_INFO_USERID
    {
        public ulong nUserID;
        public ulong nTempTockenKey;


        /// <summary>
        /// Two 8-byte values at offsets 0 and 8 make a 16-byte body.
        /// </summary>
        public CSPACKET_USER_LOGIN_INFO_USERID(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof(ulong);
            this.nUserID = Packet_Encoder.GetUInt64(_Size, Point, packet); // sizeof(ulong)
            Point += _Size;
            _Size = sizeof(ulong);
            this.nTempTockenKey = Packet_Encoder.GetUInt64(_Size, Point, packet); // sizeof(ulong)
            Point += _Size;
        }
        public void Init()
        {
            this.nUserID = 0;
            this.nTempTockenKey = 0;
        }
    }

    public struct CSPACKET_WORLD_INFO
    {
        public ushort nWorldID;
        public ushort nRealWorldID;
        public string wstrWorldName;
        public byte nEventTab;
        public byte nWorldStatus;

        public CSPACKET_WORLD_INFO(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof( ushort );
            this.nWorldID = Packet_Encoder.GetUInt16( _Size, Point, packet );
            Point += _Size;
            // _Size still holds sizeof(ushort) from the world ID read, so this value comes from
            // offset 2 and Point ends at 4.
            this.nRealWorldID = Packet_Encoder.GetUInt16( _Size, Point, packet );
            Point += _Size;
            _Size = ( 16 + 1 ) * 2;
            this.wstrWorldName = Packet_Encoder.GetStringToUnicode( _Size, Point, packet );
            // The name takes offsets 4 through 37 and is cut at its first NUL, just as the other
            // Unicode names are.
            this.wstrWorldName = this.wstrWorldName.Substring(0, this.wstrWorldName.IndexOf('\0'));
            Point += _Size;
            // nEventTab is at offset 38. nWorldStatus reuses the same 1-byte _Size and sits at 39,
            // so the body is 40 bytes.
            _Size = sizeof(byte);
            this.nEventTab = Packet_Encoder.GetByte(Point, packet);
            Point += _Size;
            this.nWorldStatus = Packet_Encoder.GetByte(Point, packet);
            Point += _Size;
        }
        /// <summary>
        /// Only the name is reset here, and the three numeric fields keep their current values.
        /// </summary>
        public void Init()
        {
            this.wstrWorldName = string.Empty;
        }
    }
    public struct CSPAKET_WORLD_SELECT_INFO
    {
        public ushort nWorldID; // sizeof(ushort)

        public CSPAKET_WORLD_SELECT_INFO(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof( ushort );
            this.nWorldID = Packet_Encoder.GetUInt16( _Size, Point, packet ); // sizeof(ushort)
            Point += _Size;
        }
    }

    public struct CSPACKET_CHARACTER_MAKE_INFO
    {
        public uint nCharacter;
        public string wstrNickName;

        public CSPACKET_CHARACTER_MAKE_INFO(byte[] packet)
        {
            uint Point = 0;
            uint _Size = sizeof(uint);
            // The 4-byte character value takes offsets 0 to 3, so the nickname starts at 4 and the
            // whole body is 38 bytes.
            this.nCharacter = Packet_Encoder.GetUInt32(_Size, Point, packet); // sizeof(uint)
            Point += _Size;
            _Size = (16 + 1) * 2; // 출력 고자하는 문자열 크기에 * 2
            this.wstrNickName = Packet_Encoder.GetStringToUnicode(_Size, Point, packet); // 유니코드는 NULL끝 까지 들어가기 때문에 16 + 1 <- 문자열 크기 + NULL;
            this.wstrNickName = this.wstrNickName.Substring(0, this.wstrNickName.IndexOf('\0'));
            Point += _Size;
        }
        public void Init()
        {
            this.nCharacter = 0;
            this.wstrNickName = string.Empty;
        }
    }

    public struct CSPACKET_MAKEITEM_LIMIT_INFO
    {
        public uint MakeItemIndex;
        public uint MakeQuantity;

        /// <summary>
        /// The offset is passed by reference to both reads instead of being advanced here. Any move
        /// the encoder makes therefore carries over to the quantity read and back to the caller,
        /// which lets entries be read one after another from one larger buffer.
        /// </summary>
        public CSPACKET_MAKEITEM_LIMIT_INFO(ref uint _startPoint, byte[] _bytes)
        {
            MakeItemIndex = Packet_Encoder.GetUInt32(ref _startPoint, _bytes);
            MakeQuantity = Packet_Encoder.GetUInt32(ref _startPoint, _bytes);
        }
    }
}
