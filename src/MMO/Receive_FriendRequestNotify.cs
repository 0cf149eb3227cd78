/*
 * Decodes a friend-request notification: one fixed-size CSPACKET_FRIENDINFO record right after the
 * header is parsed into m_newfriend.
 */
using System;

namespace MMO
{
    public class Receive_FriendRequestNotify : ReceivePacket
    {
        public CSPACKET_FRIENDINFO m_newfriend;

        /// <summary>
        /// Parses nothing and leaves m_newfriend at its default value.
        /// </summary>
        public Receive_FriendRequestNotify()
        {

        }

        public Receive_FriendRequestNotify(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_FRIENDINFO._SIZE;

            m_newfriend = new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
    }
}
