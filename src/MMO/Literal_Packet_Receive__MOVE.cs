/*
 * Movement traffic is handled here. Receive_Leave and Receive_Move decode server messages that
 * name an object by ID, and Receive_Move also carries a position and a direction. Request_Move
 * builds the client's move request. Its length depends on the protocol: LOBBY_CM_HERO_MAPMOVE
 * sends only position and direction, and any other protocol also sends an 8-byte tick. The vector
 * fields are filled through x and z only.
 */
namespace MMO
{
    public class Receive_Leave : ReceivePacket
    {
        public Receive_Leave(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint dataSize = 4;
            uint startPoint = 8;
            byte[] dataByte = Packet_Encoder.GetByte(dataSize, startPoint, packetByte);
            // This first copies the 4 bytes at offset 8 and then converts them as a signed int.
            // The value is cast to uint, so a negative value wraps to a large ID.
            objectID = (uint)Packet_Encoder.GetInt(dataByte);
        }
    }

    public class Receive_Move : ReceivePacket
    {
        public vector2 pos;
        public vector2 dir;

        public Receive_Move(WorldMap_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint dataSize = 4;
            uint startPoint = 8;
            // Layout: the ID is at 8, the position at 12 to 20 and the direction at 20 to 28. Each
            // vector2 takes 8 bytes.
            objectID = Packet_Encoder.GetUInt32(dataSize, startPoint, packetByte);
            startPoint += dataSize;

            dataSize = 8;
            pos = Packet_Encoder.GetVector2(dataSize, startPoint, packetByte);
            startPoint += dataSize;

            dataSize = 8;
            dir = Packet_Encoder.GetVector2(dataSize, startPoint, packetByte);
            startPoint += dataSize;
        }
    }

    public class Request_Move : RequestPacket
    {
        public vector2 pos;
        public vector2 dir;
        public ulong tick;

        public Request_Move()
        {
        }

        public Request_Move(WorldMap_CM_Protocol _protocol, float posx, float posz, float dirx, float dirz)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;

            // 24 bytes is the 8-byte header plus two 8-byte vectors. The other protocols need 32
            // bytes, adding the 8-byte tick.
            if (protocol == WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE)
            {
                header.m_size = 24;
            }
            else
            {
                header.m_size = 32;
            }

            pos.x = posx;
            pos.z = posz;
            dir.x = dirx;
            dir.z = dirz;
            // DateTime.Now.Ticks counts 100-nanosecond intervals of local time. The value is
            // stored in every case, but it is only encoded when the protocol is not
            // LOBBY_CM_HERO_MAPMOVE.
            tick = (ulong)System.DateTime.Now.Ticks;
        }

        public override byte[] PacketEncoder()
        {
            byte[] temp = new byte[header.m_size];
            byte[] head = GetHeaderByte();

            byte[] posByte = new byte[sizeof(float) * 2];
            posByte = Packet_Encoder.GetBytes(pos);

            byte[] dirByte = new byte[sizeof(float) * 2];
            dirByte = Packet_Encoder.GetBytes(dir);

            byte[] tickByte = new byte[sizeof(ulong)];
            tickByte = Packet_Encoder.GetBytes(tick);

            System.Array.Copy(head, 0, temp, 0, head.Length);
            System.Array.Copy(posByte, 0, temp, head.Length, posByte.Length);
            System.Array.Copy(dirByte, 0, temp, head.Length + posByte.Length, dirByte.Length);
            // The tick would start at offset 24, which is past the end of the 24-byte map-move
            // buffer. Array.Copy would then throw, so the tick is only copied into the 32-byte
            // form.
            if (protocol != WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE)
                System.Array.Copy(tickByte, 0, temp, head.Length + posByte.Length + dirByte.Length, tickByte.Length);

            return temp;
        }
    }
}
