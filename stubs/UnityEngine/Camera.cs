// Stand-in for UnityEngine.Camera and CameraClearFlags (nothing is drawn; the projection math is real, from the transform, field of view and screen size).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only two values here; Unity also has SolidColor (2) and Nothing (4).
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3
    }

    public class Camera : Behaviour
    {
        private float m_FieldOfView = 60f;
        private float m_NearClipPlane = 0.3f;
        private int m_CullingMask = -1;
        private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public float depth { get; set; }
        public bool allowHDR { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }

        /// <summary>
        /// Always the full Screen size here; Unity scales these by the camera's viewport rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                for (int i = 0; i < cameras.Length; i++)
                {
                    if (cameras[i].isActiveAndEnabled && cameras[i].CompareTag("MainCamera"))
                        return cameras[i];
                }
                return null;
            }
        }

        // Half the view size at distance 1 (perspective) or in world units (orthographic).
        private Vector2 HalfExtents(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(orthographic ? 1f : local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        // z of the input is the distance in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(orthographic ? 1f : position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = pixelWidth, h = pixelHeight;
            return ViewportToWorldPoint(new Vector3(w > 0f ? position.x / w : 0.5f, h > 0f ? position.y / h : 0.5f, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            if (orthographic)
                return new Ray(near, transform.rotation * Vector3.forward);
            return new Ray(transform.position, near - transform.position);
        }
    }
}
