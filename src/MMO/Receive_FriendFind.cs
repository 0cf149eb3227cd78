/*
 * Decodes a friend search reply: a 2-byte count, then that many fixed-size CSPACKET_FRIENDINFO
 * records packed back to back, collected into m_list in arrival order.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
    public class Receive_FriendFind : ReceivePacket
    {
        public UInt16 nCountFriends;
        public List<CSPACKET_FRIENDINFO> m_list;

        public Receive_FriendFind()
        {

        }

        public Receive_FriendFind(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = 2;

            nCountFriends = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = CSPACKET_FRIENDINFO._SIZE;
            m_list = new List<CSPACKET_FRIENDINFO>();
            // A count of 0 leaves m_list empty but not null. With a count of 3, the records start
            // at _OFFSET+2, _OFFSET+2+_SIZE and _OFFSET+2+2*_SIZE.
            for (int i = 0; i < nCountFriends; i++)
            {
                m_list.Add( new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet)) );
                start_offset += size;
            }
        }
    }
}
