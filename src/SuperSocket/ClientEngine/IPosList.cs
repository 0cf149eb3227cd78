using System.Collections.Generic;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Represents a list which supports position
    /// </summary>
    public interface IPosList<T> : IList<T>
    {
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        int Position { get; set; }
    }
}
