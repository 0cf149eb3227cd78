/*
 * Parses a hero HP update from two 32-bit values after the header, current HP first and maximum HP
 * second. The offset advances by UINT32_SIZE between the two reads.
 */
using MMO;
namespace MMO
{
    public class Receive_Hero_HPChange : ReceivePacket
    {
        public uint hp; //히어로 HP
        public uint maxHp; //히어로 최대 hp
        public Receive_Hero_HPChange(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint startByte = (uint)Transport_Size.HEADER_SZIE;
            uint getByteSize = (uint)Transport_Size.UINT32_SIZE;
            hp = Packet_Encoder.GetUInt32(getByteSize, startByte, _packet);
            startByte += getByteSize;

            getByteSize = (uint)Transport_Size.UINT32_SIZE;
            maxHp = Packet_Encoder.GetUInt32(getByteSize, startByte, _packet);
            startByte += getByteSize;
        }
    }
}
