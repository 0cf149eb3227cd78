using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The castle: the auction from the single-content hub, the hunting ground from the world map and the occupation war's board, against the stand-in server.</summary>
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
            // The members' donations (GuildLobbyTests) gave the guild its gold: through the server's state.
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

            // The castle's reward popup (BaseInfo_Castle_Battle's win and loss) and the rules, each closed by its button.
            p.Do("click " + Auction + "Left/Panel_CastleList/Grid/1", "wait 10", "click " + Auction + "Center/ButtonSet/btn_Reward", "wait 5");
            Assert.Contains("lbl_Lose \"100\"", p.Do("show SupportManager/Castle_Auction/Popup/RewardType/Result/Exp"));
            p.Do("click SupportManager/Castle_Auction/Popup/btn_Tender", "wait 5", "click " + Auction + "Center/ButtonSet/btn_Rule", "wait 5");
            Assert.Contains("lbl_BattleRule \"Battle\"", p.Do("show SupportManager/Castle_Auction/Popup/RuleType"));
            p.Do("click SupportManager/Castle_Auction/Popup/btn_Tender", "wait 5");
            Assert.False(p.Active("SupportManager/Castle_Auction/Popup"));

            // A bid of 200 (the pad), within the castle's least and most; the server ranks it and takes the guild's gold.
            p.Do("click " + Auction + "Right/TenderInfo/btn_Tender");
            Assert.True(p.Until(() => p.Active(Auction + "Popup_Tender/Caculate/2")));
            p.Do("click " + Auction + "Popup_Tender/Caculate/2", "click " + Auction + "Popup_Tender/Caculate/0", "click " + Auction + "Popup_Tender/Caculate/0",
                "click " + Auction + "Popup_Tender/TenderInfo/btn_Tender");
            Assert.True(p.Until(() => p.Active(Auction + "Right/TenderInfo/GuildInfo")));
            string mine = p.Do("show " + Auction + "Right/TenderInfo/GuildInfo");
            Assert.Contains("lbl_TenderMoney \"200\"", mine);
            Assert.Contains("lbl_Rank \"1\"", mine);
            // The new guild (no EXP yet) is level 1 of GuildLevel in the ranking.
            Assert.Contains("lbl_Level \"LV 1\"", p.Do("show " + Auction + "Right"));
            lock (Server.Gate)
                Assert.Equal(800, falcons.Gold);
        }

        [Fact]
        public void TheHuntingGroundLeadsIntoTheCastleWhereTheWarsBoardRanksTheBiddingGuild()
        {
            using Player p = Player.ToLobby("7362", "Orsolya");
            // Herons bid on the Castle of Dawn and the auction is over (the auction test's bid, GuildLobbyTests' guild): the server's state.
            CastleBid bid;
            lock (Server.Gate)
            {
                Hero master = State.HeroByName("Orsolya");
                GuildRecord herons = new GuildRecord { Id = State.NextId(), Name = "Herons", Master = master };
                herons.Members.Add(master);
                master.Part<GameServer.GuildMember>().Guild = herons;
                Guild.Guilds.Add(herons);
                Castle.Bids.Add(bid = new CastleBid { Castle = 100003, Guild = herons, Gold = 150 });
                Castle.AuctionEnds = DateTime.UtcNow;
            }
            try
            {
                // From the field (the world map opens where a warp has put the hero), the world map's world view: the castle's
                // mark asks for its hunting ground (no owner, the hero's score 0 of 40).
                const string Map = "SupportManager/UI_WorldMap(Clone)/Camera", Ground = Map + "/HuntingGround/Center";
                const string Mark = Map + "/MainWorld/ScrollPivot/MainTexture/WorldMapNode_World(Clone)/3/UI_WorldMapAreaItem(Clone)";
                p.Do("wait 10", "click LobbyUI/Btn_GoToField");
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
                p.Do("wait 10", "click UI_WorldMap/UI/Common/Top_Right/UI_MiniMap/Map");
                Assert.True(p.Until(() => p.Active(Map + "/Top/Info/WorldName")));
                p.Do("click " + Map + "/Top/Info/WorldName");
                Assert.True(p.Until(() => p.Active(Mark)));
                p.Do("click " + Mark);
                Assert.True(p.Until(() => p.Active(Ground + "/Right/ButtonSet/btn_Enter")));
                string ground = p.Do("show " + Ground);
                Assert.Contains("lbl_CastleName \"Castle of Dawn\"", ground);
                Assert.Contains("lbl_GuildName \"No guild holds it\"", ground);
                Assert.Contains("lbl_PointRewardValue \"0/40\"", ground);

                // Enter: into the castle, where the war's board ranks the bidding guild; a wolf struck down counts to its points.
                p.Do("click " + Ground + "/Right/ButtonSet/btn_Enter", "wait 3", "click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
                Assert.True(p.Until(() => p.Scene == "Level_Castle_A" && p.Active("UI_WorldMap/UI/CastleOccupation/Rank/Frame/RankInfo/GuildInfo_01"), 20000));
                Assert.Contains("txt_Name \"Herons\"", p.Do("show UI_WorldMap/UI/CastleOccupation/Rank"));
                p.Do("wait 30", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 40", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK");
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/CastleOccupation/Rank").Contains("txt_Point \"40\"")));
                Assert.Contains("Label \"Points 40\"", p.Do("show UI_WorldMap/UI/CastleOccupation/Rank/Frame/OccupationPoint"));
                lock (Server.Gate)
                    Assert.Equal(40u, State.HeroByName("Orsolya").Part<Castle.Hunt>().Score[100003]);
            }
            finally
            {
                lock (Server.Gate)
                {
                    Castle.Bids.Remove(bid);
                    Castle.AuctionEnds = DateTime.UtcNow.AddHours(1);
                }
            }
        }
    }
}
