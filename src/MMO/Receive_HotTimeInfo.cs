/*
 * Parses hot-time event records, each a fixed 18-byte block after the header. Receive_HotTimeInfo
 * reads one record. Receive_HotTimeInfos reads a 16-bit count and then that many consecutive
 * records.
 */
using System.Collections.Generic;

namespace MMO
{
    public class Receive_HotTimeInfo : ReceivePacket
    {
        public CSPACKET_EVENT_HOTTIME_INFO_RLT info;
        public Receive_HotTimeInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startIndex = (uint)Transport_Size.HEADER_SZIE;
            uint getByteSize = 18;
            info = new CSPACKET_EVENT_HOTTIME_INFO_RLT(Packet_Encoder.GetByte(getByteSize, startIndex, _packet));
            startIndex += getByteSize;
        }
    }

    public class Receive_HotTimeInfos : ReceivePacket
    {
        ushort count;
        public List<CSPACKET_EVENT_HOTTIME_INFO_RLT> infos;
        public Receive_HotTimeInfos(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startIndex = (uint)Transport_Size.HEADER_SZIE;
            uint getByteSize = (uint)Transport_Size.UINT16_SIZE;

            // The count is an unsigned 16-bit value, so at most 65535 records can follow.
            count = Packet_Encoder.GetUInt16(getByteSize, startIndex, _packet);
            startIndex += getByteSize;

            infos = new List<CSPACKET_EVENT_HOTTIME_INFO_RLT>();

            // Records are contiguous, so with a count of 2 they start at header+2 and header+20. A
            // count of zero leaves infos empty.
            getByteSize = 18;
            for (int i = 0; i < count; i++)
            {
                infos.Add(new CSPACKET_EVENT_HOTTIME_INFO_RLT(Packet_Encoder.GetByte(getByteSize, startIndex, _packet)));
                startIndex += getByteSize;
            }
        }
    }
}
