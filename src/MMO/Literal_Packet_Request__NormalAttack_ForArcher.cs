/*
 * The archer's targeted normal attack is handled here. The request writes the header, position,
 * direction, skill ID and target ID in sequence into a 30-byte packetByte. The reply is one
 * 51-byte record read at offset 8.
 */
using System;

namespace MMO
{
    public class Request_Archer_NormalAttack : RequestPacket
    {
        public vector2 pos;
        public vector2 dir;
        public ushort skillID;
        public UInt32 targetID;

        public Request_Archer_NormalAttack(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _dir, ushort _skillID,
            UInt32 _targetID)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // 30 = 8 header + 8 pos + 8 dir + 2 skill ID + 4 target ID.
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

            // Each SetByteData return adds to initPass, so the writes land at offsets 0, 8, 16, 24
            // and 26.
            initPass += SetByteData(GetHeaderByte(), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(pos), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(dir), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(skillID), initPass);
            initPass += SetByteData(Packet_Encoder.GetBytes(targetID), initPass);

            return packetByte;
        }
    }

    public class Receive_Archer_NormalAttack : ReceivePacket
    {
        public CSPACKET_ARCHER_ATTACK info;

        public Receive_Archer_NormalAttack(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Fixed length 51 at offset 8, given as literals.
            info = new CSPACKET_ARCHER_ATTACK(Packet_Encoder.GetByte(51, 8, _packet));
        }
    }
}
