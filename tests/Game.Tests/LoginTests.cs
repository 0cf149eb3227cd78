using System;
using System.Net.Sockets;
using MMO;
using Network;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Start-up, login, server list and the return to the login screen (jobs 1-4), played from the
    /// first scene against the stand-in game server.
    /// </summary>
    public class LoginTests : IDisposable
    {
        const string WaitingPanel = "EntryManager/PanelReady";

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
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));

                Assert.Equal("7102", ClientNetwork.Instance.userInfoForQuickSDK.token);
                Assert.False(string.IsNullOrEmpty(ClientNetwork.Instance.TokenID));
                Assert.Contains("Stand-in", p.Do("show " + Player.RecentServer));
            }
        }

        [Fact]
        public void AVersionTheServerRefusesGetsNoServerList()
        {
            Environment.SetEnvironmentVariable("GAMESERVER_CLIENT_VERSION", "9.9.9.9");
            using (Player p = Player.Launch("7112"))
            {
                Assert.False(p.Until(() => p.Active(Player.RecentServer), 4000));
            }
        }

        [Fact]
        public void ServerSelectWaitsInTheQueueThenOpensCharacterSelectOnThisProgram()
        {
            Environment.SetEnvironmentVariable("GAMESERVER_WAIT_QUEUE", "2");
            using (Player p = Player.Launch("7103"))
            {
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));
                p.Do("click " + Player.RecentServer);

                Assert.True(p.Until(() => p.Active(WaitingPanel), 3000));
                Assert.True(p.Until(() => p.Active(Player.SelectButton)));
                Assert.True(NetworkManager.instance.session_entity.accountIdx > 0);
                Assert.Equal(GameServer.Server.WorldPort, NetworkManager.instance.worldMap_Lobby_Port);
                Assert.Equal(GameServer.Server.ChatPort, NetworkManager.instance.chat_Port);
            }
        }

        [Fact]
        public void WithdrawalInTheLobbySignsOutToTheLoginAsANewAccount()
        {
            using (Player p = Player.ToLobby("7104", "Quit7104"))
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_AccountWithdrawal(WorldMap_CM_Protocol.CM_ACCOUNT_WITHDRAWAL));

                Assert.True(p.Until(() => p.Scene == "Login" && p.Active(Player.RecentServer)));
                Assert.False(p.Active("EntryManager/PanelLogin/ButtonLogin"));
            }
        }
        [Fact]
        public void ALoginOfTheSameUserElsewhereEndsThisConnection()
        {
            using (Player p = Player.Launch("7124"))
            {
                Assert.True(p.Until(() => p.Active(Player.RecentServer)));
                p.Do("click " + Player.RecentServer);
                Assert.True(p.Until(() => p.Active(Player.SelectButton) && ClientNetwork.Instance.WorldMap_IsConnect()));

                // Another device signs in as the same user.
                using (TcpClient other = new TcpClient(GameServer.Server.Address, GameServer.Server.LoginPort))
                {
                    byte[] login = new Request_Account_Login_QuickSDK(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, 0, "7124", "7124", 0).PacketEncoder();
                    other.GetStream().Write(login, 0, login.Length);

                    Assert.True(p.Until(() => !ClientNetwork.Instance.WorldMap_IsConnect()));
                    Assert.False(p.Until(() => ClientNetwork.Instance.WorldMap_IsConnect(), 3000));
                }
            }
        }
    }
}
