using Xunit;

namespace Game.Tests
{
    /// <summary>Rankings (job 61), from the start against the stand-in server.</summary>
    public class RankingTests
    {
        [Fact]
        public void TheMenusRankBoardListsTheRunsHeroesWithThePlayersOwnLine()
        {
            using Player p = Player.ToLobby("8215", "Ranker");
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_5/btn_icon", "wait 30");

            // The list holds the run's heroes (the other tests' too, in this process); the player's own line is its own.
            Assert.Contains("Rank_Slot(Clone)", p.Do("show UI_Common/UI_Rank_Board/Frame/Depth_3/Depth_3_Char"));
            string own = p.Do("show UI_Common/UI_Rank_Board/Frame/Depth_3/Tran_player");
            Assert.Contains("lbl_PlayerName \"Ranker\"", own);
            Assert.Contains("lbl_level \"1\"", own);
        }
    }
}
