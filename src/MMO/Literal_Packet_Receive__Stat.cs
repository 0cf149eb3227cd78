/*
 * Stat updates from the server are decoded here. One constructor reads a 20-byte ability record
 * for an object. The other reads an object ID followed by two 4-byte signed values for current HP
 * and the amount recovered.
 */
namespace MMO
{
    public class Receive_AbilityChange : ReceivePacket
    {
        public CSPACKET_OBJ_ABILITY ability;

        public Receive_AbilityChange(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            uint start = 8;
            uint dataSize = 20;
            ability = new CSPACKET_OBJ_ABILITY(Packet_Encoder.GetByte(dataSize, start, _byte));

            start += dataSize;
        }
    }

    public class Receive_Hero_RecoveryHP : ReceivePacket
    {
        public int hp;
        public int addHp;

        /// <summary>
        /// Layout: the object ID is at 8, hp at 12 and addHp at 16. All three are 4 bytes, so the
        /// payload ends at 20.
        /// </summary>
        public Receive_Hero_RecoveryHP(WorldMap_SM_Protocol _protocol, byte[] _b) : base(_protocol, _b)
        {
            uint start = 8, dataSize = 4;
            objectID = Packet_Encoder.GetUInt32(dataSize, start, _b);
            start += dataSize;

            dataSize = 4;
            hp = Packet_Encoder.GetInt(dataSize, start, _b);
            start += dataSize;
            addHp = Packet_Encoder.GetInt(dataSize, start, _b);
            start += dataSize;
        }
    }
}
