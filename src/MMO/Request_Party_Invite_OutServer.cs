/*
 * Builds a 42-byte invite by nickname: the 8-byte header followed by a 34-byte UTF-16 name field.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_Invite_OutServer : RequestPacket
    {
        public string nickName;//32 | 유니코드
        public Request_Party_Invite_OutServer(WorldMap_CM_Protocol _protocol, string _nickName)
        {
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            header.m_size = 42;//Header 4 + 32 + 2 | 유니코드 size = 34
            nickName = _nickName;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);

            int size = 34;
            byte[] temp = new byte[size];

            // Encodes the name as UTF-16 little-endian into a zeroed 34-byte buffer. A name of up
            // to 17 code units fits, with zero padding after it; a longer name makes GetBytes
            // throw.
            System.Text.Encoding.Unicode.GetBytes(nickName, 0, nickName.Length, temp, 0);
            
            index += SetByteData(temp, index);
            return packetByte;
        }
    }
}
