using Xunit;

namespace Game.Tests
{
    /// <summary>The skills the skill jobs rest on, from the start: the lobby entry's skill info reaches the character.</summary>
    public class ItemSkillTests
    {
        // The class's skill list (BaseInfo_Character_SkillList) at level 1 and the server's five skill points.
        [Fact]
        public void TheLobbyEntryGivesTheClassesSkillsAndPoints()
        {
            using (Player p = Player.ToLobby("18102", "Skiller"))
            {
                CharacterStatus character = null;
                Assert.True(p.Until(() => (character = NetworkData.UserInfo.instance.Character) != null && character.Skills != null && character.Skills.Count > 0));
                Assert.Equal(GameServer.Growth.Of(GameServer.State.HeroByName("Skiller")).Skills.ConvertAll(k => (int)k.Key), character.Skills.ConvertAll(k => k.ID));
                Assert.All(character.Skills, k => Assert.Equal(1, k.Lv));
                Assert.Equal(5, character.SkillPoint);
            }
        }
    }
}
