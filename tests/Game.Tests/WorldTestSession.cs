using System;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The web lobby connection as the world connect info leaves it: NetworkManager's address and session,
    /// the packet manager on NetworkManager's object joined to the test server, and the single-content
    /// data (the Login scene puts it on NetworkManager's object) whose process (SDD) handles the packets, forced as the world connect info forces it.
    /// The first scene's start objects (GameOption, which loads "Login" a few frames on, and the asset
    /// bundle manager) come first, on the repo's data folder and scenes.
    /// </summary>
    internal static class WorldTestSession
    {
        public const long AccountIdx = 7001;
        public const long TokenId = 9002;

        public static NetworkStream JoinWebLobby(out SingleDungeonData dungeon)
        {
            End();
            PlayerPrefs.DeleteAll();   // a fresh install: no stored language or options from another test
            LoginStart.UseRepo();
            SceneManager.LoadScene("GameOption");   // the first scene, as the host loads it (SupportManager is made there)
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Login", 3000);
            NetworkManager network = NetworkManager.instance;
            network.mobileWorldMapIP = "127.0.0.1";
            network.editorWorldMapIP = "127.0.0.1";
            network.worldMap_Lobby_Port = FakeGameServer.Shared.Port;
            SessionEntity session = new SessionEntity();
            session.accountIdx = AccountIdx;
            session.tokenId = TokenId;
            network.session_entity = session;
            network.gameObject.AddComponent<WorldMap_PacketManager>();
            dungeon = SingleDungeonData.instance;   // the Login scene's, on NetworkManager's object

            NetworkStream stream = FakeGameServer.Shared.AcceptWhileRunning();
            WorldMap_PacketManager.instance.SetPacketProcess_Force(SingleDungeonData.instance.PacketProcess);
            return stream;
        }

        /// <summary>
        /// Empties the engine world; the stage type that the single contents set lives on in Main's static
        /// fields and is cleared as a new run starts.
        /// </summary>
        public static void End()
        {
            EngineLoop.Reset();
            Main.stageType = E_StageEventType.NONE;
        }

        /// <summary>A server address record (SOCKADDR_IN, 16 bytes): family, port, four address bytes, filler.</summary>
        public static byte[] Address(byte b1, byte b2, byte b3, byte b4, int port)
        {
            var record = new byte[16];
            BitConverter.GetBytes((ushort)2).CopyTo(record, 0);
            BitConverter.GetBytes((ushort)port).CopyTo(record, 2);
            record[4] = b1;
            record[5] = b2;
            record[6] = b3;
            record[7] = b4;
            return record;
        }

        public static uint MessageId(byte[] frame)
        {
            return BitConverter.ToUInt32(frame, 4);
        }
    }
}
