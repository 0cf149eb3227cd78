using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// From the login to the lobby through the repo's scenes, prefabs and tables: character select
    /// (CharacterSelect_Renewal.scene), the create and select buttons as the player clicks them, the
    /// loading page, and the lobby (Level_ComLobby_A.scene) whose HUD shows the hero's name and level.
    /// </summary>
    public class LobbyStartTests : IDisposable
    {
        public void Dispose()
        {
            LoginStart.End();
            Environment.SetEnvironmentVariable("QUICKSDK_USER_ID", null);
            Environment.SetEnvironmentVariable("GAME_VERSION", null);
        }

        static void Click(string path)
        {
            GameObject.Find(path).SendMessage("OnClick");
        }

        static byte[] Read(NetworkStream stream, WorldMap_CM_Protocol id)
        {
            return LoginStart.ReadFrame(stream, (uint)id);
        }

        // The lobby's hero load info: the hero record (169 bytes: id, name, class, ..., level at 104),
        // then its details (107 bytes: hp and max hp at 43 and 47), then no item indexes.
        static byte[] HeroLoadInfo(uint id, string name, uint character, ushort level)
        {
            var body = new byte[169 + 107 + 2];
            BitConverter.GetBytes(id).CopyTo(body, 0);
            Encoding.Unicode.GetBytes(name).CopyTo(body, 4);
            BitConverter.GetBytes(character).CopyTo(body, 38);
            BitConverter.GetBytes(level).CopyTo(body, 104);
            BitConverter.GetBytes(100).CopyTo(body, 169 + 43);
            BitConverter.GetBytes(100).CopyTo(body, 169 + 47);
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.LOBBY_SM_HERO_LOADINFO, body);
        }

        [Fact]
        public void ACreatedHeroSelectedAtTheStartEntersTheLobbyWithItsNameAndLevelOnTheHud()
        {
            NetworkStream login = LoginTests.LoggedIn();
            FakeGameServer.Send(login, LoginTests.WorldInfos());
            FakeGameServer.Send(login, LoginTests.WorldConnectInfo());
            NetworkStream web = FakeGameServer.Shared.AcceptWhileRunning();
            FakeGameServer.RunUntil(() => GameObject.Find("UI_CharacterSelect_Renewal/Page_SelectInfo/Btn_Select") != null, 3000);

            const string page = "UI_CharacterSelect_Renewal/Page_";
            Click(page + "SelectInfo/Btn_Warrior");
            Click(page + "SelectInfo/Btn_Select");
            GameObject.Find(page + "NickName/Input").GetComponent<UIInput>().value = "Haea01";
            Click(page + "NickName/Btn_Ok");
            Assert.NotNull(Read(web, WorldMap_CM_Protocol.CM_CHARACTER_CREATE));

            // The list after the create: one warrior, no exp, job step 1, power 0; it is also the last played.
            var list = new List<byte> { 1 };
            list.AddRange(BitConverter.GetBytes(10101001u));
            list.AddRange(new byte[8 + 1 + 4]);
            list[13] = 1;
            list.AddRange(BitConverter.GetBytes(10101001u));
            FakeGameServer.Send(web, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_ACCOUNT_CHARACTER_LIST, list.ToArray()));
            FakeGameServer.RunUntil(() => false, 300);   // the list reaches the screen: select mode
            Click(page + "SelectInfo/Btn_Select");
            byte[] select = Read(web, WorldMap_CM_Protocol.CM_ACCOUNT_CHARACTER_SELECT);
            Assert.Equal(10101001u, BitConverter.ToUInt32(select, 8));

            // The lobby server's address; the client checks out of the web lobby and joins it.
            FakeGameServer.Send(web, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_CHARACTER_CHANGE,
                WorldTestSession.Address(127, 0, 0, 1, FakeGameServer.Shared.Port)));
            NetworkStream lobby = FakeGameServer.Shared.AcceptWhileRunning(4000);
            FakeGameServer.Send(lobby, MmoPacketTests.Frame(WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY, new byte[0]));
            Assert.NotNull(FakeGameServer.ReadFrameWhileRunning(lobby));   // the (sealed) check-in
            FakeGameServer.Send(lobby, MmoPacketTests.Frame(WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN, new byte[2]));

            Assert.NotNull(Read(lobby, WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO));
            Assert.Equal("Level_ComLobby_A", SceneManager.GetActiveScene().name);
            FakeGameServer.Send(lobby, HeroLoadInfo(1002, "Haea01", 10101001, 1));
            const string hud = "UI_WorldMap/UI/";
            FakeGameServer.RunUntil(() => GameObject.Find(hud + "NickNames/NickName(Clone)") != null, 3000);

            Assert.Equal("Haea01", GameObject.Find(hud + "NickNames/NickName(Clone)/Base/LabelNickName").GetComponent<UILabel>().text);
            Assert.Equal("1", GameObject.Find(hud + "Common/Top_Left/UI_UserInfo/Character/lbl_level").GetComponent<UILabel>().text);
            Assert.NotNull(GameObject.Find("Player_Pool/1002_Haea01"));
        }
    }
}
