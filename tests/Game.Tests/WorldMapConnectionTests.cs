using System;
using MMO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world-map connection as the entry joins it: NetworkManager's address, the packet manager, ClientNetwork's socket and queue.</summary>
    public class WorldMapConnectionTests
    {
        [Fact]
        public void ServerKeepAliveIsAnsweredThroughThePacketManager()
        {
            EngineLoop.Reset();
            NetworkManager network = NetworkManager.instance;
            network.mobileWorldMapIP = "127.0.0.1";
            network.editorWorldMapIP = "127.0.0.1";
            network.worldMap_Lobby_Port = FakeGameServer.Shared.Port;
            network.gameObject.AddComponent<WorldMap_PacketManager>();

            var stream = FakeGameServer.Shared.AcceptWhileRunning();
            Assert.NotNull(stream);
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_SYS_KEEPALIVE, new byte[0]));

            byte[] reply = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(reply);
            Assert.Equal(8, reply.Length);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_SYS_KEEPALIVE, BitConverter.ToUInt32(reply, 4));
        }
    }
}
