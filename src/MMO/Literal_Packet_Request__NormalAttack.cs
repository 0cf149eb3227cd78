/*
 * The normal-attack exchange is handled here. Request_NormalAttack builds a fixed 34-byte request:
 * header, current position, new position, direction and skill ID. Receive_NormalAttack reads a
 * 34-byte attack record at offset 8. Receive_NormalStruck decodes the attacker, the skill and a
 * counted list of 38-byte hit records.
 */
using System;

namespace MMO
{
    public class Request_NormalAttack : RequestPacket
    {
        public vector2 pos;
        public vector2 newPos;
        public vector2 dir;
        public ushort skillID;

        public Request_NormalAttack(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _newPos, vector2 _dir,
            ushort _skillID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // 34 = 8-byte header + three 8-byte vectors + 2-byte skill ID.
            header.m_size = 34;
            pos = _pos;
            newPos = _newPos;
            dir = _dir;
            skillID = _skillID;
        }

        public override byte[] PacketEncoder()
        {
            byte[] temp = new byte[header.m_size];
            byte[] build = GetHeaderByte();

            byte[] posByte = Packet_Encoder.GetBytes(pos);
            byte[] newPosByte = Packet_Encoder.GetBytes(newPos);
            byte[] dirByte = Packet_Encoder.GetBytes(dir);
            byte[] skillIDByte = Packet_Encoder.GetBytes(skillID);

            // The offsets are built by summing the lengths of the earlier pieces: pos at 8, newPos
            // at 16, dir at 24 and skillID at 32. The skill ID ends exactly at 34.
            Array.Copy(build, 0, temp, 0, build.Length);
            Array.Copy(posByte, 0, temp, build.Length, posByte.Length);
            Array.Copy(newPosByte, 0, temp, build.Length + posByte.Length, newPosByte.Length);
            Array.Copy(dirByte, 0, temp, build.Length + posByte.Length + newPosByte.Length, dirByte.Length);
            Array.Copy(skillIDByte, 0, temp, build.Length + posByte.Length + newPosByte.Length + dirByte.Length,
                skillIDByte.Length);

            return temp;
        }
    }

    public class Receive_NormalAttack : ReceivePacket
    {
        public CSPACKET_ATTACK attack;

        public Receive_NormalAttack(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint startPoint = 8;
            // The attack record fills the whole payload after the header.
            uint attackSize = 34;

            attack = new CSPACKET_ATTACK(Packet_Encoder.GetByte(attackSize, startPoint, _packetByte));
        }
    }

    public class Receive_NormalStruck : ReceivePacket
    {
        public uint attackerID;
        public ushort skillID;
        public ushort count;
        public System.Collections.Generic.List<CSPACKET_NORMALSTRUCK> lst_Hit;

        public Receive_NormalStruck()
        {
        }

        public Receive_NormalStruck(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            // Layout: the attacker ID is at 8, the skill ID at 12, the count at 14 and the hit
            // records from 16. For example, 2 hits are read at 16 and 54, so the packet ends at
            // 92.
            uint startPoint = 8;
            uint dataSize = sizeof(UInt32);
            attackerID = Packet_Encoder.GetUInt32(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            dataSize = sizeof(UInt16);
            skillID = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            dataSize = sizeof(UInt16);
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            lst_Hit = new System.Collections.Generic.List<CSPACKET_NORMALSTRUCK>();

            dataSize = 38;
            // Each hit is 38 bytes. A count of 0 leaves lst_Hit empty.
            for (int i = 0; i < count; i++)
            {
                lst_Hit.Add(new CSPACKET_NORMALSTRUCK(Packet_Encoder.GetByte(dataSize, startPoint, _packetByte)));
                startPoint += dataSize;
            }
        }
    }
}
