/*
 * Decodes a server reply whose body is one fixed 3-byte record, read right after the 8-byte header
 * into sInfo.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*************************************준비중인 자유스테이지 정보 응답 패킷**********************************************/

    public class Receive_Game_Freeuse_Info : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_FREEUSE_INFO sInfo;
        public Receive_Game_Freeuse_Info() { }
        public Receive_Game_Freeuse_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Skips the 8-byte header; the body has no count or list, only the single 3-byte
            // block.
            uint Offset = 8; 
            uint len = 3;
            sInfo = new CSPACKET_SINGLE_DUNGEON_FREEUSE_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
        }
    }
}
