using System;
using System.Collections.Generic;
using System.Linq;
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

        [Fact]
        public void QuestInfoFromTheServerIsKeptByTheQuestGuide()
        {
            using NetworkStream stream = LobbyLink.Join(out WorldMapLobby lobby);
            Assert.NotNull(stream);

            // Result 0; one story quest (id 1001, value 2, grade 1, changed 0 times); one done quest (1000); one
            // scroll quest (party 0, type 1, id 5001, value 4).
            var body = new List<byte> { 0 };
            body.AddRange(BitConverter.GetBytes((ushort)1));
            foreach (uint v in new uint[] { 1001, 2, 1, 0 })
                body.AddRange(BitConverter.GetBytes(v));
            body.AddRange(BitConverter.GetBytes((ushort)1));
            body.AddRange(BitConverter.GetBytes(1000u));
            body.AddRange(BitConverter.GetBytes((ushort)1));
            body.AddRange(BitConverter.GetBytes(0UL));
            foreach (uint v in new uint[] { 1, 5001, 4 })
                body.AddRange(BitConverter.GetBytes(v));
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_QUEST_INFO, body.ToArray()));

            FakeGameServer.RunUntil(() => QuestGuideManager.instance.ReceivedQuestInfo != null && QuestGuideManager.instance.ReceivedQuestInfo.questList.Count > 0, 3000);

            // Story and scroll progress share one list; only the story quest carries a grade.
            RES_QuestInfoDataContainer received = QuestGuideManager.instance.ReceivedQuestInfo;
            Assert.Equal(new[] { 1001, 5001 }, received.questList.Select(q => q.tableId));
            Assert.Equal(new[] { 2, 4 }, received.questList.Select(q => q.questValue));
            Assert.Equal(new[] { 1, 0 }, received.questList.Select(q => q.questGrade));
            Assert.Equal(1000, Assert.Single(received.questDoneList).tableId);
        }
    }
}
