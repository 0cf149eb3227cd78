/*
 * Sends a body-less dungeon resurrection request and decodes the reply, whose only content is a
 * fixed 16-byte result record after the 8-byte header.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*****************************************던젼 부활 요청 패킷**********************************************/
    public class Request_Dungeon_Resurrection : RequestPacket
    {
        public Request_Dungeon_Resurrection(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = (uint)_protocol; header.m_size = 8; packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            // PacketEncoder writes into the packetByte allocated in the constructor and returns
            // that same array, so each call rewrites the same buffer.
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            return packetByte;
        }
    }
    /*************************************던젼 부활 응답 패킷***********************************************/

    public class Receive_Dungeon_Resurrection : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_RESURRECTION_RESULT sInfo;
        public Receive_Dungeon_Resurrection() { }
        public Receive_Dungeon_Resurrection(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // The header occupies bytes 0 to 7, so the result record spans bytes 8 to 23.
            uint Offset = 8;
            uint len = 16;
            sInfo = new CSPACKET_SINGLE_DUNGEON_RESURRECTION_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
        }
    }
}
