/*
 * Builds the world-map castle requests that go to the server and parses the server's replies:
 * castle info, daily rewards, the castle auction and the occupation war. Each Request class sets
 * its protocol id and total byte size in its constructor and allocates packetByte to that size.
 * Its PacketEncoder then writes the header and the fields in a fixed order and returns that same
 * buffer. Each Receive class passes the raw bytes to ReceivePacket and reads its fields from
 * offset 8, just past the header. The Packet_Encoder readers and the nested CSPACKET constructors
 * all advance one shared cursor by ref, so the read order must match the server's layout exactly.
 */
namespace MMO
{
    /// <summary>
    /// 월드맵 길드 성 정보
    /// </summary>
    public class Request_CastleInfo : RequestPacket
    {
        /// <summary>
        /// Sent as a 4-byte unsigned value directly after the header.
        /// </summary>
        public uint    regionCode;

        /// <summary>
        /// _regionCode is cast to uint, so a negative argument wraps to a large unsigned code
        /// rather than being rejected here.
        /// </summary>
        public Request_CastleInfo(int _regionCode)
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_INFO;
            this.header.m_message = (uint)(int)this.protocol;
            // The size is the 8-byte header plus the 4-byte regionCode. packetByte is allocated
            // from this size, so any field added to the encoder must also be counted here.
            header.m_size = 12;
            regionCode = (uint)_regionCode;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// Fills packetByte in place and returns it. SetByteData returns the number of bytes it
        /// wrote, which moves packetPos forward, so the region code lands at offset 8.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);
            packetPos += SetByteData(Packet_Encoder.GetBytes(regionCode), packetPos);

            return packetByte;
        }
    }

    /// <summary>
    /// 월드맵 길드 성 정보 수신
    /// </summary>
    public class Receive_CastleInfo : ReceivePacket
    {
        public uint regionCode;
        public uint guildMark;
        public string guildName;
        public string guildMasterNick;
        public System.Collections.Generic.List<CSPACKET_CASTLE_RANKER> lst_ranker;
        public uint score;
        public uint rank;
        public uint dailyScore;
        public byte dailyReward;

        public Receive_CastleInfo(WorldMap_SM_Protocol _protocol, byte[] _packets)
            : base(_protocol, _packets)
        {
            // Reading starts at 8 so the 8-byte header is skipped. Every read below moves this
            // cursor forward.
            uint packetPos = 8;

            regionCode = Packet_Encoder.GetUInt32(ref packetPos, _packets);
            guildMark = Packet_Encoder.GetUInt32(ref packetPos, _packets);
            // The guild name and the master nickname are read with fixed widths of 50 and 34. If
            // these widths don't match the server's layout, every later field is read from the
            // wrong offset.
            guildName = Packet_Encoder.GetStringToUnicode(50, ref packetPos, _packets);
            guildMasterNick = Packet_Encoder.GetStringToUnicode(34, ref packetPos, _packets);

            lst_ranker = new System.Collections.Generic.List<CSPACKET_CASTLE_RANKER>();
            // Exactly three ranker entries are read, with no count prefix. Each
            // CSPACKET_CASTLE_RANKER constructor moves packetPos past its own bytes, so score,
            // rank and dailyScore are read directly after the third entry.
            for(int i=0; i<3; i++)
            {
                lst_ranker.Add(new CSPACKET_CASTLE_RANKER(ref packetPos, _packets));
            }

            score       = Packet_Encoder.GetUInt32(ref packetPos, _packets);
            rank        = Packet_Encoder.GetUInt32(ref packetPos, _packets);
            dailyScore  = Packet_Encoder.GetUInt32(ref packetPos, _packets);

            // A single trailing byte, read last.
            dailyReward = Packet_Encoder.GetByte(ref packetPos, _packets);
        }
    }

    /// <summary>
    /// 성 일일 보상 신청
    /// </summary>

    public class Request_CastleReward : RequestPacket
    {
        public uint regionCode;
        public byte rewardType;

        /// <summary>
        /// _rewardType is narrowed to a byte, so values above 255 wrap; for example, 256 is sent as
        /// 0.
        /// </summary>
        public Request_CastleReward(uint _regionCode, int _rewardType)
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_REWARD;
            regionCode = _regionCode;
            rewardType = (byte)_rewardType;

            this.header.m_message = (uint)(int)this.protocol;
            // 8-byte header + 4-byte regionCode + 1-byte rewardType = 13 bytes.
            header.m_size = 13;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);
            packetPos += SetByteData(Packet_Encoder.GetBytes(regionCode), packetPos);
            // rewardType is written as one raw byte, while the uint goes through
            // Packet_Encoder.GetBytes first.
            packetPos += SetByteData(rewardType, packetPos);
            
            return packetByte;
        }
    }

    /// <summary>
    /// 길드 성 일일보상 수신
    /// </summary>
    public class Receive_CastleReward : ReceivePacket
    {
        public byte dailyReward;

        public Receive_CastleReward(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint packetPos = 8;

            dailyReward = Packet_Encoder.GetByte(ref packetPos, _packet);
        }
    }

    /// <summary>
    /// 월드맵 길드성 경매 기본정보 요청
    /// </summary>
    public class Request_CastleAuctionBasicInfo : RequestPacket
    {
        /// <summary>
        /// A header-only request. The size is 8 and there is no body, so PacketEncoder writes only
        /// the header.
        /// </summary>
        public Request_CastleAuctionBasicInfo()
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BASIC_INFO;
            this.header.m_message = (uint)(int)this.protocol;
            header.m_size = 8;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);

            return packetByte;
        }
    }

    /// <summary>
    /// 월드맵 길드성 경매 기본 정보 수신
    /// </summary>
    public class Receive_CastleAuctionBasicInfo : ReceivePacket
    {
        public uint guildCastleID;  // 편의상 어떤 성을 점유했는지 보내줌.(없으면 0)
        public uint guildRank;
        public ulong guildBidGold;
        public ulong guildGold;

        public ulong auctionFinishTime;     // 경매 종료 예상 시간
        public ulong occupyWarEnterRemainTime;      // 점령전 입장시간 남은 시간(1/1000초)
        public ulong occupyWarEnterEndTime;   // 점령전 끝나는 시간

        public Receive_CastleAuctionBasicInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            // The body is read in fixed order: two uints (castle id and rank), then five ulongs,
            // 48 bytes in total after the header.
            uint packetPos = 8;

            guildCastleID = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            guildRank = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            guildBidGold = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            guildGold = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            auctionFinishTime = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            occupyWarEnterRemainTime = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            occupyWarEnterEndTime = Packet_Encoder.GetUInt64(ref packetPos, _packet);
        }
    }

    /// <summary>
    /// 월드맵 길드성 경매 정보
    /// </summary>
    public class Request_CastleAuctionInfo : RequestPacket
    {
        public uint regionCode;
        
        /// <summary>
        /// Same layout as Request_CastleInfo, header plus a 4-byte region code, but with the
        /// auction protocol id.
        /// </summary>
        public Request_CastleAuctionInfo(int _regionCode)
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_AUCTION_INFO;
            this.header.m_message = (uint)(int)this.protocol;
            header.m_size = 12;
            
            regionCode = (uint)_regionCode;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);
            packetPos += SetByteData(Packet_Encoder.GetBytes(regionCode), packetPos);

            return packetByte;
        }
    }

    /// <summary>
    /// 월드 맵 길드성 경매 정보 수신
    /// </summary>
    public class Receive_CastleAuctionInfo : ReceivePacket
    {
        public uint castleID;
        public uint myGuildCastle;
        public uint myGuildRank;
        public ulong myGuildBidGold;

        public uint occupyGuildMark;    // 편의상.
        public string occupyGuildName;

        public System.Collections.Generic.List<CSPACKET_CASTLE_AUCTION_INFO> lst_auctionInfo;
        
        /// <summary>
        /// The parameterless constructor leaves every field at its default, so lst_auctionInfo
        /// stays null until the parsing constructor is used.
        /// </summary>
        public Receive_CastleAuctionInfo()
        {
            
        }

        public Receive_CastleAuctionInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            castleID = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            myGuildCastle = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            myGuildRank = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            myGuildBidGold = Packet_Encoder.GetUInt64(ref packetPos, _packet);

            occupyGuildMark = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            // GetString is called with no width, unlike the fixed-width names elsewhere in this
            // file. The auction count is read wherever the cursor stands after this call.
            occupyGuildName = Packet_Encoder.GetString(ref packetPos, _packet);

            // A 16-bit count comes before the auction entries. A count of 0 gives an empty list,
            // and each entry constructor moves packetPos past its own bytes before the next one is
            // read.
            ushort auctionCount = Packet_Encoder.GetUInt16(ref packetPos, _packet);
            lst_auctionInfo = new System.Collections.Generic.List<CSPACKET_CASTLE_AUCTION_INFO>();
            for(int i=0; i<auctionCount; i++)
            {
                lst_auctionInfo.Add(new CSPACKET_CASTLE_AUCTION_INFO(ref packetPos, _packet));
            }
        }
    }

    /// <summary>
    /// 길드성 경매 입찰 요청
    /// </summary>
    public class Request_CastleAuctionBid : RequestPacket
    {
        public uint castleID;
        public ulong addGold;

        public Request_CastleAuctionBid(uint _castleID, ulong _addGold)
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BID;

            castleID = _castleID;
            addGold = _addGold;

            this.header.m_message = (uint)(int)this.protocol;
            // 8-byte header + 4-byte castleID + 8-byte addGold = 20 bytes.
            header.m_size = 20;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);
            packetPos += SetByteData(Packet_Encoder.GetBytes(castleID), packetPos);
            // addGold goes out as 8 bytes, after castleID and in the same order the size above
            // assumes.
            packetPos += SetByteData(Packet_Encoder.GetBytes(addGold), packetPos);

            return packetByte;
        }
    }

    /// <summary>
    /// 길드성 경매 입찰 수신
    /// </summary>
    public class Receive_CastleAuctionBid : ReceivePacket
    {
        public uint castleID;
        public uint finalRank;
        public ulong finalBidGuildGold;
        public ulong finalGuildgold;

        public System.Collections.Generic.List<CSPACKET_CASTLE_AUCTION_INFO> lst_auctionInfo;

        public Receive_CastleAuctionBid(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            // The bid reply begins with the guild's updated standing: castle id, rank, bid gold
            // and remaining gold.
            uint packetPos = 8;

            castleID = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            finalRank = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            finalBidGuildGold = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            finalGuildgold = Packet_Encoder.GetUInt64(ref packetPos, _packet);

            // Same count-prefixed entry list as Receive_CastleAuctionInfo, so both replies can be
            // rendered with the same entry type.
            ushort auctionCount = Packet_Encoder.GetUInt16(ref packetPos, _packet);
            lst_auctionInfo = new System.Collections.Generic.List<CSPACKET_CASTLE_AUCTION_INFO>();
            for(int i=0; i<auctionCount; i++)
            {
                lst_auctionInfo.Add(new CSPACKET_CASTLE_AUCTION_INFO(ref packetPos, _packet));
            }
        }
    }

    /// <summary>
    /// 월드맵 길드성 경매 포기
    /// </summary>
    public class Request_CastleAuctionGiveup : RequestPacket
    {
        public uint castleID;

        public Request_CastleAuctionGiveup(uint _castleID)
        {
            this.protocol = WorldMap_CM_Protocol.CM_CASTLE_AUCTION_GIVEUP;

            castleID = _castleID;
            
            this.header.m_message = (uint)(int)this.protocol;
            // Header plus the 4-byte castleID.
            header.m_size = 12;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int packetPos = 0;

            packetPos += SetByteData(GetHeaderByte(), packetPos);
            packetPos += SetByteData(Packet_Encoder.GetBytes(castleID), packetPos);

            return packetByte;
        }
    }

    /// <summary>
    /// 월드맵 길드성 경매 포기 수신
    /// </summary>
    public class Receive_CastleAuctionGiveup : ReceivePacket
    {
        public uint castleID;
        public ulong finalGuildGold;

        public Receive_CastleAuctionGiveup()
        {
            
        }

        public Receive_CastleAuctionGiveup(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            castleID = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            // The guild's gold after giving up, read as 8 bytes directly after the castle id.
            finalGuildGold = Packet_Encoder.GetUInt64(ref packetPos, _packet);
        }
    }

    /// <summary>
    /// 월드맵 길드성 점령전 정보
    /// </summary>
    public class Receive_CastleOccupyWarInfo : ReceivePacket
    {
        public ulong startTime;
        public ulong endTime;
        
        public System.Collections.Generic.List<CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT> lst_pointInfo;

        public Receive_CastleOccupyWarInfo()
        {
            
        }

        public Receive_CastleOccupyWarInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            // Two 8-byte times are read before the count.
            startTime = Packet_Encoder.GetUInt64(ref packetPos, _packet);
            endTime = Packet_Encoder.GetUInt64(ref packetPos, _packet);

            // A 16-bit count comes before the guild point entries. A count of 0 leaves the list
            // empty but not null.
            ushort pointInfoCount = Packet_Encoder.GetUInt16(ref packetPos, _packet);
            lst_pointInfo = new System.Collections.Generic.List<CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT>();
            for(int i=0; i<pointInfoCount; i++)
            {
                lst_pointInfo.Add(new CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT(ref packetPos, _packet));
            }
        }
    }

    /// <summary>
    /// 월드 맵 길드성 점수 변경
    /// </summary>
    public class Receive_CastleOccupyWarPointChange : ReceivePacket
    {
        public CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT pointInfo;

        public Receive_CastleOccupyWarPointChange()
        {
            
        }

        public Receive_CastleOccupyWarPointChange(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            // Exactly one point entry, parsed directly after the header with no count.
            pointInfo = new CSPACKET_CASTLE_OCCUPY_WAR_GUILD_POINT(ref packetPos, _packet);
        }
    }

    /// <summary>
    /// 월드 맵 길드성 승자 진영 알림
    /// </summary>
    public class Receive_CastleOccupyWarWinnerNotify : ReceivePacket
    {
        public uint winnerIdx;

        public Receive_CastleOccupyWarWinnerNotify()
        {
            
        }

        public Receive_CastleOccupyWarWinnerNotify(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            // The only field, a 4-byte index read right after the header.
            winnerIdx = Packet_Encoder.GetUInt32(ref packetPos, _packet);
        }
    }

    /// <summary>
    /// 월드맵 길드성 점령전 승자 정보
    /// </summary>
    public class Receive_CastleOccupyWarWinnerInfo : ReceivePacket
    {
        public uint castleID;
        public string guildName;

        public Receive_CastleOccupyWarWinnerInfo()
        {
            
        }

        public Receive_CastleOccupyWarWinnerInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            :base(_protocol, _packet)
        {
            uint packetPos = 8;

            castleID = Packet_Encoder.GetUInt32(ref packetPos, _packet);
            // The name uses the same fixed width of 50 as guildName in Receive_CastleInfo.
            guildName = Packet_Encoder.GetStringToUnicode(50, ref packetPos, _packet);
        }
    }
}
