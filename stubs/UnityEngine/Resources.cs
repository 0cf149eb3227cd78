// Stand-in for UnityEngine.Resources: Load reads <Application.dataPath>/Resources/<path>.<any extension> (a GameObject from <path>.prefab, in SceneFile's format; the same asset comes back until UnloadUnusedAssets); FindObjectsOfTypeAll lists live objects and loaded assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
                return null;
            if (systemTypeInstance == null)
                systemTypeInstance = typeof(Object);
            // A GameObject or a component of one comes from a prefab.
            bool prefab = systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
            string file = AssetFiles.FindFile(Path.Combine(Application.dataPath, "Resources"), prefab ? path + ".prefab" : path);
            if (file == null)
                return null;
            if (prefab || string.Equals(Path.GetExtension(file), ".prefab", StringComparison.OrdinalIgnoreCase))
                return LoadPrefab(file, systemTypeInstance);
            string key = file + "|" + systemTypeInstance.FullName;
            Object asset;
            lock (s_Loaded)
            {
                if (s_Loaded.TryGetValue(key, out asset) && asset)
                    return asset;
            }
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(file);
            }
            catch (IOException e)
            {
                Debug.LogError("Can't read " + file + ": " + e.Message);
                return null;
            }
            asset = AssetFiles.Make(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), bytes, systemTypeInstance);
            if ((object)asset == null || !systemTypeInstance.IsInstanceOfType(asset))
                return null;
            lock (s_Loaded)
            {
                s_Loaded[key] = asset;
            }
            return asset;
        }

        // The prefab's root, once per file; a component type asks for the root's component.
        static Object LoadPrefab(string file, Type type)
        {
            string key = file + "|" + typeof(GameObject).FullName;
            Object asset;
            lock (s_Loaded)
            {
                if (!s_Loaded.TryGetValue(key, out asset) || !asset)
                    asset = null;
            }
            if ((object)asset == null)
            {
                asset = SceneFile.BuildPrefab(file);
                if ((object)asset == null)
                    return null;
                lock (s_Loaded)
                {
                    s_Loaded[key] = asset;
                }
            }
            if (type.IsInstanceOfType(asset))
                return asset;
            return typeof(Component).IsAssignableFrom(type) ? ((GameObject)asset).GetComponent(type) : null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (Object o in EngineLoop.EnumerateLiveObjects(type, true))
                list.Add(o);
            lock (s_Loaded)
            {
                foreach (Object o in s_Loaded.Values)
                    if (o && type.IsInstanceOfType(o) && !list.Contains(o))
                        list.Add(o);
            }
            return list.ToArray();
        }

        // Forgets the loaded assets (a later Load reads the file again).
        public static AsyncOperation UnloadUnusedAssets()
        {
            // The whole cache is cleared, so the next Load builds a new object even for an asset
            // still in use. Unity unloads only assets nothing references and may finish the
            // operation later; this one is complete on return.
            lock (s_Loaded)
            {
                s_Loaded.Clear();
            }
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ResetCache()
        {
            lock (s_Loaded)
            {
                s_Loaded.Clear();
            }
        }
    }
}
