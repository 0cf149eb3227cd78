using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The castle (job 36): the auction from the single-content hub, against the stand-in server.</summary>
    public class CastleTests
    {
        const string Auction = "SupportManager/Castle_Auction/Panel/";
        const string Hub = "UI_WorldMap/UI/Panel_Dungeon/Frame/Slot_Panel/ScrollView/Slot(Clone)";

        [Fact]
        public void AGuildMasterBidsForACastleFromTheHub()
        {
            using Player p = Player.ToLobby("7361", "Vesna");
            p.Do("click " + GuildTests.Menu, "wait 10", "click " + GuildTests.GuildSlot);
            Assert.True(p.Until(() => p.Active(GuildTests.Screen + "/MyGuildNoJoined/CreateGuildButton")));
            p.Do("click " + GuildTests.Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5",
                "type " + GuildTests.Screen + "/CreateGuild/GuildInfo/Input Falcons", "click " + GuildTests.Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => GuildData.IsGuild() && p.Active(GuildTests.Screen + "/MyGuildJoined")));
            // The members' donations (job 42, GuildLobbyTests) gave the guild its gold: through the server's state.
            GuildRecord falcons;
            lock (Server.Gate)
            {
                falcons = Guild.Guilds.Find(g => g.Name == "Falcons");
                falcons.Gold = 1000;
            }

            // The hub's castle slot (DungeonManagement's row 8) asks for the auction; the castles of BaseInfo_Castle are listed.
            p.Do("key Escape", "wait 10", "click " + GuildTests.Menu, "wait 40", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_8/btn_icon");
            Assert.True(p.Until(() => p.Active(Hub)));
            p.Do("wait 10", "click " + Hub + "#8");
            Assert.True(p.Until(() => p.Active(Auction + "Left/Panel_CastleList/Grid/2")));
            Assert.Contains("lbl_CastleName \"Castle of Dawn\"", p.Do("show " + Auction + "Left/Panel_CastleList/Grid/1"));

            // A bid of 200 (the pad), within the castle's least and most; the server ranks it and takes the guild's gold.
            p.Do("click " + Auction + "Left/Panel_CastleList/Grid/1", "wait 10", "click " + Auction + "Right/TenderInfo/btn_Tender");
            Assert.True(p.Until(() => p.Active(Auction + "Popup_Tender/Caculate/2")));
            p.Do("click " + Auction + "Popup_Tender/Caculate/2", "click " + Auction + "Popup_Tender/Caculate/0", "click " + Auction + "Popup_Tender/Caculate/0",
                "click " + Auction + "Popup_Tender/TenderInfo/btn_Tender");
            Assert.True(p.Until(() => p.Active(Auction + "Right/TenderInfo/GuildInfo")));
            string mine = p.Do("show " + Auction + "Right/TenderInfo/GuildInfo");
            Assert.Contains("lbl_TenderMoney \"200\"", mine);
            Assert.Contains("lbl_Rank \"1\"", mine);
            lock (Server.Gate)
                Assert.Equal(800, falcons.Gold);
        }
    }
}
