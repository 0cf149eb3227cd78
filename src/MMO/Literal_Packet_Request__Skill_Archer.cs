/*
 * Archer skills are handled here, in a non-targeted and a targeted form. Each request writes its
 * fields in sequence into packetByte, which is allocated in the constructor. The SetByteData
 * returns give the running offset. The non-targeted reply is one 26-byte record. The targeted
 * reply is a 55-byte record followed by a count and that many 38-byte hit records.
 */
using System;

namespace MMO
{
    public class Request_SkillArcher_NonTarget : RequestPacket
    {
        public vector2 pos;
        public vector2 dir;
        public ushort skillID;

        public Request_SkillArcher_NonTarget(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _dir,
            ushort _skillID)
        {
            header.m_message = (uint)_protocol;
            // 26 = 8 header + 8 pos + 8 dir + 2 skill ID.
            header.m_size = 26;
            pos = _pos;
            dir = _dir;
            skillID = _skillID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int initPass = 0;

            // The writes land at offsets 0, 8, 16 and 24, filling all 26 bytes.
            initPass += SetByteData(GetHeaderByte(), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(pos), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(dir), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(skillID), initPass);

            return packetByte;
        }
    }

    public class Receive_SkillArcher : ReceivePacket
    {
        public CSPACKET_ARCHER_SKILL_NONTARGET info;

        public Receive_SkillArcher(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            // The 26-byte record fills the payload after the header.
            uint dataSize = 26;
            info = new CSPACKET_ARCHER_SKILL_NONTARGET(Packet_Encoder.GetByte(dataSize, startPoint, _packet));

            startPoint += dataSize;
        }
    }

    public class Request_SkillArcher_Target : RequestPacket
    {
        public vector2 pos;
        public vector2 dir;
        public ushort skillID;
        public uint targetID;

        public Request_SkillArcher_Target(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _dir, ushort _skillID,
            uint _targetID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // 30 bytes is the non-targeted layout plus the 4-byte target ID at offset 26.
            header.m_size = 30;
            pos = _pos;
            dir = _dir;
            skillID = _skillID;
            targetID = _targetID;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int initPass = 0;

            initPass += SetByteData(GetHeaderByte(), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(pos), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(dir), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(skillID), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(targetID), initPass);

            return packetByte;
        }
    }

    public class Receive_SkillArcher_Target : ReceivePacket
    {
        public CSPACKET_ARCHER_SKILL_TARGET info;
        public ushort count;
        public System.Collections.Generic.List<CSPACKET_SKILLSTRUCK> lst_targets;

        public Receive_SkillArcher_Target(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startPoint = 8;
            // Layout: the 55-byte record is at 8 to 63, the count at 63 and the targets from 65.
            // For example, 2 targets are read at 65 and 103, ending at 141.
            uint dataSize = 55;
            info = new CSPACKET_ARCHER_SKILL_TARGET(Packet_Encoder.GetByte(dataSize, startPoint, _packet));
            startPoint += dataSize;

            dataSize = sizeof(UInt16);
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packet);

            startPoint += dataSize;

            lst_targets = new System.Collections.Generic.List<CSPACKET_SKILLSTRUCK>();

            dataSize = 38;
            // A count of 0 leaves lst_targets empty. Otherwise the records are read back to back
            // with no gap.
            for (int i = 0; i < count; i++)
            {
                lst_targets.Add(new CSPACKET_SKILLSTRUCK(Packet_Encoder.GetByte(dataSize, startPoint, _packet)));
                startPoint += dataSize;
            }
        }
    }
}
