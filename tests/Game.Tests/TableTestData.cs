using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The data folder of the item tests (tests/Game.Tests/Data/Items): its Resources hold the few
    /// table files the jobs read and the GameSetting asset. The engine objects that the first scene
    /// holds before any table is read (GameOption, the asset bundle manager) are made as the scene
    /// makes them.
    /// </summary>
    internal static class TableTestData
    {
        static string Folder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "Data", "Items");
        }

        /// <summary>A fresh engine world on the item data folder, with the scene's start objects.</summary>
        public static void StartWorld()
        {
            EngineLoop.Reset();
            Application.dataPath = Folder();
            new GameObject("GameOption").AddComponent<GameOption>();
            new GameObject("AssetBundleManager").AddComponent<RENNOTIA.AssetBundleManager>();
        }
    }

    /// <summary>
    /// Base of the item tests: the data folder is a process-wide setting, so each test gives back
    /// the one it found (other tests set theirs once per run).
    /// </summary>
    public abstract class ItemDataTest : IDisposable
    {
        readonly string previousDataPath = Application.dataPath;

        public virtual void Dispose()
        {
            Application.dataPath = previousDataPath;
        }
    }
}
