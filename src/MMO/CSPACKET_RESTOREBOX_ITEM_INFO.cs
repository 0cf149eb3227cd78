/*
 * Decodes a 24-byte restore-box item record: guid, item code, four single-byte attributes and an
 * 8-byte expiry value. Two constructors share this layout. One reads a buffer that starts at the
 * record, using a local offset. The other reads from an offset the caller passes by ref and leaves
 * it just past the record, so consecutive records can be decoded from one buffer.
 */
using System;

namespace MMO
{
    //------------------------------------------------------------------------
    /* 복구 상자 아이템 정보 */
    public struct CSPACKET_RESTOREBOX_ITEM_INFO
    {
        public const int PACKET_SIZE = (int)PacketSize.SIZE_RESTOREBOX_ITEM_INFO; // 8 + 4 + 1 + 1 + 1 + 1 + 8
        public UInt64       itemGuid;               /* 아이템 GUID */
        public UInt32       itemCode;               /* 아이템 디비 번호 */
        public byte         qualityGrade;           /* 품질 등급 */
        public byte         itemLevel;              /* 아이템 레벨 */
        public byte         enchantLevel;           /* 강화 수치 (장비 이외는 사용하지 않음) */
        public byte         belong;                 /* 귀속 타입 eITEM_BELONG */
        public UInt64       expireDate;                  /* 유효기간 */

        public CSPACKET_RESTOREBOX_ITEM_INFO( byte[] packet )
        {
            UInt32 point = 0;

            UInt32 size = 8;
            itemGuid = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;

            size = 4;
            itemCode = Packet_Encoder.GetUInt32( size, point, packet );
            point += size;

            size = 1;
            // Single-byte fields use the two-argument GetByte, which reads the byte at point;
            // offsets run 12, 13, 14 and 15.
            qualityGrade = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 1;
            itemLevel = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 1;
            enchantLevel = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 1;
            belong = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 8;
            expireDate = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;
        }

        /// <summary>
        /// Each ref call advances startPoint by the width it reads, so startPoint grows by 24 in
        /// all. The read order must stay identical to the byte-array constructor.
        /// </summary>
        public CSPACKET_RESTOREBOX_ITEM_INFO( ref UInt32 startPoint, byte[] bytes )
        {
            itemGuid = Packet_Encoder.GetUInt64( ref startPoint, bytes );
            itemCode = Packet_Encoder.GetUInt32( ref startPoint, bytes );
            qualityGrade = Packet_Encoder.GetByte( ref startPoint, bytes );
            itemLevel = Packet_Encoder.GetByte( ref startPoint, bytes );
            enchantLevel = Packet_Encoder.GetByte( ref startPoint, bytes );
            belong = Packet_Encoder.GetByte( ref startPoint, bytes );
            expireDate = Packet_Encoder.GetUInt64( ref startPoint, bytes );
        }

        public void Init()
        {
            itemGuid = 0;
            itemCode = 0;
            qualityGrade = 0;
            itemLevel = 0;
            enchantLevel = 0;
            belong = 0;
            expireDate = 0;
        }
    }
}
