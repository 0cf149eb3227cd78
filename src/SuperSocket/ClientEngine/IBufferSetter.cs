using System;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Represents the object which could setup the buffer
    /// </summary>
    public interface IBufferSetter
    {
        /// <summary>
        /// Sets the buffer.
        /// </summary>
        /// <param name="bufferSegment">The buffer segment.</param>
        void SetBuffer(ArraySegment<byte> bufferSegment);
    }
}
