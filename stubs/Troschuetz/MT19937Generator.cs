// Stand-in for Troschuetz.Random's MT19937Generator: the Mersenne Twister MT19937 of Matsumoto and Nishimura, written from its published definition. It is compiled into the game's assembly (src/Game.csproj) because it derives from src/Troschuetz/Random/Generator.cs.
using System;

namespace Troschuetz.Random
{
    /// <summary>
    /// The state is seeded with init_genrand(seed); Next is genrand_int31 (0 to Int32.MaxValue, both
    /// inclusive), NextDouble is genrand_res53 ([0, 1) with 53-bit resolution). The bounded forms
    /// take their lower bound and exclude their upper bound.
    /// </summary>
    public class MT19937Generator : Generator
    {
        private const int N = 624;
        private const int M = 397;
        private const uint MatrixA = 0x9908b0dfU;
        private const uint UpperMask = 0x80000000U;
        private const uint LowerMask = 0x7fffffffU;

        private readonly uint seed;
        private readonly uint[] mt = new uint[N];
        private int mti;

        public MT19937Generator(int seed)
        {
            this.seed = (uint)seed;
            this.ResetGenerator();
        }

        public override bool CanReset
        {
            get { return true; }
        }

        public override bool Reset()
        {
            this.ResetGenerator();
            return true;
        }

        /// <summary>
        /// Can return Int32.MaxValue (whenever the 32-bit output is 0xFFFFFFFE or 0xFFFFFFFF),
        /// unlike Troschuetz.Random, whose Next returns only values below Int32.MaxValue.
        /// </summary>
        public override int Next()
        {
            return (int)(this.GenRandInt32() >> 1);
        }

        public override int Next(int maxValue)
        {
            if (maxValue < 0)
                throw new ArgumentOutOfRangeException("maxValue");
            return (int)(this.GenRandReal2() * maxValue);
        }

        public override int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
                throw new ArgumentOutOfRangeException("maxValue");
            long range = (long)maxValue - minValue;
            return (int)(minValue + (long)(this.GenRandReal2() * range));
        }

        public override double NextDouble()
        {
            uint a = this.GenRandInt32() >> 5;
            uint b = this.GenRandInt32() >> 6;
            return (a * 67108864.0 + b) * (1.0 / 9007199254740992.0);
        }

        public override double NextDouble(double maxValue)
        {
            if (maxValue < 0.0)
                throw new ArgumentOutOfRangeException("maxValue");
            return this.NextDouble() * maxValue;
        }

        public override double NextDouble(double minValue, double maxValue)
        {
            if (minValue > maxValue)
                throw new ArgumentOutOfRangeException("maxValue");
            return minValue + this.NextDouble() * (maxValue - minValue);
        }

        public override bool NextBoolean()
        {
            return (this.GenRandInt32() & UpperMask) != 0;
        }

        public override void NextBytes(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            int i = 0;
            while (i < buffer.Length)
            {
                uint value = this.GenRandInt32();
                for (int b = 0; b < 4 && i < buffer.Length; b++, i++)
                {
                    buffer[i] = (byte)value;
                    value >>= 8;
                }
            }
        }

        // init_genrand
        private void ResetGenerator()
        {
            this.mt[0] = this.seed;
            for (int i = 1; i < N; i++)
                this.mt[i] = 1812433253U * (this.mt[i - 1] ^ (this.mt[i - 1] >> 30)) + (uint)i;
            this.mti = N;
        }

        // genrand_int32
        private uint GenRandInt32()
        {
            uint y;

            if (this.mti >= N)
            {
                int kk;
                for (kk = 0; kk < N - M; kk++)
                {
                    y = (this.mt[kk] & UpperMask) | (this.mt[kk + 1] & LowerMask);
                    this.mt[kk] = this.mt[kk + M] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                }
                for (; kk < N - 1; kk++)
                {
                    y = (this.mt[kk] & UpperMask) | (this.mt[kk + 1] & LowerMask);
                    this.mt[kk] = this.mt[kk + (M - N)] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                }
                y = (this.mt[N - 1] & UpperMask) | (this.mt[0] & LowerMask);
                this.mt[N - 1] = this.mt[M - 1] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                this.mti = 0;
            }

            y = this.mt[this.mti++];
            y ^= y >> 11;
            y ^= (y << 7) & 0x9d2c5680U;
            y ^= (y << 15) & 0xefc60000U;
            y ^= y >> 18;
            return y;
        }

        // genrand_real2: [0, 1) with 32-bit resolution
        private double GenRandReal2()
        {
            return this.GenRandInt32() * (1.0 / 4294967296.0);
        }
    }
}
