// Stand-in for the Lzf library's LZF class: LZF compression and decompression, written from the LZF format.
namespace Lzf
{
    /// <summary>
    /// The LZF format is a run of chunks, each led by a control byte:
    /// 000LLLLL: L + 1 literal bytes follow;
    /// LLLOOOOO OOOOOOOO: a back reference of L + 2 bytes, starting O + 1 bytes before the output end;
    /// 111OOOOO LLLLLLLL OOOOOOOO: the same with a length of L + 9 bytes.
    /// Both methods return the number of bytes written, or 0 when the output does not fit in
    /// outputLength bytes (or, for Decompress, when the input is not valid LZF).
    /// </summary>
    public class LZF
    {
        private const int HashLog = 14;
        private const int HashSize = 1 << HashLog;
        private const int MaxLiteral = 1 << 5;
        private const int MaxOffset = 1 << 13;
        private const int MaxReference = (1 << 8) + (1 << 3);

        public int Compress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            // Each slot holds 1 + the last input position whose 3 bytes hash to it; 0 is empty.
            int[] hashTable = new int[HashSize];
            int ip = 0;
            int op = 0;
            int literalStart = 0;
            int literals = 0;

            while (ip < inputLength)
            {
                if (ip + 2 < inputLength)
                {
                    int slot = Hash(input, ip);
                    int reference = hashTable[slot] - 1;
                    hashTable[slot] = ip + 1;

                    if (reference >= 0)
                    {
                        int offset = ip - reference - 1;
                        if (offset < MaxOffset
                            && input[reference] == input[ip]
                            && input[reference + 1] == input[ip + 1]
                            && input[reference + 2] == input[ip + 2])
                        {
                            int maxLength = inputLength - ip;
                            if (maxLength > MaxReference)
                                maxLength = MaxReference;
                            int length = 3;
                            while (length < maxLength && input[reference + length] == input[ip + length])
                                length++;

                            if (literals > 0)
                            {
                                output[literalStart] = (byte)(literals - 1);
                                literals = 0;
                            }

                            int code = length - 2;
                            if (code < 7)
                            {
                                if (op + 2 > outputLength)
                                    return 0;
                                output[op++] = (byte)((code << 5) | (offset >> 8));
                            }
                            else
                            {
                                if (op + 3 > outputLength)
                                    return 0;
                                output[op++] = (byte)((7 << 5) | (offset >> 8));
                                output[op++] = (byte)(code - 7);
                            }
                            output[op++] = (byte)offset;

                            for (int i = ip + 1; i < ip + length && i + 2 < inputLength; i++)
                                hashTable[Hash(input, i)] = i + 1;
                            ip += length;
                            continue;
                        }
                    }
                }

                if (literals == 0)
                {
                    if (op + 2 > outputLength)
                        return 0;
                    literalStart = op++;
                }
                else if (op + 1 > outputLength)
                {
                    return 0;
                }
                output[op++] = input[ip++];
                literals++;
                if (literals == MaxLiteral)
                {
                    output[literalStart] = (byte)(MaxLiteral - 1);
                    literals = 0;
                }
            }

            if (literals > 0)
                output[literalStart] = (byte)(literals - 1);
            return op;
        }

        public int Decompress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            int ip = 0;
            int op = 0;

            while (ip < inputLength)
            {
                int control = input[ip++];

                if (control < MaxLiteral)
                {
                    int count = control + 1;
                    if (op + count > outputLength || ip + count > inputLength)
                        return 0;
                    System.Array.Copy(input, ip, output, op, count);
                    ip += count;
                    op += count;
                }
                else
                {
                    int length = control >> 5;
                    if (length == 7)
                    {
                        if (ip >= inputLength)
                            return 0;
                        length += input[ip++];
                    }
                    if (ip >= inputLength)
                        return 0;
                    int reference = op - ((control & 0x1f) << 8) - input[ip++] - 1;
                    length += 2;
                    if (reference < 0 || op + length > outputLength)
                        return 0;
                    // Byte by byte, since a reference may overlap the bytes it writes.
                    for (int i = 0; i < length; i++)
                        output[op++] = output[reference++];
                }
            }

            return op;
        }

        private static int Hash(byte[] data, int position)
        {
            uint value = (uint)((data[position] << 16) | (data[position + 1] << 8) | data[position + 2]);
            return (int)((value * 2654435761u) >> (32 - HashLog));
        }
    }
}
