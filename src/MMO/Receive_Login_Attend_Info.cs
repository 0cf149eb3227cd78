/*
 * Decodes login attendance info: one byte flag and then two ushort counters, placed back to back
 * after the header.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Login_Attend_Info : ReceivePacket
    {
        public byte nFirst;
        public ushort nAttendNormal;
        public ushort nAttendContinue;

        public Receive_Login_Attend_Info() : base()
        {
  
        }
        public Receive_Login_Attend_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;

            uint size = sizeof(byte);

            // The byte is at offset 8, so the first ushort starts at 9 and the second at 11. The
            // body ends at byte 13.
            nFirst = Packet_Encoder.GetByte(offset, _packet); offset += size;

            size = sizeof(ushort);
            
            nAttendNormal = Packet_Encoder.GetUInt16(size, offset, _packet); offset += size;
            nAttendContinue = Packet_Encoder.GetUInt16(size, offset, _packet); offset += size;

            
            protocol = _protocol;
        }
    }
}
