/*
 * Character-list and hero-detail traffic is handled here. The request classes allocate packetByte
 * in their constructors and then fill it in PacketEncoder. They write with SetByteData, whose
 * return value moves the write offset forward, so each constructor must run before encoding. The
 * decoders read from offset 8 with a byte cursor. Some use explicit sizes, and others pass the
 * cursor by ref so that each read advances it, letting variable-length records follow one another.
 */
using System;

namespace MMO
{
    public class Request_CharacterList : RequestPacket
    {
        public Request_CharacterList(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // A packet that is only the 8-byte header, so PacketEncoder writes nothing after it.
            header.m_size = 8;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int destIdx = 0;
            // SetByteData writes the header at offset 0 of packetByte. The array returned is the
            // one allocated in the constructor.
            destIdx += SetByteData(GetHeaderByte(), 0);
            return packetByte;
        }
    }

    public class Receive_CharacterList : ReceivePacket
    {
        public System.Collections.Generic.List<CSPACKET_CHARACTERLIST_CHARINFO> lst_info;

        public Receive_CharacterList(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            // The ref overload reads the 2-byte count and moves startPoint past it to 10.
            ushort count = Packet_Encoder.GetUInt16(ref startPoint, _packet);
            lst_info = new System.Collections.Generic.List<CSPACKET_CHARACTERLIST_CHARINFO>();
            for (int i = 0; i < count; i++)
            {
                // Each record constructor takes the cursor by ref and moves it past what it read.
                // The next record then starts where the previous one ended, whatever its length.
                lst_info.Add(new CSPACKET_CHARACTERLIST_CHARINFO(ref startPoint, _packet));
            }
        }
    }

    public class Request_CharacterChange : RequestPacket
    {
        public UInt32 characterType;

        public Request_CharacterChange(WorldMap_CM_Protocol _protocol, int _classID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // 12 bytes is the header plus the 4-byte class ID.
            header.m_size = 12;
            // The int is cast to UInt32, so a negative class ID is sent as its two's-complement
            // value.
            characterType = (UInt32)_classID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int destIdx = 0;
            destIdx += SetByteData(GetHeaderByte(), 0);
            // The header write returns its length. That length becomes the offset for
            // characterType, so the class ID lands right after the header.
            destIdx += SetByteData(Packet_Encoder.GetBytes(characterType), destIdx);
            return packetByte;
        }
    }

    public class Receive_CharacterChange : ReceivePacket
    {
        public SOCKADDR_IN address;

        public Receive_CharacterChange(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint startPoint = 8;
            uint dataSize = 16;
            // The 16-byte slice matches the size of the sockaddr_in structure and is parsed as an
            // address.
            address = new SOCKADDR_IN(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;
        }
    }


    public class Receive_Lobby_HeroDetailInfo : ReceivePacket
    {
        public CSPACKET_LOBBY_HEROINFO heroInfo;
        public CSPACKET_LOBBY_HEROINFO_DETAIL detailInfo;
        public ushort count;
        public System.Collections.Generic.List<uint> lst_itemIndex;

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ulong, uint>> lst_itemList;

        public Receive_Lobby_HeroDetailInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            // Layout: a 169-byte hero record at 8, a 107-byte detail record at 177 and the item
            // count at 284. Item indices follow from 286. For example, a count of 2 puts the
            // indices at 286 and 290, ending at 294.
            uint startPoint = 8;
            uint dataSize = 169;
            heroInfo = new CSPACKET_LOBBY_HEROINFO(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;

            dataSize = 107;
            detailInfo = new CSPACKET_LOBBY_HEROINFO_DETAIL(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;

            dataSize = 2;
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packet);
            startPoint += dataSize;

            lst_itemIndex = new System.Collections.Generic.List<uint>();
            dataSize = 4;

            // Each index is a 4-byte unsigned value. A count of 0 leaves lst_itemIndex empty.
            for (int i = 0; i < count; i++)
            {
                lst_itemIndex.Add(Packet_Encoder.GetUInt32(dataSize, startPoint, _packet));
                startPoint += dataSize;
            }
        }
    }

    public class Receive_HeroDetailInfo : ReceivePacket
    {
        public CSPACKET_HEROINFO heroInfo;
        public CSPACKET_HEROINFO_DETAIL detailInfo;
        public ushort count;
        public System.Collections.Generic.List<uint> lst_itemIndex;

        public Receive_HeroDetailInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // This uses the same pattern as the lobby version, but with a 192-byte hero record.
            // The detail record is then at 200, the count at 307 and the first item index at 309.
            uint startPoint = 8;
            uint dataSize = 192;
            heroInfo = new CSPACKET_HEROINFO(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;

            dataSize = 107;
            detailInfo = new CSPACKET_HEROINFO_DETAIL(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;

            dataSize = 2;
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packet);
            startPoint += dataSize;

            lst_itemIndex = new System.Collections.Generic.List<uint>();
            dataSize = 4;

            for (int i = 0; i < count; i++)
            {
                lst_itemIndex.Add(Packet_Encoder.GetUInt32(dataSize, startPoint, _packet));
                startPoint += dataSize;
            }
        }
    }

    public class Request_JobUpgrade : RequestPacket
    {
        public Request_JobUpgrade(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 8;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int destIdx = 0;
            // Only the 8-byte header is written, so this request carries no payload.
            destIdx += SetByteData(GetHeaderByte(), destIdx);
            return packetByte;
        }
    }

    public class Receive_JobUpgrade : ReceivePacket
    {
        public byte jobStep;

        public Receive_JobUpgrade(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            // The ref overload reads the single byte at offset 8 and advances the cursor.
            jobStep = Packet_Encoder.GetByte(ref startPoint, _packet);
        }
    }

    public class Receive_JobUpgradable : ReceivePacket
    {
        public byte nUpgradable;

        public Receive_JobUpgradable(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            nUpgradable = Packet_Encoder.GetByte(ref startPoint, _packet);
        }
    }

    public class Receive_SeasonReward : ReceivePacket
    {
        public byte nFreebattleSeasonReward;
        public byte nCombatSeasonReward;

        /// <summary>
        /// Both reward flags start at 0 when no packet is decoded.
        /// </summary>
        public Receive_SeasonReward()
        {
            nFreebattleSeasonReward = 0;
            nCombatSeasonReward = 0;
        }

        public Receive_SeasonReward(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            // The two bytes sit at offsets 8 and 9, and the ref cursor moves between the reads.
            // Swapping these lines would swap the two values.
            nFreebattleSeasonReward = Packet_Encoder.GetByte(ref startPoint, _packet);
            nCombatSeasonReward = Packet_Encoder.GetByte(ref startPoint, _packet);
        }
    }
}
