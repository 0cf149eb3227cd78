/*
 * Builds the skill level-up request and parses the reply. The request writes the header, a type
 * byte, a 4-byte skill id and a 4-byte rune id in that order. The reply reads a type byte, the
 * 4-byte remaining skill points and one 52-byte skill record handed to CSPACKET_SKILLINFO.
 */
using UnityEngine;
using LitJson;

namespace MMO
{
    public class Request_Skill_LevelUp : RequestPacket
    {
        public byte type;
        public uint skill_id;
        public uint rune_id;

        public Request_Skill_LevelUp(WorldMap_CM_Protocol _protocol, int _type, int _skill_id, int _rune_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 1 type + 4 skill_id + 4 rune_id = 17.
            header.m_size = 17;

            type = (byte)_type;
            skill_id = (uint)_skill_id;
            rune_id = (uint)_rune_id;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(type, size);
            size += SetByteData(Packet_Encoder.GetBytes(skill_id), size);
            size += SetByteData(Packet_Encoder.GetBytes(rune_id), size);

            return packetByte;
        }
    }
    public class Receive_Skill_LevelUp : ReceivePacket
    {
        public byte type;
        public uint skill_point;
        public CSPACKET_SKILLINFO skill_info;

        public Receive_Skill_LevelUp(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 1;
            // This single-byte read takes no size argument, so offset is advanced by 1 by hand
            // afterwards.
            type = Packet_Encoder.GetByte(offset, _bytes);
            offset += size;

            size = 4;
            skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            // The skill record starts at offset 13, after the type byte and skill points.
            size = 52;
            skill_info = new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
