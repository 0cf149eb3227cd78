// Stand-in for UnityEngine.Caching: the asset bundle cache, a folder per bundle name and hash under <persistentDataPath>/Caching.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Caching
    {
        static string Root
        {
            get { return Path.Combine(Application.persistentDataPath, "Caching"); }
        }

        // The bundle's name: the last part of its URL without query.
        static string NameOf(string url)
        {
            string path = url ?? "";
            int q = path.IndexOfAny(new[] { '?', '#' });
            if (q >= 0)
                path = path.Substring(0, q);
            return Path.GetFileName(path.TrimEnd('/', '\\'));
        }

        internal static string PathOf(string url, Hash128 hash)
        {
            return Path.Combine(Root, NameOf(url), hash.ToString(), "__data");
        }

        /// <summary>
        /// Fixed true in this stub; Unity reports false until its cache system is ready.
        /// </summary>
        public static bool ready
        {
            get { return true; }
        }

        public static bool IsVersionCached(string url, Hash128 hash)
        {
            return File.Exists(PathOf(url, hash));
        }

        public static bool MarkAsUsed(string url, Hash128 hash)
        {
            string file = PathOf(url, hash);
            if (!File.Exists(file))
                return false;
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow);
            return true;
        }

        public static bool ClearOtherCachedVersions(string assetBundleName, Hash128 hash)
        {
            string folder = Path.Combine(Root, NameOf(assetBundleName));
            if (!Directory.Exists(folder))
                return true;
            string keep = hash.ToString();
            foreach (string dir in Directory.GetDirectories(folder))
                if (Path.GetFileName(dir) != keep)
                    Directory.Delete(dir, true);
            return true;
        }
    }
}
