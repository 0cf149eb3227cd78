/*
 * Saves a tutorial number to the server and reads a number back from the reply. The 10-byte
 * request is the header plus nTutorialNum as a 2-byte ushort; the reply holds a ushort right after
 * its 8-byte header.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*******************************************튜토리얼 저장하기 요청 패킷**********************************************/
    public class Request_Tutorial_Save : RequestPacket
    {
        //튜토리얼이 끝난 퀘스트 번호
        public ushort nTutorialNum;
        public Request_Tutorial_Save(WorldMap_CM_Protocol _protocol, int _tutorialNum)
        {
            header.m_message = (uint)_protocol; header.m_size = 10; packetByte = new byte[header.m_size];
            // In the default unchecked context the cast keeps the low 16 bits, so 70000 becomes
            // 4464.
            nTutorialNum = (ushort)_tutorialNum;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes(nTutorialNum), Offset);
            return packetByte;
        }
    }
    /*********************************************튜토리얼 저장하기 응답 패킷***********************************************/
    
    public class Receive_Tutorial_Save : ReceivePacket
    {
        //튜토리얼이 끝난 퀘스트 번호
        public ushort nTutorialNum;
        public Receive_Tutorial_Save() 
        {
            // Unlike the other parsers' parameterless constructors, this one sets its field
            // explicitly, to 0.
            nTutorialNum = 0;
        }
        public Receive_Tutorial_Save(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; 
            uint len = 2;
            // The value is read at offset 8, directly after the header, and nothing follows it.
            nTutorialNum = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
        }
    }
}
