/*
 * Decodes the tutorial list reply: a 2-byte count after the 8-byte header, then that many 2-byte
 * ushort entries, added to listTutorial in the order they appear.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
namespace MMO
{
    /*******************************************튜토리얼 리스트 정보 응답 패킷**********************************************/
    public class Receive_Tutorial_List : ReceivePacket
    {
        public List<ushort> listTutorial; 
        /// <summary>
        /// Even the parameterless constructor creates an empty list, so listTutorial starts
        /// non-null whichever constructor runs.
        /// </summary>
        public Receive_Tutorial_List() 
        {
            listTutorial = new List<ushort>();
        }
        public Receive_Tutorial_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; 
            uint len = 2;
            ushort nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            len = 2;
            listTutorial = new List<ushort>();
            // A count of 0 yields an empty list; with a count of 3 the entries are read at offsets
            // 10, 12 and 14.
            for (int i = 0; i < nCount; i++)
            {
                listTutorial.Add(Packet_Encoder.GetUInt16(len, Offset, _packet));
                Offset += len;
            }
        }
    }
}
