/*
 * Decodes world connection details: a 64-bit user id, a 64-bit token, and two 16-byte address
 * blocks, each turned into a SOCKADDR_IN.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_World_connect_info : ReceivePacket
    {
        public ulong                u64UserID;
        public ulong                u64TockenKey;

        public SOCKADDR_IN     nServer_Address_WebLobby;
        public SOCKADDR_IN     nServer_Address_Chat;

        public Receive_World_connect_info() : base()
        {
  
        }
        public Receive_World_connect_info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;

            // user id
            uint size = sizeof(ulong);

            // The user id is at bytes 8 to 15 and the token follows at bytes 16 to 23.
            u64UserID = Packet_Encoder.GetUInt64(size, offset, _packet); offset += size;

            // token
            size = sizeof(ulong);

            u64TockenKey = Packet_Encoder.GetUInt64(size, offset, _packet); offset += size;

            // weblobby server info
            size = 16;

            // Each address block is 16 bytes, so the first is at offset 24 and the second at
            // offset 40. The offset is not advanced after the second block because nothing else is
            // read.
            nServer_Address_WebLobby = new SOCKADDR_IN(Packet_Encoder.GetByte(size, offset, _packet)); offset += size;

            // chat server info
            nServer_Address_Chat = new SOCKADDR_IN(Packet_Encoder.GetByte(size, offset, _packet));


            protocol = _protocol;
        }
    }
}
