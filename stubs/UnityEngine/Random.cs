// Stand-in for UnityEngine.Random: the engine's xorshift128 generator; int Range excludes its maximum, float Range and value include both ends. Seeded from GAME_RANDOM_SEED when set, else from the clock.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static uint s_X, s_Y, s_Z, s_W;
        static bool s_Seeded;
        static readonly object s_Lock = new object();

        static void Seed(int seed)
        {
            s_X = (uint)seed;
            s_Y = s_X * 1812433253u + 1u;
            s_Z = s_Y * 1812433253u + 1u;
            s_W = s_Z * 1812433253u + 1u;
            s_Seeded = true;
        }

        static uint Next()
        {
            lock (s_Lock)
            {
                if (!s_Seeded)
                {
                    int seed;
                    string env = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
                    if (string.IsNullOrEmpty(env) || !int.TryParse(env, out seed))
                        seed = Environment.TickCount ^ (int)DateTime.UtcNow.Ticks;
                    Seed(seed);
                }
                uint t = s_X ^ (s_X << 11);
                s_X = s_Y;
                s_Y = s_Z;
                s_Z = s_W;
                s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
                return s_W;
            }
        }

        // 0 to 1, both included.
        internal static float value
        {
            get { return (Next() & 0x7FFFFFu) / 8388607f; }
        }

        // min to max, both included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive * (1f - t) + maxInclusive * t;
        }

        // min included, max excluded; min when they are equal; (max, min] when min is larger.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return (int)((long)minInclusive + Next() % (uint)((long)maxExclusive - minInclusive));
            if (minInclusive > maxExclusive)
                return (int)((long)minInclusive - Next() % (uint)((long)minInclusive - maxExclusive));
            return minInclusive;
        }

        // A point inside or on the sphere of radius 1, evenly spread over its volume.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                        return p;
                }
            }
        }
    }
}
