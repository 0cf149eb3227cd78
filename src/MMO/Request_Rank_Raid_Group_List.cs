/*
 * Requests the raid-group ranking for one group and parses the reply. The request stores the group
 * ID as a byte and writes it after the header through the ushort overload. The reply begins with a
 * 1-byte group ID, then a 110-byte record in sMyInfo, a 2-byte count and that many 110-byte rank
 * records.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;


namespace MMO
{
    /*******************************************공격대 원정대 정보 요청 패킷 수동 구현**********************************************/
    public class Request_Rank_Raid_Group_List : RequestPacket
    {
        byte nGroupId;
        public Request_Rank_Raid_Group_List(WorldMap_CM_Protocol _protocol, int GroupId)
        {
            header.m_message = (uint)_protocol; header.m_size = 9; packetByte = new byte[header.m_size];
            // In the default unchecked context the cast keeps only the low 8 bits, so 300 becomes
            // 44.
            nGroupId = (byte)GroupId;
        }
        public override byte[] PacketEncoder()
        {
            int Offset = 0;
            Offset += SetByteData(GetHeaderByte(), Offset);
            Offset += SetByteData(Packet_Encoder.GetBytes((ushort)nGroupId), Offset);
            return packetByte;
        }
    }

    /*********************************************공격대 원정대 정보 응답 패킷***********************************************/
    public class Receive_Rank_Raid_Group_List : ReceivePacket
    {
        public byte nGroupId;
        public CSPACKET_RANK_CHARACTER_INFO sMyInfo;
        
        public ushort nCount;
        public List<CSPACKET_RANK_CHARACTER_INFO> listRank;
        public Receive_Rank_Raid_Group_List() { }
        public Receive_Rank_Raid_Group_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint Offset = 8; uint len = 1;
            // This read uses the GetByte overload that takes no length, so Offset is advanced by
            // the len of 1 set beside it.
            nGroupId = Packet_Encoder.GetByte(Offset, _packet); Offset += len;

            len = 110;
            sMyInfo = new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(len, Offset, _packet));
            Offset += len;
            len = 2;
            // The count is read at 127 (8 + 1 + 110), so the rank records start at 129.
            nCount = Packet_Encoder.GetUInt16(len, Offset, _packet); Offset += len;
            listRank = new List<CSPACKET_RANK_CHARACTER_INFO>();
            
            len = 110;
            for (int i = 0; i < nCount; i++)
            {
                listRank.Add(new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(len, Offset, _packet)));
                Offset += len;
            }
        }
    }
}
