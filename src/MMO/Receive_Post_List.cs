/*
 * Parses a mailbox page: a 2-byte count and that many CSPACKET_POST_INFO records, then a second
 * 2-byte count with CSPACKET_POST_NEW_INFO records, then three 1-byte flags. All reads share one
 * index passed by ref, so each record constructor must consume exactly its own bytes, or every
 * later field shifts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Post_List : ReceivePacket
    {
        public ushort nCount = 0;
        public List<CSPACKET_POST_INFO> listPost;

        public ushort nSize;
        public List<CSPACKET_POST_NEW_INFO> lstNewPost;

        public bool nExistReward; // 미수령 보상 건수
        public bool nExistPaid; // 미확인 유료 보상 건수
        public bool nExistMessage; // 확인을 안 한 건 수
        public Receive_Post_List(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            uint index = 8;
            // No index += follows any of these reads, so parsing relies on the ref overloads
            // advancing index past what they read.
            nCount = Packet_Encoder.GetUInt16(ref index, _packetByte);

            listPost = new List<CSPACKET_POST_INFO>();
            for (var i = 0; i < nCount; i++)
            {
                listPost.Add(new CSPACKET_POST_INFO(ref index, _packetByte));
            }

            //신규 우편 리스트 추가
            nSize = Packet_Encoder.GetUInt16(ref index, _packetByte);

            lstNewPost = new List<CSPACKET_POST_NEW_INFO>();
            for (var i = 0; i < nSize; i++)
            {
                lstNewPost.Add(new CSPACKET_POST_NEW_INFO(ref index, _packetByte));
            }

            // The three flags come after both lists, so their offsets depend on the total size of
            // all the records.
            nExistReward = Packet_Encoder.GetBool(ref index, _packetByte);
            nExistPaid = Packet_Encoder.GetBool(ref index, _packetByte);
            nExistMessage = Packet_Encoder.GetBool(ref index, _packetByte);
        }
    }
}
