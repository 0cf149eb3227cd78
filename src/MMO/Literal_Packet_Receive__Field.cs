/*
 * Receive_FieldInfo decodes two count-prefixed lists from one packet: a list of 192-byte hero
 * records, then a list of 32-byte monster records. Receive_Lobby_PlayerInfo reads a single
 * 169-byte lobby hero record. Request_PlayerInfo builds the 12-byte request whose payload is the
 * object ID of the hero to look up. Each decoder walks a byte cursor forward from offset 8, so the
 * order of its reads defines the wire layout.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
    public class Receive_FieldInfo : ReceivePacket
    {
        public ushort heroCount;
        public List<CSPACKET_HEROINFO> lst_hero;

        public ushort monsterCount;
        public List<CSPACKET_MOBINFO> lst_monster;

        public Receive_FieldInfo()
        {
        }

        /// <summary>
        /// The cursor initPass moves through the packet in this order: hero count, heroes, monster
        /// count, monsters. For example, with 2 heroes and 1 monster, the hero count sits at 8 and
        /// the heroes at 10 and 202. The monster count is then at 394 and the monster at 396, so
        /// the packet must be at least 428 bytes long.
        /// </summary>
        public Receive_FieldInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint infoSize = 2;
            uint initPass = 8;
            heroCount = Packet_Encoder.GetUInt16(infoSize, initPass, _packetByte);
            initPass += infoSize;

            infoSize = 192;
            byte[] heroByte = new byte[infoSize];
            lst_hero = new List<CSPACKET_HEROINFO>();
            // A count of 0 leaves lst_hero empty, and the monster count is then read at offset 10.
            for (int i = 0; i < heroCount; i++)
            {
                heroByte = Packet_Encoder.GetByte(infoSize, initPass, _packetByte);
                lst_hero.Add(new CSPACKET_HEROINFO(heroByte));
                initPass += infoSize;
            }

            // The monster count has no fixed offset; it depends on how many hero records came
            // before it. The hero loop must therefore finish before this read.
            infoSize = 2;
            monsterCount = Packet_Encoder.GetUInt16(infoSize, initPass, _packetByte);
            initPass += infoSize;

            infoSize = 32;
            byte[] monsterByte = new byte[infoSize];
            lst_monster = new List<CSPACKET_MOBINFO>();
            for (int i = 0; i < monsterCount; i++)
            {
                monsterByte = Packet_Encoder.GetByte(infoSize, initPass, _packetByte);
                lst_monster.Add(new CSPACKET_MOBINFO(monsterByte));
                initPass += infoSize;
            }
        }
    }

    public class Receive_Lobby_PlayerInfo : ReceivePacket
    {
        public CSPACKET_LOBBY_HEROINFO playerInfo;

        public Receive_Lobby_PlayerInfo(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            // The 169-byte record starts directly after the 8-byte header, and nothing follows it.
            uint startPoint = 8;
            uint dataSize = 169;
            byte[] tempData = Packet_Encoder.GetByte(dataSize, startPoint, packetByte);

            playerInfo = new CSPACKET_LOBBY_HEROINFO(tempData);
        }
    }

    public class Request_PlayerInfo : RequestPacket
    {
        public int objectID;

        public Request_PlayerInfo(int _objectID)
        {
            protocol = WorldMap_CM_Protocol.LOBBY_CM_HERO_INFO;
            objectID = _objectID;
            header.m_message = (uint)protocol;
            // 12 bytes is the 8-byte header plus the 4-byte object ID.
            header.m_size = 12;
        }

        public override byte[] PacketEncoder()
        {
            byte[] temp = new byte[header.m_size];
            byte[] head = new byte[169];
            head = GetHeaderByte();
            byte[] objid = new byte[sizeof(Int32)];
            objid = Packet_Encoder.GetBytes(objectID);

            // The header fills the start of the buffer, and the ID follows at offset head.Length
            // (8 for this 12-byte packet).
            Array.Copy(head, 0, temp, 0, head.Length);
            Array.Copy(objid, 0, temp, head.Length, objid.Length);

            return temp;
        }
    }
}
