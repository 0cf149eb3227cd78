// The stand-in server's packet bodies: little-endian fields in the layouts that the client's Receive_* readers and Request_* writers use.
using System;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>Writes a reply's body; Frame puts the 8-byte header (size with header, id) in front.</summary>
    public sealed class PacketWriter
    {
        readonly MemoryStream body = new MemoryStream();
        readonly BinaryWriter w;

        public PacketWriter()
        {
            w = new BinaryWriter(body, Encoding.Unicode);
        }

        public int Length => (int)body.Length;

        public PacketWriter U8(int v) { w.Write((byte)v); return this; }
        public PacketWriter Bool(bool v) { w.Write((byte)(v ? 1 : 0)); return this; }
        public PacketWriter I16(int v) { w.Write((short)v); return this; }
        public PacketWriter U16(int v) { w.Write((ushort)v); return this; }
        public PacketWriter I32(int v) { w.Write(v); return this; }
        public PacketWriter U32(uint v) { w.Write(v); return this; }
        public PacketWriter I64(long v) { w.Write(v); return this; }
        public PacketWriter U64(ulong v) { w.Write(v); return this; }
        public PacketWriter F32(float v) { w.Write(v); return this; }
        public PacketWriter Bytes(byte[] v) { w.Write(v); return this; }
        public PacketWriter Zeros(int count) { w.Write(new byte[count]); return this; }

        /// <summary>UTF-16 text in a fixed slot of byteSize bytes, zero-padded (cut to fit).</summary>
        public PacketWriter WFixed(string text, int byteSize)
        {
            byte[] b = Encoding.Unicode.GetBytes(text ?? "");
            byte[] slot = new byte[byteSize];
            Array.Copy(b, slot, Math.Min(b.Length, byteSize));
            w.Write(slot);
            return this;
        }

        /// <summary>A UInt16 character count, then that many UTF-16 characters (Packet_Encoder.GetString).</summary>
        public PacketWriter WCounted(string text)
        {
            text = text ?? "";
            w.Write((ushort)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
            return this;
        }

        /// <summary>UTF-8 text in a fixed slot of byteSize bytes, zero-padded.</summary>
        public PacketWriter AFixed(string text, int byteSize)
        {
            byte[] b = Encoding.UTF8.GetBytes(text ?? "");
            byte[] slot = new byte[byteSize];
            Array.Copy(b, slot, Math.Min(b.Length, byteSize));
            w.Write(slot);
            return this;
        }

        /// <summary>A SOCKADDR_IN of 16 bytes: family 2, port, the IPv4 address, 8 zero bytes.</summary>
        public PacketWriter SockAddr(string ip, int port)
        {
            w.Write((ushort)2);
            w.Write((ushort)port);
            w.Write(IPBytes(ip));
            w.Write(new byte[8]);
            return this;
        }

        static byte[] IPBytes(string ip)
        {
            return System.Net.IPAddress.Parse(ip).GetAddressBytes();
        }

        public byte[] Frame(uint id)
        {
            w.Flush();
            byte[] b = body.ToArray();
            byte[] frame = new byte[8 + b.Length];
            BitConverter.GetBytes((uint)frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(id).CopyTo(frame, 4);
            b.CopyTo(frame, 8);
            return frame;
        }
    }

    /// <summary>Reads a request's body from just after its 8-byte header.</summary>
    public sealed class PacketReader
    {
        public readonly byte[] Frame;
        public int Offset = 8;

        public PacketReader(byte[] frame)
        {
            Frame = frame;
        }

        public uint Id => BitConverter.ToUInt32(Frame, 4);
        public int Remaining => Frame.Length - Offset;

        public byte U8() { return Frame[Offset++]; }
        public bool Bool() { return Frame[Offset++] != 0; }
        public short I16() { short v = BitConverter.ToInt16(Frame, Offset); Offset += 2; return v; }
        public ushort U16() { ushort v = BitConverter.ToUInt16(Frame, Offset); Offset += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(Frame, Offset); Offset += 4; return v; }
        public uint U32() { uint v = BitConverter.ToUInt32(Frame, Offset); Offset += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(Frame, Offset); Offset += 8; return v; }
        public ulong U64() { ulong v = BitConverter.ToUInt64(Frame, Offset); Offset += 8; return v; }
        public float F32() { float v = BitConverter.ToSingle(Frame, Offset); Offset += 4; return v; }
        public byte[] Bytes(int count) { byte[] b = new byte[count]; Array.Copy(Frame, Offset, b, 0, count); Offset += count; return b; }
        public void Skip(int count) { Offset += count; }

        /// <summary>UTF-16 text in a fixed slot of byteSize bytes, up to its first NUL.</summary>
        public string WFixed(int byteSize)
        {
            string s = Encoding.Unicode.GetString(Frame, Offset, Math.Min(byteSize, Remaining));
            Offset += byteSize;
            int nul = s.IndexOf('\0');
            return nul < 0 ? s : s.Substring(0, nul);
        }

        /// <summary>UTF-16 text up to and past its NUL terminator (Packet_Encoder.GetBytesToUniCode_AddNull).</summary>
        public string WZ()
        {
            int start = Offset;
            while (Offset + 1 < Frame.Length && (Frame[Offset] != 0 || Frame[Offset + 1] != 0))
                Offset += 2;
            string s = Encoding.Unicode.GetString(Frame, start, Offset - start);
            Offset += 2;
            return s;
        }

        /// <summary>A UInt16 character count, then UTF-16 characters.</summary>
        public string WCounted()
        {
            int count = U16();
            string s = Encoding.Unicode.GetString(Frame, Offset, count * 2);
            Offset += count * 2;
            int nul = s.IndexOf('\0');
            return nul < 0 ? s : s.Substring(0, nul);
        }

        /// <summary>UTF-8 text in a fixed slot of byteSize bytes, up to its first NUL.</summary>
        public string AFixed(int byteSize)
        {
            string s = Encoding.UTF8.GetString(Frame, Offset, Math.Min(byteSize, Remaining));
            Offset += byteSize;
            int nul = s.IndexOf('\0');
            return nul < 0 ? s : s.Substring(0, nul);
        }
    }
}
