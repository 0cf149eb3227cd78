// Stand-in for SuperSocket.ClientEngine's Extensions: CloneRange, a copy of part of an array.
using System;

namespace SuperSocket.ClientEngine
{
    public static class Extensions
    {
        public static T[] CloneRange<T>(this T[] source, int offset, int length)
        {
            T[] target = new T[length];
            Array.Copy(source, offset, target, 0, length);
            return target;
        }
    }
}
