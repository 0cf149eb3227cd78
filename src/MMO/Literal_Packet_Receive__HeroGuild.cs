/*
 * Guild information for heroes is decoded here. Two constructors read a fixed slice at offset 8:
 * 63 bytes for a hero's own guild record and 58 bytes for the guild record of another hero. The
 * leave message carries only the object ID.
 */
namespace MMO
{
    public class Receive_HeroGuildInfo : ReceivePacket
    {
        public CSPACKET_HERO_GUILD_INFO sInfo;

        public Receive_HeroGuildInfo()
        {
        }

        public Receive_HeroGuildInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint start = 8;
            // This reads the 63-byte block after the header. The record for another hero is a
            // different type with a 58-byte layout.
            uint dataSize = 63;
            sInfo = new CSPACKET_HERO_GUILD_INFO(Packet_Encoder.GetByte(dataSize, start, _packet));
            start += dataSize;
        }
    }

    public class Receive_HeroGuildInfo_For_Other : ReceivePacket
    {
        public CSPACKET_HERO_GUILD_INFO_FOR_OTHER sInfo;

        public Receive_HeroGuildInfo_For_Other()
        {
        }

        public Receive_HeroGuildInfo_For_Other(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            uint start = 8;
            uint dataSize = 58;
            sInfo = new CSPACKET_HERO_GUILD_INFO_FOR_OTHER(Packet_Encoder.GetByte(dataSize, start, _packet));
            start += dataSize;
        }
    }

    public class Receive_HeroGuild_Leave : ReceivePacket
    {
        public Receive_HeroGuild_Leave()
        {
        }

        public Receive_HeroGuild_Leave(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            // objectID is the inherited ReceivePacket field. It is filled from the 4-byte unsigned
            // value at offset 8.
            uint start = 8, dataSize = 4;
            objectID = Packet_Encoder.GetUInt32(dataSize, start, _packet);
            start += dataSize;
        }
    }
}
