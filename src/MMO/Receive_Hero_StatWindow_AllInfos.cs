/*
 * Decodes the stat-window reply. It starts with a fixed CSPACKET_HERO_STATWINDOW_ALLINFO block,
 * then four count-prefixed lists of fixed-size CSPACKET_STATUS_INFO records in the order item,
 * skill-trans, etc and buff. Every list has the same layout, a 2-byte count followed by that many
 * records. Each section begins exactly where the previous one ended, so one running start_offset
 * carries through all five parts, and the data buffer is reused for each slice.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
    public class Receive_Hero_StatWindow_AllInfos : ReceivePacket
    {
        public CSPACKET_HERO_STATWINDOW_ALLINFO info;
        public List<CSPACKET_STATUS_INFO> listItem;
        public List<CSPACKET_STATUS_INFO> listSkillTrans;
        public List<CSPACKET_STATUS_INFO> listEtc;
        public List<CSPACKET_STATUS_INFO> listBuff;

        public Receive_Hero_StatWindow_AllInfos(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
        {
            uint start_offset = 8;
            uint size = CSPACKET_HERO_STATWINDOW_ALLINFO._SIZE;

            byte[] data = Packet_Encoder.GetByte(size, start_offset, _bytes);
            info = new CSPACKET_HERO_STATWINDOW_ALLINFO(data);
            start_offset += size;

            // Example with info block size B and record size R, and counts 2, 0, 1, 0. The item
            // count is at 8+B and the skill-trans count at 8+B+2+2R. The etc count comes 2 bytes
            // later, and the buff count is at 8+B+6+3R. A zero count still uses its 2 bytes and
            // yields an empty list.
            size = 2;
            int count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
            start_offset += size;
            size = CSPACKET_STATUS_INFO._SIZE;
            listItem = new List<CSPACKET_STATUS_INFO>();
            // The count is read as unsigned 16-bit, so each list holds at most 65535 records.
            for (int i = 0; i < count; i++)
            {
                data = Packet_Encoder.GetByte(size, start_offset, _bytes);
                listItem.Add(new CSPACKET_STATUS_INFO(data));
                start_offset += size;
            }

            size = 2;
            count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
            start_offset += size;
            size = CSPACKET_STATUS_INFO._SIZE;
            listSkillTrans = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < count; i++)
            {
                data = Packet_Encoder.GetByte(size, start_offset, _bytes);
                listSkillTrans.Add(new CSPACKET_STATUS_INFO(data));
                start_offset += size;
            }

            size = 2;
            count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
            start_offset += size;
            size = CSPACKET_STATUS_INFO._SIZE;
            listEtc = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < count; i++)
            {
                data = Packet_Encoder.GetByte(size, start_offset, _bytes);
                listEtc.Add(new CSPACKET_STATUS_INFO(data));
                start_offset += size;
            }

            size = 2;
            count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
            start_offset += size;
            size = CSPACKET_STATUS_INFO._SIZE;
            listBuff = new List<CSPACKET_STATUS_INFO>();
            for (int i = 0; i < count; i++)
            {
                data = Packet_Encoder.GetByte(size, start_offset, _bytes);
                listBuff.Add(new CSPACKET_STATUS_INFO(data));

                start_offset += size;
            }
        }

    }
}
