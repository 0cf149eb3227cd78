// Stand-in for UnityEngine.Animator (nothing is animated: keeps its parameters, speed and the state it was told to play; the state's clock runs on game time).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The engine names a state hash by the CRC-32 of its name; names seen are kept so a hash can be told back.
        private static readonly uint[] s_CrcTable = CreateCrcTable();
        private static readonly Dictionary<int, string> s_HashNames = new Dictionary<int, string>();

        private readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
        private float m_Speed = 1f;
        private string m_StateName;
        private int m_StateHash;
        private float m_StateStartTime;
        private float m_StateStartNormalized;

        public Animator()
        {
            m_StateStartTime = Time.time;
        }

        private static uint[] CreateCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int hash = (int)(crc ^ 0xFFFFFFFFu);
            lock (s_HashNames) s_HashNames[hash] = name;
            return hash;
        }

        internal static string NameOfHash(int hash)
        {
            string name;
            lock (s_HashNames) return s_HashNames.TryGetValue(hash, out name) ? name : null;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }

        public int parameterCount { get { return m_Parameters.Count; } }

        // A change of speed keeps the state's normalized time where it is.
        public float speed
        {
            get { return m_Speed; }
            set
            {
                m_StateStartNormalized = StateNormalizedTime();
                m_StateStartTime = Time.time;
                m_Speed = value;
            }
        }

        private float StateNormalizedTime()
        {
            return m_StateStartNormalized + (Time.time - m_StateStartTime) * m_Speed / AnimatorStateInfo.DefaultLength;
        }

        /// <summary>
        /// Any name makes a parameter here, whereas Unity warns and ignores names its controller
        /// doesn't have; a value of another type also replaces the old one, where Unity would warn.
        /// </summary>
        public void SetFloat(string name, float value) { m_Parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Parameters[id] = value; }
        public void SetInteger(string name, int value) { m_Parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Parameters[id] = value; }
        public void SetBool(string name, bool value) { m_Parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Parameters[id] = value; }

        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public float GetFloat(int id)
        {
            object v;
            return m_Parameters.TryGetValue(id, out v) && v is float ? (float)v : 0f;
        }

        public int GetInteger(int id)
        {
            object v;
            return m_Parameters.TryGetValue(id, out v) && v is int ? (int)v : 0;
        }

        public bool GetBool(int id)
        {
            object v;
            return m_Parameters.TryGetValue(id, out v) && v is bool ? (bool)v : false;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash)
        {
            Play(stateNameHash, -1, float.NegativeInfinity);
        }

        // A normalized time of -Infinity starts the state from its beginning unless it is already playing.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            bool same = stateNameHash == m_StateHash || (m_StateName != null && StringToHash(FullPath(m_StateName)) == stateNameHash);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (same) return;
                normalizedTime = 0f;
            }
            // Every hash is accepted and the layer is ignored, whereas Unity warns and keeps its
            // state when no state of that hash exists on the layer.
            m_StateHash = stateNameHash;
            m_StateName = NameOfHash(stateNameHash);
            m_StateStartNormalized = normalizedTime;
            m_StateStartTime = Time.time;
        }

        internal static string FullPath(string name)
        {
            return name.StartsWith("Base Layer.") ? name : "Base Layer." + name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layerIndex is ignored: there is one state for all layers.
            return new AnimatorStateInfo(m_StateName, m_StateHash, StateNormalizedTime());
        }

        // No clips are loaded.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }

        // Back to the default state with the parameters cleared.
        public void Rebind()
        {
            // All parameters then read as zero or false, whereas Unity's Rebind goes back to the
            // defaults set in its controller.
            m_Parameters.Clear();
            m_StateName = null;
            m_StateHash = 0;
            m_StateStartNormalized = 0f;
            m_StateStartTime = Time.time;
        }
    }
}
