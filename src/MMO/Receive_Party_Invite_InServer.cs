/*
 * Reads the 4-byte object id carried by a party invite at offset 8. Request_Party_Invite_InServer
 * sends a single 4-byte field of the same width.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Party_Invite_InServer : ReceivePacket
    {
        public uint masterObjectID;

        public Receive_Party_Invite_InServer(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(uint);
            masterObjectID = Packet_Encoder.GetUInt32(size, index, _packet);//targetObjectID
            index += size;
        }
    }
}
