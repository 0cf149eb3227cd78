/*
 * Has no body fields: the base constructor takes the packet, and nothing further is parsed.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Post_Send_Msg : ReceivePacket
    {
        public Receive_Post_Send_Msg(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
        : base(_protocol, _packetByte)
        {

        }
    }
}
