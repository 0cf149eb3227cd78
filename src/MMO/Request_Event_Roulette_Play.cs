/*
 * Pairs a roulette play request with its reply. The request sends the header followed by a 32-bit
 * group ID in a 12-byte packet. The reply reads a 32-bit roulette ID and then a 64-bit mileage
 * value after the header.
 */
using MMO;
namespace MMO
{
    public class Request_Event_Roulette_Play : RequestPacket
    {
        public uint groupID;
        public Request_Event_Roulette_Play(WorldMap_CM_Protocol _protocol, int id)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12;
            // The signed id is cast to uint, so a negative value is sent as its two's-complement
            // bit pattern; for example, -1 becomes 4294967295.
            groupID = (uint)id;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;
            sbindex += SetByteData(GetHeaderByte(), sbindex);
            sbindex += SetByteData(Packet_Encoder.GetBytes(groupID), sbindex);
            return packetByte;
        }
    }

    public class Receive_Event_Roulette_Play : ReceivePacket
    {
        public uint rouletteID;
        public ulong mileageFinal;
        public Receive_Event_Roulette_Play()
        {
            
        }
        public Receive_Event_Roulette_Play(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            ushort startIndex = (ushort)Transport_Size.HEADER_SZIE;
            ushort getByteSize = (ushort)Transport_Size.UINT32_SIZE;
            rouletteID = Packet_Encoder.GetUInt32(getByteSize, startIndex, _packetByte);
            startIndex += getByteSize;

            // The mileage value starts right after the 4-byte roulette ID.
            getByteSize = (ushort)Transport_Size.UINT64_SIZE;
            mileageFinal = Packet_Encoder.GetUInt64(getByteSize, startIndex, _packetByte);
        }
    }

}
