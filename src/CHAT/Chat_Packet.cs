/*
 * Turns raw chat-server messages into typed packet objects and builds the byte buffers for a few
 * client requests. Each receive class parses its payload in its constructor, starting after the
 * 8-byte base header. It walks an offset forward by a length for each field. Text fields are
 * UTF-16, either in fixed 34-byte slots or after a 16-bit unit count, and are cut at the first
 * zero unit. Each request class sets its header size and message id and allocates `packetByte` in
 * its constructor, so it must be built before `PacketEncoder` fills and returns that buffer.
 * `Chat_Packet_Encoder.GetPackets` reads the protocol id from bytes 4–7 and picks the receive
 * class; the small structs at the end decode fixed layouts from slices that start at offset 0.
 */
using System.Collections.Generic;
using CHAT;

namespace CHAT
{
    #region ReceivePacket

    /// <summary>
    /// Carries the nick of a friend who connected; the payload is a 16-bit UTF-16 unit count
    /// followed by that many units.
    /// </summary>
    public class Receive_ChatSystemFriendConnect : ReceivePacket
    {
        public string                                           nick;

        public Receive_ChatSystemFriendConnect() { }
        /// <summary>
        /// The count must include a terminating zero unit, because the nick is cut at the first
        /// '\0'. Example: count 6 reads 12 bytes from offset 10, and the text before the zero is
        /// kept.
        /// </summary>
        public Receive_ChatSystemFriendConnect(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
            uint length = 2;

            uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
            offset += length;

            // The count is in 2-byte UTF-16 units, so the byte length is twice the count.
            length = param_count * 2;
            nick = MMO.Packet_Encoder.GetStringToUnicode(length, offset, packetByte);
            offset += length;
            nick = nick.Substring(0, nick.IndexOf('\0'));
        }
    }

    /// <summary>
    /// Carries the whole block list: a 16-bit record count followed by that many fixed 38-byte
    /// block records.
    /// </summary>
    public class Receive_ChatBlockUserInfo : ReceivePacket
    {
        public List<CSPACKET_BLOCK_USER_INFO>                   listBlockUserInfo;

        public Receive_ChatBlockUserInfo() { }
        /// <summary>
        /// With a record count of 3, the records occupy bytes 10 through 123: 10 + 3 × 38 = 124. A
        /// count of 0 leaves an empty list rather than null.
        /// </summary>
        public Receive_ChatBlockUserInfo(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
            uint length = 2;

            uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
            offset += length;
           
            // Every block record is 38 bytes, matching the 4-byte character type plus 34-byte nick
            // that `Request_ChatBlockUserRegist` sends.
            length = 38;

            listBlockUserInfo = new List<CSPACKET_BLOCK_USER_INFO>();
            for (int i=0; i< param_count; i++)
            {
                // The 38-byte slice at the current offset goes to the record constructor. Each
                // record's nick is then trimmed at its first zero unit, so every nick field must
                // contain one.
                CSPACKET_BLOCK_USER_INFO    BlockUserInfo = new CSPACKET_BLOCK_USER_INFO(MMO.Packet_Encoder.GetByte(length, offset, packetByte));
                BlockUserInfo.block_nick    = BlockUserInfo.block_nick.Substring(0, BlockUserInfo.block_nick.IndexOf('\0'));

                listBlockUserInfo.Add(BlockUserInfo);

                // The offset advances only after the record is read, so the first record is taken
                // at offset 10, right after the count.
                offset += length;   //블럭체인된 데이터 풀기
            }
        }
    }

    #endregion

    #region RequestPacket
    /// <summary>
    /// Asks the server to add a nick to the block list, sending the character type and the nick in
    /// the same 38-byte record layout the server returns.
    /// </summary>
    public class Request_ChatBlockUserRegist : RequestPacket
    {
        public CSPACKET_BLOCK_USER_INFO info;

        /// <summary>
        /// The buffer is sized and allocated here, so `PacketEncoder` only fills it. `char_type` is
        /// stored as uint; a negative `_char_type` wraps to a large value.
        /// </summary>
        public Request_ChatBlockUserRegist(Chat_CM_Protocol _protocol, string _nick, int _char_type)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // Size is the header plus a 4-byte character type plus a 34-byte nick field (the
            // 38-byte block record). The field holds 17 UTF-16 units, so it always takes 38 bytes
            // after the header whatever the nick length.
            header.m_size = (uint)mHeaderSize + 4 + 34;         // hearder + sizeof(unsigned int) + (17자)만 --> 34 byte

            info = new CSPACKET_BLOCK_USER_INFO();

            info.block_nick = _nick;
            info.char_type = (uint)_char_type;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// Writes fields in order, each `SetByteData` call returning the bytes written. With the
        /// 8-byte header this puts the character type at 8 and the nick at 12, 46 bytes in total.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);                             //8
            offset += SetByteData(MMO.Packet_Encoder.GetBytes(info.char_type), offset); // 4
            
                int length = 34;
                // The fresh 34-byte buffer starts zeroed, so a short nick is zero-padded. Example:
                // "abc" fills 6 bytes and leaves 28 zero bytes, which the receiving side reads as
                // the terminator.
                byte[] cvtbuff = new byte[length];
                // Encodes as UTF-16 little-endian. The nick has to fit in 17 units for this call
                // to write into the 34-byte buffer.
                System.Text.Encoding.Unicode.GetBytes(info.block_nick, 0, info.block_nick.Length, cvtbuff, 0);
            offset += SetByteData(cvtbuff, offset);                                     // 34
            
            return packetByte;
        }
    }

    /// <summary>
    /// The server's reply to a block registration, holding a single 38-byte block record read right
    /// after the header.
    /// </summary>
    public class Receive_ChatBlockUserRegist : ReceivePacket
    {
        public CSPACKET_BLOCK_USER_INFO             info;

        public Receive_ChatBlockUserRegist(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
            uint length = 38;

            // The nick inside the record must contain a zero unit, since the trim below cuts at
            // the first '\0'.
            info = new CSPACKET_BLOCK_USER_INFO( MMO.Packet_Encoder.GetByte(length, offset, packetByte) );
            info.block_nick = info.block_nick.Substring(0, info.block_nick.IndexOf('\0'));

            offset += length;
        }
    }

    /// <summary>
    /// Asks the server to remove a nick from the block list, sending a unit count and the nick with
    /// a trailing zero unit.
    /// </summary>
    public class Request_ChatBlockUserDelete : RequestPacket
    {
        public ushort       nick_cnt;
        public string       user_nickname;

        public Request_ChatBlockUserDelete(Chat_CM_Protocol _protocol, string _nick)
        {
            protocol                  = _protocol;
            header.m_message          = (uint)_protocol;
            // The size counts one extra UTF-16 unit for the trailing zero. Example: nick "abc"
            // gives 2 + (3 + 1) × 2 = 10 payload bytes, so 18 with an 8-byte header.
            header.m_size             = (uint)(mHeaderSize + 2 + ((_nick.Length + 1) * 2));  

            // `nick_cnt` includes the trailing zero, so it is always the nick length plus one and
            // matches the unit count used in the size above.
            nick_cnt          = (ushort)(_nick.Length + 1);
            user_nickname     = _nick;

            packetByte                = new byte[header.m_size];
        }
        /// <summary>
        /// Writes header, the 2-byte count, then the nick with its added zero unit. The sum of
        /// these writes equals `m_size`, so the buffer allocated in the constructor is exactly
        /// filled.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(MMO.Packet_Encoder.GetBytes(nick_cnt), offset);
            offset += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(user_nickname), offset);    // null 포함

            return packetByte;
        }
    }
    /// <summary>
    /// The server's reply to a block deletion, holding the removed nick read directly after the
    /// header.
    /// </summary>
    public class Receive_ChatBlockUserDelete : ReceivePacket
    {
        public string                       user_nickname;

        public Receive_ChatBlockUserDelete() { }
        /// <summary>
        /// `GetString` takes the offset by reference and moves it past what it reads, so no
        /// separate length is tracked here.
        /// </summary>
        public Receive_ChatBlockUserDelete(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint offset = 8;

            // NULL 포함
            user_nickname = MMO.Packet_Encoder.GetString(ref offset, packetByte);
        }
    }
    /// <summary>
    /// Signals only by its protocol id; no payload fields are read beyond what the base class
    /// handles.
    /// </summary>
    public class Receive_POST_DEST_SIZE_FULL : ReceivePacket
    {
        public Receive_POST_DEST_SIZE_FULL() { }
        public Receive_POST_DEST_SIZE_FULL(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
        {

        }
    }

    /// <summary>
    /// Carries a notice text as a 16-bit UTF-16 unit count followed by the text, parsed the same
    /// way as the friend-connect nick.
    /// </summary>
    public class Receive_ChatSystem_GM_Notify : ReceivePacket
    {
        public  string          chat_msg;

        public Receive_ChatSystem_GM_Notify() { }
        public Receive_ChatSystem_GM_Notify(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
        {
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 4;
			length = 2;

			// The count is read from offset 8, and the text follows at offset 10 for count × 2
			// bytes. The text must contain a zero unit for the trim to work.
			uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
			offset += length;

			length = param_count * 2;
			chat_msg = MMO.Packet_Encoder.GetStringToUnicode(length, offset, packetByte);
			offset += length;
			chat_msg = chat_msg.Substring(0, chat_msg.IndexOf('\0'));
        }
    }

    /// <summary>
    /// 지속적인 연결확인(Response)
    /// </summary>
    public class Receive_KEEPALIVE : ReceivePacket
    {
        /// <summary>
        /// Only the protocol id matters for this reply; the base constructor receives the raw bytes
        /// and nothing else is parsed.
        /// </summary>
        public Receive_KEEPALIVE(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
        }
    }
    /// <summary>
    /// 지속적인 연결확인(Request)
    /// </summary>
    public class Request_KeepAlive : RequestPacket
    {
        /// <summary>
        /// The parameterless constructor leaves the header unset; use the protocol overload before
        /// encoding.
        /// </summary>
        public Request_KeepAlive() { }
        /// <summary>
        /// The size is just the header size because the request has no payload.
        /// </summary>
        public Request_KeepAlive(Chat_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_size = mHeaderSize;
            header.m_message = (uint)protocol;
        }
        /// <summary>
        /// Returns the header bytes directly instead of `packetByte`, which this class never
        /// allocates.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            byte[] allbyte = GetHeaderByte();
            return allbyte;
        }
    }
    #endregion

    /// <summary>
    /// Carries a guild name as a 16-bit unit count plus UTF-16 text, with the same layout and
    /// zero-trim rule as the notice packet.
    /// </summary>
    public class Receive_ChatSystem_Guild_Approval_OK : ReceivePacket
    {
        public	string			m_wstrGuildName;

        public Receive_ChatSystem_Guild_Approval_OK() { }
        public Receive_ChatSystem_Guild_Approval_OK(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
        {
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 4;
			length = 2;

			// Example: a count of 5 reads 10 bytes starting at offset 10, then keeps the text
			// before the first zero unit.
			uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
			offset += length;

			length = param_count * 2;
			m_wstrGuildName = MMO.Packet_Encoder.GetStringToUnicode(length, offset, packetByte);
			offset += length;
			m_wstrGuildName = m_wstrGuildName.Substring(0, m_wstrGuildName.IndexOf('\0'));
        }
    }

    /// <summary>
    /// Same guild-name layout as the approval packet, decoded by identical steps.
    /// </summary>
    public class Receive_ChatSystem_Guild_Approval_Refuse : ReceivePacket
    {
        public	string			m_wstrGuildName;

        public Receive_ChatSystem_Guild_Approval_Refuse() { }
        public Receive_ChatSystem_Guild_Approval_Refuse(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
        {
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 4;
			length = 2;

			uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
			offset += length;

			length = param_count * 2;
			m_wstrGuildName = MMO.Packet_Encoder.GetStringToUnicode(length, offset, packetByte);
			offset += length;
			m_wstrGuildName = m_wstrGuildName.Substring(0, m_wstrGuildName.IndexOf('\0'));
        }
    }

	/// <summary>
	/// Same guild-name layout again: a 16-bit unit count, then that many UTF-16 units, trimmed at
	/// the first zero.
	/// </summary>
	public class Receive_ChatSystem_Guild_Member_Exile : ReceivePacket
	{
        public	string			m_wstrGuildName;

        public Receive_ChatSystem_Guild_Member_Exile() { }
        public Receive_ChatSystem_Guild_Member_Exile(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
        {
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 4;
			length = 2;

			uint param_count = MMO.Packet_Encoder.GetUInt16(length, offset, packetByte);
			offset += length;

			length = param_count * 2;
			m_wstrGuildName = MMO.Packet_Encoder.GetStringToUnicode(length, offset, packetByte);
			offset += length;
			m_wstrGuildName = m_wstrGuildName.Substring(0, m_wstrGuildName.IndexOf('\0'));
        }
	};

    /// <summary>
    /// Holds one 64-bit value read right after the header, at bytes 8 to 15.
    /// </summary>
    public class Receive_ChatSystem_GuildRaidOpne : ReceivePacket
    {
		public ulong 		finishTime;

		public Receive_ChatSystem_GuildRaidOpne() { }
		public Receive_ChatSystem_GuildRaidOpne(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
		{
			uint offset = 8; 
			// The by-reference overload reads 8 bytes and advances the offset itself.
			finishTime = MMO.Packet_Encoder.GetUInt64(ref offset, packetByte);
		}
	};

    /// <summary>
    /// The constructor only passes the bytes to the base class, so `finishTime` keeps its default
    /// of 0.
    /// </summary>
    public class Receive_ChatSystem_GuildRaidFinishTenMin : ReceivePacket
    {
		public ulong 		finishTime;
		public Receive_ChatSystem_GuildRaidFinishTenMin() { }
		public Receive_ChatSystem_GuildRaidFinishTenMin(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
		{
		}
	};

    /// <summary>
    /// Signals only by its protocol id; the constructor reads no payload.
    /// </summary>
    public class Receive_ChatSystem_GuildRaidFinish : ReceivePacket
    {
		public Receive_ChatSystem_GuildRaidFinish() { }
		public Receive_ChatSystem_GuildRaidFinish(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
		{
		}
	};


	/// <summary>
	/// Payload is a 1-byte notice type at offset 8 followed by the notice text from offset 9.
	/// </summary>
	public class Receive_Chat_System_Admin_Notice : ReceivePacket
	{
		private byte                    noticeType;		// 0 : 단순 문자열, 1 : 노바 문자열
		public	string					noticeMsg;

		public Receive_Chat_System_Admin_Notice() { }
		public Receive_Chat_System_Admin_Notice(Chat_SM_Protocol _protocol, byte[] packetByte ) : base(_protocol, packetByte)
		{
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 1;

			// 타입 설정
			noticeType = MMO.Packet_Encoder.GetByte(offset, packetByte);
			offset += length;

			// 공지 텍스트
			noticeMsg  = MMO.Packet_Encoder.GetString(ref offset, packetByte);
		}
	};

	/// <summary>
	/// Holds a single 64-bit guild key read at bytes 8 to 15.
	/// </summary>
	public class Receive_ChatSystem_Guild_War_NoMatching : ReceivePacket
	{
		public ulong					nGuildKey;

		public Receive_ChatSystem_Guild_War_NoMatching() {}
		public Receive_ChatSystem_Guild_War_NoMatching(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
		{
			uint offset = 8;		// 읽기 시작 부분(초기값 Packet_BaseHeader)

			nGuildKey = MMO.Packet_Encoder.GetUInt64(ref offset, packetByte);
		}
	}

	/// <summary>
	/// Fixed layout after the header: a 34-byte nick at 8 to 41, a 79-byte item record at 42 to
	/// 120, and a 4-byte character type at 121 to 124, for 125 bytes in all.
	/// </summary>
	public class Receive_ChatSystemShareItemInfo : ReceivePacket
	{
		public string       nickname;
		public MMO.CSPACKET_EQUIPITEMINFO sItem;
		public uint         characterType;

		public Receive_ChatSystemShareItemInfo() { }
		public Receive_ChatSystemShareItemInfo(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = 8;        // 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 34;

			// 닉네임
			nickname = MMO.Packet_Encoder.GetStringToUnicode   (length, offset, _packet);
			offset += length;
			nickname = nickname.Substring(0, nickname.IndexOf('\0'));

			// 아이템 정보
			length = 79;
			// The 79-byte slice is handed whole to the item record's constructor, which does its
			// own field parsing.
			sItem = new MMO.CSPACKET_EQUIPITEMINFO(MMO.Packet_Encoder.GetByte(length, offset, _packet));
			offset += length;

			// 캐릭터 타입
			length = 4;
			characterType = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
			offset += length;
		}
	};

	/// <summary>
	/// Fixed layout after the header: chat type at 8, a 34-byte nick at 9, registration number at
	/// 43, region code at 47, and an 8-byte position at 51, ending at 59.
	/// </summary>
	public class Receive_ChatSystemCharPositionSharing : ReceivePacket
	{
		public byte             nChatType;
		public string           nickname;
		public uint             nRegistNo;
		public uint             nRegionCode;
		public MMO.vector2      vPosition;

		public Receive_ChatSystemCharPositionSharing() { }
		public Receive_ChatSystemCharPositionSharing(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = 8;		// 읽기 시작 부분(초기값 Packet_BaseHeader)

			// 채팅 타입
			uint length = 1;
			// Single-byte read with the offset-only overload, followed by a manual one-byte
			// advance.
			nChatType = MMO.Packet_Encoder.GetByte(offset, _packet);
			offset += length;

			// 유저 닉네임
			length = 34;
			nickname = MMO.Packet_Encoder.GetStringToUnicode(length, offset, _packet);
			offset    += length;
			nickname   = nickname.Substring(0, nickname.IndexOf('\0'));

			// 등록번호
			length = 4;
			nRegistNo = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
			offset += length;

			// 지역코드
			length = 4;
			nRegionCode = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
			offset += length;

            // 위치
            length = 8;
            // Eight bytes are read for the position, which fits two 4-byte components.
            vPosition = MMO.Packet_Encoder.GetVector2(length, offset, _packet);
			offset += length;
		}
	};

	/// <summary>
	/// Holds one 32-bit message id read at bytes 8 to 11.
	/// </summary>
	public class Receive_Castle_Auction_Rank_Change : ReceivePacket
	{
		public uint             messageID;

		public Receive_Castle_Auction_Rank_Change() { }
		public Receive_Castle_Auction_Rank_Change(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = 8;		// 읽기 시작 부분(초기값 Packet_BaseHeader)
			uint length = 1;
			length = 4;
    
			// 응답 시점에서 최고가 등록된 IDS
			messageID = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
			offset += length;
		}
	};

    /// <summary>
    /// A count-prefixed nick is followed by fixed fields, so later offsets shift with the nick
    /// length.
    /// </summary>
    public class Receive_System_Transcend_Item : ReceivePacket
    {
        public ushort       nickCount;
        public string       nickName;
        public uint         itemID;
        public byte         transcendType;
        public byte         qualityGrae;            // 아이템 등급(Std : 0, Special : 1, Epic : 2, Legend : 3)
	    public CSPACKET_ATTRIBUTE attribute;
	    public uint         characterType;

        public Receive_System_Transcend_Item() { }
        /// <summary>
        /// Example: with `nickCount` 5 the nick spans 10 to 19, `itemID` starts at 20, the
        /// transcend type is at 24 and the grade at 25. The attribute then spans 26 to 33 and the
        /// character type 34 to 37.
        /// </summary>
        public Receive_System_Transcend_Item(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;		// 읽기 시작 부분(초기값 Packet_BaseHeader)
            uint length = 2;
            
            nickCount               = MMO.Packet_Encoder.GetUInt16(length, offset, _packet);
			offset += length;

			length = (uint)nickCount * 2;
			nickName = MMO.Packet_Encoder.GetStringToUnicode(length, offset, _packet);
			offset += length;
			nickName = nickName.Substring(0, nickName.IndexOf('\0'));

            length = 4;
            itemID                  = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
            offset += length;

            length = 1;
            transcendType           = MMO.Packet_Encoder.GetByte(offset, _packet);
            offset += length;

            length = 1;
            qualityGrae             = MMO.Packet_Encoder.GetByte(offset, _packet);
            offset += length;

            length = 8;
            // The 8-byte slice has the layout `CSPACKET_ATTRIBUTE` decodes: a uint id, then a
            // float value.
            attribute               = new CSPACKET_ATTRIBUTE(MMO.Packet_Encoder.GetByte(length, offset, _packet));
            offset += length;

            length = 4;
            characterType           = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
            offset += length;
        }
    }

    /// <summary>
    /// Same layout as the transcend packet, except that two bytes (enchant level and result type)
    /// sit where the single transcend type byte was.
    /// </summary>
    public class Receive_System_Enchant_Item : ReceivePacket
    {
        public ushort       nickCount;
        public string       nickName;
        public uint         itemID;
        public byte         enchantLevel;
        public byte         enchantResultType;
        public byte         qualityGrae;            // 아이템 등급(Std : 0, Special : 1, Epic : 2, Legend : 3)
	    public CSPACKET_ATTRIBUTE attribute;
	    public uint         characterType;

        public Receive_System_Enchant_Item() { }
        /// <summary>
        /// Example: with `nickCount` 5 the nick spans 10 to 19 and `itemID` starts at 20. The level
        /// is at 24, the result type at 25 and the grade at 26, so the attribute spans 27 to 34 and
        /// the character type 35 to 38.
        /// </summary>
        public Receive_System_Enchant_Item(Chat_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;		// 읽기 시작 부분(초기값 Packet_BaseHeader)
            uint length = 2;
            nickCount               = MMO.Packet_Encoder.GetUInt16(length, offset, _packet);
			offset += length;

			length = (uint)nickCount * 2;
			nickName = MMO.Packet_Encoder.GetStringToUnicode(length, offset, _packet);
			offset += length;
			nickName = nickName.Substring(0, nickName.IndexOf('\0'));

            length = 4;
            itemID                  = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
            offset += length;

            length = 1;
            enchantLevel            = MMO.Packet_Encoder.GetByte(offset, _packet);
            offset += length;

            length = 1;
            enchantResultType       = MMO.Packet_Encoder.GetByte(offset, _packet);
            offset += length;

            length = 1;
            qualityGrae             = MMO.Packet_Encoder.GetByte(offset, _packet);
            offset += length;

            length = 8;
            attribute               = new CSPACKET_ATTRIBUTE(MMO.Packet_Encoder.GetByte(length, offset, _packet));
            offset += length;

            length = 4;
            characterType           = MMO.Packet_Encoder.GetUInt32(length, offset, _packet);
            offset += length;
        }
    }

    /// <summary>
    /// Entry point for incoming chat data: picks the receive class by protocol id and lets its
    /// constructor parse the bytes.
    /// </summary>
    public static class Chat_Packet_Encoder {
        //서버로 부터 전송 받은 패킷
        public static ReceivePacket GetPackets(byte[] bytes){
			//패킷이 없으면 종료
			if(bytes.Length == 0)
				return null;

			// The protocol id is the second 4-byte header field, so input needs at least 8 bytes.
			// Only an empty array is turned away early.
			byte[] temp = new byte[4];
			System.Array.Copy(bytes, 4, temp, 0, 4);
			// `BitConverter` reads in the machine's byte order, which the server's id encoding has
			// to match.
			Chat_SM_Protocol _protocol = (Chat_SM_Protocol)System.BitConverter.ToUInt32(temp, 0);

			switch (_protocol)
			{
                case Chat_SM_Protocol.SM_ERROR:                         return new Receive_Error(_protocol, bytes);
                case Chat_SM_Protocol.SM_SYSTEM_MSG:                    return new Receive_SystemMsg(_protocol, bytes);
                case Chat_SM_Protocol.SM_ACCOUNT_CHECKOUT:              return new Receive_AccountCheckOut(_protocol, bytes);
                case Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN:         return new Receive_AccountCheckIn(_protocol,bytes);
                case Chat_SM_Protocol.SM_SYS_KEEPALIVE:                 return new Receive_KEEPALIVE(_protocol, bytes);
                case Chat_SM_Protocol.SM_ACCOUNT_READY_TO_CHECK_IN:     return new Receive_ChatAccountReadytoCheckIn(_protocol,bytes);
                case Chat_SM_Protocol.SM_CHAT_CHANNEL_ENTER:            return new Receive_ChatChannelEnter(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_CHANNEL_CHANGE:           return new Receive_ChatChannelChange(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_CHANNEL:                  return new Receive_ChatChannel(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_PARTY:                    return new Receive_ChatParty(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_GUILD:                    return new Receive_ChatGuild(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_WHISPER:                  return new Receive_ChatWhisper(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_RESULT:                   return new Receive_ChatResult(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_GUILD_HISTORY:            return new Receive_ChatGuildHistory(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_WHISPER_INFO:             return new Receive_ChatWhisperInfo(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_CHARACTER_INFO:           return new Receive_ChatCharacterInfo(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GET_ITEM:          return new Receive_ChatSystemGetItem(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_PUNISHMENT_INFO:   return new Receive_ChatSystemPunishmentInfo(_protocol,bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_INFO:    return new Receive_ChatSystemGuildWarInfo(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_WIN_LOSE:   return new Receive_ChatSystemGuildWarUserWinLose(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_REGULAR_REPORT:  return new Receive_ChatSystemGuildWarRegularReport(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_BATTLE_START: return new Receive_ChatSystemGuildWarUserBattleStart(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_PK_GUILD_MEMBER_DEATH: return new Receive_ChatSystemGuildWarPkGuildMemberDeath(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_GUILD_MEMBER_CONNECT:     return new Receive_ChatSystemGuildMemberConnect(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_FRIEND_CONNECT:           return new Receive_ChatSystemFriendConnect(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_POST_DEST_SIZE_FULL :    return new Receive_POST_DEST_SIZE_FULL(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GM_NOTIFY_MESSAGE:        return new Receive_ChatSystem_GM_Notify(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_APPROVAL_OK:         return new Receive_ChatSystem_Guild_Approval_OK(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_APPROVAL_REFUSE:     return new Receive_ChatSystem_Guild_Approval_Refuse(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_INFO:                   return new Receive_ChatBlockUserInfo(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_REGIST:                 return new Receive_ChatBlockUserRegist(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_DELETE:                 return new Receive_ChatBlockUserDelete(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_READY_TO_CHANNEL_ENTER:           return new Receive_ChatReadyToChannelEnter(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_MEMBER_EXILE:        return new Receive_ChatSystem_Guild_Member_Exile(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_NOMATCHING:      return new Receive_ChatSystem_Guild_War_NoMatching(_protocol, bytes);
				case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_OPEN :      return new Receive_ChatSystem_GuildRaidOpne(_protocol, bytes);
				case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_FINISH_AFTER10MIN: return new Receive_ChatSystem_GuildRaidFinishTenMin (_protocol, bytes);                
				case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_FINISH: return new Receive_ChatSystem_GuildRaidFinish (_protocol, bytes);                
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_SHARE_ITEMINFO:        return new Receive_ChatSystemShareItemInfo(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_CHAR_POSITION_SHARRING:    return new Receive_ChatSystemCharPositionSharing(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_CASTLE_AUCTION_RANK_CHANGE: return new Receive_Castle_Auction_Rank_Change(_protocol, bytes);
				case Chat_SM_Protocol.SM_CHAT_SYSTEM_ADMIN_NOTICE : return new Receive_Chat_System_Admin_Notice(_protocol, bytes);
                case Chat_SM_Protocol.SM_CHAT_SYSTEM_ENCHANT_ITEM: return new Receive_System_Enchant_Item(_protocol, bytes);
				case Chat_SM_Protocol.SM_CHAT_SYSTEM_TRANSCEND_ITEM: return new Receive_System_Transcend_Item(_protocol, bytes);
                // Unrecognised ids yield null, just like empty input, so callers must check for
                // null before using the result.
                default:
                    return null;
			}
		}
	}
	/// <summary>
	/// A plain pair of x and z floats.
	/// </summary>
	public struct vector2
    {
        public float x, z;

        public vector2(float _x, float _z) { x = _x; z = _z; }
    };

    /// <summary>
    /// Decodes an account record from a slice read at offset 0.
    /// </summary>
    public struct ACCOUNT_ID
    {
		public string			deviceID;
		public ulong			account;
		public uint				loginKey;
		public ulong			tocken;

        /// <summary>
        /// Layout is a 33-byte UTF-8 device id at 0, an 8-byte account at 33, a 4-byte login key at
        /// 41 and an 8-byte value at 45, for 53 bytes. Every field is assigned, as a struct
        /// constructor requires.
        /// </summary>
        public ACCOUNT_ID(byte[] _b)
        {
            uint offset = 0;
            uint length = 33;

            // The device id is cut at its first zero byte, so the 33-byte field must contain one.
            deviceID = MMO.Packet_Encoder.GetStringToUTF8(length, offset, _b);
            offset += length;
            deviceID = deviceID.Substring(0, deviceID.IndexOf('\0'));

            length = 8;
            account = MMO.Packet_Encoder.GetUInt64(length, offset, _b);
            offset += length;
            
            length = 4;
            loginKey = MMO.Packet_Encoder.GetUInt32(length, offset, _b);
            offset += length;

            length = 8;
            tocken = MMO.Packet_Encoder.GetUInt64(length, offset, _b);
            offset += length;
        }
    }


	/// <summary>
	/// An 8-byte record: a uint id at 0, then a float value at 4.
	/// </summary>
	public struct CSPACKET_CHARACTER_STAT
	{
		public uint					id;
		public float				value;

		public CSPACKET_CHARACTER_STAT (byte[] packet)
		{
			uint offset = 0;
			uint length = 4;

			id = MMO.Packet_Encoder.GetUInt32(length, offset, packet);
			offset += length;

			length = 4;
			value = MMO.Packet_Encoder.GetFloat(length, offset, packet);
			offset += length;
		}
	};

	/// <summary>
	/// A 9-byte record: a 1-byte index at 0, a uint id at 1 and a float value at 5. The id and
	/// value sit one byte later than in the stat record.
	/// </summary>
	public struct CSPACKET_RANDOMOPTION
	{
		public byte					index;      // M4 : 0 ~ 4
		public uint					id;
		public float				value;

		public CSPACKET_RANDOMOPTION (byte[] packet)
		{
			uint offset = 0;
			uint length = 1;

			// Offset-only overload reads a single byte, hence the manual advance by one.
			index = MMO.Packet_Encoder.GetByte(offset, packet);
			offset += length;

			length = 4;
			id = MMO.Packet_Encoder.GetUInt32(length, offset, packet);
			offset += length;

			length = 4;
			value = MMO.Packet_Encoder.GetFloat(length, offset, packet);
			offset += length;
		}
	};

	/// <summary>
	/// Same 8-byte id-then-value layout as the stat record. The enchant and transcend packets build
	/// it from their 8-byte attribute slice.
	/// </summary>
	public struct CSPACKET_ATTRIBUTE
	{
		public uint                 id;
		public float                value;

		public CSPACKET_ATTRIBUTE(byte[] packet)
		{
			uint offset = 0;
			uint length = 4;

			id = MMO.Packet_Encoder.GetUInt32(length, offset, packet);
			offset += length;

			length = 4;
			value = MMO.Packet_Encoder.GetFloat(length, offset, packet);
			offset += length;
		}
	};
}
