// Stand-in for UnityEngine.SkinnedMeshRenderer (nothing is skinned or drawn: keeps its mesh and bones).
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        private Transform[] m_Bones = new Transform[0];

        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }

        public Transform[] bones
        {
            get { return (Transform[])m_Bones.Clone(); }
            set { m_Bones = value != null ? (Transform[])value.Clone() : new Transform[0]; }
        }
    }
}
