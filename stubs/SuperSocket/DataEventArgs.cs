// Stand-in for SuperSocket.ClientEngine's DataEventArgs: the bytes a session received, as a range of its buffer.
using System;

namespace SuperSocket.ClientEngine
{
    public class DataEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public int Offset { get; set; }
        public int Length { get; set; }
    }
}
