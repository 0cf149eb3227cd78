/*
 * Decodes a party member HP update: an 8-byte partyUserKey, then the current HP and MaxHP as
 * 4-byte values. That is 16 payload bytes, read in that order from right after the header.
 */
using System;

namespace MMO
{
    public class Receive_Party_Member_HP_Changed : ReceivePacket
    {
        public UInt64 partyUserKey;
        public UInt32 HP;
        public UInt32 MaxHP;
        public Receive_Party_Member_HP_Changed(WorldMap_SM_Protocol _protocol, Byte[] _packetByte) : base(_protocol, _packetByte)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = sizeof(UInt64);

            partyUserKey = Packet_Encoder.GetUInt64(size, start_offset, _packetByte);
            start_offset += size;

            // HP starts at _OFFSET+8 and MaxHP at _OFFSET+12.
            size = sizeof(UInt32);
            HP = Packet_Encoder.GetUInt32(size, start_offset, _packetByte);
            start_offset += size;

            size = sizeof(UInt32);
            MaxHP = Packet_Encoder.GetUInt32(size, start_offset, _packetByte);
            start_offset += size;
        }
    }
}
