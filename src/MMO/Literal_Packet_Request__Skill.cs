/*
 * Skill-attack traffic is handled here. Two request classes build the same 34-byte layout (header,
 * position, new position, direction, skill ID). Request_SkillAttack copies into a fresh array, and
 * Request_SkillStrike writes into packetByte through SetByteData. The decoders read a 34-byte
 * attack record, optionally followed by a result and a count. Some then read counted lists of
 * 38-byte hit records or 8-byte positions. Every decoder moves one cursor forward from offset 8,
 * so each count has to be read before its list.
 */
using System;

namespace MMO
{
    public class Request_SkillAttack : RequestPacket
    {
        public vector2 pos;
        public vector2 newPos;
        public vector2 dir;
        public ushort skillID;

        public Request_SkillAttack(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _newPos, vector2 _dir,
            ushort _skillID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            header.m_size = 34;
            pos = _pos;
            newPos = _newPos;
            dir = _dir;
            skillID = _skillID;
        }

        public override byte[] PacketEncoder()
        {
            // The buffer size comes from header.m_size, which the constructor set to 34.
            byte[] temp = new byte[header.m_size];
            byte[] build = GetHeaderByte();

            byte[] posByte = Packet_Encoder.GetBytes(pos);
            byte[] newPosByte = Packet_Encoder.GetBytes(newPos);
            byte[] dirByte = Packet_Encoder.GetBytes(dir);
            byte[] skillIDByte = Packet_Encoder.GetBytes(skillID);

            // destIndex advances 0, 8, 16, 24, 32, so the 2-byte skill ID ends exactly at 34.
            int destIndex = 0;
            Array.Copy(build, 0, temp, destIndex, build.Length);
            destIndex += build.Length;
            Array.Copy(posByte, 0, temp, destIndex, posByte.Length);
            destIndex += posByte.Length;
            Array.Copy(newPosByte, 0, temp, destIndex, newPosByte.Length);
            destIndex += newPosByte.Length;
            Array.Copy(dirByte, 0, temp, destIndex, dirByte.Length);
            destIndex += dirByte.Length;
            Array.Copy(skillIDByte, 0, temp, destIndex, skillIDByte.Length);
            destIndex += skillIDByte.Length;

            return temp;
        }
    }

    public class Receive_SkillAttack : ReceivePacket
    {
        public CSPACKET_ATTACK info;
        public ushort result;

        public Receive_SkillAttack()
        {
        }

        public Receive_SkillAttack(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint startPoint = 8;
            uint attackSize = 34;

            info = new CSPACKET_ATTACK(Packet_Encoder.GetByte(attackSize, startPoint, _packetByte));

            startPoint += attackSize;

            // The 2-byte result follows the attack record at offset 42.
            attackSize = 2;
            result = Packet_Encoder.GetUInt16(attackSize, startPoint, _packetByte);

            startPoint += attackSize;
        }
    }

    public class Request_SkillStrike : RequestPacket
    {
        public vector2 pos;
        public vector2 newPos;
        public vector2 dir;
        public ushort skillID;

        public Request_SkillStrike(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _newPos, vector2 _dir,
            ushort _skillID)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 34;
            pos = _pos;
            newPos = _newPos;
            dir = _dir;
            skillID = _skillID;
            // The buffer is allocated here because PacketEncoder writes into packetByte and
            // returns it.
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int initSize = 0;

            // This produces the same offsets as Request_SkillAttack (0, 8, 16, 24, 32), each taken
            // from the running total of SetByteData returns.
            initSize += SetByteData(GetHeaderByte(), initSize);
            initSize += SetByteData(Packet_Encoder.GetBytes(pos), initSize);
            initSize += SetByteData(Packet_Encoder.GetBytes(newPos), initSize);
            initSize += SetByteData(Packet_Encoder.GetBytes(dir), initSize);
            initSize += SetByteData(Packet_Encoder.GetBytes(skillID), initSize);

            return packetByte;
        }
    }

    public class Receive_SkillStrike : ReceivePacket
    {
        public uint attackerID;
        public ushort skillID;
        public ushort count;
        public System.Collections.Generic.List<CSPACKET_SKILLSTRUCK> lst_info;

        public Receive_SkillStrike()
        {
        }

        public Receive_SkillStrike(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            // Layout: the attacker ID is at 8, the skill ID at 12 and the count at 14. The 38-byte
            // target records follow from 16, so target i starts at 16 + 38*i.
            uint startPoint = 8;
            uint size = sizeof(uint);
            attackerID = Packet_Encoder.GetUInt32(size, startPoint, _packetByte);
            startPoint += size;
            size = sizeof(ushort);
            skillID = Packet_Encoder.GetUInt16(size, startPoint, _packetByte);
            startPoint += size;
            size = sizeof(ushort);
            count = Packet_Encoder.GetUInt16(size, startPoint, _packetByte);
            startPoint += size;

            lst_info = new System.Collections.Generic.List<CSPACKET_SKILLSTRUCK>();
            size = 38;

            for (int i = 0; i < count; i++)
            {
                lst_info.Add(new CSPACKET_SKILLSTRUCK(Packet_Encoder.GetByte(size, startPoint, _packetByte)));
                startPoint += size;
            }
        }
    }

    public class Receive_SkillException : ReceivePacket
    {
        public CSPACKET_ATTACK info;
        public ushort result;
        public ushort count;
        public System.Collections.Generic.List<vector2> poslist;

        public Receive_SkillException()
        {
        }

        public Receive_SkillException(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Layout: the attack record is at 8 to 42, the result at 42 and the count at 44.
            // Positions follow from 46. For example, a count of 3 reads positions at 46, 54 and
            // 62, ending at 70.
            uint startPoint = 8;
            uint dataSize = 34;

            info = new CSPACKET_ATTACK(Packet_Encoder.GetByte(dataSize, startPoint, _packetByte));
            startPoint += dataSize;

            dataSize = 2;
            result = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            // dataSize is still 2 from the result read, so the count is read as 2 bytes.
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            poslist = new System.Collections.Generic.List<vector2>();

            dataSize = 8;
            // Each position is two 4-byte floats, 8 bytes in all.
            for (int i = 0; i < count; i++)
            {
                poslist.Add(Packet_Encoder.GetVector2(dataSize, startPoint, _packetByte));
                startPoint += dataSize;
            }
        }
    }

    public class Receive_Skill_AOE_Struck : ReceivePacket
    {
        public uint attackerID;
        public ushort skillID;
        public vector2 strikePos;
        public ushort count;
        public System.Collections.Generic.List<CSPACKET_SKILLSTRUCK> lst_targets;

        public Receive_Skill_AOE_Struck()
        {
        }

        public Receive_Skill_AOE_Struck(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            // Layout: the attacker ID is at 8, the skill ID at 12, strikePos at 14 to 22 and the
            // count at 22. The 38-byte targets follow from 24.
            uint startPoint = 8;
            uint size = sizeof(uint);
            attackerID = Packet_Encoder.GetUInt32(size, startPoint, _packetByte);
            startPoint += size;
            size = sizeof(ushort);
            skillID = Packet_Encoder.GetUInt16(size, startPoint, _packetByte);
            startPoint += size;
            size = sizeof(float) * 2;
            strikePos = Packet_Encoder.GetVector2(size, startPoint, _packetByte);
            startPoint += size;
            size = sizeof(ushort);
            count = Packet_Encoder.GetUInt16(size, startPoint, _packetByte);
            startPoint += size;

            lst_targets = new System.Collections.Generic.List<CSPACKET_SKILLSTRUCK>();
            size = 38;

            // Each target uses the same 38-byte record type as Receive_SkillStrike, read back to
            // back.
            for (int i = 0; i < count; i++)
            {
                lst_targets.Add(new CSPACKET_SKILLSTRUCK(Packet_Encoder.GetByte(size, startPoint, _packetByte)));
                startPoint += size;
            }
        }
    }
}
