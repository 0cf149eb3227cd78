/*
 * Decodes a friend-reject reply: one fixed-size CSPACKET_FRIENDINFO record right after the header
 * is parsed into m_delFriendRequest.
 */
using System;

namespace MMO
{
    public class Receive_FriendReject : ReceivePacket
    {
        public CSPACKET_FRIENDINFO m_delFriendRequest;

        /// <summary>
        /// Parses nothing and leaves m_delFriendRequest at its default value.
        /// </summary>
        public Receive_FriendReject()
        {

        }

        public Receive_FriendReject(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_FRIENDINFO._SIZE;

            m_delFriendRequest = new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
    }
}
