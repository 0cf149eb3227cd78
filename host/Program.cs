// The start that plays the engine's part: it loads the first scene, makes each scene's root objects from host/scenes/<name>.scene, runs the stand-in engine's frame loop, and carries out the player's commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UniversalMobileJoystick;

namespace Host
{
    public static class Program
    {
        // The first scene of the build, as the game's own restart (LoadScene("GameOption")) names it.
        const string FirstScene = "GameOption";
        const float FramesPerSecond = 30f;

        static string s_SceneFolder;
        static volatile bool s_Stop;

        // The player's commands, one a line, queued by the reader thread; one is carried out before a frame.
        static readonly ConcurrentQueue<string> s_Commands = new ConcurrentQueue<string>();
        // Frames that a "wait" still holds the queue.
        static int s_Wait;
        // The movement stick, held at s_StickAt for s_StickFrames more frames.
        static UMJ_Joystick s_Stick;
        static Vector2 s_StickAt;
        static int s_StickFrames;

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
            // When the input ends the game runs on.
            Thread reader = new Thread(ReadCommands);
            reader.IsBackground = true;
            reader.Start();

            float frameTime = 1f / FramesPerSecond;
            Stopwatch clock = Stopwatch.StartNew();
            for (int frame = 0; frames < 0 || frame < frames; frame++)
            {
                if (EngineLoop.IsQuitting || s_Stop)
                    break;
                NextCommand();
                HoldStick();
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

        static void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                s_Commands.Enqueue(line);
        }

        // One command a frame (blank lines and '#' comments are skipped), unless a wait holds the queue.
        static void NextCommand()
        {
            if (s_Wait > 0)
            {
                s_Wait--;
                return;
            }
            string line;
            while (s_Commands.TryDequeue(out line))
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
                return;
            }
        }

        /// <summary>Carries out one of the player's commands (the tests' player calls it too; "wait" only holds the host's queue).</summary>
        public static void Run(string line)
        {
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            GameObject go;
            switch (command)
            {
                case "click":
                    if ((go = Touched(rest)) != null)
                        UICamera.Notify(go, "OnClick", null);
                    break;
                case "press":
                case "release":
                    if ((go = Touched(rest)) != null)
                        UICamera.Notify(go, "OnPress", command == "press");
                    break;
                case "type":
                    Type(rest);
                    break;
                case "key":
                    KeyCode key;
                    if (Enum.TryParse(rest, true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(rest[0]))
                        Input.PressKey(key);
                    else
                        Say("no key \"" + rest + "\"");
                    break;
                case "stick":
                    Stick(rest);
                    break;
                case "wait":
                    int frames;
                    if (int.TryParse(rest, out frames) && frames > 0)
                        s_Wait = frames - 1;
                    else
                        Say("wait N: N frames");
                    break;
                case "show":
                    Show(rest);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Say("unknown command \"" + command + "\" (click, press, release, type, key, stick, wait, show, quit)");
                    break;
            }
        }

        // The active object at the path, as GameObject.Find takes it; a line says so when there is none.
        // "PATH#N" names the N-th (from 1) active object of that path among its siblings (a list's items share a name);
        // "PATH#N/REST" an object under it.
        static GameObject Active(string path)
        {
            GameObject go = path.Length == 0 ? null : GameObject.Find(path);
            int hash = path.IndexOf('#');
            int slash = hash < 0 ? -1 : path.LastIndexOf('/', hash);
            int end = hash < 0 ? -1 : path.IndexOf('/', hash);
            if (end < 0)
                end = path.Length;
            if (go == null && hash > slash + 1 && slash > 0 && int.TryParse(path.Substring(hash + 1, end - hash - 1), out int n) && GameObject.Find(path.Substring(0, slash)) is GameObject parent)
            {
                string name = path.Substring(slash + 1, hash - slash - 1);
                foreach (Transform child in parent.transform)
                    if (child.name == name && child.gameObject.activeInHierarchy && --n == 0)
                        go = end == path.Length ? child.gameObject : child.Find(path.Substring(end + 1))?.gameObject;
                if (go != null && !go.activeInHierarchy)
                    go = null;
            }
            if (go == null)
                Say("no active object \"" + path + "\"");
            return go;
        }

        // The active object at the path that a touch reaches: none when the game disabled its collider.
        static GameObject Touched(string path)
        {
            GameObject go = Active(path);
            Collider collider = go == null ? null : go.GetComponent<Collider>();
            if (collider != null && !collider.enabled)
            {
                Say("the collider of \"" + path + "\" is disabled: no touch reaches it");
                return null;
            }
            return go;
        }

        static void Say(string text)
        {
            Console.Out.WriteLine("> " + text);
        }

        // "type PATH TEXT": the path is the shortest start of the line that names an active object with an input.
        static void Type(string rest)
        {
            for (int end = rest.IndexOf(' '); end != 0; end = end < 0 ? 0 : rest.IndexOf(' ', end + 1))
            {
                GameObject go = GameObject.Find(end < 0 ? rest : rest.Substring(0, end));
                UIInput input = go == null ? null : go.GetComponent<UIInput>();
                if (input != null)
                {
                    input.value = end < 0 ? string.Empty : rest.Substring(end + 1);
                    input.Submit();
                    return;
                }
            }
            int space = rest.IndexOf(' ');
            string path = space < 0 ? rest : rest.Substring(0, space);
            if (Active(path) != null)
                Say("no input at \"" + path + "\"");
        }

        // "stick X Y N": the movement stick (UMJStatic, else the first active one) is held at (X, Y) for N frames.
        static void Stick(string rest)
        {
            string[] parts = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            int frames;
            if (parts.Length != 3 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) || !int.TryParse(parts[2], out frames))
            {
                Say("stick X Y N: X and Y in [-1, 1], N frames");
                return;
            }
            UMJ_Joystick stick = null;
            foreach (UMJ_Joystick j in UnityEngine.Object.FindObjectsOfType<UMJ_Joystick>())
                if (stick == null || j.name == "UMJStatic" && stick.name != "UMJStatic")
                    stick = j;
            if (stick == null)
            {
                Say("no active joystick");
                return;
            }
            if (s_Stick != null && s_Stick != stick)
                s_Stick.ResetJoystickPosition();
            s_Stick = stick;
            s_StickAt = new Vector2(Mathf.Clamp(x, -1f, 1f), Mathf.Clamp(y, -1f, 1f));
            s_StickFrames = frames;
        }

        // Before each frame of the hold (the host's loop, and the tests' frames), the stick is pressed at its centre and moved to the offset, as
        // UMJ_JoysticksManager moves it for a touch; the frame after, it is let go.
        public static void HoldStick()
        {
            if (s_Stick == null)
                return;
            if (!s_Stick || s_StickFrames <= 0)
            {
                if (s_Stick)
                    s_Stick.ResetJoystickPosition();
                s_Stick = null;
                return;
            }
            Vector2 centre = s_Stick.AreaCenter * Screen.width;
            if (!s_Stick.TouchDown)
            {
                s_Stick.TouchDown = true;
                s_Stick.GetDefaultPosition(centre);
            }
            s_Stick.GetCurrentPosition(centre + s_StickAt * (s_Stick.StickRadius * Screen.width));
            s_StickFrames--;
        }

        // The console's screen: the active scene's name, then the active objects under the path (every
        // root, DontDestroyOnLoad ones too, without it), indented by depth.
        static void Show(string path)
        {
            StringBuilder text = new StringBuilder();
            text.Append("scene ").Append(SceneManager.GetActiveScene().name).Append('\n');
            if (path.Length > 0)
            {
                GameObject go = Active(path);
                if (go == null)
                    return;
                Print(go.transform, 0, text);
            }
            else
            {
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                    if (t.parent == null)
                        Print(t, 0, text);
            }
            Console.Out.Write(text.ToString());
        }

        // One line an object: its name, a label's text, an input's value, a toggle's state, a sprite's name.
        static void Print(Transform t, int depth, StringBuilder text)
        {
            if (!t.gameObject.activeSelf)
                return;
            text.Append(' ', depth * 2).Append(t.name);
            UILabel label = t.GetComponent<UILabel>();
            if (label != null)
                text.Append(" \"").Append(Escape(label.text)).Append('"');
            UIInput input = t.GetComponent<UIInput>();
            if (input != null)
                text.Append(" input=\"").Append(Escape(input.value)).Append('"');
            UIToggle toggle = t.GetComponent<UIToggle>();
            if (toggle != null)
                text.Append(toggle.value ? " [x]" : " [ ]");
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                text.Append(" sprite=").Append(sprite.spriteName);
            text.Append('\n');
            for (int i = 0; i < t.childCount; i++)
                Print(t.GetChild(i), depth + 1, text);
        }

        static string Escape(string s)
        {
            return (s ?? string.Empty).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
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
