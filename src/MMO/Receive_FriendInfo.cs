/*
 * Decodes the full friend list reply. It holds two count-prefixed sections in fixed order:
 * accepted friends go into m_list, then pending requests go into m_listRequest. Each entry is a
 * fixed-size CSPACKET_FRIENDINFO, and a single running start_offset carries across both sections.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
    public class Receive_FriendInfo : ReceivePacket
    {
        public UInt16 nCountFriends;
        public List<CSPACKET_FRIENDINFO> m_list;

        public UInt16 nCountFriendRequest;
        public List<CSPACKET_FRIENDINFO> m_listRequest;

        public Receive_FriendInfo()
        {

        }

        public Receive_FriendInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = 2;

            nCountFriends = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = CSPACKET_FRIENDINFO._SIZE;
            m_list = new List<CSPACKET_FRIENDINFO>();
            for (int i = 0; i < nCountFriends; i++)
            {
                m_list.Add(new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet)));
                start_offset += size;
            }

            // The second count sits right after the last friend record, so its position depends on
            // the first count. With 2 friends it is read at _OFFSET+2+2*CSPACKET_FRIENDINFO._SIZE,
            // and the request records begin 2 bytes later. A zero count in either section leaves
            // that list empty.
            size = 2;
            nCountFriendRequest = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = CSPACKET_FRIENDINFO._SIZE;
            m_listRequest = new List<CSPACKET_FRIENDINFO>();
            for (int i = 0; i < nCountFriendRequest; i++)
            {
                m_listRequest.Add(new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet)));
                start_offset += size;
            }
        }
    }
}
