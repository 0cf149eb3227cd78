/*
 * Two server messages about monsters are decoded here, and both use the same shape. A 2-byte count
 * sits at offset 8, and that many fixed-size records follow it back to back. The records are
 * 32-byte spawn records for Receive_CreateMonster and 22-byte action records for
 * Receive_MonsterAction.
 */
using System.Collections.Generic;

namespace MMO
{
    public class Receive_CreateMonster : ReceivePacket
    {
        public ushort count;
        public List<CSPACKET_MOBINFO> lst_mobInfo;

        public Receive_CreateMonster()
        {
        }

        public Receive_CreateMonster(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            lst_mobInfo = new List<CSPACKET_MOBINFO>();

            uint dataSize = 2;
            uint startPoint = 8;
            // The count is unsigned 16-bit, so a packet can announce up to 65535 records. A count
            // of 0 leaves the list empty.
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            dataSize = 32;
            byte[] tempData = new byte[dataSize];

            // Records start at offset 10 and step by 32. For example, a count of 3 reads them at
            // 10, 42 and 74, which needs a packet of at least 106 bytes.
            for (int i = 0; i < count; i++)
            {
                tempData = Packet_Encoder.GetByte(dataSize, startPoint, _packetByte);
                lst_mobInfo.Add(new CSPACKET_MOBINFO(tempData));
                startPoint += dataSize;
            }
        }
    }

    public class Receive_MonsterAction : ReceivePacket
    {
        public ushort count;
        public List<CSPACKET_ACTIONBASE> lst_action;

        public Receive_MonsterAction()
        {
        }

        public Receive_MonsterAction(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            lst_action = new List<CSPACKET_ACTIONBASE>();

            uint dataSize = 2;
            uint startPoint = 8;
            count = Packet_Encoder.GetUInt16(dataSize, startPoint, _packetByte);
            startPoint += dataSize;

            dataSize = 22;
            byte[] tempData = new byte[dataSize];

            // Each action is 22 bytes, so action i starts at 10 + 22*i.
            for (int i = 0; i < count; i++)
            {
                tempData = Packet_Encoder.GetByte(dataSize, startPoint, _packetByte);
                lst_action.Add(new CSPACKET_ACTIONBASE(tempData));
                startPoint += dataSize;
            }
        }
    }
}
