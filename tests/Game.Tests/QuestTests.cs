using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, events and attendance (jobs 47-51), from the start against the stand-in server.</summary>
    public class QuestTests
    {
        [Fact]
        public void TheLobbyGetsTheHerosStoryQuestAndTheLoginAttendance()
        {
            using Player p = Player.ToLobby("7101", "Quester");
            Assert.True(p.Until(() => QuestGuideManager.instance.ReceivedQuestInfo != null && QuestGuideManager.instance.ReceivedQuestInfo.questList.Count > 0));
            Assert.Equal(1001, QuestGuideManager.instance.ReceivedQuestInfo.questList.Single().tableId);
            Assert.True(NetworkData.UserInfo.instance.data.firstLogin);
            Assert.Equal(1, NetworkData.UserInfo.instance.data.attendNormal);
        }
    }
}
