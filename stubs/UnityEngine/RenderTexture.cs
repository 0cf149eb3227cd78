// Stand-in for UnityEngine.RenderTexture and RenderTextureFormat (a render target held by its size and format; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        Default = 7,
        DefaultHDR = 9
    }

    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> s_Free = new List<RenderTexture>();

        private int m_Depth;
        private RenderTextureFormat m_Format;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            m_Depth = depth;
            m_Format = format;
        }


        // Hands out a released texture of the same description when there is one, else a new one.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            lock (s_Free)
            {
                for (int i = 0; i < s_Free.Count; i++)
                {
                    RenderTexture rt = s_Free[i];
                    if (rt.width == width && rt.height == height && rt.m_Depth == depthBuffer && rt.m_Format == format)
                    {
                        s_Free.RemoveAt(i);
                        return rt;
                    }
                }
            }
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if ((object)temp == null) return;
            lock (s_Free)
            {
                if (!s_Free.Contains(temp)) s_Free.Add(temp);
            }
        }

        public void MarkRestoreExpected()
        {
        }
    }
}
