namespace CLIENT
{
    /// <summary>
    /// The packet constants under the CLIENT name that some packets use; the encoder itself is
    /// MMO.Packet_Encoder.
    /// </summary>
    public static class Packet_Encoder
    {
        public const int BASIC_HEADER_SIZE = 8;     // m_size(4) + m_message(4), as MMO.Packet_Encoder
    }
}
