/*
 * Plays start-up and login from the first scene, then checks client state and the game server's
 * State after each step. A test launches a Player by user id or goes straight to the lobby. Some
 * tests open raw TcpClient connections to the login port to act as a second game. Server state is
 * read under a lock on Server.Gate. Environment variables set by a test shape the server's
 * replies, and Dispose clears them after each test so later tests see the defaults.
 */
using System;
using System.Net.Sockets;
using MMO;
using Network;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Start-up, login, server list and the return to the login screen, played from the
    /// first scene against the stand-in game server.
    /// </summary>
    public class LoginTests : IDisposable
    {
        const string WaitingPanel = "EntryManager/PanelReady";
        const string ExitPopup = "SupportManager/UI_PopupExit(Clone)";
        const string Accept = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne";
        /// <summary>
        /// Ends with a slash so a button name can be appended.
        /// </summary>
        const string AccountButtons = "UI_Common/Panel_Option/PanelAccount/Buttons/";

        // The lobby's menu, its option slot, then a button of the option popup's account tab.
        static void OptionsAccountButton(Player p, string button)
        {
            // Callers click Accept afterwards to confirm the chosen account action.
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                "click " + AccountButtons + button, "wait 5");
        }

        /// <summary>
        /// xUnit disposes the test class after each test; setting the variables to null removes
        /// them.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAMESERVER_CLIENT_VERSION", null);
            Environment.SetEnvironmentVariable("GAMESERVER_WAIT_QUEUE", null);
        }

        [Fact]
        public void LaunchGoesThroughTheAssetStepToTheLoginWithTheCommonObjectsMade()
        {
            using (Player p = Player.Launch("7101"))
            {
                // The entry component becoming EntryLoginAOS shows the asset step has handed over
                // to login.
                Assert.True(p.Until(() => EntryManager.instance != null && EntryManager.instance.entry_component is EntryLoginAOS));

                Assert.Equal("Login", p.Scene);
                Assert.NotNull(TableManager.instance);
                Assert.NotNull(SingleDungeonData.instance);
                Assert.Contains("LabelVersion \"1.0.0.-1\"", p.Do("show EntryManager/PanelVersionAndCopyright"));
            }
        }

        [Fact]
        public void QuickSdkLoginKeepsTheTokenAndGetsTheServerList()
        {
            using (Player p = Player.Launch("7102"))
            {
                // The recent-server button only shows once login succeeded and the server list
                // arrived.
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));

                // The QuickSDK token is the user id given to Launch.
                Assert.Equal("7102", ClientNetwork.Instance.userInfoForQuickSDK.token);
                Assert.False(string.IsNullOrEmpty(ClientNetwork.Instance.TokenID));
                Assert.Contains("Stand-in", p.Do("show " + Player.RecentServer));
            }
        }

        [Fact]
        public void AVersionTheServerRefusesGetsTheGamesRefusalAndNoServerList()
        {
            // The server is told to expect a different client version, so this client's version is
            // refused.
            Environment.SetEnvironmentVariable("GAMESERVER_CLIENT_VERSION", "9.9.9.9");
            using (Player p = Player.Launch("7112"))
            {
                Assert.True(p.Until(() => p.Active(ExitPopup)));
                Assert.Contains("no longer supported", p.Do("show " + ExitPopup));
                Assert.False(p.Active(Player.RecentServer));
            }
        }

        [Fact]
        public void ServerSelectWaitsInTheQueueThenOpensCharacterSelectOnThisProgram()
        {
            // This variable sets the server's wait queue; Dispose clears it.
            Environment.SetEnvironmentVariable("GAMESERVER_WAIT_QUEUE", "2");
            using (Player p = Player.Launch("7103"))
            using (TcpClient first = new TcpClient(GameServer.Server.Address, GameServer.Server.LoginPort))
            {
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));
                // Another game waits in the queue already: this one is told the place behind it.
                first.GetStream().Write(new Request_Account_Login_QuickSDK(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, 0, "7115", "7115", 0).PacketEncoder());
                // The second game selects world 1 over its raw connection. The next wait holds
                // until the server records that choice, so this game's select comes after it.
                PartyTests.Send(first, WorldMap_CM_Protocol.CM_WORLD_SELECT, BitConverter.GetBytes((ushort)1));
                Assert.True(p.Until(() => { lock (GameServer.Server.Gate) return GameServer.State.AccountOf("7115").LastWorld == 1; }));
                p.Do("click " + Player.RecentServer);

                // A timeout of 3000 is passed for this wait.
                Assert.True(p.Until(() => p.Do("show " + WaitingPanel).Contains("You are number 3 in the queue."), 3000));
                Assert.True(p.Until(() => p.Active(Player.SelectButton)));
                Assert.True(NetworkManager.instance.session_entity.accountIdx > 0);
                lock (GameServer.Server.Gate)
                {
                    GameServer.Account account = GameServer.State.AccountOf("7103");
                    // The ports the client was given must be the ones the server assigned this
                    // account for world and chat.
                    Assert.Equal(GameServer.Server.PortOf(account, GameServer.Channel.World), NetworkManager.instance.worldMap_Lobby_Port);
                    Assert.Equal(GameServer.Server.PortOf(account, GameServer.Channel.Chat), NetworkManager.instance.chat_Port);
                }
                // The chat server took the check-in (account and token of the world connect info).
                Assert.True(p.Until(() => ClientNetwork.Instance.receiveEnterCHAT));
            }
        }

        // Another game's connect info announced between this game's and its check-in: each check-in is known by the port it arrives on.
        [Fact]
        public void TwoSignInsAtOnceKeepTheirOwnAccounts()
        {
            GameServer.Hero other = SocialTests.OtherHero("Twin7113");
            using (Player p = Player.Launch("7113"))
            {
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));
                p.Do("click " + Player.RecentServer);
                GameServer.Account own = null;
                Assert.True(p.Until(() =>
                {
                    lock (GameServer.Server.Gate)
                    {
                        own = GameServer.State.AccountOf("7113");
                        // Loops until the server expects this account's world check-in, that is,
                        // after its connect info and before its check-in. Only then is another
                        // account's check-in expectation added.
                        if (!GameServer.Login.Expects(GameServer.Channel.World, own))
                            return false;
                        // The callback puts the other hero on the session when that check-in
                        // arrives.
                        GameServer.Login.ExpectCheckIn(GameServer.Channel.World, other.Account, s => s.Hero = other);
                        return true;
                    }
                }));
                Assert.True(p.Until(() => p.AtCharacterSelect));
                lock (GameServer.Server.Gate)
                {
                    // This game's world session belongs to its own account. The other expectation
                    // is still pending, so this game's check-in didn't take it.
                    Assert.Contains(GameServer.Server.Sessions(GameServer.Channel.World), s => s.Account == own);
                    Assert.True(GameServer.Login.Expects(GameServer.Channel.World, other.Account));
                }
            }
        }

        [Fact]
        public void LogoutFromTheOptionsGoesBackToTheLoginAndEscapeInTheLobbyQuits()
        {
            using (Player p = Player.ToLobby("7114", "Out7114"))
            {
                OptionsAccountButton(p, "LogoutButton");
                p.Do("click " + Accept);
                Assert.True(p.Until(() => p.Scene == "Login" && p.Active(Player.RecentServer)));

                p.Do("click " + Player.RecentServer);
                // Hero data is awaited too, so the select click below has it loaded.
                Assert.True(p.Until(() => p.AtCharacterSelect && NetworkData.UserInfo.instance.data != null));
                p.Do("click " + Player.SelectButton);
                Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null));
                // The one world map UI of the run: the hero's name tag and the menu, whose buttons the return left working.
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("\"Out7114\"")));
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
                Assert.True(p.Active("UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon"));
                // Closes the menu; the Escape that follows then brings up the quit popup.
                p.Do("click UI_WorldMap/UI/UI_MainCategory/ExitCollider/Exit_Step1", "wait 20");
                Assert.Contains("Quit the game?", p.Do("wait 30", "key Escape", "wait 2", "show " + ExitPopup));
                p.Do("click " + ExitPopup + "/ButtonLeft");
                // Confirming the quit leaves the engine loop marked as quitting.
                Assert.True(EngineLoop.IsQuitting);
            }
        }

        [Fact]
        public void WithdrawalFromTheOptionsSignsOutToTheLoginAsANewAccount()
        {
            using (Player p = Player.ToLobby("7104", "Quit7104"))
            {
                OptionsAccountButton(p, "GameOutButton");
                p.Do("click " + Accept);

                Assert.True(p.Until(() => p.Scene == "Login" && p.Active(Player.RecentServer)));
                // The recent-server button shows but the login button doesn't, so the game signed
                // in again by itself.
                Assert.False(p.Active("EntryManager/PanelLogin/ButtonLogin"));
            }
        }
        [Fact]
        public void ALoginOfTheSameUserElsewhereEndsThisConnectionWithTheGamesNoticeBackToTheLogin()
        {
            const string notice = "UI_Common/Popup_TitleOneButton";
            using (Player p = Player.ToLobby("7124", "Kick7124"))
            using (TcpClient other = new TcpClient(GameServer.Server.Address, GameServer.Server.LoginPort))
            {
                // Another device signs in as the same user.
                byte[] login = new Request_Account_Login_QuickSDK(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, 0, "7124", "7124", 0).PacketEncoder();
                // This is the same QuickSDK login with this user's id, sent on a separate
                // connection.
                other.GetStream().Write(login, 0, login.Length);

                Assert.True(p.Until(() => p.Active(notice)));
                Assert.Contains("another device", p.Do("show " + notice));
                // The world map connection is already closed while the notice is still open.
                Assert.False(ClientNetwork.Instance.WorldMap_IsConnect());
                p.Do("click " + notice + "/Frame/SpriteFrame/ButtonOK");
                Assert.True(p.Until(() => p.Scene == "Login" && p.Active(Player.RecentServer)));
            }
        }
    }
}
