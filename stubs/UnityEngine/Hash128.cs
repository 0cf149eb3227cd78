// Stand-in for UnityEngine.Hash128: a 128-bit hash value (asset bundle versions), written as 32 hex digits.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Hash128 is also IComparable and offers Parse and Compute; this stub gives only
    /// equality, isValid and ToString.
    /// </summary>
    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong m_U64_0;
        readonly ulong m_U64_1;

        public Hash128(ulong u64_0, ulong u64_1)
        {
            m_U64_0 = u64_0;
            m_U64_1 = u64_1;
        }

        public bool isValid
        {
            get { return m_U64_0 != 0 || m_U64_1 != 0; }
        }

        // The MD5 of the text, as the stand-in's hash of names and contents.
        internal static Hash128 Of(byte[] data)
        {
            byte[] h = System.Security.Cryptography.MD5.HashData(data);
            return new Hash128(BitConverter.ToUInt64(h, 0), BitConverter.ToUInt64(h, 8));
        }

        public override string ToString()
        {
            return m_U64_0.ToString("x16") + m_U64_1.ToString("x16");
        }

        public bool Equals(Hash128 other)
        {
            return m_U64_0 == other.m_U64_0 && m_U64_1 == other.m_U64_1;
        }

        public override bool Equals(object obj)
        {
            return obj is Hash128 && Equals((Hash128)obj);
        }

        public override int GetHashCode()
        {
            return m_U64_0.GetHashCode() ^ m_U64_1.GetHashCode();
        }

        public static bool operator ==(Hash128 a, Hash128 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Hash128 a, Hash128 b)
        {
            return !a.Equals(b);
        }
    }
}
