/*
 * Parses a quick slot update: a 2-byte slot number at offset 8 and a 4-byte item id at offset 10,
 * the same pair that Request_QuickSlot_Change sends.
 */
using UnityEngine;


namespace MMO
{
    //퀵슬롯 변경 알림
    public class Receive_QuickSlot_Change : ReceivePacket
    {
        public ushort slotID;
        public uint itemID;

        /// <summary>
        /// The parameterless constructor leaves both fields at zero.
        /// </summary>
        public Receive_QuickSlot_Change() { }
        public Receive_QuickSlot_Change(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(ushort);
            slotID = Packet_Encoder.GetUInt16(size, index, _packet);
            index += size;
            
            size = sizeof(uint);
            itemID = Packet_Encoder.GetUInt32(size, index, _packet);
            index += size;
        }
    }
    
}
