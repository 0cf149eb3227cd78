// Stand-in for UnityEngine.SystemInfo: the device (an id derived from this machine and user; no graphics device, so no image effects; battery unknown).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string s_DeviceId;

        // A stable hex id: SHA-1 of the machine and user names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    byte[] hash;
                    using (SHA1 sha = SHA1.Create())
                        hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in hash)
                        sb.Append(b.ToString("x2"));
                    s_DeviceId = sb.ToString();
                }
                return s_DeviceId;
            }
        }

        public static bool supportsImageEffects
        {
            get { return false; }
        }

        // -1: the level is not known.
        public static float batteryLevel
        {
            get { return -1f; }
        }

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return false;
        }
    }
}
