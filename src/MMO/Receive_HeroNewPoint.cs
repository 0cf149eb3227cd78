/*
 * Decodes a server packet that carries one unsigned 32-bit value, read right after the 8-byte
 * header into wealth_id; the parameterless constructor leaves it at 0.
 */
using System;
using UnityEngine;



namespace MMO
{
    /// <summary>
    /// 캐릭터 재화 정보 얻기
    /// </summary>
    public class Receive_HeroNewPoint : ReceivePacket
    {
        public uint wealth_id;         // 구매한 재화


        public Receive_HeroNewPoint() : base()
        {
        }


        public Receive_HeroNewPoint(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            wealth_id = Packet_Encoder.GetUInt32(ref offset, _packet);
        }
    }
}
