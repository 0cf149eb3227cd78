using System;
using System.Net.Sockets;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, events and attendance (jobs 47-51): the server's pushes reaching the player's data.</summary>
    public class QuestTests : IDisposable
    {
        public void Dispose()
        {
            LobbyLink.ForgetJoinedSocket();
        }

        [Fact]
        public void LoginAttendancePushFillsThePlayersAttendanceDays()
        {
            using NetworkStream stream = LobbyLink.Join(out WorldMapLobby lobby);
            Assert.NotNull(stream);
            // Before the first login data the player has none; the push makes it.
            NetworkData.UserInfo.instance.data = null;

            // First login of the day (1), 5 days of normal attendance, 3 in a row.
            var body = new byte[5];
            body[0] = 1;
            BitConverter.GetBytes((ushort)5).CopyTo(body, 1);
            BitConverter.GetBytes((ushort)3).CopyTo(body, 3);
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO, body));
            FakeGameServer.RunUntil(() => NetworkData.UserInfo.instance.data != null, 3000);

            RES_INIT data = NetworkData.UserInfo.instance.data;
            Assert.NotNull(data);
            Assert.True(data.firstLogin);
            Assert.Equal(5, data.attendNormal);
            Assert.Equal(3, data.attendContinue);
        }
    }
}
