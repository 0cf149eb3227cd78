/*
 * Reads the hero's new battle power as one unsigned 4-byte value from the body, which begins at
 * offset 8, right after the header.
 */
using UnityEngine;

namespace MMO
{
    // 전투력 변동이 생길 경우 전투력을 갱신해 준다.
    public class Receive_Hero_BattlePower_Info : ReceivePacket
    {
        public uint battle_power;

        public Receive_Hero_BattlePower_Info(WorldMap_SM_Protocol _protocol, byte[] _bytes) :
            base(_protocol, _bytes)
        {
            uint index = 8;

            uint size = sizeof(uint); 
            battle_power = Packet_Encoder.GetUInt32(size, index, _bytes);
            index += size;
            
        }
    }
}
