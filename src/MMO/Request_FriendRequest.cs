/*
 * Builds a friend request whose payload is a fixed 34-byte nickname field after the header, filled
 * with the name in UTF-16 little-endian.
 */
using System;

namespace MMO
{
    public class Request_FriendRequest : RequestPacket
    {
        public string nickName;

        public Request_FriendRequest(WorldMap_CM_Protocol _protocol, string _nickName)
        {
            protocol = _protocol;
            header.m_message = (UInt32)_protocol;
            header.m_size = RequestPacket._OFFSET + 34;

            nickName = _nickName;

            packetByte = new Byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);

            int _size = 34;
            byte[] _byte = new byte[_size];
            // Each character takes 2 bytes, so up to 17 fit. "Ann" uses 6 bytes and the rest stay
            // zero; a longer name makes GetBytes throw.
            System.Text.Encoding.Unicode.GetBytes(nickName, 0, nickName.Length, _byte, 0);
            offset += SetByteData(_byte, offset);

            return packetByte;
        }
    }
}
