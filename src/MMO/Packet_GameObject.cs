/*
 * Builds and parses the client's fixed binary layouts for object, skill, party, party board,
 * channel, gacha and use-object messages. Request classes set header.m_message and header.m_size
 * in their constructors, and most of them also allocate packetByte at that size. Their
 * PacketEncoder writes the header and then each field back to back, adding every SetByteData
 * result to a running offset. Receive classes hand the protocol and raw bytes to the base
 * constructor. They then read fields with Packet_Encoder from ReceivePacket.DEFAULT_INDEX onward,
 * moving a running index forward by each field's fixed size. Lists are sent as a count followed by
 * that many fixed-size records, so every field after a list depends on both the count and the
 * record size being right.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MMO
{
    #region CS-Packet
    /// <summary>
    /// bead 정보
    /// </summary>
    public class Receive_BeadInfo : ReceivePacket
    {
        public byte[] Bead;
        public vector2 pos;
        public Receive_BeadInfo() { }
        /// <summary>
        /// Reads 17 bytes after DEFAULT_INDEX in a fixed order: 5 bead bytes, an 8-byte position,
        /// then the 4-byte objectID, which the base class declares. Each read starts at recvIndex
        /// and then moves it by the same size, so changing one size shifts every later field.
        /// </summary>
        public Receive_BeadInfo(
            WorldMap_SM_Protocol _protocol, byte[] _packet
        ) : base(_protocol, _packet)
        {
            Bead = new byte[5];
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            uint size = 5;
            Bead = Packet_Encoder.GetByte(size, recvIndex, _packet);
            recvIndex += size;

            // A vector2 takes two 4-byte components, so GetVector2 consumes 8 bytes starting at
            // offset 5.
            size = 4 * 2;
            pos = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;

            size = 4;
            objectID = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;
        }
    }

    /// <summary>
    /// 아이템 정보
    /// </summary>
    public class Receive_ItemGet : ReceivePacket
    {
        public ulong itemIndex;
        public uint itemID;     /// 아이템 ID
        public byte bead;
        public vector2 pos;      /// 아이템 위치
        public Receive_ItemGet() { }
        /// <summary>
        /// The layout after DEFAULT_INDEX is 8 + 4 + 1 + 8 + 4 = 25 bytes: itemIndex, itemID, bead,
        /// pos and the base class's objectID.
        /// </summary>
        public Receive_ItemGet(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            /// itemIndex
            uint size = 8;
            itemIndex = Packet_Encoder.GetUInt64(size, recvIndex, _packet);
            recvIndex += size;

            /// itemID
            size = 4;
            itemID = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;

            /// bead
            size = 1;
            // The single-byte read uses the GetByte overload without a size, but recvIndex still
            // advances by 1. That puts bead at offset 12 and pos at offset 13 from DEFAULT_INDEX.
            bead = Packet_Encoder.GetByte(recvIndex, _packet);
            recvIndex += size;

            /// pos
            size = 8;
            pos = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;

            /// objectID
            size = 4;
            objectID = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;
        }
    }

    /// <summary>
    /// 12byte : 아이템 정보
    /// </summary>
    public class Receive_MFragmentInfo : ReceivePacket
    {
        public uint count;
        public vector2 pos;      /// 아이템 위치
        public Receive_MFragmentInfo() { }
        /// <summary>
        /// Reads only the 4-byte count and the 8-byte pos, with pos at DEFAULT_INDEX + 4. Unlike
        /// the two packets above it, no objectID is read here.
        /// </summary>
        public Receive_MFragmentInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            /// count
            uint size = 4;
            count = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;

            /// pos
            size = 8;
            pos = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;

            // 4 + 8
        }
    }
    #endregion

    #region Grab Skill
    /// <summary>
    /// 그랩 공격.
    /// </summary>
    public class Request_GrabAttack : RequestPacket
    {
        /// <summary>
        /// Each field's wire position comes from the order of calls in PacketEncoder, not from this
        /// declaration order: the three vectors go first, then targetID, then skillID.
        /// </summary>
        public vector2 pos;
        public vector2 newPos;
        public vector2 dir;

        public uint targetID;

        public ushort skillID;

        /// <summary>
        /// Takes its message number from a numeric literal rather than a protocol value and assigns
        /// none of the fields; it only sizes the buffer.
        /// </summary>
        public Request_GrabAttack()
        {
            header.m_message = 172547;
            // The size is CommonHeaderSize plus 30 payload bytes: 4 for targetID, 2 for skillID
            // and 8 for each of the three vectors.
            header.m_size = CommonHeaderSize + sizeof(uint) + sizeof(ushort) + 8 + 8 + 8;

            packetByte = new byte[header.m_size];
        }
        public Request_GrabAttack(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _newPos, vector2 _dir, uint _targetID, ushort _skillID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize + sizeof(uint) + sizeof(ushort) + 8 + 8 + 8;

            pos = _pos;
            newPos = _newPos;
            dir = _dir;
            skillID = _skillID;
            targetID = _targetID;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// Writes the header, then pos, newPos, dir, targetID and skillID. Each SetByteData result
        /// is added to the offset, so every field starts where the previous one ended and the final
        /// offset should reach header.m_size. The method returns this instance's packetByte itself,
        /// so a second call rewrites the same array.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(pos), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(newPos), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(dir), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(targetID), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(skillID), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// 성공 실패만 리턴.
    /// </summary>
    public class Receive_GrabAttack : ReceivePacket
    {
        public ushort errorCode;
        public Receive_GrabAttack(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            uint size = 2;
            // The whole reply is this one 2-byte value, read right after DEFAULT_INDEX.
            errorCode = Packet_Encoder.GetUInt16(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }

    /// <summary>
    /// CSPACKET_GRABATTACK : 그랩 공격 정보
    /// </summary>
    public class Receive_GrabStruck : ReceivePacket
    {
        public CSPACKET_GRABATTACK mainInfo;
        /// <summary>
        /// listCount is private, so callers get the number of entries from lst_throwHit.Count.
        /// </summary>
        ushort listCount;
        public List<CSPACKET_GRABSTRUCK> lst_throwHit;  // 던지기에 맞을 놈들

        /// <summary>
        /// The layout is an 86-byte CSPACKET_GRABATTACK block, a 2-byte count, then count records
        /// of 37 bytes each. With listCount 3 the body is 86 + 2 + 3 × 37 = 199 bytes. A count of 0
        /// still leaves an empty list rather than null.
        /// </summary>
        public Receive_GrabStruck(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 86;
            // GetByte slices the 86 bytes at recvIndex, and the CSPACKET_GRABATTACK constructor
            // parses that slice on its own.
            mainInfo = new CSPACKET_GRABATTACK(Packet_Encoder.GetByte(size, recvIndex, _packetByte));
            recvIndex += size;

            size = sizeof(ushort);
            listCount = Packet_Encoder.GetUInt16(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 37;
            lst_throwHit = new List<CSPACKET_GRABSTRUCK>();
            // The loop runs exactly listCount times, and each pass moves recvIndex by 37 so that
            // the next record starts right after the previous one.
            for (int i = 0; i < listCount; i++)
            {
                lst_throwHit.Add(new CSPACKET_GRABSTRUCK(Packet_Encoder.GetByte(size,
                    recvIndex, _packetByte)));
                recvIndex += size;
            }
        }
    }
    #endregion

    #region Roll Skill
    /// <summary>
	/// Roll Move 에 패킷.
	/// </summary>
    public class Request_ActionRoll : RequestPacket
    {
        // 스킬 ID
        public ushort skillID;
        public vector2 curPos;      // 현재 캐릭터 위치
        public vector2 newPos;      // 새로 갖는 위치
        public vector2 dir;
        public Request_ActionRoll() { }
        /// <summary>
        /// A total of 34 leaves 8 bytes for the header once the 26 payload bytes are counted: 2 for
        /// skillID and 8 for each of curPos, newPos and dir.
        /// </summary>
        public Request_ActionRoll(WorldMap_CM_Protocol _protocol, ushort _skillID, vector2 _pos, vector2 _newPos, vector2 _dir)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 34;

            skillID = _skillID;
            curPos = _pos;
            newPos = _newPos;
            dir = _dir;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// skillID is written first here, while Receive_ActionRoll reads objectID before skillID.
        /// The outgoing and incoming roll messages do not share one layout.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;
            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(skillID), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(curPos), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(newPos), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(dir), recvIndex);
            return packetByte;
        }
    }

    /// <summary>
    /// 다른 캐릭터의 Roll이벤트.
    /// </summary>
    public class Receive_ActionRoll : ReceivePacket
    {
        // 스킬 ID
        public ushort skillID;
        public uint coolTime;       // 쿨타임 
        public vector2 pos;      // 현재 캐릭터 위치
        public vector2 newPos;      // 새로 갖는 위치
        public vector2 dir;

        /// <summary>
        /// Reads 34 bytes: objectID 4, skillID 2, coolTime 4, then pos, newPos and dir at 8 each.
        /// newPos therefore starts 18 bytes after DEFAULT_INDEX, and dir starts at 26.
        /// </summary>
        public Receive_ActionRoll(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 4;
            objectID = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;

            size = 2;
            skillID = Packet_Encoder.GetUInt16(size, recvIndex, _packet);
            recvIndex += size;

            size = 4;
            coolTime = Packet_Encoder.GetUInt32(size, recvIndex, _packet);
            recvIndex += size;

            size = 8;
            pos = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;

            size = 8;
            newPos = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;

            size = 8;
            dir = Packet_Encoder.GetVector2(size, recvIndex, _packet);
            recvIndex += size;
        }
    }

    /// <summary>
    /// Defence 패킷.
    /// </summary>
    public class Request_Defence : RequestPacket
    {
        // 스킬 ID
        public ushort skillID;
        // 현재 캐릭터 위치
        public vector2 pos;
        public vector2 dir;
        public byte defenceOn;

        /// <summary>
        /// The total of 27 has to cover the header and the 2 + 8 + 8 + 1 = 19 payload bytes that
        /// PacketEncoder writes.
        /// </summary>
        public Request_Defence(WorldMap_CM_Protocol _protocol, ushort _skillID, vector2 _pos,
            vector2 _dir, byte _defenceOn)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 2 + 16 + 8 + 1;

            skillID = _skillID;
            pos = _pos;
            dir = _dir;
            defenceOn = _defenceOn;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;
            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(skillID), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(pos), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(dir), recvIndex);
            // defenceOn is passed to the SetByteData form that takes a single byte, so it needs no
            // Packet_Encoder conversion and still moves the offset by one.
            recvIndex += SetByteData(defenceOn, recvIndex);

            return packetByte;
        }
    }

    #endregion


    #region Party System
    /// <summary>
    /// 20byte : 파티 매칭
    /// </summary>
    public class Request_Party_Match : RequestPacket
    {
        public uint classType1;
        public uint classType2;
        public uint classType3;

        public Request_Party_Match() { }
        /// <summary>
        /// Three 4-byte class types follow the header, making 12 payload bytes within the total of
        /// 20. Request_Party_Create encodes the identical layout, so on the wire only the protocol
        /// value tells the two apart.
        /// </summary>
        public Request_Party_Match(WorldMap_CM_Protocol _protocol, uint _classType1, uint _classType2, uint _classType3)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 20;

            classType1 = _classType1;
            classType2 = _classType2;
            classType3 = _classType3;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            // The class types are written in the order 1, 2, 3, each 4 bytes after the one before
            // it.
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType1), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType2), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType3), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// Header-only request. Unlike most requests here it keeps no packetByte. Each PacketEncoder
    /// call allocates a fresh array of m_size bytes and copies the header to its start, and any
    /// bytes past the header stay zero.
    /// </summary>
    public class Request_Party_Leave : RequestPacket
    {
        public Request_Party_Leave() { }
        public Request_Party_Leave(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 8;
        }

        public override byte[] PacketEncoder()
        {
            byte[] packet = new byte[header.m_size];
            byte[] headerByte = GetHeaderByte();
            System.Array.Copy(headerByte, 0, packet, 0, headerByte.Length);

            return packet;
        }
    }

    /// <summary>
    /// Same header-only encoding as Request_Party_Leave; only the protocol value separates the two.
    /// </summary>
    public class Request_Party_Halt : RequestPacket
    {
        public Request_Party_Halt() { }
        public Request_Party_Halt(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 8;
        }

        public override byte[] PacketEncoder()
        {
            byte[] packet = new byte[header.m_size];
            byte[] headerByte = GetHeaderByte();
            System.Array.Copy(headerByte, 0, packet, 0, headerByte.Length);

            return packet;
        }
    }

    /// <summary>
    /// Header plus one 8-byte member key, 16 bytes in all. The key is written right after the
    /// header with no padding.
    /// </summary>
    public class Request_Party_Deport : RequestPacket
    {
        public ulong partyMemberKey;
        public Request_Party_Deport() { }
        public Request_Party_Deport(WorldMap_CM_Protocol _protocol, ulong _memberKey)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 16;
            partyMemberKey = _memberKey;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(partyMemberKey), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// Same 20-byte layout as Request_Party_Match: three 4-byte class types after the header.
    /// </summary>
    public class Request_Party_Create : RequestPacket
    {
        public uint classType1;
        public uint classType2;
        public uint classType3;

        public Request_Party_Create() { }
        public Request_Party_Create(
            WorldMap_CM_Protocol _protocol,
            uint _classType1,
            uint _classType2,
            uint _classType3)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 20;

            classType1 = _classType1;
            classType2 = _classType2;
            classType3 = _classType3;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType1), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType2), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(classType3), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// 협동모드에 입장시 보내주는 정보.
    /// </summary>
    public class Receive_PartyInfo : ReceivePacket
    {
        public CSPACKET_PARTYINFO partyInfo; //16
        public ushort listCount;             // 2
        public List<CSPACKET_PARTYMEMBERINFO> lst_info;  // 58 * listcount
        /// <summary>
        /// Reads 16 bytes of party info, a 2-byte count, then count member records of 58 bytes
        /// each. Two members make 16 + 2 + 116 = 134 bytes after DEFAULT_INDEX. Each record is cut
        /// out by GetByte and parsed by its own constructor.
        /// </summary>
        public Receive_PartyInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 16;
            partyInfo = new CSPACKET_PARTYINFO(Packet_Encoder.GetByte(size,
                recvIndex, _packetByte));
            recvIndex += size;

            size = 2;
            listCount = Packet_Encoder.GetUInt16(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 58;
            lst_info = new List<CSPACKET_PARTYMEMBERINFO>();
            for (int i = 0; i < listCount; i++)
            {
                lst_info.Add(new CSPACKET_PARTYMEMBERINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packetByte)));
                recvIndex += size;
            }
        }
    }


    /// <summary>
    /// 58
    /// </summary>
    public class Receive_Party_MemberEnter : ReceivePacket
    {
        public CSPACKET_PARTYMEMBERINFO memberInfo;
        /// <summary>
        /// Carries one 58-byte member record, the same size as a single entry in
        /// Receive_PartyInfo's list.
        /// </summary>
        public Receive_Party_MemberEnter(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 58;
            memberInfo = new CSPACKET_PARTYMEMBERINFO(Packet_Encoder.GetByte(size,
                recvIndex, _packetByte));
            recvIndex += size;
        }
    }

    /// <summary>
    /// The layout is 1 + 8 + 8 = 17 bytes: a reason byte, the leaving member's key and the new
    /// master key. The reason byte is read with the size-less GetByte, so the first key starts at
    /// offset 1.
    /// </summary>
    public class Receive_Party_Leave_Lobby : ReceivePacket
    {
        public byte reson;
        public ulong partyMemberKey;
        public ulong newMasterKey;
        //0 나감. 1:강퇴.  2:마스타리
        public Receive_Party_Leave_Lobby(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 1;
            reson = Packet_Encoder.GetByte(recvIndex, _packetByte);
            recvIndex += size;

            size = 8;
            partyMemberKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 8;
            newMasterKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }

    /// <summary>
    /// Parses exactly the same 17-byte layout as Receive_Party_Leave_Lobby; in this code the two
    /// classes differ only by name.
    /// </summary>
    public class Receive_Party_Leave_Field : ReceivePacket
    {
        public byte reson;
        public ulong partyMemberKey;
        public ulong newMasterKey;
        //0 나감. 1:강퇴.  2:마스타리
        public Receive_Party_Leave_Field(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 1;
            reson = Packet_Encoder.GetByte(recvIndex, _packetByte);
            recvIndex += size;

            size = 8;
            partyMemberKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 8;
            newMasterKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }

    /// <summary>
    /// Five fields take 8 + 4 + 4 + 4 + 4 = 24 bytes. The base class's objectID is the last 4
    /// bytes, at offset 20 from DEFAULT_INDEX.
    /// </summary>
    public class Receive_Party_Member_CheckIN : ReceivePacket
    {
        public ulong partyMemberKey;
        public uint charType;
        public uint charLevel;
        public uint regionCode;
        public Receive_Party_Member_CheckIN(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 8;
            partyMemberKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 4;
            charType = Packet_Encoder.GetUInt32(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 4;
            charLevel = Packet_Encoder.GetUInt32(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 4;
            regionCode = Packet_Encoder.GetUInt32(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 4;
            objectID = Packet_Encoder.GetUInt32(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }

    /// <summary>
    /// Reads only an 8-byte member key right after DEFAULT_INDEX.
    /// </summary>
    public class Receive_Party_Member_CheckOUT : ReceivePacket
    {
        public ulong partyMemberKey;

        public Receive_Party_Member_CheckOUT(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 8;
            partyMemberKey = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }
    #endregion

    #region Party Board System
    /// <summary>
    /// 16byte : 게시판 목록 요청
    /// </summary>
    public class Request_Party_Board_List : RequestPacket
    {
        public ulong boardID;

        public Request_Party_Board_List() { }
        /// <summary>
        /// The board ID arrives as a float, and the cast to ulong drops the fraction, so 12.9f is
        /// sent as 12 in the 8-byte field after the header.
        /// </summary>
        public Request_Party_Board_List(WorldMap_CM_Protocol _protocol, float _boardID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 16;

            boardID = (ulong)_boardID;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(boardID), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// Reads an 8-byte page ID, a 2-byte count and then count board records of 198 bytes each. Five
    /// boards take 8 + 2 + 990 = 1000 bytes after DEFAULT_INDEX.
    /// </summary>
    public class Receive_Party_Board_List : ReceivePacket
    {
        public ulong pageID;
        public ushort listCount;
        public List<CSPACKET_PARTY_BOARDINFO> lstboardinfo;
        public Receive_Party_Board_List(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 8;
            pageID = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 2;
            listCount = Packet_Encoder.GetUInt16(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 198;
            lstboardinfo = new List<CSPACKET_PARTY_BOARDINFO>();
            for (int i = 0; i < listCount; i++)
            {
                lstboardinfo.Add(new CSPACKET_PARTY_BOARDINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packetByte)));
                recvIndex += size;
            }
        }
    }

    /// <summary>
    /// 22byte : 게시판 제목
    /// </summary>
    public class Request_Party_Board_Insert : RequestPacket
    {
        /// <summary>
        /// Must not be null by the time PacketEncoder runs, because its Length is read there.
        /// </summary>
        public string titleName;          // STR

        public Request_Party_Board_Insert(WorldMap_CM_Protocol _protocol, string _boardTitle)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // The total of 30 has to hold the header and the 22-byte title field.
            header.m_size = 30;

            titleName = _boardTitle;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);

            // The field is 22 bytes of UTF-16, which holds at most 11 characters. Shorter titles
            // leave zero bytes after the text. A longer title is cut to the first 11 characters
            // so that it fits the field.
            byte[] rname = new byte[22];
            // Worked case: a 15-character title gives Min(15, 22 / 2) = 11, so characters 0 to 10
            // fill all 22 bytes.
            System.Text.Encoding.Unicode.GetBytes(titleName, 0, System.Math.Min(titleName.Length, rname.Length / 2), rname, 0);

            recvIndex += SetByteData(rname, recvIndex);

            return packetByte;
        }
    }


    /// <summary>
    /// The reply is one 198-byte board record, the same record size used for each entry of
    /// Receive_Party_Board_List.
    /// </summary>
    public class Receive_Party_Board_Insert : ReceivePacket
    {
        public CSPACKET_PARTY_BOARDINFO boardinfo;
        public Receive_Party_Board_Insert(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 198;
            boardinfo = new CSPACKET_PARTY_BOARDINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packetByte));
            recvIndex += size;
        }
    }

    /// <summary>
    /// Header-only request. Unlike Request_Party_Leave, it writes into the packetByte allocated in
    /// its constructor and returns that array.
    /// </summary>
    public class Request_Party_Board_Delete : RequestPacket
    {
        public Request_Party_Board_Delete() { }
        public Request_Party_Board_Delete(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 8;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;
            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            return packetByte;
        }
    }


    /// <summary>
    /// Reads one 8-byte board ID right after DEFAULT_INDEX.
    /// </summary>
    public class Receive_Party_Board_Delete : ReceivePacket
    {
        public ulong boardID;
        public Receive_Party_Board_Delete(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 8;
            boardID = Packet_Encoder.GetUInt64(size, recvIndex, _packetByte);
            recvIndex += size;
        }
    }


    /// <summary>
    /// 16byte : 게시판 가입
    /// </summary>
    public class Request_Party_Board_Subscribe : RequestPacket
    {
        public ulong boardID;

        public Request_Party_Board_Subscribe() { }
        /// <summary>
        /// The float is cast to uint before it is stored in the ulong field, so the fraction is
        /// dropped: 7.6f becomes 7. The value still goes out as 8 bytes.
        /// </summary>
        public Request_Party_Board_Subscribe(WorldMap_CM_Protocol _protocol, float _boardID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 16;

            boardID = (uint)_boardID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(boardID), recvIndex);

            return packetByte;
        }
    }


    /// <summary>
    /// The reply holds one 198-byte board record, parsed the same way as in
    /// Receive_Party_Board_Insert.
    /// </summary>
    public class Receive_Party_Board_Subscribe : ReceivePacket
    {
        public CSPACKET_PARTY_BOARDINFO boardinfo;
        public Receive_Party_Board_Subscribe(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 198;
            boardinfo = new CSPACKET_PARTY_BOARDINFO(Packet_Encoder.GetByte(size,
                recvIndex, _packetByte));
            recvIndex += size;
        }
    }

    #endregion

    #region Lobby Player List System
    /// <summary>
    /// 12byte : 채널 변경
    /// </summary>
    public class Request_Channel_Change : RequestPacket
    {
        public uint channelID;   // 현재 채널.


        public Request_Channel_Change() { }
        /// <summary>
        /// The float channel ID is cut to a uint, so 3.8f becomes 3, and it is written as 4 bytes
        /// after the header, 12 bytes in all.
        /// </summary>
        public Request_Channel_Change(WorldMap_CM_Protocol _protocol, float _channelID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12;

            channelID = (uint)_channelID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(channelID), recvIndex);


            return packetByte;
        }
    }

    public class Receive_Channel_Change : ReceivePacket
    {
        public byte result;
        /// <summary>
        /// The reply is one result byte, read with the size-less GetByte overload.
        /// </summary>
        public Receive_Channel_Change(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 1;
            result = Packet_Encoder.GetByte(recvIndex, _packetByte);
            recvIndex += size;
        }
    }

    /// <summary>
    /// 10byte : 채널 목록 요청
    /// </summary>
    public class Request_Channel_List : RequestPacket
    {
        // 현재 페이지 기본 : 1.
        public ushort pageNo;   // 현재 채널 페이지.


        public Request_Channel_List() { }
        /// <summary>
        /// pageNo keeps only the low 16 bits of the int in the default unchecked context, so 65537
        /// would be sent as 1.
        /// </summary>
        public Request_Channel_List(WorldMap_CM_Protocol _protocol, int _pageNo)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 10;

            pageNo = (ushort)_pageNo;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(pageNo), recvIndex);


            return packetByte;
        }
    }

    /// <summary>
    /// 5 * list +6
    /// </summary>
    public class Receive_Channel_List : ReceivePacket
    {
        public ushort pageNumber;
        public ushort maxPageNumber;
        public ushort listCount;
        public List<CSPACKET_CHANNELINFO> lst_info;
        public Receive_Channel_List() { }
        /// <summary>
        /// Reads three 2-byte values (current page, last page and count), then count channel
        /// records of 5 bytes each. Four channels make 6 + 20 = 26 bytes.
        /// </summary>
        public Receive_Channel_List(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 2;
            pageNumber = Packet_Encoder.GetUInt16(size,
                recvIndex, _packetByte);
            recvIndex += size;


            size = 2;
            maxPageNumber = Packet_Encoder.GetUInt16(size,
                recvIndex, _packetByte);
            recvIndex += size;

            size = 2;
            listCount = Packet_Encoder.GetUInt16(size, recvIndex, _packetByte);
            recvIndex += size;

            size = 5;
            lst_info = new List<CSPACKET_CHANNELINFO>();
            // Each pass slices the next 5 bytes for one CSPACKET_CHANNELINFO. A count of 0 leaves
            // lst_info empty, not null.
            for (int i = 0; i < listCount; i++)
            {
                lst_info.Add(new CSPACKET_CHANNELINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packetByte)));

                recvIndex += size;
            }
        }
    }



    /// <summary>
    /// Reads one 4-byte channel ID. The parameterless constructor leaves currentChannelID at 0.
    /// </summary>
    public class Receive_Channel_Notify : ReceivePacket
    {
        public uint currentChannelID;

        public Receive_Channel_Notify()
        {

        }

        public Receive_Channel_Notify(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 4;
            currentChannelID = Packet_Encoder.GetUInt32(size,
                recvIndex, _packetByte);
            recvIndex += size;
        }
    }
    #endregion

    #region Lobby Gacha
    /// <summary>
    /// Header plus a 4-byte item server ID. The constructor sets protocol to
    /// LOBBY_CM_REQUEST_UNPACKING_GACHYA, and the message number is taken from that value.
    /// </summary>
    public class Request_Unpacking_Gachya : RequestPacket
    {
        public uint itemServerID;

        public Request_Unpacking_Gachya(WorldMap_CM_Protocol _protocol, uint _itemServerID)
        {
            protocol = WorldMap_CM_Protocol.LOBBY_CM_REQUEST_UNPACKING_GACHYA;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize + 4;

            itemServerID = _itemServerID;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(itemServerID), recvIndex);

            return packetByte;
        }
    }

    public class Receive_Unpacking_Gachya : ReceivePacket
    {
        public uint gold;               //획득 금화
        public ulong exp;                //획득 exp
        public ushort count;               //아이템 갯수
        public List<CSPACKET_ITEMINFO> lst_Gachya;  //가차폼

        public bool levelUp;
        public CSPACKET_HEROINFO_ABLITY ability;            //스텟합

        /// <summary>
        /// Reads 4-byte gold, 8-byte exp, a 2-byte count, count item records of 42 bytes, a 1-byte
        /// level-up flag and, only when that flag is true, a 14-byte ability block. Two items with
        /// a level-up make 4 + 8 + 2 + 84 + 1 + 14 = 113 bytes.
        /// </summary>
        public Receive_Unpacking_Gachya(WorldMap_SM_Protocol _protocol, byte[] _b) : base(_protocol, _b)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            uint size = 4;
            gold = Packet_Encoder.GetUInt32(size,
                recvIndex, _b);
            recvIndex += size;

            size = 8;
            exp = Packet_Encoder.GetUInt64(size,
                recvIndex, _b);
            recvIndex += size;

            size = 2;
            count = Packet_Encoder.GetUInt16(size,
                recvIndex, _b);
            recvIndex += size;

            size = 42;
            lst_Gachya = new List<CSPACKET_ITEMINFO>();

            for (int i = 0; i < count; i++)
            {
                lst_Gachya.Add(new CSPACKET_ITEMINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _b)));
                recvIndex += size;
            }

            size = 1;
            // The flag sits right after the last item record, so its offset is 14 + 42 × count
            // from DEFAULT_INDEX.
            levelUp = Packet_Encoder.GetBool(size, recvIndex, _b);
            recvIndex += size;

            // When levelUp is false no further bytes are read, and ability is never assigned.
            if (levelUp)
            {
                size = 14;
                ability = new CSPACKET_HEROINFO_ABLITY(Packet_Encoder.GetByte(size, recvIndex, _b));
                recvIndex += size;
            }
        }
    }

    

    /// <summary>
    /// 9
    /// </summary>
    public class Request_OpenGacha : RequestPacket
    {
        public byte openType;

        /// <summary>
        /// true makes openType 0 and false makes it 1. The message number is a numeric literal set
        /// on its own, not converted from protocol, and the payload is one byte after the header.
        /// </summary>
        public Request_OpenGacha(bool _freeOpen)
        {
            protocol = WorldMap_CM_Protocol.CM_INVEN_GACHA_BOX_OPEN;
            header.m_message = 182712;
            header.m_size = CommonHeaderSize + 1;

            openType = (byte)(_freeOpen ? 0 : 1);
            packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(openType, recvIndex);

            return packetByte;
        }
    }

    /// <summary>
	/// Receive_OpenGacha 가챠 박스 오픈 핸들러.
	/// </summary>
    public class Receive_OpenGacha : ReceivePacket
    {
        /// <summary> 9 : 일반, 10 : 캐쉬, 11 : MP 9</summary>
        public byte openType;
        /// <summary>4 : 레벨 </summary>
        public uint level;
        /// <summary> 8 :토탈 전함경험치 12</summary>
        public ulong totalExp;
        /// <summary>8 : 추가된 경험치 20</summary>
        public ulong addExp;
        /// <summary> 8 : 가챠로 추가 될 골드 28</summary>            
        public ulong addGold;
        /// <summary> 8 : 가챠로 얻은 그린 크리스탈 36</summary>
        public ulong cashGreen;
        /// <summary> 8 : 다음 열 수 있는 시간 44</summary>
        public ulong nextOpenTime;

        /// <summary> 2 :E개수정보 46</summary>            
        public ushort equipsCount;

        /// <summary>79 : equip Count 개의 CSPACKET_EQUIPITEMINFO 리스트</summary>
        public List<CSPACKET_EQUIPITEMINFO> lst_equip;

        //countItemInfo 리스트 개수.
        public ushort countInfoCount;

        //6바이트의 CSPACKET_INVEN_COUNT_INFO * countItemCount
        public List<CSPACKET_INVEN_COUNT_INFO> lst_countItemInfo;

        //스킬북 카운트
        public ushort skillBookCount;

        //19바이트의 CSPACKET_SKILLBOOKITEMINFO * SkillBookCount
        public List<CSPACKET_SKILLBOOKITEMINFO> lst_skillBook;

        public Receive_OpenGacha() { }
        /// <summary>
        /// The fixed part is 1 + 4 + 5 × 8 + 2 = 47 bytes. Then come equipsCount records of 79
        /// bytes, a 2-byte count with 6-byte records, and a 2-byte count with 19-byte records. One
        /// equip, two count items and no skill books give 47 + 79 + 2 + 12 + 2 = 142 bytes.
        /// </summary>
        public Receive_OpenGacha(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;

            uint size = 1;
            // openType uses the size-less GetByte, and recvIndex is moved by 1 by hand.
            openType = Packet_Encoder.GetByte(recvIndex, _packet);
            recvIndex += size;

            size = 4;
            level = Packet_Encoder.GetUInt32(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 8;
            totalExp = Packet_Encoder.GetUInt64(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 8;
            addExp = Packet_Encoder.GetUInt64(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 8;
            addGold = Packet_Encoder.GetUInt64(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 8;
            cashGreen = Packet_Encoder.GetUInt64(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 8;
            nextOpenTime = Packet_Encoder.GetUInt64(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 2;
            equipsCount = Packet_Encoder.GetUInt16(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 79;
            lst_equip = new List<CSPACKET_EQUIPITEMINFO>();

            for (int i = 0; i < equipsCount; i++)
            {
                lst_equip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packet)));
                recvIndex += size;
            }

            // This count lies right after the last equip record, at 47 + 79 × equipsCount from
            // DEFAULT_INDEX. The three lists can only be parsed in this order.
            size = 2;
            countInfoCount = Packet_Encoder.GetUInt16(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 6;
            lst_countItemInfo = new List<CSPACKET_INVEN_COUNT_INFO>();

            for (int i = 0; i < countInfoCount; i++)
            {
                lst_countItemInfo.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packet)));
                recvIndex += size;
            }

            //스킬북 카운트
            size = 2;
            // The offset here is 47 + 79 × equipsCount + 2 + 6 × countInfoCount, so both earlier
            // counts must be right for this read to land.
            skillBookCount = Packet_Encoder.GetUInt16(size,
                recvIndex, _packet);
            recvIndex += size;

            size = 19;
            lst_skillBook = new List<CSPACKET_SKILLBOOKITEMINFO>();

            // A skillBookCount of 0 leaves lst_skillBook empty and ends the parse.
            for (int i = 0; i < skillBookCount; i++)
            {
                lst_skillBook.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size,
                    recvIndex, _packet)));
                recvIndex += size;
            }

        }
    }

    #endregion

    #region Lobby Inventory Gacha 
    /// <summary>
    /// 8
    /// </summary>
    public class Request_GachaInventorySlot_Open : RequestPacket
    {
        /// <summary>
        /// Header-only request with a fixed protocol. The buffer is exactly CommonHeaderSize bytes
        /// and holds nothing but the header.
        /// </summary>
        public Request_GachaInventorySlot_Open()
        {
            protocol = WorldMap_CM_Protocol.CM_INVEN_MMO_BUYSLOT;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            return packetByte;
        }
    }

    /// <summary>
    /// Reads a 2-byte gachaInventorySize and then an 8-byte crystalGreen, 10 bytes in all.
    /// </summary>
    public class Receive_GachaInventorySlot_Open : ReceivePacket
    {
        public ushort gachaInventorySize;
        public ulong crystalGreen;

        public Receive_GachaInventorySlot_Open(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint recvIndex = ReceivePacket.DEFAULT_INDEX;
            uint size = 2;
            gachaInventorySize = Packet_Encoder.GetUInt16(size, recvIndex, _packet);
            recvIndex += size;
            size = 8;
            crystalGreen = Packet_Encoder.GetUInt64(size, recvIndex, _packet);
            recvIndex += size;
        }
    }

    #endregion 




    #region Equip
    /// <summary>
    /// Header plus a 4-byte objectID; this class declares its own objectID field.
    /// </summary>
    public class Request_Use_Object : RequestPacket
    {
        public uint objectID;

        /// <summary>
        /// Only sets objectID to 0; it sets no header values and allocates no buffer.
        /// </summary>
        public Request_Use_Object() {
            objectID = 0;
        }

        public Request_Use_Object(WorldMap_CM_Protocol _protocol, int _objectID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize + sizeof(uint);

            // In the default unchecked context a negative int wraps when cast to uint, so -1 is
            // sent as 4294967295.
            objectID = (uint)_objectID;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(objectID), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// Same layout and encoding as Request_Use_Object; only the protocol passed in differs on the
    /// wire.
    /// </summary>
    public class Request_Use_Object_Ready : RequestPacket {

        public uint objectID;

        public Request_Use_Object_Ready()
        {
            objectID = 0;
        }

        public Request_Use_Object_Ready(WorldMap_CM_Protocol _protocol, int _objectID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize + sizeof(uint);

            objectID = (uint)_objectID;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(objectID), recvIndex);

            return packetByte;
        }
    }

    /// <summary>
    /// Same 4-byte payload as the other two use-object requests, but it takes the ID as a uint, so
    /// no cast is applied.
    /// </summary>
    public class Request_Use_Object_Cancel : RequestPacket
    {
        public uint objectID;
        public Request_Use_Object_Cancel(WorldMap_CM_Protocol _protocol, uint _objectID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = CommonHeaderSize + sizeof(uint);

            objectID = _objectID;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int recvIndex = 0;

            recvIndex += SetByteData(GetHeaderByte(), recvIndex);
            recvIndex += SetByteData(Packet_Encoder.GetBytes(objectID), recvIndex);

            return packetByte;
        }
    }
    #endregion
}
