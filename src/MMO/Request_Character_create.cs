/*
 * Sends a new character request: the character value and then the nickname encoded as UTF-16 into
 * a fixed 34-byte field.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Character_create : RequestPacket
    {
        public CSPACKET_CHARACTER_MAKE_INFO snifo;


        public Request_Character_create(WorldMap_CM_Protocol _protocol,CSPACKET_CHARACTER_MAKE_INFO data)
        {
            header.m_message = (uint)_protocol;
            // 8 header bytes, 4 for nCharacter, and 34 for 17 UTF-16 code units of nickname.
            header.m_size = 8 + 4 + (34);

            packetByte = new byte[header.m_size];
            snifo = data;

            protocol = _protocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(snifo.nCharacter), offset);

            // In C#, sizeof(char) is 2, so count is 34. A name shorter than 17 code units leaves
            // zero bytes after it. A longer name does not fit, and Encoding.GetBytes throws when
            // the destination is too small.
            int count = 17 * sizeof(char);
            byte[] byte_name = new byte[count];
            System.Text.Encoding.Unicode.GetBytes(snifo.wstrNickName, 0, snifo.wstrNickName.Length, byte_name, 0);

            offset += SetByteData(byte_name, offset);

            return packetByte;
        }
    }
}
