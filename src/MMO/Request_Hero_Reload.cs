/*
 * Builds a 9-byte request: the 8-byte header followed by one reload type byte at offset 8.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Hero_Reload : RequestPacket
    {
        public byte reload_type;
        public Request_Hero_Reload(WorldMap_CM_Protocol _protocol, int _reload_type)
        {
            /*
            * 1 : 몬스터 존에서 던전으로 이동
            * 2 : 던전중 사망
            * 3 : 던전 클리어 실패
            * 4 : MainCity 에서 사망
            */

            header.m_message = (uint)_protocol;
            header.m_size = 9;//Header 4 + 1
            // The int argument is narrowed to a byte, so only 0 to 255 survive unchanged; 256
            // would be sent as 0.
            reload_type = (byte)_reload_type;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(reload_type, index);

            return packetByte;
        }
    }
}
