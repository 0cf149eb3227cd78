// The start that plays the engine's part: it loads the first scene, makes each scene's root objects from host/scenes/<name>.scene, and runs the stand-in engine's frame loop.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        // The first scene of the build, as the game's own restart (LoadScene("GameOption")) names it.
        const string FirstScene = "GameOption";
        const float FramesPerSecond = 30f;

        static string s_SceneFolder;
        static volatile bool s_Stop;

        // dotnet run --project host [-- frames]: runs until Application.Quit, or for that many frames.
        public static int Main(string[] args)
        {
            int frames = -1;
            if (args.Length > 0 && (!int.TryParse(args[0], out frames) || frames < 0))
            {
                Console.Error.WriteLine("usage: dotnet run --project host [-- frames]");
                return 2;
            }

            string root = FindRoot();
            s_SceneFolder = Path.Combine(root, "host", "scenes");
            // The game's data folder (the Unity project's Assets folder: Resources, StreamingAssets) is data/.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_PATH")))
                Application.dataPath = Path.Combine(root, "data");

            // Ctrl+C closes the player as its window would: the loop ends and OnApplicationQuit is sent.
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                s_Stop = true;
            };
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadScene(FirstScene);

            float frameTime = 1f / FramesPerSecond;
            Stopwatch clock = Stopwatch.StartNew();
            for (int frame = 0; frames < 0 || frame < frames; frame++)
            {
                if (EngineLoop.IsQuitting || s_Stop)
                    break;
                EngineLoop.Frame(frameTime);
                // Keeps to 30 frames a second of real time, so that waits on sockets and downloads last as long as on a device.
                int ahead = (int)((frame + 1) * frameTime * 1000f - clock.ElapsedMilliseconds);
                if (ahead > 0)
                    Thread.Sleep(ahead);
            }
            Application.Quit();
            // The player's process ends with its last frame, socket threads and all.
            Environment.Exit(0);
            return 0;
        }

        // The engine loads a scene: its root objects are made from the scene's file, if there is one.
        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            string file = Path.Combine(s_SceneFolder, scene.name + ".scene");
            if (!File.Exists(file))
            {
                UnityEngine.Debug.LogWarning("Host: no scene file for \"" + scene.name + "\"; the scene is empty");
                return;
            }
            SceneFile.Build(file);
        }

        // The project's root: the folder that holds host/Host.csproj, above the program or the current directory.
        static string FindRoot()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "host", "Host.csproj")))
                        return d.FullName;
            }
            return Directory.GetCurrentDirectory();
        }
    }
}
