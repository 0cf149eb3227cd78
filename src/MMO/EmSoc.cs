namespace MMO
{
	/// <summary>
	/// Socket header sizes of the game packets: m_size (4) + m_message (4) = 8 bytes. DefSize is
	/// the header part of a request's m_size, SocketSize the offset where a received body starts.
	/// </summary>
	public static class EmSoc
	{
		public const uint DefSize = 8;
		public const uint SocketSize = 8;
	}
}
