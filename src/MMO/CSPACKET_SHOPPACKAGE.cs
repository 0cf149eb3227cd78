/*
 * Decodes shop package and package mission records from byte arrays that start at the record. Each
 * constructor reads fixed-width fields in declaration order with a local offset. Neither type
 * declares a size constant, so the widths come only from these reads: 41 bytes for a package and
 * 25 for a mission. Both records begin with an 8-byte nPackageIdx, and Init sets every field to 0.
 */
using System;

namespace MMO
{
    //------------------------------------------------------------------------
    /* 상점 패키지 정보 */
    public struct CSPACKET_SHOPPACKAGEINFO
    {
        /// <summary>
        /// Offsets: nPackageIdx 0, nPackageId 8, nMaxValue 12, nCurValue 14, nIsGetReward 16,
        /// nBuyDate 17, nCompleteDate 25 and nCharIdx 33, ending at 41.
        /// </summary>
        public UInt64       nPackageIdx;            /* 구매 패키지 고유 번호 */
        public UInt32       nPackageId;             /* 패키지 DB 번호 */
        public UInt16       nMaxValue;              /* 미션 최대치 */
        public UInt16       nCurValue;              /* 미션 현재치 */
        public byte         nIsGetReward;           /* 보상 여부 */
        public UInt64       nBuyDate;               /* 구매일 */
        public UInt64       nCompleteDate;          /* 미션성공일 */
        public UInt64       nCharIdx;               /* 소유주 */

        public CSPACKET_SHOPPACKAGEINFO( byte[] packet )
        {
            UInt32 point = 0;

            UInt32 size = 8;
            nPackageIdx = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;

            size = 4;
            nPackageId = Packet_Encoder.GetUInt32( size, point, packet );
            point += size;

            size = 2;
            nMaxValue = Packet_Encoder.GetUInt16( size, point, packet );
            point += size;

            size = 2;
            nCurValue = Packet_Encoder.GetUInt16( size, point, packet );
            point += size;

            size = 1;
            // The reward flag is read as one raw byte and kept as a byte, not converted to bool.
            nIsGetReward = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 8;
            nBuyDate = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;

            size = 8;
            nCompleteDate = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;

            size = 8;
            nCharIdx = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;
        }
        
        public void Init()
        {
            nPackageIdx = 0;
            nPackageId = 0;
            nMaxValue = 0;
            nCurValue = 0;
            nIsGetReward = 0;
            nBuyDate = 0;
            nCompleteDate = 0;
            nCharIdx = 0;
        }
    }

    //------------------------------------------------------------------------
    /* 패키지 미션 정보 */
    public struct CSPACKET_SHOPMISSIONINFO
    {
        /// <summary>
        /// Offsets: nPackageIdx 0, nMissonId 8, nMissionValue 12, nIsComplete 16 and nUpdateDate
        /// 17, ending at 25.
        /// </summary>
        public UInt64       nPackageIdx;            /* 구매 패키지 고유 번호 */
        public UInt32       nMissonId;              /* 미션 고유 번호 */
        public UInt32       nMissionValue;          /* 미션 현재치 */
        public byte         nIsComplete;            /* 미션 성공 여부 */
        public UInt64       nUpdateDate;            /* 미션성공일 */

        public CSPACKET_SHOPMISSIONINFO( byte[] packet )
        {
            UInt32 point = 0;

            UInt32 size = 8;
            nPackageIdx = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;

            size = 4;
            nMissonId = Packet_Encoder.GetUInt32( size, point, packet );
            point += size;

            size = 4;
            nMissionValue = Packet_Encoder.GetUInt32( size, point, packet );
            point += size;

            size = 1;
            nIsComplete = Packet_Encoder.GetByte( point, packet );
            point += size;

            size = 8;
            nUpdateDate = Packet_Encoder.GetUInt64( size, point, packet );
            point += size;
        }
        
        public void Init()
        {
            nPackageIdx = 0;
            nMissonId = 0;
            nMissionValue = 0;
            nIsComplete = 0;
            nUpdateDate = 0;
        }
    }
}
