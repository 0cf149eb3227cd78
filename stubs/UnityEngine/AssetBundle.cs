// Stand-in for UnityEngine.AssetBundle and AssetBundleManifest: a bundle is a zip archive here; LoadAsset finds the entry by name (any folder, any extension, ignoring case) and makes it an asset like Resources.Load. The manifest's hash of a bundle is the MD5 of the manifest's bytes and the bundle's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly byte[] m_Bytes;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        AssetBundle()
        {
            m_Bytes = new byte[0];
        }

        internal AssetBundle(string name, byte[] bytes)
        {
            m_Name = name ?? "";
            m_Bytes = bytes ?? new byte[0];
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            // Unity throws for a null name and for a null type; here a null name gives null and a
            // null type means any Object.
            if (name == null)
                return null;
            if (type == null)
                type = typeof(Object);
            string key = name + "|" + type.FullName;
            Object asset;
            if (m_Loaded.TryGetValue(key, out asset) && asset)
                return asset;
            // Any name asked as AssetBundleManifest gives a manifest made from the whole bundle's
            // bytes; Unity keeps one manifest asset, in the manifest bundle only.
            if (type == typeof(AssetBundleManifest))
                asset = new AssetBundleManifest(name, m_Bytes);
            else
                asset = FromZip(name, type);
            if ((object)asset != null && !type.IsInstanceOfType(asset))
                asset = null;
            if ((object)asset != null)
                m_Loaded[key] = asset;
            return asset;
        }

        Object FromZip(string name, Type type)
        {
            if (m_Bytes.Length < 4 || m_Bytes[0] != 'P' || m_Bytes[1] != 'K')
                return null;
            string wanted = Path.GetFileNameWithoutExtension(name.Replace('\\', '/'));
            using (ZipArchive zip = new ZipArchive(new MemoryStream(m_Bytes), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length == 0)
                        continue;
                    if (!string.Equals(Path.GetFileNameWithoutExtension(entry.Name), wanted, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(entry.FullName, name, StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (Stream s = entry.Open())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        return AssetFiles.Make(Path.GetFileNameWithoutExtension(entry.Name), Path.GetExtension(entry.Name), ms.ToArray(), type);
                    }
                }
            }
            return null;
        }
    }

    public sealed class AssetBundleManifest : Object
    {
        readonly byte[] m_Bytes;

        AssetBundleManifest()
        {
            m_Bytes = new byte[0];
        }

        internal AssetBundleManifest(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes ?? new byte[0];
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(assetBundleName ?? "");
            byte[] all = new byte[m_Bytes.Length + nameBytes.Length];
            Buffer.BlockCopy(m_Bytes, 0, all, 0, m_Bytes.Length);
            Buffer.BlockCopy(nameBytes, 0, all, m_Bytes.Length, nameBytes.Length);
            return Hash128.Of(all);
        }
    }
}
