/*
 * Requests the free-battle ranking with a header-only packet. The reply is parsed into a leading
 * 110-byte record in sMyInfo, then a 2-byte count and that many 110-byte rank records in listRank.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /**********************************************자유대련 정보 요청 패킷 수동 구현**********************************************/
    public class Request_Rank_Freebattle_List : RequestPacket
    {
        public Request_Rank_Freebattle_List(WorldMap_CM_Protocol _protocol)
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

    /*********************************************자유대련 정보 응답 패킷***********************************************/
    public class Receive_Rank_Freebattle_List : ReceivePacket
    {
        public CSPACKET_RANK_CHARACTER_INFO sMyInfo;
        /// <summary>
        /// The number of records in listRank, as read from the packet.
        /// </summary>
        public ushort nCount;
        public List<CSPACKET_RANK_CHARACTER_INFO> listRank;
        public Receive_Rank_Freebattle_List() { }
        public Receive_Rank_Freebattle_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Example: the count is at 118 (8 + 110), and 3 entries occupy 120 to 449.
            uint Offset = 8; 

            uint len = 110;
            sMyInfo = new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            listRank = new List<CSPACKET_RANK_CHARACTER_INFO>();

            len = 110;
            // sMyInfo and every list entry use the same record type and the same 110-byte length.
            for (int i = 0; i < nCount; i++)
            {
                listRank.Add(new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
