using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Character select's rules, played against the stand-in server: a one-letter nickname is refused before any
    /// request; the random name is made of Random_Make_NickName's parts; each class's slot shows the level its exp
    /// reaches (LevelUpEXP_Character). The full runs are CharacterTests.
    /// </summary>
    public class CharacterSelectTests
    {
        static Player ToSelect(string userId)
        {
            Player p = Player.Launch(userId);
            Assert.True(p.Until(() => p.Active(Player.RecentServer)));
            p.Do("click " + Player.RecentServer);
            Assert.True(p.Until(() => p.AtCharacterSelect));
            return p;
        }

        [Fact]
        public void AOneLetterNameIsNotSentARandomNameIsMadeAndEachSlotShowsTheLevelOfItsClasssExp()
        {
            using (Player p = ToSelect("7130"))
            {
                string refusal = p.Do("click " + Player.SelectButton, "type " + Player.NicknameInput + " L", "click " + Player.NicknameOk, "wait 10", "show UI_Common/Tooltip");
                Assert.Contains("A name takes 2 to 8 characters.", refusal);
                Assert.Null(NetworkData.UserInfo.instance.data);
                Assert.True(p.Active(Player.NicknameInput));
                // The random name: one part of each column of Random_Make_NickName.
                string random = p.Do("click UI_CharacterSelect_Renewal/Page_NickName/Btn_Random", "show " + Player.NicknameInput);
                Assert.Matches("input=\"(Bel|Kor|Mir)(a|o|e)(n|th|ra)\"", random);

                p.Do("type " + Player.NicknameInput + " Leveler", "click " + Player.NicknameOk);
                Assert.True(p.Until(() => !WorldMap_PacketManager.instance.isCharacterChangeSelect));
            }
            // The warrior, tanker, archer and sorcerer's exp, as the server keeps them.
            long[] exp = { 650, 0, 2500, 0 };
            lock (GameServer.Server.Gate)
            {
                GameServer.Hero hero = GameServer.State.HeroByName("Leveler");
                for (int i = 0; i < exp.Length; i++)
                    if (GameServer.Characters.Classes[i] == hero.Class)
                        hero.Exp = exp[i];
                    else
                        hero.Part<GameServer.Characters.ClassExp>().Exp[GameServer.Characters.Classes[i]] = exp[i];
            }
            using (Player p = ToSelect("7130"))
            {
                Assert.True(p.Until(() => NetworkData.UserInfo.instance.data != null));
                string screen = p.Do("show UI_CharacterSelect_Renewal/Page_SelectInfo");
                string[] levels = Regex.Matches(screen, "Lv \"(Lv \\d\\d)\"").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(new[] { "Lv 04", "Lv 01", "Lv 07", "Lv 01" }, levels);
            }
        }
    }
}
