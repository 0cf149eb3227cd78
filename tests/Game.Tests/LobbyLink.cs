using System;
using System.IO;
using System.Net.Sockets;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The old world-map link (moved out of SocialTests.cs; GuildTests and PartyTests still use it, against FakeGameServer): the connection as the entry joins it (NetworkManager's address,
    /// the packet manager on its object, ClientNetwork's socket) and the lobby scene's packet process.
    /// </summary>
    internal static class LobbyLink
    {
        /// <summary>
        /// The start-up up to the Login scene, with the localized texts loaded: the GameOption scene's objects
        /// (GameOption reading the shipped GameSettingData under data/, AssetBundleManager) and TableManager's
        /// localized tables. Guild data and the notices read these texts.
        /// </summary>
        internal static void StartToLogin()
        {
            EngineLoop.Reset();
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../data"));
            new GameObject("GameOption").AddComponent<GameOption>();
            new GameObject("AssetBundleManager").AddComponent<RENNOTIA.AssetBundleManager>();
            TableManager.instance.LoadLocalizedTable();
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Login", 3000);
        }

        /// <summary>
        /// The world-map connection as the entry joins it: NetworkManager's address, the packet manager on its
        /// object, ClientNetwork's socket. The server's side of the connection, or null.
        /// </summary>
        internal static NetworkStream ConnectWorld()
        {
            StartToLogin();
            NetworkManager network = NetworkManager.instance;
            network.mobileWorldMapIP = "127.0.0.1";
            network.editorWorldMapIP = "127.0.0.1";
            network.worldMap_Lobby_Port = FakeGameServer.Shared.Port;
            network.gameObject.AddComponent<WorldMap_PacketManager>();
            return FakeGameServer.Shared.AcceptWhileRunning();
        }

        /// <summary>The server's side of the joined connection, with the lobby's process receiving its packets.</summary>
        internal static NetworkStream Join(out WorldMapLobby lobby)
        {
            NetworkStream stream = ConnectWorld();

            // The lobby scene's object, held inactive: its OnEnable loads the scene's prefabs, which this run
            // lacks. The test sets the process that OnEnable sets.
            var scene = new GameObject("WorldMapLobby");
            scene.SetActive(false);
            lobby = scene.AddComponent<WorldMapLobby>();
            WorldMap_PacketManager.instance.SetPacketProcess(lobby.PacketProcess);
            return stream;
        }
    }
}
