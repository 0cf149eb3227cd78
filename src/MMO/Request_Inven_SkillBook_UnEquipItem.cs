/*
 * Builds the request to remove the skill book item from a skill and parses the reply. The request
 * is the header plus a 4-byte skill id. The reply passes 12 bytes after the header to
 * CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_RLT.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Inven_SkillBook_UnEquipItem : RequestPacket
    {
        public CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_INFO info;
        public Request_Inven_SkillBook_UnEquipItem(WorldMap_CM_Protocol _protocol, int _skill_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 4 skill_id = 12.
            header.m_size = 12;

            info = new CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_INFO();
            info.skill_id = (uint)_skill_id;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(Packet_Encoder.GetBytes(info.skill_id), size);
            return packetByte;
        }
    }
    public class Receive_Inven_SkillBook_UnEquipItem : ReceivePacket
    {
        public CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_RLT info;

        public Receive_Inven_SkillBook_UnEquipItem(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // The result block is 12 bytes, read from offset 8 to 20.
            size = 12;
            info = new CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_RLT(Packet_Encoder.GetByte(size, offset, _bytes));
            offset += size;
        }
    }
}
