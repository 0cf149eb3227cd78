using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rankings, from the start against the stand-in server.</summary>
    public class RankingTests
    {
        [Fact]
        public void TheMenusRankBoardListsTheRunsHeroesWithThePlayersOwnLine()
        {
            // The other player's side, through the server's state: Rex (level 5) has 30 hero combat points and leads the guild Rexes.
            // Rexes' war with Foes ended even (no attack on either side): a draw for both.
            Hero rex = SocialTests.OtherHero("Rex"), foe = SocialTests.OtherHero("Foe");
            lock (Server.Gate)
            {
                rex.Level = 5;
                rex.Part<Dungeons.Progress>().Score = 30;
                GuildRecord guild = new GuildRecord { Id = State.NextId(), Name = "Rexes", Master = rex };
                guild.Members.Add(rex);
                Guild.Guilds.Add(guild);
                guild.Opponent = new GuildRecord { Id = State.NextId(), Name = "Foes", Master = foe, Opponent = guild };
                Guild.EndWar(guild);
            }
            using Player p = Player.ToLobby("8215", "Ranker");
            const string Board = "UI_Common/UI_Rank_Board/Frame/";
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_5/btn_icon", "wait 30");

            // The list holds the run's heroes (the other tests' too, in this process); the player's own line is its own.
            Assert.Contains("Rank_Slot(Clone)", p.Do("show " + Board + "Depth_3/Depth_3_Char"));
            string own = p.Do("show " + Board + "Depth_3/Tran_player");
            Assert.Contains("lbl_PlayerName \"Ranker\"", own);
            Assert.Contains("lbl_level \"1\"", own);
            // Rex's line, the first, opens his info.
            p.Do("click " + Board + "Depth_3/Depth_3_Char/Grid/Rank_Slot(Clone)#1/Frame");
            Assert.True(p.Until(() => p.Do("show UI_Common/Popup_UserInfo_Detail").Contains("lb_char_name \"Rex\"")));
            p.Do("click UI_Common/Popup_UserInfo_Detail/Frame/Btn_Close");

            // The power list's every-class row (its last) lists every class's heroes (the all-class reply).
            const string Power = Board + "Depth_1/Depth_1_Char/Table/Rank_Depth1(Clone)";
            p.Do("click " + Power + "#1/Border", "wait 10", "click " + Power + "/ChildList/Rank_Depth2(Clone)#5");
            Assert.True(p.Until(() => p.Do("show " + Board + "Depth_3/Tran_player").Contains("lbl_text \"Total power\"")));
            Assert.Contains("lbl_PlayerName \"Rex\"", p.Do("show " + Board + "Depth_3/Depth_3_Char"));

            // The guild tab lists the run's guilds; a guild's line opens its info. The PvP tab lists the hero combat points.
            p.Do("click " + Board + "Depth_0/Grid/Rank_Depth0(Clone)#2");
            Assert.True(p.Until(() => p.Do("show " + Board + "Depth_3/Depth_3_Guild").Contains("lbl_PlayerName \"Rexes\"")));
            p.Do("click " + Board + "Depth_3/Depth_3_Guild/Grid/Rank_Slot(Clone)#1/Frame");
            Assert.True(p.Until(() => p.Do("show UI_Common/Panel_GuildInfo").Contains("LabelTitle \"LV.1 Rexes\"")));
            Assert.Contains("LabelValue \"Rex\"", p.Do("show UI_Common/Panel_GuildInfo/Master"));
            p.Do("click UI_Common/Panel_GuildInfo/CloseButton");
            // The guild tab's war list: Rexes' one war, no win and no loss, is a draw.
            p.Do("click " + Board + "Depth_1/Depth_1_Guild/Grid/Rank_Depth1(Clone)#2/Border");
            Assert.True(p.Until(() => p.Do("show " + Board + "Depth_3/Depth_3_Guild").Contains("lbl_WarDrawValue \"1\"")));
            Assert.Matches(@"lbl_WarWinValue ""0""\s+lbl_WarLoseValue ""0""\s+lbl_WarDrawValue ""1""", p.Do("show " + Board + "Depth_3/Depth_3_Guild"));
            p.Do("click " + Board + "Depth_0/Grid/Rank_Depth0(Clone)#3");
            Assert.True(p.Until(() => p.Do("show " + Board + "Depth_3/Depth_3_PVP").Contains("lbl_power \"30\"")));
        }

        // No hero of the run plays a sorcerer: the power list's sorcerer row shows an empty list, not the list shown before it.
        [Fact]
        public void AClassThatNoHeroPlaysShowsAnEmptyList()
        {
            using Player p = Player.ToLobby("8235", "Lonely");
            const string Board = "UI_Common/UI_Rank_Board/Frame/";
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_5/btn_icon", "wait 30");
            Assert.Contains("Rank_Slot(Clone)", p.Do("show " + Board + "Depth_3/Depth_3_Char"));
            p.Do("click " + Board + "Depth_1/Depth_1_Char/Table/Rank_Depth1(Clone)#1/Border", "wait 10",
                "click " + Board + "Depth_1/Depth_1_Char/Table/Rank_Depth1(Clone)/ChildList/Rank_Depth2(Clone)#4");
            Assert.True(p.Until(() => !p.Do("show " + Board + "Depth_3/Depth_3_Char").Contains("Rank_Slot(Clone)")));
        }
    }
}
