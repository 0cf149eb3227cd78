// Stand-in for the engine's asset import: turns files of the data folder into assets (text and data files into TextAsset, .json into ScriptableObject fields, other files into plain holders of the asked type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetFiles
    {
        static readonly HashSet<string> s_TextExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".txt", ".csv", ".tsv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml", ".fnt", ".md", ".asset"
        };

        // Holder types by extension, when the caller asks for any Object.
        static readonly Dictionary<string, string> s_HolderByExtension = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".png", "UnityEngine.Texture2D" }, { ".jpg", "UnityEngine.Texture2D" }, { ".jpeg", "UnityEngine.Texture2D" },
            { ".tga", "UnityEngine.Texture2D" }, { ".psd", "UnityEngine.Texture2D" }, { ".exr", "UnityEngine.Texture2D" },
            { ".wav", "UnityEngine.AudioClip" }, { ".ogg", "UnityEngine.AudioClip" }, { ".mp3", "UnityEngine.AudioClip" },
            { ".mat", "UnityEngine.Material" }, { ".shader", "UnityEngine.Shader" }, { ".anim", "UnityEngine.AnimationClip" }
        };

        // <folder>/<relative path>.<any extension>: the exact name first, then ignoring case.
        internal static string FindFile(string folder, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath) || !Directory.Exists(folder))
                return null;
            string[] parts = relativePath.Replace('\\', '/').Trim('/').Split('/');
            string dir = folder;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string next = Path.Combine(dir, parts[i]);
                if (!Directory.Exists(next))
                {
                    next = null;
                    foreach (string d in Directory.GetDirectories(dir))
                        if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                        {
                            next = d;
                            break;
                        }
                    if (next == null)
                        return null;
                }
                dir = next;
            }
            string last = parts[parts.Length - 1];
            string found = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    continue;
                string fileName = Path.GetFileName(f);
                string stem = Path.GetFileNameWithoutExtension(f);
                if (stem == last || fileName == last)
                    return f;
                if (found == null && (string.Equals(stem, last, StringComparison.OrdinalIgnoreCase) || string.Equals(fileName, last, StringComparison.OrdinalIgnoreCase)))
                    found = f;
            }
            return found;
        }

        // The asset of the asked type made from the file's bytes; null when the type can't come from a file.
        internal static Object Make(string name, string extension, byte[] bytes, Type type)
        {
            if (type == null)
                type = typeof(Object);
            if (type == typeof(TextAsset) || (type.IsAssignableFrom(typeof(TextAsset)) && s_TextExtensions.Contains(extension)))
                return new TextAsset(name, bytes);
            // Unity reads a ScriptableObject asset from its own serialized form; here the file's
            // bytes are parsed as JSON whatever the file's extension.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.m_Name = name;
                Populate(so, bytes);
                return so;
            }
            // Prefabs and components never come from a file here, whereas Unity's Resources.Load
            // and LoadAsset can load a prefab as a GameObject.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return null;
            Type holder = type;
            string holderName;
            if ((holder.IsAbstract || holder == typeof(Object)) && s_HolderByExtension.TryGetValue(extension, out holderName))
            {
                Type byExtension = typeof(Object).Assembly.GetType(holderName);
                if (byExtension != null && type.IsAssignableFrom(byExtension))
                    holder = byExtension;
            }
            if (holder == typeof(Object) || holder.IsAbstract)
                return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(name, bytes) : null;
            // The holder gets only a name: no pixels, samples or other content are read from the
            // bytes, which Unity's import would turn into the asset's data.
            Object asset = (Object)NewObject(holder);
            asset.m_Name = name;
            return asset;
        }

        internal static object NewObject(Type type)
        {
            object o;
            try
            {
                o = Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                o = RuntimeHelpers.GetUninitializedObject(type);
                Object u = o as Object;
                if ((object)u != null)
                {
                    u.m_InstanceID = Object.NewInstanceID();
                    u.m_Name = "";
                }
            }
            return o;
        }

        // ---- JSON into serialized fields ----

        // Sets the object's serialized fields (public or [SerializeField]) from a JSON object of the same names.
        internal static void Populate(object target, byte[] json)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                Debug.LogError("Can't read the asset data of " + target.GetType().Name + ": " + e.Message);
                return;
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind == JsonValueKind.Object)
                    PopulateFields(target, doc.RootElement);
            }
        }

        static void PopulateFields(object target, JsonElement obj)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Fields marked [NonSerialized] are still filled here when public, whereas
                    // Unity's serializer skips them.
                    if (f.IsLiteral || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null))
                        continue;
                    JsonElement value;
                    if (!obj.TryGetProperty(f.Name, out value))
                        continue;
                    object converted;
                    if (TryConvert(value, f.FieldType, out converted))
                        f.SetValue(target, converted);
                }
            }
        }

        static bool TryConvert(JsonElement e, Type type, out object result)
        {
            result = null;
            try
            {
                if (e.ValueKind == JsonValueKind.Null)
                    return !type.IsValueType;
                if (type == typeof(string))
                {
                    result = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                    return true;
                }
                if (type.IsEnum)
                {
                    result = e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
                    return true;
                }
                if (type == typeof(bool))
                {
                    result = e.ValueKind == JsonValueKind.Number ? e.GetInt32() != 0 : e.GetBoolean();
                    return true;
                }
                if (type.IsPrimitive)
                {
                    if (e.ValueKind == JsonValueKind.String)
                        result = Convert.ChangeType(e.GetString(), type, System.Globalization.CultureInfo.InvariantCulture);
                    else if (type == typeof(long))
                        result = e.GetInt64();
                    else if (type == typeof(ulong))
                        result = e.GetUInt64();
                    else
                        result = Convert.ChangeType(e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }
                if (type.IsArray && e.ValueKind == JsonValueKind.Array)
                {
                    Type et = type.GetElementType();
                    Array arr = Array.CreateInstance(et, e.GetArrayLength());
                    int i = 0;
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        object v;
                        if (TryConvert(item, et, out v))
                            arr.SetValue(v, i);
                        i++;
                    }
                    result = arr;
                    return true;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && e.ValueKind == JsonValueKind.Array)
                {
                    Type et = type.GetGenericArguments()[0];
                    IList list = (IList)Activator.CreateInstance(type);
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        object v;
                        list.Add(TryConvert(item, et, out v) ? v : null);
                    }
                    result = list;
                    return true;
                }
                // Nested plain classes are filled here whether or not they are [Serializable],
                // which Unity requires; fields of Object types are left unset, where Unity would
                // link another asset.
                if (!typeof(Object).IsAssignableFrom(type) && e.ValueKind == JsonValueKind.Object && !type.IsAbstract && !type.IsInterface)
                {
                    object o = NewObject(type);
                    PopulateFields(o, e);
                    result = o;
                    return true;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is ArgumentException || ex is OverflowException)
            {
                return false;
            }
            return false;
        }
    }
}
