/*
 * Decodes two server packets for the restore box. The list packet reads a 16-bit count at offset 8
 * and then that many fixed-size item records from offset 10. The restore packet reads a single
 * equipment record at offset 8.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 보관 상자
    /// </summary>
    public class Receive_Inven_Equip_RestoreBox_List : ReceivePacket
    {
        public UInt16 nCount;
        public List<CSPACKET_RESTOREBOX_ITEM_INFO> list;

        public Receive_Inven_Equip_RestoreBox_List(WorldMap_SM_Protocol protocol, byte[] packet) : base(protocol, packet)
        {
            uint offset = 8;
            UInt32 size = 0;

            size = sizeof(UInt16);
            nCount = Packet_Encoder.GetUInt16(size, offset, packet);
            offset += size;

            list = new List<CSPACKET_RESTOREBOX_ITEM_INFO>();

            size = (uint)CSPACKET_RESTOREBOX_ITEM_INFO.PACKET_SIZE;
            // Record i starts at 10 + i * PACKET_SIZE. A count of 0 skips the loop and leaves an
            // empty, non-null list.
            for (Int32 i = 0; i < nCount; i++)
            {
                CSPACKET_RESTOREBOX_ITEM_INFO info = new CSPACKET_RESTOREBOX_ITEM_INFO(Packet_Encoder.GetByte(size, offset, packet));
                offset += size;

                list.Add(info);
            }
        }
    }

    /// <summary>
    /// 보관 취소
    /// </summary>
    public class Receive_Inven_Equip_Restore : ReceivePacket
    {
        public CSPACKET_EQUIPITEMINFO equipItemInfo;

        public Receive_Inven_Equip_Restore(WorldMap_SM_Protocol protocol, byte[] packet) : base(protocol, packet)
        {
            uint offset = 8;
                UInt32 size = 0;
                // The equipment record is the whole payload, taken as PACKET_SIZE bytes starting
                // right after the header.
                size = (uint)CSPACKET_EQUIPITEMINFO.PACKET_SIZE;
                equipItemInfo = new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, offset, packet));
                offset += size;
        }
    }
}
