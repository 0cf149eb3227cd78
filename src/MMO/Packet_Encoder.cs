/*
 * Converts values to and from the byte layout used by network packets, and turns a received buffer
 * into a typed packet object. The encode half wraps Encoding and BitConverter to produce byte
 * arrays. It can add a trailing NUL to UTF-16 text and writes a 2D position as two 4-byte floats.
 * The decode half reads the same types back out of a buffer at an offset the caller supplies. The
 * overloads taking ref startPoint advance that offset by the width they consumed, so one cursor
 * can walk a packet body field by field in the order the sender wrote them. GetPacket and
 * GetPackets read the message id at byte offset 4, switch on it and pass the whole buffer to the
 * matching class constructor, returning null for an empty buffer or an id with no case.
 */
#define ENABLE_LOGS2
// define packet encoding table

using System;
using System.Text;
using UnityEngine;

namespace MMO
{
#region packet encoder section
/// <summary>
/// Holds no mutable state. Every member is a constant or a static method whose result depends only
/// on its arguments. The side effects are the LogMgr calls in GetString(ref) and GetPackets, and
/// the tooltip call in GetPackets.
/// </summary>
public static class Packet_Encoder
{
    // 패킷 헤더 크기: m_size(4) + m_message(4)
    public const int BASIC_HEADER_SIZE = 8;

    // 값 하나의 바이트 크기
    public const int _ByteSize = 1;
    /// <summary>
    /// Each width equals the amount the matching cursor reader below advances by. GetUInt16(ref)
    /// moves 2 bytes, GetUInt32(ref) moves 4 and GetUInt64(ref) moves 8, so offsets summed from
    /// these constants line up with a sequence of ref reads.
    /// </summary>
    public const int _UShortSize = 2;
    public const int _UIntSize = 4;
    public const int _UInt64Size = 8;
    /// <summary>
    /// The signed widths use the same numbers. INT_SIZE is the 4 bytes GetInt(ref) consumes.
    /// LONG_SIZE is the value to pass to GetInt64, which takes its width as an argument instead of
    /// advancing a cursor.
    /// </summary>
    public const int SHORT_SIZE = 2;
    public const int INT_SIZE = 4;
    public const int LONG_SIZE = 8;

    // 랭킹 목록 한 줄의 필드 크기 (이름은 UTF-16, 끝의 NUL 포함: 닉네임 16+1자, 길드명 24+1자)
    public const int _RankUInt16Size = 2;
    /// <summary>
    /// The numeric fields of a ranking row use the same 2, 4 and 8 byte widths as the general
    /// readers. One GetUInt16, GetUInt32 or GetUInt64 ref call therefore consumes exactly one of
    /// these fields.
    /// </summary>
    public const int _RankUInt32Size = 4;
    public const int _RankUInt64Size = 8;
    /// <summary>
    /// 17 UTF-16 code units times 2 bytes gives 34, and 25 times 2 gives 50. Passing either as
    /// byteSize to GetStringToUnicode(ref) moves the cursor over the whole fixed field and returns
    /// the text before the first NUL. A 3-letter name padded with NULs comes back as 3 characters,
    /// and the cursor still advances 34.
    /// </summary>
    public const int _RankNickNameSize = 34;
    public const int _RankGuildNameSize = 50;

#region encode packet section
    /// <summary>
    /// UTF-8 uses one byte per ASCII character and more for others, so the result can be longer
    /// than data.Length. No length prefix or terminator is added, unlike the length-prefixed
    /// Unicode form that GetString(ref) expects.
    /// </summary>
    public static byte[] GetBytes(string data)
    {
        return Encoding.UTF8.GetBytes(data);
    }
    /// <summary>
    /// Same UTF-8 conversion for a char array. Every element is encoded, and any '\0' characters in
    /// it become zero bytes in the output.
    /// </summary>
    public static byte[] GetBytes(char[] data)
    {
        return System.Text.Encoding.UTF8.GetBytes(data);
    }
    /// <summary>
    /// Encoding.Unicode is UTF-16 little-endian, two bytes per code unit, and GetBytes adds no
    /// byte-order mark. "AB" gives 4 bytes. This is the text form that GetString and the
    /// GetStringToUnicode readers decode.
    /// </summary>
    public static byte[] GetBytesToUnicode(string data)
    {
        return Encoding.Unicode.GetBytes(data);
    }

    /// <summary>
    /// Returns the UTF-16 bytes of data followed by a two-byte NUL terminator, so the length is
    /// always (data.Length + 1) * 2. "AB" gives 6 bytes ending in two zeros. An empty string gives
    /// only the 2-byte terminator.
    /// </summary>
    public static byte[] GetBytesToUniCode_AddNull(string data)
    {
        // The extra slot is never written. It keeps char's default value '\0', and that value is
        // the terminator.
        var ch = new char[(data.Length + 1)];
        // Only data.Length characters are copied, so the last slot of ch stays '\0'. A null data
        // throws on data.Length before anything is allocated.
        Array.Copy(data.ToCharArray(), 0, ch, 0, data.Length);

        // Encoding the whole array, terminator included, is what puts the two zero bytes at the
        // end. Encoding the string itself would drop them.
        return Encoding.Unicode.GetBytes(ch);
    }

    /// <summary>
    /// BitConverter writes in the host's byte order, given by BitConverter.IsLittleEndian. The same
    /// holds for every numeric overload here. The decoders below also use BitConverter, so bytes
    /// round-trip when both ends share that order. A float takes 4 bytes.
    /// </summary>
    public static byte[] GetBytes(float data)
    {
        return BitConverter.GetBytes(data);
    }

    /// <summary>
    /// A double takes 8 IEEE bytes. No reader for double appears in the decode section, so a double
    /// field has to be read through the raw GetByte slice.
    /// </summary>
    public static byte[] GetBytes(double data)
    {
        return BitConverter.GetBytes(data);
    }
    /// <summary>
    /// A uint takes 4 bytes. An untyped integer literal resolves to the int overload, not this one.
    /// For non-negative values both give the same 4 bytes.
    /// </summary>
    public static byte[] GetBytes(uint data)
    {
        return BitConverter.GetBytes(data);
    }
    /// <summary>
    /// An int takes 4 bytes in two's complement, so -1 becomes four 0xFF bytes. GetInt and GetInt32
    /// read it back as -1, and GetUInt32 reads the same bytes as 4294967295.
    /// </summary>
    public static byte[] GetBytes(int data)
    {
        return BitConverter.GetBytes(data);
    }

    /// <summary>
    /// A ushort takes 2 bytes, matching _UShortSize and the amount GetUInt16(ref) consumes. This is
    /// the width of the character count that GetString(ref) expects before a string.
    /// </summary>
    public static byte[] GetBytes(ushort data)
    {
        return BitConverter.GetBytes(data);
    }
    /// <summary>
    /// A ulong takes 8 bytes, matching _UInt64Size and the amount GetUInt64(ref) consumes.
    /// </summary>
    public static byte[] GetBytes(ulong data)
    {
        return BitConverter.GetBytes(data);
    }
    /// <summary>
    /// BitConverter emits a single byte for a bool, 1 for true and 0 for false. GetBool(ref) reads
    /// it back by consuming exactly one byte.
    /// </summary>
    public static byte[] GetBytes(bool data)
    {
        return BitConverter.GetBytes(data);
    }

    /// <summary>
    /// Packs the floats back to back, 4 bytes each, with no count prefix. The receiver must know
    /// the count or derive it from the length, as GetVector does. Three floats give 12 bytes, with
    /// element i at offset i * 4.
    /// </summary>
    public static byte[] GetBytes(float[] data)
    {
        // The buffer is sized at 4 bytes per float. An empty input array yields an empty result
        // and the loop never runs.
        var port = new byte[data.Length * 4];

        for (int i = 0; i < data.Length; i++)
        {
            // Each float is converted on its own and copied into its slot. The slot offset i * 4
            // and the copy length of 4 must match the 4 used in the allocation above, or elements
            // would overlap or leave gaps.
            Array.Copy(GetBytes(data[i]), 0, port, i * 4, 4);
        }

        return port;
    }

    /// <summary>
    /// Writes the x field into bytes 0-3 and the z field into bytes 4-7, giving an 8-byte pair with
    /// no third component. GetVector2 reads this layout back.
    /// </summary>
    public static byte[] GetBytes(vector2 data)
    {
        var port = new byte[8];
        // The order matters: x goes to offset 0 and z to offset 4, the same offsets GetVector2
        // reads. Swapping these copies would swap the two fields on the receiving side.
        Array.Copy(GetBytes(data.x), 0, port, 0, 4);
        Array.Copy(GetBytes(data.z), 0, port, 4, 4);

        return port;
    }
#endregion


#region decode packet section
    /// <summary>
    /// Slice helper that every sized and cursor reader below builds on. It copies byteSize bytes
    /// starting at startPoint into a new array and leaves the source unchanged. If fewer than
    /// byteSize bytes remain, Array.Copy throws ArgumentException. A byteSize of 0 returns an empty
    /// array.
    /// </summary>
    public static byte[] GetByte(uint byteSize, uint startPoint, byte[] sorce)
    {
        var port = new byte[byteSize];

        Array.Copy(sorce, startPoint, port, 0, port.Length);

        return port;
    }

    /// <summary>
    /// Reads one byte without moving any cursor. An index at or past b.Length throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static byte GetByte(uint startPoint, byte[] b)
    {
        return b[startPoint];
    }

    /// <summary>
    /// Returns b[startPoint] and then advances startPoint by 1, so consecutive calls read
    /// consecutive bytes. The read happens before the increment. An out-of-range index throws first
    /// and leaves the cursor where it was, which holds for every ref reader here.
    /// </summary>
    public static byte GetByte(ref uint startPoint, byte[] b)
    {
        uint s = sizeof(byte);
        var port = b[startPoint];
        startPoint += s;

        return port;
    }

    /// <summary>
    /// Decodes the whole array as UTF-16 little-endian without trimming, so any NUL padding stays
    /// in the returned string. GetStringToUnicode(ref) and GetString(ref) differ here: they cut at
    /// the first NUL.
    /// </summary>
    public static string GetString(byte[] b)
    {
        return Encoding.Unicode.GetString(b);
    }

    /// <summary>
    /// Decodes byteSize bytes at startPoint as UTF-16 without moving a cursor or trimming. A fixed
    /// 34-byte field holding a short name comes back as 17 characters, trailing '\0' characters
    /// included.
    /// </summary>
    public static string GetStringToUnicode(uint byteSize, uint startPoint, byte[] sorce)
    {
        return Encoding.Unicode.GetString(GetByte(byteSize, startPoint, sorce));
    }

    /// <summary>
    /// Reads a fixed-width UTF-16 field. It always advances the cursor by the full byteSize and
    /// returns only the characters before the first NUL. With startPoint 100 and byteSize 34, bytes
    /// 100-133 are decoded into 17 characters. If they hold "Kai" plus padding, the result is "Kai"
    /// and startPoint becomes 134.
    /// </summary>
    public static string GetStringToUnicode(uint byteSize, ref uint startPoint, byte[] sorce)
    {
        string port = Encoding.Unicode.GetString(GetByte(byteSize, startPoint, sorce));
        // The cursor advances by byteSize, not by the trimmed length. The next field is then read
        // from its fixed position however short the text was.
        startPoint += byteSize;

        // IndexOf returns -1 when the field is completely filled with characters. In that case the
        // whole decoded string is returned.
        int index = port.IndexOf('\0');

        if (index != -1)
            return port.Substring(0, index);
        else
            return port;
    }
 
    /// <summary>
    /// Reads a length-prefixed UTF-16 string: a 2-byte character count, then count * 2 bytes of
    /// text, leaving the cursor just past the text. With startPoint 10 and a count of 5, the count
    /// comes from bytes 10-11, the text from bytes 12-21, and startPoint ends at 22. A count of 0
    /// gives an empty string and advances only 2 bytes.
    /// </summary>
    public static string GetString(ref uint startPoint, byte[] sorce)
    {
        // Every call logs its entry, the starting offset, the count and the decoded text under
        // LogEnum.PacketEncoder. Logging therefore happens once per string read from a packet.
        LogMgr.Log(LogEnum.PacketEncoder, "GetString");
        LogMgr.Log(LogEnum.PacketEncoder, "     startPoint : " + startPoint);

        // The count is in UTF-16 code units, not bytes. Widening it to uint means the doubling
        // below cannot wrap: the largest count, 65535, asks for 131070 bytes. The count read has
        // already moved the cursor 2 bytes forward.
        uint str_count = GetUInt16(ref startPoint, sorce);
        LogMgr.Log(LogEnum.PacketEncoder, "     str_count : " + str_count);


        // This starts reading right after the count and advances the cursor by str_count * 2. If
        // the buffer holds fewer bytes than that, GetByte throws and the cursor stays just past
        // the count.
        string port = GetStringToUnicode(str_count * 2, ref startPoint, sorce);
        LogMgr.Log(LogEnum.PacketEncoder, "     _value : " + port );

        int index = port.IndexOf('\0');

        if (index != -1)
            return port.Substring(0, index);
        else
            return port;
    }

    /// <summary>
    /// UTF-8 counterpart for a fixed-size field, with no cursor and no NUL trimming. Here byteSize
    /// counts bytes, not characters, because non-ASCII characters take more than one byte each.
    /// </summary>
    public static string GetStringToUTF8(uint byteSize, uint startPoint, byte[] sorce)
    {
        return Encoding.UTF8.GetString(GetByte(byteSize, startPoint, sorce));
    }

    /// <summary>
    /// Interprets the first 4 bytes of b as an int. Extra bytes are ignored, and an array shorter
    /// than 4 bytes makes ToInt32 throw ArgumentException.
    /// </summary>
    public static int GetInt(byte[] b)
    {
        return BitConverter.ToInt32(b, 0);
    }

    /// <summary>
    /// Slices exactly sizeof(int), which is 4 bytes, at startPoint, converts them and then advances
    /// by 4. Starting at 8, it reads bytes 8-11 and leaves the cursor at 12.
    /// </summary>
    public static int GetInt(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(int);
        int port = BitConverter.ToInt32(GetByte(size, startPoint, sorce), 0);
        startPoint += size;

        return port;
    }

    /// <summary>
    /// The cursor is not moved, and byteSize only sets the size of the slice. ToInt32 reads the
    /// first 4 bytes of the slice. A byteSize above 4 ignores the rest, and one below 4 throws.
    /// </summary>
    public static int GetInt(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToInt32(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Reads the first 2 bytes of b as a UInt16 in host byte order. The remaining bytes are not
    /// looked at.
    /// </summary>
    public static UInt16 GetUInt16(byte[] b)
    {
        return BitConverter.ToUInt16(b, 0);
    }

    /// <summary>
    /// Slices byteSize bytes at startPoint and decodes the first 2. Passing _UShortSize (2) reads
    /// an exact field, and the cursor is not moved.
    /// </summary>
    public static UInt16 GetUInt16(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToUInt16(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Reads 2 bytes and advances the cursor by 2. GetString(ref) uses this reader for its
    /// character-count prefix.
    /// </summary>
    public static UInt16 GetUInt16(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(UInt16);
        UInt16 port = BitConverter.ToUInt16(GetByte(size, startPoint, sorce), 0);
        startPoint += size;
        return port;
    }

    /// <summary>
    /// Reads the first 4 bytes of b as a UInt32. This overload is called by the name GetUint32, so
    /// it is not one of the GetUInt32 overloads below and must be called by its own spelling.
    /// </summary>
    public static UInt32 GetUint32(byte[] b)
    {
        return BitConverter.ToUInt32(b, 0);
    }

    /// <summary>
    /// Sized UInt32 read with no cursor. byteSize must be at least 4, and bytes past the fourth are
    /// ignored.
    /// </summary>
    public static UInt32 GetUInt32(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToUInt32(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Signed read of the first 4 bytes of the slice. Bytes FF FF FF FF come back as -1 here and as
    /// 4294967295 from GetUInt32.
    /// </summary>
    public static int GetInt32(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToInt32(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Reads 4 bytes and then advances startPoint by 4, the same width GetBytes(uint) writes.
    /// </summary>
    public static uint GetUInt32(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(UInt32);
        uint port = BitConverter.ToUInt32(GetByte(size, startPoint, sorce), 0);
        startPoint += size;
        return port;
    }

    /// <summary>
    /// Reads the first 8 bytes of b as a UInt64. A shorter array makes ToUInt64 throw.
    /// </summary>
    public static UInt64 GetUInt64(byte[] b)
    {
        return BitConverter.ToUInt64(b, 0);
    }

    /// <summary>
    /// Sized UInt64 read with no cursor. A byteSize below 8 gives a slice too short for ToUInt64,
    /// which then throws.
    /// </summary>
    public static UInt64 GetUInt64(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToUInt64(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Reads 8 bytes and then advances by 8. Starting at 16, it reads bytes 16-23 and leaves the
    /// cursor at 24.
    /// </summary>
    public static ulong GetUInt64(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(UInt64);
        ulong port = BitConverter.ToUInt64(GetByte(size, startPoint, sorce), 0);
        startPoint += size;
        return port;
    }

    /// <summary>
    /// Signed 64-bit read with no cursor. Pass LONG_SIZE (8) as byteSize so the slice holds exactly
    /// one value.
    /// </summary>
    public static Int64 GetInt64(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToInt64(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Maps the first byte directly to the char with the same code, 0-255, so 0x41 gives 'A'. Only
    /// b[0] is read, and an empty array throws.
    /// </summary>
    public static char GetSbyteChar(byte[] b)
    {
        return Convert.ToChar(b[0]);
    }

    /// <summary>
    /// Reads the first 4 bytes of b as an IEEE single-precision float.
    /// </summary>
    public static float GetFloat(byte[] b)
    {
        return BitConverter.ToSingle(b, 0);
    }

    /// <summary>
    /// Sized float read with no cursor. The slice must be at least 4 bytes long.
    /// </summary>
    public static float GetFloat(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToSingle(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Reads 4 bytes and then advances by 4, the width GetBytes(float) writes.
    /// </summary>
    public static float GetFloat(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(float);
        float port = BitConverter.ToSingle(GetByte(size, startPoint, sorce), 0);
        startPoint += size;
        return port;
    }

    /// <summary>
    /// Inverse of GetBytes(vector2): x comes from bytes 0-3 and z from bytes 4-7. b must hold at
    /// least 8 bytes or ToSingle throws.
    /// </summary>
    public static vector2 GetVector2(byte[] b)
    {
        return new vector2()
        {
            x = BitConverter.ToSingle(b, 0),
            z = BitConverter.ToSingle(b, 4)
        };
    }
    /// <summary>
    /// Slices byteSize bytes at startPoint and reads the pair from the slice. No cursor moves, so a
    /// caller walking a buffer has to add 8 to its offset itself.
    /// </summary>
    public static vector2 GetVector2(uint byteSize, uint startPoint, byte[] sorce)
    {
        return GetVector2(GetByte(byteSize, startPoint, sorce));
    }

    /// <summary>
    /// Reads three consecutive floats as x, y and z from offsets 0, 4 and 8. b needs at least 12
    /// bytes.
    /// </summary>
    public static Vector3 GetVector3(byte[] b)
    {
        return new Vector3()
        {
            x = BitConverter.ToSingle(b, 0),
            y = BitConverter.ToSingle(b, 4),
            z = BitConverter.ToSingle(b, 8)
        };
    }
    /// <summary>
    /// Sized 3D read with no cursor. A byteSize of 12 covers exactly the three floats.
    /// </summary>
    public static Vector3 GetVector3(uint byteSize, uint startPoint, byte[] sorce)
    {
        return GetVector3(GetByte(byteSize, startPoint, sorce));
    }

    /// <summary>
    /// Inverse of GetBytes(float[]). The float count is b.Length / 4 with integer division, so a
    /// 10-byte array gives 2 floats and its last 2 bytes are ignored. An empty array gives an empty
    /// result.
    /// </summary>
    public static float[] GetVector(byte[] b)
    {
        var size = b.Length / 4;
        var port = new float[size];

        for (int i = 0; i < size; i++)
        {
            port[i] = BitConverter.ToSingle(b, i * 4);
        }

        return port;
    }

    /// <summary>
    /// ToBoolean returns true for any nonzero first byte, so 0x02 also decodes as true. Only 0
    /// gives false.
    /// </summary>
    public static bool GetBool(byte[] b)
    {
        return BitConverter.ToBoolean(b, 0);
    }

    /// <summary>
    /// Sized bool read with no cursor. Only the first byte of the slice matters.
    /// </summary>
    public static bool GetBool(uint byteSize, uint startPoint, byte[] sorce)
    {
        return BitConverter.ToBoolean(GetByte(byteSize, startPoint, sorce), 0);
    }

    /// <summary>
    /// Consumes exactly one byte, the width GetBytes(bool) writes, and advances the cursor by 1.
    /// </summary>
    public static bool GetBool(ref uint startPoint, byte[] sorce)
    {
        uint size = sizeof(byte);
        bool port = BitConverter.ToBoolean(GetByte(size, startPoint, sorce), 0);
        startPoint += size;
        return port;
    }
#endregion
    

#region packet parse section
    // ===============================================
    // packet en / decoder
    // ===============================================
    public static E_WorldMapGamePacket GetPacketType(byte[] bytes)
    {
        // Reads a 4-byte int at offset 0 of the array it is given. GetPacket passes only the
        // extracted id bytes, so offset 0 here is offset 4 of the packet.
        int typeInt = BitConverter.ToInt32(bytes, 0);

        // An enum cast never checks its value. An id with no named member still produces a value
        // and then falls to the default case in GetPacket.
        E_WorldMapGamePacket type = (E_WorldMapGamePacket)typeInt;

        return type;
    }

    /// <summary>
    /// Dispatcher for E_WorldMapGamePacket ids. Only the move and join ids produce an object. Any
    /// other id, and an empty buffer, give null, so callers have to check the result.
    /// </summary>
    public static WorldMap_GamePacket GetPacket(byte[] bytes)
    {
        // Only an empty array is handled here. A null array throws on Length, and a buffer of 1 to
        // 7 bytes throws in Array.Copy because bytes 4-7 are not all present.
        if (bytes.Length == 0)
        {
            return null;
        }

        // Bytes 4-7 hold the message id, after the first 4-byte field of the header described at
        // BASIC_HEADER_SIZE. They are copied into their own array so GetPacketType can read them
        // from offset 0.
        byte[] typeBytes = new byte[4];
        Array.Copy(bytes, 4, typeBytes, 0, 4);

        E_WorldMapGamePacket type = GetPacketType(typeBytes);

        switch (type)
        {
            case E_WorldMapGamePacket.WORLDMAP_PLAYER_MOVE:
                // The constructor receives the full buffer, header included, together with the
                // decoded type, rather than only the body.
                return new WorldMap_GamePacket_Move(type, bytes);

            case E_WorldMapGamePacket.WORLDMAP_PLAYER_JOIN:
                return new WorldMap_GamePacket_Join(type, bytes);

            // Any other id breaks out of the switch and reaches the null return below, with
            // nothing logged.
            default:

                break;
        }

        return null;
    }

    /// <summary>
    /// Main receive dispatcher. It reads the message id as a UInt32 from bytes 4-7 and returns a
    /// new object of the matching Receive_ class, built from that id and the full buffer. Several
    /// ids share one class, and the id is passed in, so that class gets the value that actually
    /// arrived. Ids without a case return null after a tooltip and a log entry, except two values
    /// that return null silently.
    /// </summary>
    public static ReceivePacket GetPackets(byte[] bytes)
    {
        // An empty buffer is logged and returns null. As in GetPacket, a null buffer throws on
        // Length, and a buffer of 1 to 7 bytes throws in Array.Copy.
        if (bytes.Length == 0)
        {
            LogMgr.Log(LogEnum.PacketEncoder, "ReceivePacket GetPackets length = 0 ");
            return null;
        }

        // Offset 4 skips the leading 4-byte field of the header. GetPacket reads its id from the
        // same offset.
        byte[] recvProtocolBytes = new byte[4];
        Array.Copy(bytes, 4, recvProtocolBytes, 0, 4);
        // The id is read as unsigned here, while GetPacket reads a signed int. The enum cast
        // accepts any value, defined or not, so an unrecognized id reaches the default branch
        // instead of failing at this point.
        WorldMap_SM_Protocol recvProtocol = (WorldMap_SM_Protocol)BitConverter.ToUInt32(recvProtocolBytes, 0);
        switch (recvProtocol)
        {
            // Each error id has its own class, and every case builds a fresh object for each
            // packet it receives. No objects are cached or reused between calls.
            case WorldMap_SM_Protocol.SM_ERROR:
                return new Receive_Error(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ERROR2:
                return new Receive_Error2(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ERROR3:
                return new Receive_Error3(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SYSTEM_MSG:
                return new Receive_SystemMsg(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_DISCONNECT_INFO:
                return new Receive_Disconnect_info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SYSTEM_MSG_EQUIPITEMGET:
                return new Receive_SystemItemGet(recvProtocol, bytes);
            // Account and login messages map one id to one class each. Changing any of these
            // classes affects only the id listed with it.
            case WorldMap_SM_Protocol.SM_ACCOUNT_SERVER_READY:
                return new Receive_Account_server_ready(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACCOUNT_LOGIN_UNITY:
                return new Receive_Account_login_unity(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_WORLD_INFOS:
                return new Receive_World_infos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_INFO:
                return new Receive_Account_Push_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_AGREEMENT:
                return new Receive_Account_Push_Agreement(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CLIENT_VERSION_CHECK:
                return new Receive_Client_Version_Check(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CHARACTER_CREATE:
                return new Receive_Character_create(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_WAITQUEUE_INFO:
                return new Receive_Waitqueue_info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_WORLD_CONNECT_INFO:
                return new Receive_World_connect_info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO:
                return new Receive_Login_Attend_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACCOUNT_WITHDRAWAL:
                return new Receive_Account_Withdrawal(recvProtocol, bytes);

            // The FIELD_ and LOBBY_ check-in ids both build Receive_AccountCheckIn, and the two
            // check-out ids both build Receive_AccountCheckOut. A change to either class applies
            // to both ids.
            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKIN:
                            return new Receive_AccountCheckIn(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKOUT:
                            return new Receive_AccountCheckOut(recvProtocol, bytes);

            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN:
                            return new Receive_AccountCheckIn(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKOUT:
                            return new Receive_AccountCheckOut(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_ENTER_ROOM:
                            return new Receive_AccountEnterRoom(recvProtocol, bytes);
                        
            case WorldMap_SM_Protocol.SM_ACCOUNT_CHECKIN_WEBLOBBY:
                            return new Receive_WEBLobby_CheckIn(recvProtocol, bytes);

            // Stacked case labels: both reconnect ids fall into one return, and
            // Receive_Account_Reconnect receives whichever id arrived.
            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_RECONNECT:
            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_RECONNECT:
                return new Receive_Account_Reconnect(recvProtocol, bytes);

            #region Map

            // The lobby's last-position portal warp has its own class, separate from
            // Receive_PortalWarp, which handles the plain portal-warp pair further down.
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_PORTALWARP_LASTPOS:
                return new Receive_PortalWarp_LastPos(recvProtocol, bytes);

            // Lobby and field region warps share Receive_RegionWarp. The zone messages that follow
            // each have a class of their own.
            case WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP:
            case WorldMap_SM_Protocol.FIELD_SM_REGION_WARP:
                return new Receive_RegionWarp(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_INFO:
                return new Receive_ZoneInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_NEWHERO:
                return new Receive_ZoneNewHero(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_REMOBJECT:
                return new Receive_ZoneRemoveObject(recvProtocol, bytes);
            // Sector membership messages create separate classes for new and removed info, and a
            // class for each new object kind: hero, monster, buff and gimmick.
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWINFO:
                return new Receive_SectorNewInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMINFO:
                return new Receive_SectorRemoveInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_HERO:
                return new Receive_SectorNewHero(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_MONSTER:
                return new Receive_SectorNewMonster(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_BUFF:
                return new Receive_SectorNewBuff(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECOTR_NEWOBJECT_GIMMICK:
                return new Receive_SectorNewGimmick(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMOBJECT:
                return new Receive_SectorRemoveObject(recvProtocol, bytes);
            // HP changes and comebacks of sector objects each map to their own class under this
            // map group.
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_HPCHANGE:
                return new Receive_Object_HpChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_COMBAK:
                return new Receive_Object_Comeback(recvProtocol, bytes);
                #endregion //Map

            // Movement ids do not line up with class names: FIELD_SM_UPDATE_POSITION builds
            // Receive_UpdateMove, FIELD_SM_ADJUST_POSITION builds Receive_PositionUpdate, and
            // SM_ADJUST_START_POSITION builds Receive_AdjustStartPosition. Search by id, not by
            // class name, when tracing one of them.
            case WorldMap_SM_Protocol.FIELD_SM_MOVE_START:
                return new Receive_MoveStart(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION:
                return new Receive_UpdateMove(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_MOVE_END:
                return new Receive_MoveEnd(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ADJUST_POSITION:
                return new Receive_PositionUpdate(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ADJUST_START_POSITION:
                return new Receive_AdjustStartPosition(recvProtocol, bytes);

            // Field hero equipment and the guild info messages for the hero and for other players
            // map to separate classes. Guild leave has its own class as well.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_EQUIPINFO:
                return new Receive_Field_HeroEquip(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_GUILD_INFO:
                return new Receive_HeroGuildInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_GUILD_INFO_FOR_OTHER:
                return new Receive_HeroGuildInfo_For_Other(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE:
                return new Receive_HeroGuild_Leave(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_CHARACTER_LIST:
                return new Receive_CharacterList(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_CHARACTER_CHANGE:
                return new Receive_CharacterChange(recvProtocol, bytes);
                //account
            case WorldMap_SM_Protocol.SM_ACCOUNT_CHARACTER_LIST:
                return new Receive_Account_Character_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACCOUNT_GUEST_ANDROID_LINK:
                return new Receive_Account_Guest_Android_Link(recvProtocol, bytes);

            // Zone warp, warp in and warp out have separate classes. The field portal warp and the
            // lobby map portal warp share Receive_PortalWarp.
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP:
                return new Receive_Zone_Warp(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP_IN:
                return new Receive_Zone_Warp_In(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP_OUT:
                return new Receive_Zone_Warp_Out(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_PORTAL_WARP:
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_PORTALWARP:
                return new Receive_PortalWarp(recvProtocol, bytes);
            // Monster movement and the normal attack family, including the archer attack, each
            // build a class of their own. Object death maps to Receive_ObjectDie.
            case WorldMap_SM_Protocol.FIELD_SM_MONMOVE:
                return new Receive_MonsterMove(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_NORMALATTACK:
                return new Receive_NormalAttack(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_NORMALSTRUCK:
                return new Receive_NormalStruck(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ARCHER_NORMALATTACK:
                return new Receive_Archer_NormalAttack(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_DIE:
                return new Receive_ObjectDie(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SKILLATTACK:
                return new Receive_SkillAttack(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SKILLSTRUCK:
                return new Receive_SkillStrike(recvProtocol, bytes);
            // FIELD_SM_SKILLATTACK_TARGETAOE_CHASE builds Receive_SkillException, whose name does
            // not follow the id.
            case WorldMap_SM_Protocol.FIELD_SM_SKILLATTACK_TARGETAOE_CHASE:
                return new Receive_SkillException(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SKILL_AOE_STRUCK:
                return new Receive_Skill_AOE_Struck(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER:
                return new Receive_SkillArcher(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER_TARGET:
                return new Receive_SkillArcher_Target(recvProtocol, bytes);
            // FIELD_SM_HERO_RECOVERYHP builds Receive_Hero_RecoveryHP. FIELD_SM_HERO_RECOVERHP, a
            // different id further down, builds Receive_RecoveryHP. The two ids route to different
            // classes.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_RECOVERYHP:
                return new Receive_Hero_RecoveryHP(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_GRABATTACK:
                return new Receive_GrabAttack(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_GRABSTRUCK:
                return new Receive_GrabStruck(recvProtocol, bytes);
            // Buff start, buff end and buff struck map to three classes. The ability change of a
            // sector object routes to Receive_AbilityChange.
            case WorldMap_SM_Protocol.FIELD_SM_USERBUFF:
                return new Receive_Buff(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_USERBUFF_END:
                return new Receive_BuffEnd(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_USERBUFF_STRUCK:
                return new Receive_UserBuffStruck(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_ABILITYCHANGE:
                return new Receive_AbilityChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SKILL_ROLLING:
                return new Receive_ActionRoll(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_TRANSFORMGAUGE:
                return new Receive_HeroTransformGauge(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_SKILLGAUGE:
                return new Receive_SkillGauge(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_FORCED_AGGRO_TARGET:
                return new Receive_Forced_Aggro_Target(recvProtocol, bytes);
            // Item and reward messages in the field each have one class. The monster reward info
            // id, without a FIELD_ prefix, sits among them.
            case WorldMap_SM_Protocol.FIELD_SM_ITEM_BEADINFO:
                return new Receive_BeadInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ITEM_GET:
                return new Receive_ItemGet(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_ITEM_MFRAGMENTINFO:
                return new Receive_MFragmentInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_LOADINFO:
                return new Receive_HeroDetailInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_REWARD:
                return new Receive_Hero_Reward(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MONSTER_REWARD_INFO:                
                return new Receive_Monster_Reward_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_REWARD_COLLECT:
                return new Receive_CollectReward(recvProtocol, bytes);
            // Shape changes use separate classes for field and lobby. This differs from the
            // stacked pairs used for item counts and quick slots just below.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_CHANGESHAPE:
                return new Receive_Field_ChangeShape(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_CHANGESHAPE:
                return new Receive_Lobby_ChangeShape(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GIMMICK_COUNT_CHANGED:
                return new Receive_GimmickCountChanged(recvProtocol, bytes);
            // Stacked labels send lobby and field item count changes to one class, and the same
            // pattern applies to quick slot info and quick slot change.
            case WorldMap_SM_Protocol.LOBBY_SM_ITEM_COUNTCHANGED:
            case WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED:
                return new Receive_ItemCountChanged(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_QUICKSLOTINFO:
            case WorldMap_SM_Protocol.FIELD_SM_HERO_QUICKSLOTINFO:
                return new Receive_QuickSlotInfo(recvProtocol, bytes);
            // SM_HERO_QUICKSLOT_INFOS and SM_HERO_QUICKSLOT_INFO are separate ids with separate
            // classes, distinct from the FIELD/LOBBY quick slot info pair above.
            case WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFOS:
                return new Receive_Hero_Quickslot_Infos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFO:
                return new Receive_Hero_Quickslot_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_QUICKSLOTCHANGE:
            case WorldMap_SM_Protocol.FIELD_SM_HERO_QUICKSLOTCHANGE:
                return new Receive_QuickSlot_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_RECOVERHP:
                return new Receive_RecoveryHP(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_HERO_CRYSTALCHANGED:
                return new Receive_CrystalChanged(recvProtocol, bytes);
            // Receive_Hero_Levelup is also built for LOBBY_SM_HERO_LEVELUP further down, so
            // changes to it affect both level-up ids.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_LEVELUP:
                return new Receive_Hero_Levelup(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADE:
                return new Receive_JobUpgrade(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADABLE:
                return new Receive_JobUpgradable(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_SEASON_REWARD:
                return new Receive_SeasonReward(recvProtocol, bytes);
            // SM_HERO_NICKNAME_CHANGE and SM_HERO_NICKNAME_CHANGED are two ids, each with its own
            // class.
            case WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGE:
                return new Receive_Hero_NickName_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGED:
                return new Receive_Hero_NickName_Changed(recvProtocol, bytes);
            // Field zone hero info and lobby map hero info share Receive_Map_Hero_Info through
            // stacked labels.
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_HEROINFO:
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_HEROINFO:
                return new Receive_Map_Hero_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_BATTLEPOWER_INFO:
                return new Receive_Hero_BattlePower_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_COMBOHIT_INFO:
                return new Receive_ComboHitInfo(recvProtocol, bytes);
            // Party info and member enter each serve a FIELD/LOBBY pair through stacked labels.
            case WorldMap_SM_Protocol.FIELD_SM_PARTYINFO:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTYINFO:
                return new Receive_PartyInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_PARTYMEMBERENTER:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTYMEMBERENTER:
                return new Receive_Party_MemberEnter(recvProtocol, bytes);

            // Party leave is the one pair here whose field and lobby ids build different classes.
            // The member check-in and check-out pairs below share a class but are written as
            // separate cases, which behaves the same as stacked labels.
            case WorldMap_SM_Protocol.FIELD_SM_PARTY_LEAVE:
                return new Receive_Party_Leave_Field(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_LEAVE:
                return new Receive_Party_Leave_Lobby(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_PARTY_MEMBER_CHECKIN:
                return new Receive_Party_Member_CheckIN(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_MEMBER_CHECKIN:
                return new Receive_Party_Member_CheckIN(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_PARTY_MEMBER_CHECKOUT:
                return new Receive_Party_Member_CheckOUT(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_MEMBER_CHECKOUT:
                return new Receive_Party_Member_CheckOUT(recvProtocol, bytes);

            #region guild board
            // Party board list, insert, delete and subscribe each map to one class, inside a
            // region labelled guild board.
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_LIST:
                return new Receive_Party_Board_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_INSERT:
                return new Receive_Party_Board_Insert(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_DELETE:
                return new Receive_Party_Board_Delete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_SUBSCRIBE:
                return new Receive_Party_Board_Subscribe(recvProtocol, bytes);
            #endregion

            //for indun
            case WorldMap_SM_Protocol.FIELD_SM_ZONE_MAPBUFF:
                return new Receive_ZoneMapBuff(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_STATECHANGE:
                return new Receive_SectorStateChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_USEOBJECT:            
                return new Receive_Use_Object(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_USEOBJECT_READY:
                return new Receive_Use_Object_Ready(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_USEOBJECT_CANCEL:
                return new Receive_Use_Object_Cancel(recvProtocol, bytes);
            #region indun
            // Instance dungeon lifecycle, from info and enter through start, success, fail, finish
            // and prepared, plus the add-condition and contribution messages, gives each id its
            // own class.
            case WorldMap_SM_Protocol.FIELD_SM_PARTY_INDUNINFO:
                return new Receive_Party_IndunInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_ENTER:
                return new Receive_Indun_Enter(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_LEAVE:
                return new Receive_Indun_Leave(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_START:
                return new Receive_Indun_Start(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_SUCCESS:
                return new Receive_Indun_Success(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_FAIL:
                return new Receive_Indun_Fail(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_FINISH:
                return new Receive_Indun_Finish(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_PREPARED:
                return new Receive_Indun_Prepared(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_ADDCONDITIONINFO:
                return new Receive_Indun_AddCondition_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_INDUN_ADDCONDITION_CHANGED:
                return new Receive_Indun_AddCondition_Changed(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INDUN_CONTRIBUTION:
                return new Receive_Indun_Contribution(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INDUN_SUCCESS_PRIVATE:
                return new Receive_Indun_Success_Private(recvProtocol, bytes);
            // The portal raid info id is grouped with the instance dungeon messages and builds
            // Receive_Raid_Info.
            case WorldMap_SM_Protocol.SM_PORTAL_RAID_INFO:
                return new Receive_Raid_Info(recvProtocol, bytes);
            #endregion
            //for quest
            case WorldMap_SM_Protocol.SM_QUEST_INFO:
                return new Receive_Quest_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_CONDITION_ACHIEVE:
                return new Receive_Quest_Condition_Achieve(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_PROGRESS:
                return new Receive_Quest_Progress(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_COMPLETE:
                return new Receive_Quest_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_GRADE_CHANGE:
                return new Receive_Quest_Grade_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_COMPLETE_NOTIFY:
                return new Receive_Quest_Complete_Notify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_QUEST_GIVEUP:
                return new Receive_Quest_GiveUp(recvProtocol, bytes);

            //for Item
            case WorldMap_SM_Protocol.FIELD_SM_ITEM_USE:
                return new Receive_Item_Use(recvProtocol, bytes);
            //for Achievement (New)
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_INFO:
                return new Receive_Achievement_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_REWARD:
                return new Receive_Achievement_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_ALL_COMPLETE:
                return new Receive_Achievement_All_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_ALL_COMPLETE:
                return new Receive_Daily_Quest_All_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_CHANGE:
                return new Receive_Achievement_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_INFO:
                return new Receive_DailyQuest_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_REWARD:
                return new Receive_DailyQuest_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_CHANGE:
                return new Receive_DailyQuest_Change(recvProtocol, bytes);
            //for pk quest
            case WorldMap_SM_Protocol.SM_HERO_PKPOINT_CHANGED:
                return new Receive_PKPoint_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_PK_HISTORY:
                return new Receive_PK_History(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_PK_ITEM_DROP:
                return new Receive_PK_Item_Drop(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_PK_DROPITEM_GET:
                return new Receive_PK_DropItem_Get(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_PK_RESULT:
                return new Receive_PK_Result_Info(recvProtocol, bytes);
            #region party dun
            // Party move requests through a portal, with ask, reply and timeout, each have a
            // class.
            case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_ASK:
                return new Receive_PortalWarp_PartyMove_Ask(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_REPLY:
                return new Receive_PortalWarp_PartyMove_Reply(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_TIMEOUT:
                return new Receive_PortalWarp_PartyMove_Timeout(recvProtocol, bytes);
            #endregion
            #region Delegate
            // Party delegation serves field and lobby ids with one class.
            case WorldMap_SM_Protocol.FIELD_SM_PARTY_DELEGATE:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_DELEGATE:
                return new Receive_Party_Delegate(recvProtocol, bytes);
            #endregion
            #region party invite
            // Each invite message serves its FIELD/LOBBY pair with one class, split into in-server
            // and out-server variants for both invites and replies.
            case WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_INSERVER:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_INSERVER:
                return new Receive_Party_Invite_InServer(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_OUTSERVER:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_OUTSERVER:
                return new Receive_Party_Invite_OutServer(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_INSERVER:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_INSERVER:
                return new Receive_Party_InviteReply_InServer(recvProtocol, bytes);

            case WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_OUTSERVER:
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_OUTSERVER:
                return new Receive_Party_InviteReply_OutServer(recvProtocol, bytes);
            #endregion
            // Hero resurrection in the field has its own class, separate from the dungeon
            // resurrection near the end.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_RESURRECTION:
                return new Receive_HeroResurrection(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_HERO_HPCHANGED:
                return new Receive_Hero_HPChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_SPEEDCHANGED:
                return new Receive_Hero_SpeedChange(recvProtocol, bytes);
            // SM_HERO_SHAPEEFFECT_CHANGED builds Receive_ChangeEnchantEffect, whose name does not
            // follow the id.
            case WorldMap_SM_Protocol.SM_HERO_SHAPEEFFECT_CHANGED:
                return new Receive_ChangeEnchantEffect(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MAP_WEB_ENTER:
                return new Receive_Map_Web_Enter(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MAP_DUNGEON_ENTER:
                return new Receive_Map_Dungeon_Enter(recvProtocol, bytes);
            // The lobby info, player info, detail info and equipment ids each build a
            // lobby-specific class.
            case WorldMap_SM_Protocol.LOBBY_SM_INFO:
                return new Receive_LobbyInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_INFO:
                return new Receive_Lobby_PlayerInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_LOADINFO:
                return new Receive_Lobby_HeroDetailInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HEROINFO_EQUIP:
                return new Receive_HeroEquip(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_RESPONSE_UNPACKING_GACHYA:
                return new Receive_Unpacking_Gachya(recvProtocol, bytes);
            // The lobby level-up reuses the field's Receive_Hero_Levelup. SM_HERO_WARP below
            // reuses Receive_Move from LOBBY_SM_HERO_MAPMOVE.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_LEVELUP:
                return new Receive_Hero_Levelup(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE:
                return new Receive_Move(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPLEAVE:
                return new Receive_Leave(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_WARP:
                return new Receive_Move(recvProtocol, bytes);
            // Three PK-related ids route to three classes: Receive_Hero_PkMode,
            // Receive_Hero_PKState_Changed and Receive_Hero_PK_State_Changed. The last two differ
            // only by an underscore, so take care when editing.
            case WorldMap_SM_Protocol.FIELD_SM_HERO_PKMODE:
                return new Receive_Hero_PkMode(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_PKSTATE_CHANGED:
                return new Receive_Hero_PKState_Changed(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_PKSTATE_CHAGED:
                return new Receive_Hero_PK_State_Changed(recvProtocol, bytes);
            // Lobby server ready and the channel change, list and notify messages map one to one.
            case WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY:
                return new Receive_ServerReady(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_CHANGE:
                return new Receive_Channel_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_LIST:
                return new Receive_Channel_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_NOTIFY:
                return new Receive_Channel_Notify(recvProtocol, bytes);

            // Waypoint info and arrival each serve a FIELD/LOBBY pair with stacked labels. The
            // random boss pair that follows uses two separate cases that build the same class.
            case WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_INFO:
            case WorldMap_SM_Protocol.LOBBY_SM_WAYPOINT_INFO:
                return new Receive_WayPointInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_ARRIVE:
            case WorldMap_SM_Protocol.LOBBY_SM_WAYPOINT_ARRIVE:
                return new Receive_WayPointArrive(recvProtocol, bytes);
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_RANDOMBOSS_INFO:
                return new Receive_RANDOMBOSS_INFO(recvProtocol, bytes);
            case WorldMap_SM_Protocol.FIELD_SM_MAP_RANDOMBOSS_INFO:
                return new Receive_RANDOMBOSS_INFO(recvProtocol, bytes);
            // The lobby item use shares Receive_Item_Use with FIELD_SM_ITEM_USE.
            case WorldMap_SM_Protocol.LOBBY_SM_ITEM_USE:
                return new Receive_Item_Use(recvProtocol, bytes);

            #region // hero stat info
            // Hero stat window, stat info, reset and set, along with the normal and special buff
            // lists, additions and deletions, map one to one.
            case WorldMap_SM_Protocol.SM_HERO_STATWINDOW_ALLINFOS:
                return new Receive_Hero_StatWindow_AllInfos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_STAT_INFO:
                return new Receive_Hero_Stat_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_STAT_RESET:
                return new Receive_Hero_Stat_Reset(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_STAT_SET:
                return new Receive_Hero_Stat_Set(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_BUFF_INFO:
                return new Receive_Hero_Buff_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_BUFF:
                return new Receive_Hero_Buff(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_BUFF_DEL:
                return new Receive_Hero_Buff_Del(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_INFOS:
                return new Receive_Hero_SpecialBuff_Infos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_ADD:
                return new Receive_Hero_SpecialBuff_Add(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_DEL:
                return new Receive_Hero_SpecialBuff_Delete(recvProtocol, bytes);
            #endregion

            #region // post
            // Post receive, list, read, delete and send each build one class.
            case WorldMap_SM_Protocol.SM_POST_RECEIVE:
                return new Receive_Post_Receive(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_POST_LIST:
                return new Receive_Post_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_POST_READ:
                return new Receive_Post_Read(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_POST_DELETE:
                return new Receive_Post_Delete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_POST_SEND_MSG:
                return new Receive_Post_Send_Msg(recvProtocol, bytes);
            #endregion

            // mosnterbook info
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_INFO:
                return new Receive_MonsterBookInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_LEVELUP:
                return new Receive_MonsterBookLevelup(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_ITEM_USE:
                return new Receive_MonsterBookItemUse(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_ACCEPT_GROUP_REWARD:
                return new Receive_MonsterbookAcceptGroupReward(recvProtocol, bytes);

            #region // friend
            // Friend messages map one to one. Requests, accepts and deletes each have a separate
            // notify class for the other party's side.
            case WorldMap_SM_Protocol.SM_FRIEND_INFO:
                return new Receive_FriendInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST:
                return new Receive_FriendRequest(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST_NOTIFY:
                return new Receive_FriendRequestNotify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_ACCEPT:
                return new Receive_FriendAccept(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_ACCEPT_NOTIFY:
                return new Receive_FriendAcceptNotify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_REJECT:
                return new Receive_FriendReject(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_DELETE:
                return new Receive_FriendDelete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_DELETE_NOTIFY:
                return new Receive_FriendDeleteNotify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_FIND:
                return new Receive_FriendFind(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_RECOMMEND_INFO:
                return new Receive_RecommendFriendInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST_INFO:
                return new Receive_FriendRequestInfo(recvProtocol, bytes);
                #endregion // friend

            // Party member info, help calls and member HP changes have their own classes outside
            // the party blocks above. SM_PARTY_HELP builds Receive_PartyCalled.
            case WorldMap_SM_Protocol.SM_PARTY_MEMBERINFO:
                return new Receive_PartyMemberInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PARTY_HELP:
                return new Receive_PartyCalled(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_PARTY_MEMBER_HP_CHANGED:
                return new Receive_Party_Member_HP_Changed(recvProtocol, bytes);

            #region inven

            // SM_INVEN_MMO_BUYSLOT builds Receive_GachaInventorySlot_Open, whose name does not
            // follow the id.
            case WorldMap_SM_Protocol.SM_INVEN_GACHA_BOX_OPEN:
                return new Receive_OpenGacha(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_MMO_BUYSLOT:
                return new Receive_GachaInventorySlot_Open(recvProtocol, bytes);

            // Equipment set change, equip, unequip and auto-equip come first, followed by the
            // equipment inventory operations: lock, info, sell, level-up, upgrade, jewel mount and
            // unmount, option change, slot purchase and enchant.
            case WorldMap_SM_Protocol.SM_EQUIPITEM_SET_CHANGE:
                return new Receive_EquipItem_Set_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP:
                return new Receive_Equip_Equip(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EQUIPITEM_UNEQUIP:
                return new Receive_EquipItem_UnEquip(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_AUTOEQUIP:
                return new Receive_Equip_AutoEquip(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_COSTUME_SETTING_CHANGE:
                return new Receive_Inven_Costume_Setting_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_ITEMLOCK:
                return new Receive_Inven_Equip_ItemLock(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_INFO:
                return new Receive_Inven_Equip_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_SELLITEM:
                return new Receive_Inven_Equip_SellItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_LEVELUP:
                return new Receive_Inven_Equip_LevelUp(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_UPGRADE:
                return new Receive_Inven_Equip_Upgrade(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_MOUNT:
                return new Receive_Inven_Equip_Jewel_Mount(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_UNMOUNT:
                return new Receive_Inven_Equip_Jewel_UnMount(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_OPTION_CHANGE:
                return new Receive_Inven_Equip_Option_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_BUYSLOT:
                return new Receive_Inven_Equip_BuySlot(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_ENCHANT:
                return new Receive_Inven_Equip_Enchant(recvProtocol, bytes);
            // Transcend and transcend enchant, the count-item inventory (info, sell, combine, use)
            // and the skill book inventory each map one to one.
            case WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND:
                return new Receive_Inven_Item_Transcend(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND_ENCHANT:
                return new Receive_Inven_Item_Transcend_Enchant(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_COUNT_INFO:
                return new Receive_Inven_Count_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_COUNT_SELLITEM:
                return new Receive_Inven_Count_SellItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_COUNT_UPGRADEITEM_COMBINE:
                return new Receive_Inven_Count_UpgradeItem_Combine(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_COUNT_USE:
                return new Receive_Inven_Count_Use(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_INFO:
                return new Receive_Inven_SkillBook_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_SELLITEM:
                return new Receive_Inven_SkillBook_SellItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_EQUIPITEM:
                return new Receive_Inven_SkillBook_EquipItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_UNEQUIPITEM:
                return new Receive_Inven_SkillBook_UnEquipItem(recvProtocol, bytes);
            #endregion

            #region skill
            // Skill info, level-up, point reset, point purchase and skill change map one to one.
            case WorldMap_SM_Protocol.SM_SKILL_INFO:
                return new Receive_Skill_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SKILL_LEVELUP:
                return new Receive_Skill_LevelUp(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SKILL_POINT_INIT:
                return new Receive_Skill_Point_Init(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SKILL_POINT_BUY:
                return new Receive_Skill_Point_Buy(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SKILL_CHANGE:
                return new Receive_Skill_Change(recvProtocol, bytes);
                #endregion

            #region auction
            // The hero wealth info ids sit inside the auction region. Auction register,
            // reregister, unregister, the search variants, buy and settle-up each have a class.
            case WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO:
                return new Receive_Hero_Wealth_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_WEALTH_POINT_INFO:
                return new Receive_Hero_Wealth_Point_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_REGISTER:
                return new Receive_AuctionRegister(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_REREGISTER:
                return new Receive_AuctionReRegister(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_UNREGISTER:
                return new Receive_AuctionUnRegister(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_SEARCH:
                return new Receive_AuctionSearch(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_BYNICK:
                return new Receive_AuctionSearchByNick(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SELL:
                return new Receive_AuctionSearchMineSell(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SOLD:
                return new Receive_AuctionSearchMineSold(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_BUY:
                return new Receive_AuctionBuy(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AUCTION_SETTLEUP:
                return new Receive_AuctionSettleup(recvProtocol, bytes);
            #endregion
            #region crafting

            // The crafting region includes the make-item limit and make messages plus three
            // SM_INVEN_EQUIP ids for disassembly, the restore box list and restore.
            case WorldMap_SM_Protocol.SM_MAKE_ITEM_LIMIT_INFO:
                return new Receive_MakeItemLimitInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_MAKE_ITEM:
                return new Receive_MakeItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_DISASSEMBLE:
                return new Receive_Inven_Equip_Disassemble(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTOREBOX_LIST:
                return new Receive_Inven_Equip_RestoreBox_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTORE:
                return new Receive_Inven_Equip_Restore(recvProtocol, bytes);
            #endregion
            #region battle field

            // Free battle info, reward, user lists, kill count, score, PvP zone entry, room count
            // and event time map one to one.
            case WorldMap_SM_Protocol.SM_FREEBATTLE_INFO:
                return new Receive_FreeBattle_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_REWARD:
                return new Receive_FreeBattle_Reward(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_ALL_USERINFO:
                return new Receive_FreeBattle_AllUserInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_KILLCOUNT_CHANGED:
                return new Receive_FreeBattle_KillCount_Changed(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_SCORE_CHANGED:
                return new Receive_FreeBattle_Score_Changed(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_ENTER_PVPZONE:
                return new Receive_FreeBattle_Enter_PvpZone(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_USER_INFO_LIST:
                return new Receive_FreeBattle_User_Info_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_ROOM_USER_COUNT:
                return new Receive_FreeBattle_Room_User_Count(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_FREEBATTLE_EVENTTIME:
                return new Receive_FreeBattle_EventTime(recvProtocol, bytes);
            #endregion

            #region shop

            // Shop messages map one to one, including the pre-check before a purchase and the two
            // in-app reserve and complete steps.
            case WorldMap_SM_Protocol.SM_SHOP_BUY:
                return new Receive_Shop_Buy(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_BUY_PRE_CHECK:
                return new Receive_Shop_Buy_Pre_Check(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_MISSION_COMPLETE:
                return new Receive_Shop_Mission_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_ALLINFOS:
                return new Receive_Shop_All_Infos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_REFILLTICKET_CANUSE:
                return new Receive_Shop_Refill_Ticket_Can_Use(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE:
                return new Receive_Shop_InApp_Reserve(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE:
                return new Receive_Shop_InApp_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_COSTUME_INFOS:
                return new Receive_Shop_Costume_Infos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_MISSIONPACKAGE_INFO_CHANGE:
                return new Receive_Shop_MissionPackage_Info_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_SHOP_PPURCHASELIMIT_INIT:
                return new Receive_Shop_PPurchaseLimit_Init(recvProtocol, bytes);
            #endregion

            // Three new-data flags, for generic data, post and friend requests, build separate
            // classes.
            case WorldMap_SM_Protocol.SM_HERO_NEW_DATA_EXISTS:
                return new Receive_HeroNewDataExists(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_NEW_POST_EXISTS:
                return new Receive_HeroNewPostExists(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_HERO_NEW_FRIENDREQUEST_EXISTS:
                return new Receive_HeroNewFriendExists(recvProtocol, bytes);

            #region event

            // Event messages map one to one. The hot-time and button ids come in singular and
            // plural forms with distinct classes, such as Receive_EventButton and
            // Receive_EventButtons.
            case WorldMap_SM_Protocol.SM_EVENT_COMPLETE:
                return new Receive_Event_Complete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_TABLE_INFO:
                return new Receive_Event_TableInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_INFO:
                return new Receive_Event_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_MISSION_CHANGE_INFO:
                return new Receive_Event_ChangeInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_SERVERKILL_INFO:
                return new Receive_Event_Serverkill_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_ROULETTE_PLAY:
                return new Receive_Event_Roulette_Play(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_ROULETTE_POINT_BUYITEM:
                return new Receive_Event_Roulette_Point_BuyItem(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFO:
                return new Receive_HotTimeInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFOS:
                return new Receive_HotTimeInfos(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFO:
                return new Receive_EventButton(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFOS:
                return new Receive_EventButtons(recvProtocol, bytes);

            #endregion

            #region guild

            // Guild messages map one to one, covering authority, bookmarks, units, dismissal,
            // info, membership approval and registration, search, tower and unlock.
            case WorldMap_SM_Protocol.SM_GUILD_AUTHORITY:
                return new Receive_Guild_Authority(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_DELETE:
                return new Receive_Guild_Bookmark_Delete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_LIST:
                return new Receive_Guild_Bookmark_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_REGIST:
                return new Receive_Guild_Bookmark_Regist(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_CHANGE_UNIT:
                return new Receive_Guild_Change_Unit(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_DISMISS:
                return new Receive_Guild_Dismiss(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_ENTITLE:
                return new Receive_Guild_Entitle(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_INFO:
                return new Receive_Guild_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_INFO_MODIFY:
                return new Receive_Guild_Info_Modify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT:
                return new Receive_Guild_Injection_Unit(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT:
                return new Receive_Guild_Level_Up_Unit(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL:
                return new Receive_Guild_Member_Approval(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO:
                return new Receive_Guild_Member_Approval_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO:
                return new Receive_Guild_Member_Approval_Myinfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE:
                return new Receive_Guild_Member_Approval_Myinfo_Delete(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_EXILE:
                return new Receive_Guild_Member_Exile(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_NOT_APPROVAL:
                return new Receive_Guild_Member_Not_Approval(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_A:
                return new Receive_Guild_Member_Regist_A(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_M:
                return new Receive_Guild_Member_Regist_M(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_UNREGIST:
                return new Receive_Guild_Member_Unregist(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO:
                return new Receive_Guild_Opponent_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_REGIST:
                return new Receive_Guild_Regist(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_SEARCH:
                return new Receive_Guild_Search(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT:
                return new Receive_Guild_Setting_Unit(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO:
                return new Receive_Guild_Tower_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT:
                return new Receive_Guild_Unlock_Unit(recvProtocol, bytes);
            // Guild war messages, from absence and cancel through battle results, entry,
            // participation, status, tower setting and the per-user reports, each build one class.
            case WorldMap_SM_Protocol.SM_GUILD_WAR_ABSENCE:
                return new Receive_Guild_War_Absence(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL:
                return new Receive_Guild_War_Cancel(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT:
                return new Receive_Guild_War_Battle_Result(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START:
                return new Receive_Guild_War_Battle_Start(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY:
                return new Receive_Guild_War_Cheatkey(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_ENTRY:
                return new Receive_Guild_War_Entry(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION:
                return new Receive_Guild_War_Participation(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO:
                return new Receive_Guild_War_Participation_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT:
                return new Receive_Guild_War_Result(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS:
                return new Receive_Guild_War_Status(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING:
                return new Receive_Guild_War_Tower_Setting(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_INFO:
                return new Receive_GuildWarInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_USER_WIN_LOSE:
                return new Receive_GuildWarUserWinLose(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_REGULAR_REPORT:
                return new Receive_GuildWarRegularReport(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_WAR_USER_BATTLE_START:
                return new Receive_GuildWarUserBattleStart(recvProtocol, bytes);
            // Guild attendance, approval existence, donation, name change and the guild raid info,
            // open, unlock and reserve ids close the guild region.
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_ATTENDANCE:
                return new Receive_Guild_Member_Attendance(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_ATTENDANCE_INFO:
                return new Receive_Guild_Attendance_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_EXISTINFO:
                return new Receive_Guild_Member_Approval_Exist_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_DONATION:
                return new Receive_Guild_Donation(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_NAME_CHANGE:
                return new Receive_Guild_Name_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_RAID_INFO:
                return new Receive_GuildRaidInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_RAID_OPEN:
                return new Receive_GuildRaid_Open(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_RAID_UNLOCK:
                return new Receive_GuildRaid_Unlock(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GUILD_RAID_RESERVE:
                return new Receive_GuildRaid_Reserve(recvProtocol, bytes);

            #endregion
            #region KEEPALLIVE

            // Keep-alive packets are turned into an object like any other message.
            case WorldMap_SM_Protocol.SM_SYS_KEEPALIVE:
                return new Receive_KEEPALIVE(recvProtocol, bytes);

            #endregion

            #region vehicle

            // Vehicle info, change, level-up, upgrade, summon and get-on/get-off map one to one.
            case WorldMap_SM_Protocol.SM_VEHICLE_INFO:
                return new Receive_VehicleInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_CHANGE:
                return new Receive_Vehicle_Change(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_LEVELUP:
                return new Receive_Vehicle_LevelUp(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_UPGRADE:
                return new Receive_Vehicle_Upgrade(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_SUMMON:
                return new Receive_Vehicle_Summon(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_GETON:
                return new Receive_Vehicle_GetOn(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_VEHICLE_GETOFF:
                return new Receive_Vehicle_GetOff(recvProtocol, bytes);
            #endregion

            #region WAREHOUSE

            // Warehouse messages map one to one: count-item quantity changes, item info, slot
            // purchase, and keep and take for gold, equipment, count items and skill books.
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED:
                return new Receive_Awarehouse_CountItem_Qty_Changed(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_ITEM_INFO:
                return new Receive_Awarehouse_Item_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_SLOT_BUY:
                return new Receive_Awarehouse_Slot_Buy(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_KEEP:
                return new Receive_Awarehouse_Gold_Keep(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_TAKE:
                return new Receive_Awarehouse_Gold_Take(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_KEEP:
                return new Receive_Awarehouse_Equip_Keep(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_TAKE:
                return new Receive_Awarehouse_Equip_Take(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_KEEP:
                return new Receive_Awarehouse_Count_Keep(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_TAKE:
                return new Receive_Awarehouse_Count_Take(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_KEEP:
                return new Receive_Awarehouse_SkillBook_Keep(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_TAKE:
                return new Receive_Awarehouse_SkillBook_Take(recvProtocol, bytes);

            #endregion

            #region TITLE

            // Title info, change and acquisition notice each have a class.
            case WorldMap_SM_Protocol.SM_TITLE_INFO:
                return new Receive_TitleInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_TITLE_CHANGE:
                return new Receive_TitleChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_TITLE_GET_NOTIFY:
                return new Receive_TitleGetNotify(recvProtocol, bytes);

            #endregion


            #region other player
            // Info about another hero and the new-point notice each build a single class.
            case WorldMap_SM_Protocol.SM_HERO_OTHER_HERO_INFO:
                return new Receive_HeroOtherHeroInfo(recvProtocol, bytes);
            #endregion

            #region NEW FUNCTIONS
            case WorldMap_SM_Protocol.SM_HERO_NEW_POINT:
                return new Receive_HeroNewPoint(recvProtocol, bytes);
            #endregion

            #region RANKING INFO

            //RANKING Legacy
            case WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_LIST:
                // Each ranking list message has its own class. The _Rank size constants at the top
                // give the fixed field widths of a ranking row, which can be stepped through with
                // GetStringToUnicode(ref) and the ref integer readers.
                return new Receive_Rank_Character_Battlepower_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_CHARACTER_EXP_LIST:
                return new Receive_Rank_Character_Exp_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_GUILD_EXP_LIST:
                return new Receive_Rank_Guild_Exp_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_GUILD_WAR_LIST:
                return new Receive_Rank_Guild_War_List(recvProtocol, bytes);

            //NEW
            case WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_ALL_LIST:
                // The newer ranking lists, for battle power, combat, raid group and free battle,
                // map one to one.
                return new Receive_Rank_Character_BattlePower_All_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_COMBAT_LIST:
                return new Receive_Rank_Combat_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_RAID_GROUP_LIST:
                return new Receive_Rank_Raid_Group_List(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_RANK_FREEBATTLE_LIST:
                return new Receive_Rank_Freebattle_List(recvProtocol, bytes);


            #endregion

            #region DUNGEON REVIVE
            // Dungeon resurrection and the free-use info and init messages each have a class.
            case WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION:
                return new Receive_Dungeon_Resurrection(recvProtocol, bytes);
            #endregion

            #region FREEUSE
            case WorldMap_SM_Protocol.SM_GAME_FREEUSE_INFO:
                return new Receive_Game_Freeuse_Info(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT:
                return new Receive_Game_Freeuse_Init(recvProtocol, bytes);
            #endregion
            #region New TUTORIAL
            //new tutorial
            case WorldMap_SM_Protocol.SM_TUTORIAL_LIST:
                // Tutorial list and save map one to one.
                return new Receive_Tutorial_List(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_TUTORIAL_SAVE:
                return new Receive_Tutorial_Save(recvProtocol, bytes);

            #endregion

            
            #region Grow Game
            //grow
            case WorldMap_SM_Protocol.SM_BASIC_INFO_GROW:
                // Each mini-game family has basic info, start and finish ids. Grow and memory also
                // have a theme-reward id.
                return new Receive_Basic_Info_Grow(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_GROW:
                return new Receive_Game_Theme_reward_Grow(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_START_GROW:
                return new Receive_Game_Start_Grow(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_FINISH_GROW:
                return new Receive_Game_Finish_Grow(recvProtocol, bytes);

            //Week Game
            case WorldMap_SM_Protocol.SM_BASIC_INFO_WEEK:
                return new Receive_Basic_Info_Week(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_START_WEEK:
                return new Receive_Game_Start_Week(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_FINISH_WEEK:
                return new Receive_Game_Finish_Week(recvProtocol, bytes);

            //Endless
            case WorldMap_SM_Protocol.SM_BASIC_INFO_ENDLESS:
                return new Receive_Basic_Info_Endless(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_START_ENDLESS:
                return new Receive_Game_Start_Endless(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_FINISH_ENDLESS:
                return new Receive_Game_Finish_Endless(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_BASIC_INFO_MEMORY:
                return new Receive_Basic_Info_Memory(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_MEMORY:
                return new Receive_Game_Theme_reward_Memory(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_START_MEMORY:
                return new Receive_Game_Start_Memory(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_FINISH_MEMORY:
                return new Receive_Game_Finish_Memory(recvProtocol, bytes);

            //Score
            case WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT:
                // The combat family adds rival info, rival change and a reward id to its basic
                // info, start and finish.
                return new Receive_Basic_Info_Combat(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_RIVAL_INFO:
                return new Receive_Rival_Info(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_RIVAL_CHANGE:
                return new Receive_Rival_Change(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT:
                return new Receive_Game_Reward_Combat(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_START_COMBAT:
                return new Receive_Game_Start_Combat(recvProtocol, bytes);

            case WorldMap_SM_Protocol.SM_GAME_FINISH_COMBAT:
                return new Receive_Game_Finish_Combat(recvProtocol, bytes);


            #endregion

            #region Castle
            // Castle info, reward, the auction basic info, info, bid and give-up ids, and the
            // occupation war info, point change and winner messages map one to one.
            case WorldMap_SM_Protocol.SM_CASTLE_INFO:
                return new Receive_CastleInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_REWARD:
                return new Receive_CastleReward(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BASIC_INFO:
                return new Receive_CastleAuctionBasicInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_INFO:
                return new Receive_CastleAuctionInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BID:
                return new Receive_CastleAuctionBid(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_GIVEUP:
                return new Receive_CastleAuctionGiveup(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_INFO:
                return new Receive_CastleOccupyWarInfo(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_POINT_CHANGE:
                return new Receive_CastleOccupyWarPointChange(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_WINNER_NOTIFY:
                return new Receive_CastleOccupyWarWinnerNotify(recvProtocol, bytes);
            case WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_WINNER_INFO:
                return new Receive_CastleOccupyWarWinnerInfo(recvProtocol, bytes);
            #endregion

            #region COUPON

            // Coupon use is the last explicit case. Any id not listed above falls to default.
            case WorldMap_SM_Protocol.SM_COUPON_USE:
                return new Receive_Coupon_Use(recvProtocol, bytes);

            #endregion

            // Reached for any id without a case, including values that are not named enum members.
            default:
                // ToString on an enum value with no named member returns its decimal digits, so
                // these string comparisons match only while the value stays unnamed. If a member
                // with that value is added, ToString returns the name and the check no longer
                // matches.
                if (!recvProtocol.ToString().Equals("172637"))	// 삭제된패킷(SM_INVEN_EQUIP_CHANGEPAGE)에 메시지 사용안함
                {
                    if (!recvProtocol.ToString().Equals("172306"))	// 삭제된패킷(FIELD_SM_PORTAL_LEFT)에 메시지 사용안함
                    {
                        // Shows the id through CommonMethod.CreateEventOpenTooltip using its
                        // ToString text, which is a name or digits.
                        CommonMethod.CreateEventOpenTooltip("정의되지 않은 패킷입니다. " + recvProtocol);
                        // The log shows the id minus 172032 as an int, not the full value. An id
                        // of 172100 would log as 68.
                        LogMgr.Log(LogEnum.Default, string.Format("정의되지 않은 패킷입니다.:{0}", (int)recvProtocol - 172032));
                    }
                }
                // Silently skipped ids and reported ids both break to the shared null return.
                break;
        }
        // Null is returned for an empty buffer and for any id without a case. A null or too-short
        // buffer throws instead of returning null.
        return null;
    }
#endregion
}
#endregion
}
