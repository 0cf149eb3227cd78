using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world-map link the social jobs use: the connection as the entry joins it (NetworkManager's address,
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

    /// <summary>Friends (job 39): the server's pushes reaching SupportManager, and the requests it sends.</summary>
    public class SocialTests : IDisposable
    {
        public void Dispose()
        {
        }

        [Fact]
        public void PendingFriendRequestFlagFollowsTheServer()
        {
            using NetworkStream stream = LobbyLink.Join(out WorldMapLobby lobby);
            Assert.NotNull(stream);
            var support = new GameObject("SupportManager").AddComponent<SupportManager>();
            EngineLoop.Frame(1f / 30f);

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_FRIEND_REQUEST_INFO, new byte[] { 1 }));
            FakeGameServer.RunUntil(() => support.IsExistDirtyFlagInFriends(), 3000);
            Assert.True(support.IsExistDirtyFlagInFriends());

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_FRIEND_REQUEST_INFO, new byte[] { 0 }));
            FakeGameServer.RunUntil(() => !support.IsExistDirtyFlagInFriends(), 3000);
            Assert.False(support.IsExistDirtyFlagInFriends());
        }

        [Fact]
        public void FriendRequestGoesOutWithTheNicknameAndNoneForAnEmptyOne()
        {
            using NetworkStream stream = LobbyLink.ConnectWorld();
            Assert.NotNull(stream);
            var support = new GameObject("SupportManager").AddComponent<SupportManager>();
            EngineLoop.Frame(1f / 30f);

            // The chat menu, the player card and the detail popup all ask through ApplyFriend.
            support.ApplyFriend("");
            support.ApplyFriend("Mira");

            byte[] request = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(request);
            Assert.Equal(42, request.Length);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_FRIEND_REQUEST, BitConverter.ToUInt32(request, 4));
            Assert.Equal("Mira", Encoding.Unicode.GetString(request, 8, 34).TrimEnd('\0'));
        }
    }
}
