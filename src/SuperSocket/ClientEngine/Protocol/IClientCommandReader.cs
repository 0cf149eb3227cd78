namespace SuperSocket.ClientEngine.Protocol
{
    /// <summary>
    /// Handler pairing a session with command info read from received data. Its type parameters are
    /// unconstrained here, unlike the ICommandInfo constraint on the reader interface below.
    /// </summary>
    public delegate void CommandDelegate<TClientSession, TCommandInfo>(TClientSession session, TCommandInfo commandInfo);

    /// <summary>
    /// The interface for ClientCommandReader
    /// </summary>
    /// <typeparam name="TCommandInfo"></typeparam>
    public interface IClientCommandReader<TCommandInfo> where TCommandInfo : ICommandInfo
    {
        /// <summary>
        /// Gets the command info.
        /// </summary>
        /// <param name="readBuffer">The read buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        /// <param name="left">The left.</param>
        TCommandInfo GetCommandInfo(byte[] readBuffer, int offset, int length, out int left);

        /// <summary>
        /// Gets the next command reader.
        /// </summary>
        /// <value>
        /// The next reader.
        /// </value>
        IClientCommandReader<TCommandInfo> NextCommandReader { get; }
    }
}
