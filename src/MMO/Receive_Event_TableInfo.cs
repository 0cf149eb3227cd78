/*
 * Decodes an event table message whose body after the header is compressed. It copies the bytes
 * past the header, passes them to CommonMethod.ZLibDecompress, and parses the result from offset
 * 0. The decompressed data holds five lists in a fixed order: events, 7-day attendance, 7-day
 * attendance missions, event missions and common info. Each list is a 16-bit count followed by
 * that many records, and each record starts with a 32-bit byte length. Every read advances a
 * single offset, so a wrong length in any record shifts every later field.
 */
using System;
using System.Collections.Generic;
using MMO;
namespace MMO
{
    public class Receive_Event_TableInfo : ReceivePacket
    {
        private ushort count_event;
        public List<CSPACKET_TABLE_EVENT_LIST> lst_event;
        private ushort count_attend;
        public List<CSPACKET_TABLE_EVENT_ATTEND_7DAY> lst_attend;
        private ushort count_attendMission;
        public List<CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY> lst_attendMission;
        private ushort count_eventMission;
        public List<CSPACKET_TABLE_EVENT_MISSION_LIST> lst_eventMission;
        private ushort count_eventCommon;
        public List<CSPACKET_TABLE_EVENT_COMMON_INFO> lst_eventCommon;
        public Receive_Event_TableInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint _startByte = (uint)Transport_Size.HEADER_SZIE; //시작바이트
            uint _byteSize = (uint)Transport_Size.UINT16_SIZE;

            // The copy leaves out the header, so for a packet of N bytes, N minus the header size
            // bytes go to decompression.
            byte[] zByte = new byte[_packetByte.Length - _startByte];
            Array.Copy(_packetByte, _startByte, zByte, 0, _packetByte.Length - _startByte);
            // _packetByte is rebound to the decompressed buffer, so every read below indexes into
            // it and not into the received packet.
            _packetByte = CommonMethod.ZLibDecompress(zByte);

            // Offsets restart at zero because the decompressed buffer has no header. _byteSize
            // still holds the 16-bit width set above, and the first count read relies on that.
            _startByte = 0;
            

            count_event = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_event = new List<CSPACKET_TABLE_EVENT_LIST>();
            for (int i = 0; i < count_event; i++)
            {
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                // Example: a count of 2 with record lengths 10 and 20 moves the offset 0, 2, 6,
                // 16, 20, 40, so the next count is read at 40.
                uint eventByteSize = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                _byteSize = eventByteSize;
                lst_event.Add(new CSPACKET_TABLE_EVENT_LIST(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }
            
            // Reset to the count width because the loop left _byteSize at the last record length.
            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_attend = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_attend = new List<CSPACKET_TABLE_EVENT_ATTEND_7DAY>();
            for (int i = 0; i < count_attend; i++)
            {
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                uint attendByteSize = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                _byteSize = attendByteSize;
                lst_attend.Add(new CSPACKET_TABLE_EVENT_ATTEND_7DAY(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }

            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_attendMission = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_attendMission = new List<CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY>();
            for (int i = 0; i < count_attendMission; i++)
            {
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                uint attendMissionByteSize = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                _byteSize = attendMissionByteSize;
                lst_attendMission.Add(new CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }

            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_eventMission = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventMission = new List<CSPACKET_TABLE_EVENT_MISSION_LIST>();
            for (int i = 0; i < count_eventMission; i++)
            {
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                uint eventMissionByteSize = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                _byteSize = eventMissionByteSize;
                lst_eventMission.Add(new CSPACKET_TABLE_EVENT_MISSION_LIST(Packet_Encoder.GetByte(_byteSize, _startByte, _packetByte)));
                _startByte += _byteSize;
            }
            _byteSize = (uint)Transport_Size.UINT16_SIZE;
            count_eventCommon = Packet_Encoder.GetUInt16(_byteSize, _startByte, _packetByte);
            _startByte += _byteSize;

            lst_eventCommon = new List<CSPACKET_TABLE_EVENT_COMMON_INFO>();
            for (int i = 0; i < count_eventCommon; i++)
            {
                _byteSize = (uint)Transport_Size.UINT32_SIZE;
                uint eventCommonByteSize = Packet_Encoder.GetUInt32(_byteSize, _startByte, _packetByte);
                _startByte += _byteSize;

                // This loop passes the record length directly instead of copying it into
                // _byteSize; the offset advances the same way.
                lst_eventCommon.Add(new CSPACKET_TABLE_EVENT_COMMON_INFO(Packet_Encoder.GetByte(eventCommonByteSize, _startByte, _packetByte)));
                _startByte += eventCommonByteSize;
            }

        }
    }
}
