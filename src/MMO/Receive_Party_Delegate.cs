/*
 * Reads one 8-byte party member key at offset 8, the same width that Request_Party_Delegate and
 * Request_Party_Moveto_Member send.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Party_Delegate : ReceivePacket
    {
        public ulong partyMemberKey;

        public Receive_Party_Delegate(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(ulong);
            partyMemberKey = Packet_Encoder.GetUInt64(size, index, _packet);//targetID
            index += size;
        }
    }
}
