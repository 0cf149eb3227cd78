/*
 * Decodes event progress messages by walking one byte offset forward from the end of the header,
 * reading a 16-bit count before each list and then that many records. Receive_Event_Info reads
 * three lists in a fixed order: 18-byte attendance records, attendance mission records that each
 * start with a 32-bit length, and 13-byte mission records. Receive_Event_ChangeInfo reads a single
 * list of 13-byte records. Receive_Event_Serverkill_Info reads an event ID and a server kill count
 * before a list of 42-byte records. Each section starts where the previous one ends, so the read
 * order here must match the sender's layout exactly.
 */
using System.Collections.Generic;
using MMO;
namespace MMO
{
    public class Receive_Event_Info : ReceivePacket
    {
        private ushort count_eventAttend;
        public List<CSPACKET_EVENT_ATTEND> lst_eventAttend;
        private ushort count_eventMission;
        public List<CSPACKET_EVENT_ATTEND_MISSION> lst_eventMission;
        private ushort count_eventCommon;
        public List<CSPACKET_EVENT_MISSION> lst_eventCommon;
        public Receive_Event_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint _startByte = (uint)Transport_Size.HEADER_SZIE; //시작바이트
            uint _byteSize = (uint)Transport_Size.UINT16_SIZE;
            

            count_eventAttend = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventAttend = new List<CSPACKET_EVENT_ATTEND>();
            for (int i = 0; i < count_eventAttend; i++)
            {
                // Attendance entries have a fixed size of 18 bytes, so with a count of 2 the
                // mission count is read at header+2+36.
                _byteSize = 18;
                lst_eventAttend.Add(new CSPACKET_EVENT_ATTEND(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }

            // The loop left _byteSize at the record size, so it is reset to the count width before
            // the next count is read.
            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_eventMission = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventMission = new List<CSPACKET_EVENT_ATTEND_MISSION>();
            for (int i = 0; i < count_eventMission; i++)
            {
                // Mission entries vary in length: a 32-bit prefix gives the byte length of the
                // record that follows. For example, a prefix of 20 consumes 4+20 = 24 bytes for
                // that entry.
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                uint eventMission = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                _byteSize = eventMission;
                lst_eventMission.Add(new CSPACKET_EVENT_ATTEND_MISSION(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }

            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_eventCommon = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventCommon = new List<CSPACKET_EVENT_MISSION>();
            for (int i = 0; i < count_eventCommon; i++)
            {
                _byteSize = 13;
                lst_eventCommon.Add(new CSPACKET_EVENT_MISSION(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }

        }
    }
    public class Receive_Event_ChangeInfo : ReceivePacket
    {
        private ushort count_eventMission;
        public List<CSPACKET_EVENT_MISSION> lst_eventMission;
        public Receive_Event_ChangeInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint _startByte = (uint)Transport_Size.HEADER_SZIE; //시작바이트
            uint _byteSize = (uint)Transport_Size.UINT16_SIZE;
            // A count of zero yields an empty list and no further reads.
            count_eventMission = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventMission = new List<CSPACKET_EVENT_MISSION>();
            for (int i = 0; i < count_eventMission; i++)
            {
                _byteSize = 13;
                lst_eventMission.Add(new CSPACKET_EVENT_MISSION(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }
        }
    }
    public class Receive_Event_Serverkill_Info : ReceivePacket
    {
        public uint eventID;
        public uint killcount_server;
        private ushort count_eventMission;
        public List<CSPACKET_EVENT_SERVERKILL_INFO> lst_eventMission;
        public Receive_Event_Serverkill_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint _startByte = (uint)Transport_Size.HEADER_SZIE; //시작바이트
            uint _byteSize = (uint)Transport_Size.UINT32_SIZE;
            // Two 32-bit values come before the list, so the list count sits at header+8.
            eventID = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            _byteSize = (uint)Transport_Size.UINT32_SIZE;
            killcount_server = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_eventMission = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventMission = new List<CSPACKET_EVENT_SERVERKILL_INFO>();
            for(int i = 0; i < count_eventMission; i++)
            {
                // Each server kill record is a fixed 42-byte block.
                _byteSize = 42;
                lst_eventMission.Add(new CSPACKET_EVENT_SERVERKILL_INFO( Packet_Encoder.GetByte( _byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }
        }
    }
}
