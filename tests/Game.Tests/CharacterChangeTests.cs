using System;
using MMO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Switching character (job 7): the server sends the new server's address; the client checks out, joins it and checks in.</summary>
    public class CharacterChangeTests : IDisposable
    {
        public void Dispose()
        {
            WorldTestSession.End();
        }

        [Fact]
        public void CharacterChangeChecksOutThenJoinsTheNewServerAndChecksIn()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_CHARACTER_CHANGE,
                WorldTestSession.Address(127, 0, 0, 1, FakeGameServer.Shared.Port)));
            byte[] checkout = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(checkout);
            Assert.Equal((uint)WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT, WorldTestSession.MessageId(checkout));
            Assert.Equal("127.0.0.1", NetworkManager.instance.mobileWorldMapIP);
            Assert.Equal(FakeGameServer.Shared.Port, NetworkManager.instance.mainLobbyServerPort);

            var joined = FakeGameServer.Shared.AcceptWhileRunning();
            Assert.NotNull(joined);
            FakeGameServer.Send(joined, MmoPacketTests.Frame(WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY, new byte[0]));
            byte[] checkin = FakeGameServer.ReadFrameWhileRunning(joined);

            // The check-in is RSA-sealed whole: a 4-byte length, then the cipher block (no clear message id).
            Assert.NotNull(checkin);
            Assert.True(checkin.Length > 25 && (checkin.Length - 4) % 64 == 0, "check-in length " + (checkin == null ? 0 : checkin.Length));
        }
    }
}
