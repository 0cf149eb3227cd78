/*
 * Builds the request to equip a skill book item onto a skill and parses the reply. The request
 * writes the header, the item's 8-byte DB index and the 4-byte skill id. The reply passes 20 bytes
 * after the header to CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_RLT.
 */
using UnityEngine;
using LitJson;

namespace MMO
{
    public class Request_Inven_SkillBook_EquipItem : RequestPacket
    {
        public CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_INFO info;
        public Request_Inven_SkillBook_EquipItem(WorldMap_CM_Protocol _protocol, int _skill_id, long _item_DB_index)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 8 item_DB_index + 4 skill_id = 20.
            header.m_size = 20;

            info = new CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_INFO();
            info.item_DB_index = (ulong)_item_DB_index;
            info.skill_id = (uint)_skill_id;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            // The DB index goes on the wire before skill_id, even though the constructor takes
            // skill_id first.
            size += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.skill_id), size);

            return packetByte;
        }
    }
    public class Receive_Inven_SkillBook_EquipItem : ReceivePacket
    {
        public CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_RLT info;

        public Receive_Inven_SkillBook_EquipItem(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            size = 20;
            info = new CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
