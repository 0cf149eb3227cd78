// Stand-in for UnityEngine.Material (nothing is drawn: keeps its shader, keywords and the properties set on it).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Material also has GetFloat, GetVector, GetTexture and IsKeywordEnabled; in this stub
    /// only colors can be read back, and keywords are stored but never queried.
    /// </summary>
    public class Material : Object
    {
        private struct Property
        {
            public string name;
            public object value;
        }

        private Shader m_Shader;
        private int m_RenderQueue = -1;
        private List<Property> m_Properties = new List<Property>();
        private List<string> m_Keywords = new List<string>();

        // A material asset file (.mat) loads through this one: its lists made, no shader.
        private Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Properties = new List<Property>(source.m_Properties);
            m_Keywords = new List<string>(source.m_Keywords);
            name = source.name;
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

        // -1 means the shader's own queue.
        public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        private object Get(string name)
        {
            for (int i = 0; i < m_Properties.Count; i++)
                if (m_Properties[i].name == name) return m_Properties[i].value;
            return null;
        }

        private void Set(string name, object value)
        {
            Property p = new Property { name = name, value = value };
            for (int i = 0; i < m_Properties.Count; i++)
            {
                if (m_Properties[i].name == name)
                {
                    m_Properties[i] = p;
                    return;
                }
            }
            m_Properties.Add(p);
        }

        // No shader source is known: the material has the properties that were set on it.
        public bool HasProperty(string name)
        {
            for (int i = 0; i < m_Properties.Count; i++)
                if (m_Properties[i].name == name) return true;
            return false;
        }

        public void SetColor(string name, Color value) { Set(name, value); }
        public void SetVector(string name, Vector4 value) { Set(name, value); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetInt(string name, int value) { Set(name, (float)value); }
        public void SetTexture(string name, Texture value) { Set(name, value); }
        /// <summary>
        /// Unity keeps offset and scale together in the name_ST vector, readable with GetVector;
        /// here they go under two separate names that no getter reads.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { Set(name + "_ST.offset", value); }
        public void SetTextureScale(string name, Vector2 value) { Set(name + "_ST.scale", value); }

        public Color GetColor(string name)
        {
            object v = Get(name);
            if (v is Color) return (Color)v;
            if (v is Vector4) return (Vector4)v;
            return new Color(0f, 0f, 0f, 0f);
        }

        public void EnableKeyword(string keyword)
        {
            if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            m_Keywords.Remove(keyword);
        }
    }
}
