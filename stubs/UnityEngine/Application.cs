// Stand-in for UnityEngine.Application: the running player (a phone build: platform Android), its paths, version and quitting.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataPath;
        static string s_PersistentDataPath;
        static string s_StreamingAssetsPath;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        // GAME_VERSION from the environment, else 1.0.0.
        public static string version
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("GAME_VERSION");
                return string.IsNullOrEmpty(v) ? "1.0.0" : v;
            }
        }

        // GAME_DATA_PATH from the environment, else <current directory>/Assets.
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    s_DataPath = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "Assets") : env;
                }
                return s_DataPath;
            }
            set { s_DataPath = value; }
        }

        // <dataPath>/StreamingAssets unless set.
        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); }
            set { s_StreamingAssetsPath = value; }
        }

        // <temp>/game-persistent unless set; made on first use.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static NetworkReachability internetReachability
        {
            get
            {
                bool up;
                try
                {
                    up = NetworkInterface.GetIsNetworkAvailable();
                }
                catch (NetworkInformationException)
                {
                    up = false;
                }
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        // No browser here: the address is written to the log.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        // Sends OnApplicationQuit; the host ends its loop when EngineLoop.IsQuitting.
        public static void Quit()
        {
            EngineLoop.Quit();
        }
    }
}
