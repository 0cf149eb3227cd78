using System;
using System.Collections.Generic;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Stat points: the server's result over the socket reaches the character, and the client asks for the new stat window.</summary>
    public class ItemStatTests : ItemDataTest
    {
        public override void Dispose()
        {
            UnityEngine.EngineLoop.Reset();
            base.Dispose();
        }

        [Fact]
        public void SpentStatPointsLeaveTheRemainderAndTheClientAsksForTheStatWindow()
        {
            var stream = ItemTestWorld.StartConnectedLobby();
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.Character = new CharacterStatus();

            // Receive_Hero_Stat_Set: all points (4), points left (4), base and spent stats (4 x 2 bytes each).
            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes(10u));
            body.AddRange(BitConverter.GetBytes(4u));
            body.AddRange(new byte[16]);
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_STAT_SET, body.ToArray()));

            byte[] request = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(request);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_HERO_STATWINDOW_ALLINFOS, BitConverter.ToUInt32(request, 4));
            Assert.Equal(4, NetworkData.UserInfo.instance.Character.StatPoint);
        }
    }
}
