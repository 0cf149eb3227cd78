/*
 * Provides a body-less request for free-use stage init and decodes the reply, a single 18-byte
 * result record placed after the 8-byte header. The request buffer is exactly the header, which
 * PacketEncoder writes into the array created in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*****************************************준비중인 자유스테이지 보상 지급 요청 패킷**********************************************/
    public class Request_Game_Freeuse_Init : RequestPacket
    {
        public Request_Game_Freeuse_Init(WorldMap_CM_Protocol _protocol)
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
    /***************************************준비중인 자유스테이지 보상 지급 응답 패킷***********************************************/

    public class Receive_Game_Freeuse_Init : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_FREEUSE_INIT_RESULT sInfo;
        public Receive_Game_Freeuse_Init() { }
        public Receive_Game_Freeuse_Init(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; 
            // Nothing follows the 18-byte record, so the reply spans at least 26 bytes.
            uint len = 18;
            sInfo = new CSPACKET_SINGLE_DUNGEON_FREEUSE_INIT_RESULT(Packet_Encoder.GetByte(len, Offset, _packet));
        }
    }
}
