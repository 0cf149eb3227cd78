/*
 * Builds the request to buy equipment slots and parses the reply. The request carries only a
 * 2-byte quantity after the header. The reply passes the 10 bytes after the header to
 * CSPACKET_INVEN_EQUIP_BUYSLOT_RLT.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Inven_Equip_BuySlot : RequestPacket
    {
        public ushort buySlot_qty;
        public Request_Inven_Equip_BuySlot(WorldMap_CM_Protocol _protocol, int _buySlot_qty)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header bytes + 2 for buySlot_qty = 10.
            header.m_size = 10;

            // The cast keeps only the low 16 bits, so values above 65535 wrap.
            this.buySlot_qty = (ushort)_buySlot_qty;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(buySlot_qty), size);

            return packetByte;
        }
    }

    public class Receive_Inven_Equip_BuySlot : ReceivePacket
    {
        public CSPACKET_INVEN_EQUIP_BUYSLOT_RLT info;

        public Receive_Inven_Equip_BuySlot(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 10;
            info = new CSPACKET_INVEN_EQUIP_BUYSLOT_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
