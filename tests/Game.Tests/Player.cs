using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// A player of the game against the stand-in game server (stubs/GameServer, started once in this
    /// process on its ports of 127.0.0.1): the game starts as the host starts it (LoginStart: the first
    /// scene, host/scenes, data/), signs in through the QuickSDK stand-in as the given user id, and takes
    /// the player's commands through the host's own command code (Host.Program.Run).
    /// Player.Launch(userId); Do(commands...) returns what they printed (show's screen); Until(condition,
    /// ms); Active(path); Scene; Player.ToLobby(userId, heroName) plays a new player's way into the lobby
    /// (server list, create the hero as a warrior, select) until the lobby has asked for its info (and the
    /// hero's own object is made, when the lobby has its class's prefab). Dispose ends the run.
    /// </summary>
    internal sealed class Player : IDisposable
    {
        public const string RecentServer = "EntryManager/PanelLogin/ButtonRecentLogin";
        public const string SelectButton = "UI_CharacterSelect_Renewal/Page_SelectInfo/Btn_Select";
        public const string NicknameInput = "UI_CharacterSelect_Renewal/Page_NickName/Input";
        public const string NicknameOk = "UI_CharacterSelect_Renewal/Page_NickName/Btn_Ok";
        public const string Lobby = "Level_ComLobby_A";
        public const string Attendance = "UI_Common/Popup_Attendance";

        Player()
        {
        }

        public static Player Launch(string userId, bool keepPlayerPrefs = false)
        {
            GameServer.Server.Start();
            Environment.SetEnvironmentVariable("QUICKSDK_USER_ID", userId);
            LoginStart.Launch(keepPlayerPrefs);
            return new Player();
        }

        /// <summary>Logs in, picks the newest server, makes the hero (a warrior, or the class whose select page button is named) and selects it: on in
        /// the lobby, its hero shown, the start-up notices run (BeginingNoticeManager) and the attendance popup they open on the day's first login closed
        /// (unless closeNotices is false).</summary>
        public static Player ToLobby(string userId, string heroName, bool closeNotices = true, string classButton = null)
        {
            Player p = Launch(userId);
            string pick = classButton == null ? "wait 0" : "click UI_CharacterSelect_Renewal/Page_SelectInfo/" + classButton;
            p.Expect(() => p.Active(RecentServer), "the server list");
            p.Do("click " + RecentServer);
            p.Expect(() => p.AtCharacterSelect, "character select");
            p.Do(pick, "click " + SelectButton, "type " + NicknameInput + " " + heroName, "click " + NicknameOk);
            p.Expect(() => !WorldMap_PacketManager.instance.isCharacterChangeSelect, "the character list after create");
            p.Do(pick, "click " + SelectButton);
            p.Expect(() => p.Scene == Lobby && WorldMapLobby.instance != null && !WorldMap_PacketManager.instance.packetProcessLock, "the lobby");
            // The lobby asked for its info: the hero's own object comes with it (when the lobby has its class's prefab).
            p.Until(() => WorldMapLobby.instance.GetLocalPlayerController() != null, 3000);
            p.Until(() => !UnityEngine.SceneManagement.BeginingNotice.BeginingNoticeManager.instance, 3000);
            if (closeNotices && p.Active(Attendance))
                p.Do("click " + Attendance + "/CloseButton");
            return p;
        }

        public string Scene => SceneManager.GetActiveScene().name;

        /// <summary>Character select is shown and the world server took its check-in (the game's requests go from then on; a click before it was lost).</summary>
        public bool AtCharacterSelect => Active(SelectButton) && Network.ClientNetwork.Instance.receiveEnterMMO;

        public bool Active(string path)
        {
            GameObject go = GameObject.Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>Carries out the commands one a frame, as the host does ("wait N" runs N frames); what they printed.</summary>
        public string Do(params string[] commands)
        {
            StringWriter text = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(text);
            try
            {
                foreach (string line in commands)
                {
                    if (line.StartsWith("wait ", StringComparison.Ordinal))
                        Frames(int.Parse(line.Substring(5)));
                    else
                    {
                        Host.Program.Run(line);
                        Frames(1);
                    }
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            return text.ToString();
        }

        /// <summary>Runs frames (at most timeoutMs of real time, as sockets need) until the condition holds; whether it does.</summary>
        public bool Until(Func<bool> done, int timeoutMs = 10000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.UtcNow < end)
                Frames(1);
            return done();
        }

        void Expect(Func<bool> done, string what)
        {
            if (!Until(done, 20000))
                throw new TimeoutException("the player never reached " + what + "; scene " + Scene);
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Program.HoldStick();
                EngineLoop.Frame(1f / 30f);
                Thread.Sleep(5);
            }
        }

        /// <summary>The player leaves: the game's connection is dropped, the engine world emptied.</summary>
        public void Dispose()
        {
            if (WorldMap_PacketManager.instance != null)
                WorldMap_PacketManager.instance.Disconnect();
            LoginStart.End();
            Environment.SetEnvironmentVariable("QUICKSDK_USER_ID", null);
        }
    }
}
