// Stand-in for the engine's loading of a ScriptableObject asset: <dataPath>/Resources/<path>.asset, its serialized fields as YAML lines "  name: value", a list as "  - item" lines after "  name:".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class AssetFile
    {
        static readonly Dictionary<string, ScriptableObject> s_Loaded = new Dictionary<string, ScriptableObject>(StringComparer.OrdinalIgnoreCase);

        // The asset at that Resources path, made once and kept (a later Load returns the same object); null when there is no such file.
        internal static ScriptableObject Load(string path, Type type)
        {
            ScriptableObject so;
            if (s_Loaded.TryGetValue(path, out so) && !so.m_Destroyed && type.IsInstanceOfType(so))
                return so;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".asset");
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = Path.GetFileName(path);
            string listName = null;
            List<string> list = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.TrimEnd();
                if (!line.StartsWith("  ", StringComparison.Ordinal))
                    continue;
                line = line.Trim();
                if (line.StartsWith("- ", StringComparison.Ordinal) || line == "-")
                {
                    if (list != null)
                        list.Add(Unquote(line.Substring(1).Trim()));
                    continue;
                }
                Set(so, listName, list);
                listName = null;
                list = null;
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string name = line.Substring(0, colon);
                string value = line.Substring(colon + 1).Trim();
                if (name == "m_Name")
                    so.name = value;
                else if (value.Length == 0 && IsList(FieldOf(type, name)))
                {
                    listName = name;
                    list = new List<string>();
                }
                else
                    Set(so, name, Unquote(value));
            }
            Set(so, listName, list);
            EngineLoop.RegisterOther(so);
            MessageCache.Call(so, "Awake");
            MessageCache.Call(so, "OnEnable");
            s_Loaded[path] = so;
            return so;
        }

        static string Unquote(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
                return value.Substring(1, value.Length - 2);
            return value;
        }

        // A serialized field: public and not [NonSerialized], or marked [SerializeField].
        static FieldInfo FieldOf(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null && (f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), true)))
                    return f;
            }
            return null;
        }

        static bool IsList(FieldInfo f)
        {
            return f != null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType));
        }

        static void Set(ScriptableObject so, string name, object value)
        {
            if (name == null)
                return;
            FieldInfo f = FieldOf(so.GetType(), name);
            if (f == null)
                return;
            List<string> items = value as List<string>;
            if (items == null)
            {
                f.SetValue(so, Convert(value as string, f.FieldType));
            }
            else if (f.FieldType.IsArray)
            {
                Array a = Array.CreateInstance(f.FieldType.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                    a.SetValue(Convert(items[i], f.FieldType.GetElementType()), i);
                f.SetValue(so, a);
            }
            else
            {
                IList l = (IList)Activator.CreateInstance(f.FieldType);
                Type element = f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : typeof(object);
                foreach (string item in items)
                    l.Add(Convert(item, element));
                f.SetValue(so, l);
            }
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(bool))
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum)
            {
                long n;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    return Enum.ToObject(type, n);
                return Enum.Parse(type, text);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
