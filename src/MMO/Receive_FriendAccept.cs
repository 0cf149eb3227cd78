/*
 * Decodes a friend-accept reply: one fixed-size CSPACKET_FRIENDINFO record sits right after the
 * header and is parsed into m_newfriend.
 */
using System;

namespace MMO
{
    public class Receive_FriendAccept : ReceivePacket
    {
        public CSPACKET_FRIENDINFO m_newfriend;

        /// <summary>
        /// Parses nothing and leaves m_newfriend at its default value.
        /// </summary>
        public Receive_FriendAccept()
        {

        }

        public Receive_FriendAccept(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_FRIENDINFO._SIZE;

            m_newfriend = new CSPACKET_FRIENDINFO(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
    }
}
