/*
 * Sends a header-only change-unit request. The reply class reads no fields beyond what the base
 * constructor does.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Change_Unit : RequestPacket
    {
        public Request_Guild_Change_Unit(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            header.m_size = 8;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Change_Unit : ReceivePacket
    {
        /// <summary>
        /// Nothing is decoded past the header here, so any body the server sends is ignored.
        /// </summary>
        public Receive_Guild_Change_Unit(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {

        }

    }
}
