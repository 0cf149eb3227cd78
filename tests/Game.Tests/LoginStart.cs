using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The start as the host plays it: the first scene "GameOption", each scene's objects from
    /// host/scenes, data from the repo's data/ folder; the patch server the settings file names
    /// (on a free port of 127.0.0.1); the login server is the Login scene's, 127.0.0.1:40051.
    /// </summary>
    internal static class LoginStart
    {
        static bool s_Hooked;
        static string s_Root;
        static PatchServer s_Patch;
        static string s_Data;

        /// <summary>Resets the engine and (unless kept, as a new start of the app keeps them) the stored options, then loads the first scene as the host does.</summary>
        public static void Launch(bool keepPlayerPrefs = false)
        {
            EngineLoop.Reset();
            UseRepo();
            if (!keepPlayerPrefs)
                PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("GameOption");
        }

        /// <summary>The repo's data folder and scenes: each loaded scene is built from host/scenes, as the host builds it.</summary>
        public static void UseRepo()
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                s_Root = FindRoot();
                Application.persistentDataPath = Directory.CreateTempSubdirectory("game-tests-").FullName;
                SceneManager.sceneLoaded += OnSceneLoaded;
                s_Patch = new PatchServer();
                s_Data = s_Patch.DataFolder(Path.Combine(s_Root, "data"));
            }
            Application.dataPath = s_Data;
        }

        /// <summary>Ends a run: the engine world is emptied.</summary>
        public static void End()
        {
            EngineLoop.Reset();
        }

        // The host's own scene building.
        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            string file = Path.Combine(s_Root, "host", "scenes", scene.name + ".scene");
            if (!File.Exists(file))
                return;
            SceneFile.Build(file);
        }

        static string FindRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "host", "Host.csproj")))
                    return d.FullName;
            throw new DirectoryNotFoundException("project root");
        }

        /// <summary>
        /// The patch (asset bundle) server: PatchConfig.Json, and a version list with no bundle, so
        /// the entry has nothing to download (no manifest either: 404).
        /// </summary>
        sealed class PatchServer
        {
            readonly HttpListener listener = new HttpListener();

            readonly int port;

            public PatchServer()
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Task.Run(Serve);
            }

            /// <summary>The repo's data folder, copied with its settings pointing the asset addresses (127.0.0.1:15000) at this server.</summary>
            public string DataFolder(string data)
            {
                string folder = Directory.CreateTempSubdirectory("game-tests-data-").FullName;
                foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(folder, Path.GetRelativePath(data, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.WriteAllText(copy, File.ReadAllText(file).Replace("127.0.0.1:15000", "127.0.0.1:" + port));
                }
                return folder;
            }

            async Task Serve()
            {
                while (true)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    byte[] body = null;
                    string path = context.Request.Url.AbsolutePath;
                    if (path == "/AssetBundles/Service/PatchConfig.Json")
                        body = Encoding.UTF8.GetBytes("{}");
                    else if (path == "/version_data.json")
                        body = SerializedString("{\"lst_version\":[]}");
                    context.Response.StatusCode = body == null ? 404 : 200;
                    if (body != null)
                        await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    context.Response.Close();
                }
            }

            // The version file's format: a binary serialization stream whose root is one string.
            static byte[] SerializedString(string text)
            {
                MemoryStream stream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
                writer.Write((byte)0);
                writer.Write(1);
                writer.Write(1);
                writer.Write(1);
                writer.Write(0);
                writer.Write((byte)6);
                writer.Write(1);
                writer.Write(text);
                writer.Write((byte)11);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
