/*
 * Parses an invite reply: a 4-byte object id at offset 8 and a 2-byte reply code at offset 12, the
 * same layout that Request_Party_InviteReply_InServer builds.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Party_InviteReply_InServer : ReceivePacket
    {
        public uint destObjectID;
        public ushort reply;

        public Receive_Party_InviteReply_InServer(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(uint);
            destObjectID = Packet_Encoder.GetUInt32(size, index, _packet);//objectID | reply 다름
            index += size;

            size = sizeof(ushort);
            reply = Packet_Encoder.GetUInt16(size, index, _packet);
            index += size;
        }
    }
}
