/*
 * Parses event button records, each a fixed 132-byte block after the header. Receive_EventButton
 * reads a single record. Receive_EventButtons reads a 16-bit count and then that many back-to-back
 * records.
 */
using System.Collections.Generic;

namespace MMO
{
    public class Receive_EventButton : ReceivePacket
    {
        public CSPACKET_EVENT_BUTTON_INFO_RLT info;
        public Receive_EventButton(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startIndex = (uint)Transport_Size.HEADER_SZIE;
            uint getByteSize = 132;
            info = new CSPACKET_EVENT_BUTTON_INFO_RLT(Packet_Encoder.GetByte(getByteSize, startIndex, _packet));
            startIndex += getByteSize;
        }
    }

    public class Receive_EventButtons : ReceivePacket
    {
        ushort count;
        public List<CSPACKET_EVENT_BUTTON_INFO_RLT> infos;
        public Receive_EventButtons(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startIndex = (uint)Transport_Size.HEADER_SZIE;
            uint getByteSize = (uint)Transport_Size.UINT16_SIZE;

            count = Packet_Encoder.GetUInt16(getByteSize, startIndex, _packet);
            startIndex += getByteSize;

            infos = new List<CSPACKET_EVENT_BUTTON_INFO_RLT>();

            getByteSize = 132;
            // With a count of 3, records are read at header+2, header+134 and header+266. A count
            // of zero leaves infos empty.
            for(int i=0;i < count; i++)
            {
                infos.Add(new CSPACKET_EVENT_BUTTON_INFO_RLT(Packet_Encoder.GetByte(getByteSize, startIndex, _packet)));
                startIndex += getByteSize;
            }
        }
    }
}
