/*
 * Decodes the world list reply: the last world id, a ushort count, that many fixed 40-byte world
 * records, and then two one-byte flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_World_infos : ReceivePacket
    {
        public ushort                       nLastWorldId;
        public ushort                       nCount;
        public List<CSPACKET_WORLD_INFO>    listWorlds;
        public byte                         nPushAgreement;
        public byte                         nExistWithdrawal = 0;

        public Receive_World_infos() : base()
        {
        }
        public Receive_World_infos(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;

            // last world info
            uint size = sizeof(ushort);

            // The last world id is at bytes 8 and 9 and the count at bytes 10 and 11, so the
            // records begin at 12.
            nLastWorldId = Packet_Encoder.GetUInt16(size, offset, _packet);                   offset += size;
            nCount = Packet_Encoder.GetUInt16(size, offset, _packet);                   offset += size;

            listWorlds = new List<CSPACKET_WORLD_INFO>();

            // world info list
            size = 40;

            // Each record takes 40 bytes. With nCount 3 the records cover bytes 12 to 131, putting
            // the offset at 132 after the loop.
            for (int i = 0; i < nCount; i++)
            {
                listWorlds.Add(new CSPACKET_WORLD_INFO(Packet_Encoder.GetByte(size, offset, _packet)));

                offset += size;
            }

            // bool
            size = sizeof(bool);

            // sizeof(bool) is 1 in C#, so the two flags are consecutive bytes. With three worlds
            // they would sit at 132 and 133.
            nPushAgreement = Packet_Encoder.GetByte(offset, _packet);               offset += size;
            
            nExistWithdrawal = Packet_Encoder.GetByte(offset, _packet);               offset += size;


            protocol = _protocol;
        }
    }
}
