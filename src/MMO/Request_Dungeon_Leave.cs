/*
 * Builds the dungeon-leave request, which has no body: packetByte is sized to the 8-byte header
 * alone, and PacketEncoder fills it with GetHeaderByte's output and returns that same array.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*****************************************던젼 나가기 요청 패킷**********************************************/
    public class Request_Dungeon_Leave : RequestPacket
    {
        public Request_Dungeon_Leave(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = (uint)_protocol; header.m_size = 8; packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            return packetByte;
        }
    }
}
