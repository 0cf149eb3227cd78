/*
 * Decodes six server packets about hero buffs and special buffs, each reading from offset 8, just
 * past the header, into public fields. The two info packets read a 16-bit count and then that many
 * fixed-size records, stepping the offset by the record's PACKET_SIZE. The add packets read one
 * such record, and the delete packets read one 16-bit id. The record constructors receive the raw
 * bytes taken from the packet and do the field-level decoding themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MMO
{
    /// <summary>
    /// 버프 정보 리스트 얻기
    /// </summary>
    public class Receive_Hero_Buff_Info : ReceivePacket
    {
        public ushort count;
        public List<CSPACKET_BUFFINFO> lst_buffInfo;

        public Receive_Hero_Buff_Info(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            UInt32 offset = 8;
            UInt32 size = 0;

            size = 2;
            // The count comes from offset 8 and records start at offset 10, so record i begins at
            // 10 + i * PACKET_SIZE. The packet must be at least 10 + count * PACKET_SIZE bytes
            // long for every read to fall inside it.
            count = Packet_Encoder.GetUInt16(size, offset, _bytes);
            offset += size;

            // A count of 0 skips the loop and leaves an empty, non-null list.
            lst_buffInfo = new List<CSPACKET_BUFFINFO>();
            size = (uint)CSPACKET_BUFFINFO.PACKET_SIZE;
            for (int i = 0; i < count; ++i)
            {
                lst_buffInfo.Add(new CSPACKET_BUFFINFO(Packet_Encoder.GetByte(size, offset, _bytes)));
                offset += size;
            }
        }
    }

    /// <summary>
    /// 버프 획득
    /// </summary>
    public class Receive_Hero_Buff : ReceivePacket
    {
        public CSPACKET_BUFFINFO buffInfo;

        public Receive_Hero_Buff(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            UInt32 size = 0;

            size = (uint)CSPACKET_BUFFINFO.PACKET_SIZE;
            // The single buff record starts at offset 8, so the packet must be at least 8 +
            // PACKET_SIZE bytes.
            buffInfo = new CSPACKET_BUFFINFO(Packet_Encoder.GetByte(size, offset, _packet));
            offset += size;
        }
    }

    // 버프 삭제
    public class Receive_Hero_Buff_Del : ReceivePacket
    {
        public ushort buffID;
        public Receive_Hero_Buff_Del(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            buffID = Packet_Encoder.GetUInt16(ref offset, _packet);
        }
    }

    /// <summary>
    /// SpecialBuff 정보 리스트 얻기
    /// </summary>
    public class Receive_Hero_SpecialBuff_Infos : ReceivePacket
    {
        public ushort count;
        public List<CSPACKET_SPECIALBUFFINFO> listBuffs;
        public Receive_Hero_SpecialBuff_Infos(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            UInt32 size = 0;

            size = 2;
            // Same layout as the regular buff list: a 16-bit count at offset 8, then special-buff
            // record i at 10 + i * PACKET_SIZE.
            count = Packet_Encoder.GetUInt16(size, offset, _packet);
            offset += size;

            listBuffs = new List<CSPACKET_SPECIALBUFFINFO>();
            size = (uint)CSPACKET_SPECIALBUFFINFO.PACKET_SIZE;
            for ( int i = 0; i < count; i++)
            {
                listBuffs.Add(new CSPACKET_SPECIALBUFFINFO(Packet_Encoder.GetByte(size, offset, _packet)));
                offset += size;
            }
        }
    }

    /// <summary>
    /// SpecialBuff 추가
    /// </summary>
    public class Receive_Hero_SpecialBuff_Add : ReceivePacket
    {
        public CSPACKET_SPECIALBUFFINFO info;

        public Receive_Hero_SpecialBuff_Add(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            UInt32 size = 0;

            size = (uint)CSPACKET_SPECIALBUFFINFO.PACKET_SIZE;
            info = new CSPACKET_SPECIALBUFFINFO(Packet_Encoder.GetByte(size, offset, _packet));
            offset += size;
        }
    }

    /// <summary>
    /// SpecialBuff 삭제
    /// </summary>
    public class Receive_Hero_SpecialBuff_Delete : ReceivePacket
    {
        public ushort buffId;
        public Receive_Hero_SpecialBuff_Delete(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            buffId = Packet_Encoder.GetUInt16(ref offset, _packet);
        }
    }
}
