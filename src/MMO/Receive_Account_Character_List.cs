/*
 * Decodes the account's character list. The layout is a one-byte count, that many character
 * records read one after another, and then a uint with the last character type.
 */
using System.Collections.Generic;

namespace MMO
{
    public class Receive_Account_Character_List : ReceivePacket
    {
        //리스트 카운트 1
        public byte count;
        //각 리스트
        public List<CSPACKET_CHARACTERLIST_CHARINFO> info;
        public uint lastCharType;

        public Receive_Account_Character_List() : base()
        {

        }

        public Receive_Account_Character_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;
            //처음 리스트의 카운트를 받아야한다
            count = Packet_Encoder.GetByte(ref offset, _packet);
            info = new List<CSPACKET_CHARACTERLIST_CHARINFO>();
            // Since count is a byte, at most 255 records can be listed. A count of 0 skips the
            // loop and leaves an empty list.
            for (int i = 0; i < count; i++)
            {
                info.Add(new CSPACKET_CHARACTERLIST_CHARINFO(ref offset, _packet));
            }

            // This uint follows the records directly, so its position depends on the total size of
            // every record read above.
            lastCharType = Packet_Encoder.GetUInt32(ref offset, _packet);
            protocol = _protocol;
        }
    }
}
