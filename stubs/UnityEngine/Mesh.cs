// Stand-in for UnityEngine.Mesh and CombineInstance (a mesh asset held by its sub-mesh count; no geometry is kept).
namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }

    public class Mesh : Object
    {
        private int m_SubMeshCount = 1;

        public int subMeshCount { get { return m_SubMeshCount; } set { m_SubMeshCount = value; } }

        public void Clear()
        {
        }

        // Without merging, each combined piece becomes a sub-mesh of its own.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            m_SubMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
    }
}
