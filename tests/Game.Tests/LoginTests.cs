using System;
using System.Collections.Generic;
using System.Net.Sockets;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Start-up, login, server list and the return to the login screen, from the first scene
    /// through the entry's steps to the login server played on the loopback.
    /// </summary>
    public class LoginTests : IDisposable
    {
        const string QuickSdkUser = "7001";

        public void Dispose()
        {
            LoginStart.End();
            Environment.SetEnvironmentVariable("QUICKSDK_USER_ID", null);
            Environment.SetEnvironmentVariable("GAME_VERSION", null);
        }

        // The QuickSDK stand-in signs in the user its environment variable names; the app's version comes from GAME_VERSION.
        static NetworkStream LoginServerReady()
        {
            Environment.SetEnvironmentVariable("QUICKSDK_USER_ID", QuickSdkUser);
            Environment.SetEnvironmentVariable("GAME_VERSION", "2.3.4.5");
            NetworkStream stream = LoginStart.LaunchToLoginServer();
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_ACCOUNT_SERVER_READY, new byte[0]));
            return stream;
        }

        static byte[] VersionCheckReply(ushort result)
        {
            var body = new List<byte>();
            foreach (int part in new[] { 2, 3, 4, 5 })
                body.AddRange(BitConverter.GetBytes(part));
            body.AddRange(BitConverter.GetBytes(result));
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_CLIENT_VERSION_CHECK, body.ToArray());
        }

        [Fact]
        public void LaunchGoesFromTheOptionsSceneThroughTheAssetStepToTheQuickSdkLogin()
        {
            NetworkStream stream = LoginServerReady();

            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Assert.IsType<EntryLoginAOS>(EntryManager.instance.entry_component);
            Assert.Equal("2.3.4.5", EntryManager.instance.ui_container.GetNGUI<UILabel>(EntryManager.LB_VERSION).text);
            byte[] check = LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK);
            Assert.NotNull(check);
            Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { BitConverter.ToInt32(check, 8), BitConverter.ToInt32(check, 12), BitConverter.ToInt32(check, 16), BitConverter.ToInt32(check, 20) });
        }

        [Fact]
        public void AcceptedVersionSendsTheQuickSdkLoginWithTheSdkUser()
        {
            NetworkStream stream = LoginServerReady();
            Assert.NotNull(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK));

            FakeGameServer.Send(stream, VersionCheckReply(0));

            Assert.NotNull(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK));
            Assert.Equal(QuickSdkUser, Network.ClientNetwork.Instance.userInfoForQuickSDK.uid);
        }

        [Fact]
        public void UnknownVersionSendsNoLogin()
        {
            NetworkStream stream = LoginServerReady();
            Assert.NotNull(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK));

            FakeGameServer.Send(stream, VersionCheckReply(1850));

            Assert.Null(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, 1500));
        }

        internal static NetworkStream LoggedIn()
        {
            NetworkStream stream = LoginServerReady();
            Assert.NotNull(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK));
            FakeGameServer.Send(stream, VersionCheckReply(0));
            Assert.NotNull(LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK));
            return stream;
        }

        // The world list: the account last played world 8; world 9 is the event server.
        internal static byte[] WorldInfos()
        {
            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes((ushort)8));
            body.AddRange(BitConverter.GetBytes((ushort)3));
            body.AddRange(MmoPacketTests.WorldRecord(7, 107, "Alpha", 0, 1));
            body.AddRange(MmoPacketTests.WorldRecord(8, 108, "Beta", 0, 1));
            body.AddRange(MmoPacketTests.WorldRecord(9, 109, "Gamma", 1, 1));
            body.Add(1);
            body.Add(0);
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_WORLD_INFOS, body.ToArray());
        }

        // Account 5005 with token 77; the web lobby is this run's loopback listener.
        internal static byte[] WorldConnectInfo()
        {
            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes(5005UL));
            body.AddRange(BitConverter.GetBytes(77UL));
            foreach (int port in new[] { FakeGameServer.Shared.Port, 1 })
            {
                body.AddRange(BitConverter.GetBytes((ushort)2));
                body.AddRange(BitConverter.GetBytes((ushort)port));
                body.AddRange(new byte[] { 127, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 });
            }
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_WORLD_CONNECT_INFO, body.ToArray());
        }

        static UIButton Button(string name)
        {
            return EntryManager.instance.ui_container.GetNGUI<UIButton>(name);
        }

        [Fact]
        public void WorldListShowsTheLastAndEventServersAndTheLastServerButtonSelectsIt()
        {
            NetworkStream stream = LoggedIn();

            FakeGameServer.Send(stream, WorldInfos());
            FakeGameServer.RunUntil(() => Button(EntryManager.BT_SERVERLOGIN).gameObject.activeSelf, 3000);

            Assert.EndsWith("Beta", EntryManager.instance.ui_container.GetNGUI<UILabel>(EntryManager.LB_SERVERLOGIN).text);
            Assert.EndsWith("Gamma", EntryManager.instance.ui_container.GetNGUI<UILabel>(EntryManager.LB_RECENTLOGIN).text);
            Assert.True(Button(EntryManager.BT_SERVERLIST).gameObject.activeSelf);
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, NetworkManager.instance.lst_world.ConvertAll(w => w.worldname));

            Button(EntryManager.BT_SERVERLOGIN).SendMessage("OnClick");

            byte[] select = LoginStart.ReadFrame(stream, (uint)WorldMap_CM_Protocol.CM_WORLD_SELECT);
            Assert.NotNull(select);
            Assert.Equal(8, BitConverter.ToUInt16(select, 8));
        }

        [Fact]
        public void WorldConnectInfoKeepsTheSessionJoinsTheWebLobbyAndOpensCharacterSelect()
        {
            NetworkStream stream = LoggedIn();
            FakeGameServer.Send(stream, WorldInfos());

            FakeGameServer.Send(stream, WorldConnectInfo());

            NetworkStream lobby = FakeGameServer.Shared.AcceptWhileRunning();
            Assert.NotNull(lobby);
            Assert.Equal(5005L, NetworkManager.instance.session_entity.accountIdx);
            Assert.Equal(77L, NetworkManager.instance.session_entity.tokenId);
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "CharacterSelect_Renewal", 3000);
            Assert.Equal("CharacterSelect_Renewal", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void DuplicatedLoginNoticeDropsTheConnection()
        {
            NetworkStream stream = LoggedIn();
            FakeGameServer.Send(stream, WorldInfos());

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_DISCONNECT_INFO, new[] { (byte)E_DISCONNECTERR_PACKET.SCI_DUPLICATED_LOGIN }));

            var read = stream.ReadAsync(new byte[64], 0, 64);
            FakeGameServer.RunUntil(() => read.IsCompleted, 3000);
            // The client closed its socket: the server's read ends (end of stream, or a reset when bytes were left unread).
            Assert.True(read.IsCompleted);
            Assert.True(read.IsFaulted || read.Result == 0);
            Assert.False(Network.ClientNetwork.Instance.WorldMap_IsConnect());
        }
    }
}
