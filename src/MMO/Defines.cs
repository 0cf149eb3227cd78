namespace MMO
{
    /// <summary>
    /// Byte widths of the numbers in a packet body.
    /// </summary>
    public static class Defines
    {
        public const uint SIZE_BYTE = 1;
        public const uint SIZE_USHORT = 2;
        public const uint SIZE_UINT = 4;
        public const uint SIZE_ULONG = 8;
    }
}
