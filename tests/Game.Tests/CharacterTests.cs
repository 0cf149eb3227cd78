using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Character select against the stand-in server: the list, create, and entering the
    /// lobby with the selected class.
    /// </summary>
    public class CharacterTests
    {
        const string NicknamePage = "UI_CharacterSelect_Renewal/Page_NickName";

        static Player ToSelect(string userId)
        {
            Player p = Player.Launch(userId);
            Assert.True(p.Until(() => p.Active(Player.RecentServer)));
            p.Do("click " + Player.RecentServer);
            Assert.True(p.Until(() => p.AtCharacterSelect));
            return p;
        }

        // Create mode: the select button opens the nickname page; the name goes in and OK sends it.
        static void Create(Player p, string name)
        {
            p.Do("click " + Player.SelectButton, "type " + Player.NicknameInput + " " + name, "click " + Player.NicknameOk);
        }

        static bool ListCame(Player p, int timeoutMs = 5000)
        {
            return p.Until(() => !WorldMap_PacketManager.instance.isCharacterChangeSelect, timeoutMs);
        }

        [Fact]
        public void ANewAccountOpensCreateAndAnAccountWithAHeroGetsItsList()
        {
            using (Player p = ToSelect("7105"))
            {
                Assert.Null(NetworkData.UserInfo.instance.data);
                Create(p, "Lister5");
                Assert.True(ListCame(p));
            }
            using (Player p = ToSelect("7105"))
            {
                Assert.True(p.Until(() => NetworkData.UserInfo.instance.data != null));
                string screen = p.Do("click " + Player.SelectButton, "show UI_CharacterSelect_Renewal");

                Assert.Equal(4, screen.Split("Lv \"Lv 01\"").Length - 1);
                Assert.Contains("BattlePower \"100\"", screen);
                Assert.DoesNotContain("Page_NickName", screen);
            }
        }

        [Fact]
        public void CreateAddsTheHeroAndANicknameTakenIsRefused()
        {
            using (Player p = ToSelect("7106"))
            {
                Create(p, "Taken6");
                Assert.True(ListCame(p));
            }
            using (Player p = ToSelect("7116"))
            {
                // The refusals, read in Login's UI_Common: no name, then one that a hero has (case ignored).
                Assert.Contains("Please enter a name.", p.Do("click " + Player.SelectButton, "click " + Player.NicknameOk, "show UI_Common/Tooltip"));
                Create(p, "TAKEN6");
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("That name is taken.")));
                Assert.False(ListCame(p, 2000));

                Create(p, "Fresh6");
                Assert.True(ListCame(p));
                Assert.False(p.Active(NicknamePage));
            }
        }
        [Fact]
        public void SelectEntersTheLobbyAndASwitchComesBackWithTheOtherClass()
        {
            using (Player p = Player.ToLobby("7107", "Switch7"))
            {
                Assert.Equal(10101001, NetworkData.UserInfo.instance.data.LeaderCharater);

                // The main menu's character change.
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_12/btn_icon");
                Assert.True(p.Until(() => p.Active(Player.SelectButton) && WorldMap_PacketManager.instance.isCharacterChangeSelect));

                // The class played already: the server's refusal shows as the select screen's tooltip.
                p.Do("click " + Player.SelectButton);
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("You are playing this class already.")));
                p.Do("wait 40", "click UI_CharacterSelect_Renewal/Page_SelectInfo/Btn_Archer", "click " + Player.SelectButton);

                Assert.True(p.Until(() => p.Scene == Player.Lobby && NetworkData.UserInfo.instance.data.LeaderCharater == 10103001));
                lock (GameServer.Server.Gate)
                    Assert.Equal(GameServer.Server.PortOf(GameServer.State.AccountOf("7107"), GameServer.Channel.World), NetworkManager.instance.mainLobbyServerPort);
            }
        }

        // The options' rename (a ticket from the first bag): the reply (WorldMapLobby's (3, 192)) closes the popup with the success tooltip.
        [Fact]
        public void ARenameClosesItsPopupWithTheSuccessTooltip()
        {
            using (Player p = Player.ToLobby("7109", "Named9"))
            {
                const string Popup = "UI_Common/Popup_NameChange";
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                    "click UI_Common/Panel_Option/PanelAccount/Buttons/NickNameChangeButton", "wait 3",
                    "type " + Popup + "/InputGroup/InputName Renamed9", "click " + Popup + "/Btn_Confirm");
                Assert.True(p.Until(() => !p.Active(Popup)));
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"You have your new name.\"")));
                Assert.True(p.Active("UI_Common/Panel_Option/PanelAccount"));
            }
        }

        // In the field the same rename's reply (the field's handler raises the lobby's (3, 192)) closes the popup too, and renames the
        // hero's own record (the zone info lists him): his name tag, away from the ore vein's action button, shows the new name.
        [Fact]
        public void ARenameInTheFieldClosesItsPopup()
        {
            using (Player p = Player.ToLobby("7110", "Field10"))
            {
                const string Popup = "UI_Common/Popup_NameChange";
                p.Do("wait 10", "click LobbyUI/Btn_GoToField");
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
                p.Do("stick -1 0 60", "wait 30",
                    "click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                    "click UI_Common/Panel_Option/PanelAccount/Buttons/NickNameChangeButton", "wait 3",
                    "type " + Popup + "/InputGroup/InputName Renamed10", "click " + Popup + "/Btn_Confirm");
                Assert.True(p.Until(() => !p.Active(Popup)));
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"You have your new name.\"")));
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Renamed10\"")));
            }
        }

        // Another player in the town (PartyTests.Join: his world connection) renames his hero: the player's tag of him reads the new name.
        [Fact]
        public void AnotherPlayersRenameShowsOnHisTag()
        {
            using (Player p = Player.ToLobby("7111", "Watch11"))
            {
                using System.Net.Sockets.TcpClient tcp = PartyTests.Join(p, SocialTests.OtherHero("Old11"));
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Old11\"")));
                PartyTests.Send(tcp, MMO.WorldMap_CM_Protocol.CM_HERO_NICKNAME_CHANGE, System.Text.Encoding.Unicode.GetBytes("New11".PadRight(17, '\0')));
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"New11\"")));
            }
        }

        // Another player comes to the town wearing a title (his hero's record), takes it off and wears it again (SM_TITLE_CHANGE): the player's tag of him follows.
        [Fact]
        public void AnotherPlayersTitleShowsOnHisTag()
        {
            using (Player p = Player.ToLobby("7115", "Watch15"))
            {
                GameServer.Hero other = SocialTests.OtherHero("Worn15");
                lock (GameServer.Server.Gate)
                    GameServer.Growth.Of(other).Title = 9001;
                using System.Net.Sockets.TcpClient tcp = PartyTests.Join(p, other);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelTitle \"Novice\"")));
                PartyTests.Send(tcp, MMO.WorldMap_CM_Protocol.CM_TITLE_CHANGE, System.BitConverter.GetBytes(0u));
                Assert.True(p.Until(() => !p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelTitle")));
                PartyTests.Send(tcp, MMO.WorldMap_CM_Protocol.CM_TITLE_CHANGE, System.BitConverter.GetBytes(9001u));
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelTitle \"Novice\"")));
            }
        }

        [Fact]
        public void ASignInMarksTheClassLastPlayedAndSelectEntersAsIt()
        {
            using (Player p = ToSelect("7108"))
            {
                Create(p, "Last8");
                Assert.True(ListCame(p));
                p.Do("click UI_CharacterSelect_Renewal/Page_SelectInfo/Btn_Archer", "click " + Player.SelectButton);
                Assert.True(p.Until(() => p.Scene == Player.Lobby));
            }
            using (Player p = ToSelect("7108"))
            {
                // The list's last class (the archer's slot) is marked, not the warrior's.
                Assert.True(p.Until(() => p.Active("UI_CharacterSelect_Renewal/Page_SelectInfo/Btn_Archer/JobIcon/SelectEffect")));
                p.Do("click " + Player.SelectButton);
                Assert.True(p.Until(() => p.Scene == Player.Lobby && NetworkData.UserInfo.instance.data.LeaderCharater != 0));
                Assert.Equal(10103001, NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }
}
