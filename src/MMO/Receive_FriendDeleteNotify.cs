/*
 * Decodes a friend-delete notification: one fixed-size CSPACKET_FRIENDINFO record right after the
 * header is parsed into m_delFriend.
 */
using System;

namespace MMO
{
    public class Receive_FriendDeleteNotify : ReceivePacket
    {
        public CSPACKET_FRIENDINFO m_delFriend;

        /// <summary>
        /// Parses nothing and leaves m_delFriend at its default value.
        /// </summary>
        public Receive_FriendDeleteNotify()
        {

        }

        public Receive_FriendDeleteNotify(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_FRIENDINFO._SIZE;

            m_delFriend = new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
    }
}
