/*
 * Defines the two base shapes for chat packets and one decoded reply. Incoming bytes go to a
 * ReceivePacket constructor, which reads the 8-byte header: the size from bytes 0-3 and the
 * message id from bytes 4-7. Subclasses then read their own payload starting at offset 8. Outgoing
 * packets derive from RequestPacket: a subclass constructor fills the header and allocates
 * packetByte, and its PacketEncoder writes the header and fields into that buffer through
 * SetByteData, using each returned length to advance the next offset. Receive_AccountCheckOut
 * reads a single 16-bit result that sits right after the header.
 */
namespace CHAT
{
    public class ReceivePacket
    {
        protected PACKETHEADER header;

        public Chat_SM_Protocol protocol;

        public uint objectID;

        /// <summary>
        /// Leaves the header at its default values; subclasses built without bytes come through
        /// here.
        /// </summary>
        public ReceivePacket()
        {

        }

        /// <summary>
        /// packetByte must hold at least 8 bytes. The protocol passed in is stored as given and is
        /// not compared with the message id read from the header.
        /// </summary>
        public ReceivePacket(Chat_SM_Protocol _protocol, byte[] packetByte)
        {
            byte[] temp = new byte[4];
            System.Array.Copy(packetByte, 0, temp, 0, 4);
            header.m_size = MMO.Packet_Encoder.GetUint32(temp);

            temp = new byte[4];
            System.Array.Copy(packetByte, 4, temp, 0, 4);
            header.m_message = MMO.Packet_Encoder.GetUint32(temp);

            protocol = _protocol;
        }
    }

    public class RequestPacket
    {
        protected const int mHeaderSize = 8;   // m_size(4) + m_message(4)
        public Chat_CM_Protocol protocol;
        protected PACKETHEADER header;
        protected int headerSize;
        protected byte[] packetByte;

        public RequestPacket()
        {
        }

        public virtual byte[] PacketEncoder()
        {
            return null;
        }

        public byte[] GetHeaderByte()
        {
            byte[] returnByte = new byte[8];
            byte[] m_sizeByte = new byte[4];
            m_sizeByte = MMO.Packet_Encoder.GetBytes(header.m_size);
            byte[] m_messageByte = new byte[4];
            m_messageByte = MMO.Packet_Encoder.GetBytes(header.m_message);

            System.Array.Copy(m_sizeByte, 0, returnByte, 0, m_sizeByte.Length);
            System.Array.Copy(m_messageByte, 0, returnByte, m_sizeByte.Length, m_messageByte.Length);

            return returnByte;
        }

        /// <summary>
        /// Returns the number of bytes written, so callers can add it to their running offset.
        /// packetByte must already be allocated and large enough to hold the copy.
        /// </summary>
        public int SetByteData(byte[] _b, int _startPoint)
        {
            System.Array.Copy(_b, 0, packetByte, _startPoint, _b.Length);

            return _b.Length;
        }

        public int SetByteData(byte _b, int _startPoint)
        {
            packetByte[_startPoint] = _b;

            return 1;
        }
    }

    public class Receive_AccountCheckOut : ReceivePacket
    {
        public ushort result;

        public Receive_AccountCheckOut(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            int resultSize = 2;
            byte[] resultByte = new byte[resultSize];
            System.Array.Copy(packetByte, 8, resultByte, 0, resultSize);
            result = MMO.Packet_Encoder.GetUInt16(resultByte);
        }
    }
}
