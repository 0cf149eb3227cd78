namespace CLIENT
{
    /// <summary>
    /// The packet constants under the CLIENT name that some packets use; the encoder itself is
    /// MMO.Packet_Encoder.
    /// </summary>
    public static class Packet_Encoder
    {
        public const int BASIC_HEADER_SIZE = MMO.Packet_Encoder.BASIC_HEADER_SIZE;
    }
}
