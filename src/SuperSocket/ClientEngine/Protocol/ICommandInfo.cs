namespace SuperSocket.ClientEngine.Protocol
{
    /// <summary>
    /// The interface for from received data
    /// </summary>
    public interface ICommandInfo
    {
        /// <summary>
        /// Gets the key, which could be the command name, or request id
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        string Key { get; }
    }

    /// <summary>
    ///  The command info with specified parameter body
    /// </summary>
    /// <typeparam name="TCommandData"></typeparam>
    public interface ICommandInfo<TCommandData> : ICommandInfo
    {
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        TCommandData Data { get; }
    }
}
