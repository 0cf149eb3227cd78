/*
 * Parses a login reply by reading two 64-bit values right after the header, the token key first
 * and then the user ID. The offset moves forward by UINT64_SIZE between the two reads. The
 * parameterless constructor leaves both fields at zero.
 */
namespace MMO
{
    public class Receive_Account_login_unity : ReceivePacket
    {
        public ulong nTokenKey;
        public ulong nUserID;

        public Receive_Account_login_unity()
        {
            
        }
        public Receive_Account_login_unity(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint _startByte = (uint)Transport_Size.HEADER_SZIE; //시작바이트
            uint _byteSize = (uint)Transport_Size.UINT64_SIZE;

            
            nTokenKey = Packet_Encoder.GetUInt64(_byteSize, _startByte, _packet);
            _startByte += _byteSize;

            nUserID = Packet_Encoder.GetUInt64(_byteSize, _startByte, _packet);
            _startByte += _byteSize;

            protocol = _protocol;
        }
    }
}
