using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Leaving the single-content hub for a lobby or field (the region warp of job 9, SDD process): the
    /// client checks out, drops the server after 1.5 s, keeps the new address and loads the scene of the
    /// field area (tables World_FieldArea and Scene_total) that holds the warp position.
    /// </summary>
    public class WorldRegionWarpTests : IDisposable
    {
        public void Dispose()
        {
            WorldTestSession.End();
        }

        static byte[] RegionWarp(int port, uint regionCode, float x, float z)
        {
            var body = new List<byte>(WorldTestSession.Address(127, 0, 0, 2, port));
            body.AddRange(BitConverter.GetBytes(regionCode));
            body.AddRange(BitConverter.GetBytes(x));
            body.AddRange(BitConverter.GetBytes(z));
            body.AddRange(BitConverter.GetBytes((ushort)0));
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, body.ToArray());
        }

        // The client closed its socket: the read ends (or the rest of the stream is reset), not times out.
        static bool ClosedByClient(NetworkStream stream)
        {
            try
            {
                return stream.Read(new byte[1], 0, 1) == 0;
            }
            catch (IOException e)
            {
                return e.InnerException is SocketException && ((SocketException)e.InnerException).SocketErrorCode == SocketError.ConnectionReset;
            }
        }

        [Fact]
        public void RegionWarpChecksOutLeavesTheServerAndLoadsTheSceneOfTheAreaAtThePosition()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);

            FakeGameServer.Send(stream, RegionWarp(40123, 502, 150f, 50f));
            byte[] checkout = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(checkout);
            Assert.Equal((uint)WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT, WorldTestSession.MessageId(checkout));

            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 4000);

            Assert.Equal("Loading", SceneManager.GetActiveScene().name);   // the loading page, which then loads the next scene
            Assert.Equal("Level_Field_A", UI_Loading.nextSceneName);
            Assert.True(ClosedByClient(stream));
            Assert.Equal("127.0.0.2", NetworkManager.instance.mobileWorldMapIP);
            Assert.Equal(40123, NetworkManager.instance.worldMap_Lobby_Port);
            Assert.False(WorldMap_PacketManager.instance.isLobby);
            Assert.Equal(2, WorldMap_Area.LoadWorldMapAreaIndex());
        }

        [Fact]
        public void RegionWarpIntoALobbyAreaMarksTheServerAsALobby()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);

            FakeGameServer.Send(stream, RegionWarp(40123, 501, 10f, 20f));
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 4000);

            Assert.Equal("Loading", SceneManager.GetActiveScene().name);   // the loading page, which then loads the next scene
            Assert.Equal("Level_ComLobby_A", UI_Loading.nextSceneName);
            Assert.True(WorldMap_PacketManager.instance.isLobby);
        }

        [Fact]
        public void RegionWarpToAPositionOutsideEveryAreaLoadsNoScene()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            UI_Loading.nextSceneName = null;

            FakeGameServer.Send(stream, RegionWarp(40123, 501, 250f, 50f));
            float end = Time.time + 2f;
            FakeGameServer.RunUntil(() => Time.time > end, 3000);

            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Assert.Null(UI_Loading.nextSceneName);
            Assert.Equal("127.0.0.2", NetworkManager.instance.mobileWorldMapIP);
        }
    }
}
