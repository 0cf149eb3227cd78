namespace MMO
{
    /// <summary>
    /// Byte widths of the packet header and of the numbers in a packet body.
    /// </summary>
    public enum Transport_Size
    {
        HEADER_SZIE = 8,    // m_size(4) + m_message(4)
        UINT16_SIZE = 2,
        UINT32_SIZE = 4,
        UINT64_SIZE = 8,
    }
}
