using System;
using System.Collections.Generic;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Skill jobs: level-up and bought points reaching the character's data through the lobby's process.</summary>
    public class ItemSkillTests : ItemDataTest
    {
        [Fact]
        public void SkillLevelUpAddsAnUnknownSkillThenRaisesItsLevelAndSetsThePoints()
        {
            ItemTestWorld.StartLobby();
            NetworkData.UserInfo.instance.Character = new CharacterStatus();

            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_SKILL_LEVELUP, LevelUp(9, 3001, 1));
            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_SKILL_LEVELUP, LevelUp(8, 3001, 2));

            CSkillV skill = Assert.Single(NetworkData.UserInfo.instance.Character.Skills);
            Assert.Equal(3001, skill.ID);
            Assert.Equal(2, skill.Lv);
            Assert.Equal(8, NetworkData.UserInfo.instance.Character.SkillPoint);
        }

        [Fact]
        public void BoughtSkillPointsSetThePointsAndTheThreeWealths()
        {
            ItemTestWorld.StartLobby();
            NetworkData.UserInfo.instance.Character = new CharacterStatus();

            var body = new List<byte>();
            foreach (uint point in new uint[] { 5, 40, 2 })
                body.AddRange(BitConverter.GetBytes(point));
            foreach (ulong wealth in new ulong[] { 7000, 30, 12 })
                body.AddRange(BitConverter.GetBytes(wealth));
            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_SKILL_POINT_BUY, body.ToArray());

            CharacterStatus character = NetworkData.UserInfo.instance.Character;
            Assert.Equal(new[] { 5, 40, 2 }, new[] { character.SkillPoint, character.TotalSkillPoint, character.BuySkillPoint });
            Assert.Equal(7000L, NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            Assert.Equal(30L, NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            Assert.Equal(12L, NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
        }

        // Receive_Skill_LevelUp: type (1; 0 = skill), points left (4), then the 52-byte skill record.
        static byte[] LevelUp(uint pointsLeft, uint skillId, uint level)
        {
            var body = new List<byte> { 0 };
            body.AddRange(BitConverter.GetBytes(pointsLeft));
            var skill = new byte[52];
            BitConverter.GetBytes(skillId).CopyTo(skill, 0);
            BitConverter.GetBytes(level).CopyTo(skill, 4);
            body.AddRange(skill);
            return body.ToArray();
        }
    }
}
