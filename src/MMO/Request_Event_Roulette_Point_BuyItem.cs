/*
 * Pairs a request that sends the header and a 32-bit roulette ID, 12 bytes in all, with a reply
 * that reads one 32-bit roulette ID after the header.
 */
using MMO;
namespace MMO
{
    public class Request_Event_Roulette_Point_BuyItem : RequestPacket
    {
        public uint rouletteID;
        public Request_Event_Roulette_Point_BuyItem(WorldMap_CM_Protocol _protocol, int id)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // 12 is the 8-byte header plus the 4-byte ID, and packetByte is sized to hold exactly
            // those bytes for PacketEncoder.
            header.m_size = 12;
            // The cast turns a negative id into a large unsigned value.
            rouletteID = (uint)id;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;
            sbindex += SetByteData(GetHeaderByte(), sbindex);
            sbindex += SetByteData(Packet_Encoder.GetBytes(rouletteID), sbindex);
            return packetByte;
        }
    }

    public class Receive_Event_Roulette_Point_BuyItem : ReceivePacket
    {
        public uint rouletteID;
        public Receive_Event_Roulette_Point_BuyItem()
        {
            
        }
        public Receive_Event_Roulette_Point_BuyItem(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            ushort startIndex = (ushort)Transport_Size.HEADER_SZIE;
            ushort getByteSize = (ushort)Transport_Size.UINT32_SIZE;
            rouletteID = Packet_Encoder.GetUInt32(getByteSize, startIndex, _packetByte);
            startIndex += getByteSize;

        }
    }

}
