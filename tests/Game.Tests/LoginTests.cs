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
        public void Dispose()
        {
            LoginStart.End();
        }

        const string QuickSdkUser = "7001";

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
    }
}
