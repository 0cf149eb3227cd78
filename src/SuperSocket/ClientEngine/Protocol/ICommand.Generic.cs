namespace SuperSocket.ClientEngine.Protocol
{
    /// <summary>
    /// The interface for defining a command
    /// </summary>
    public interface ICommand<TSession, TCommandInfo> : ICommand
        where TCommandInfo : ICommandInfo
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="commandInfo">The command info.</param>
        void ExecuteCommand(TSession session, TCommandInfo commandInfo);
    }
}
