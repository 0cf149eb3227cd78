// Stand-in for UnityEngine.Graphics (nothing is drawn).
namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>
        /// Does nothing here; Unity's Blit draws source into dest through mat, with an optional
        /// shader pass.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }
}
