using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Friends, from the start: a player in the lobby opens the friends screen from the main menu, sees
    /// another hero's request (a search for its own name refused), accepts it and finds the hero in the friend list. The
    /// other player's side is the server's state: the other hero and its request.
    /// </summary>
    public class SocialTests
    {
        [Fact]
        public void APlayerAcceptsAnotherHerosRequestAndSeesTheFriend()
        {
            using Player ann = Player.ToLobby("7302", "Ann");
            GameServer.Hero bob = OtherHero("Bob");
            lock (GameServer.Server.Gate)
                GameServer.State.HeroByName("Ann").Part<GameServer.Friends>().Requests.Add(bob);

            const string body = "SupportManager/UI_Friend(Clone)/Panel_Body/Body/";
            ann.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_9/btn_icon");
            Assert.True(ann.Until(() => ann.Active(body + "MyList")));
            ann.Do("click " + body + "Buttons/btn_FriendAdd");
            Assert.True(ann.Until(() => ann.Active(body + "WaitList/Wait/Scroll View/Grid/0")));
            Assert.Contains("Bob", ann.Do("show " + body + "WaitList/Wait/Scroll View/Grid/0"));
            // A search for her own name is refused by the game itself.
            ann.Do("click " + body + "WaitList/Search/Input", "type " + body + "WaitList/Search/Input Ann", "click " + body + "WaitList/Search/btn_Search");
            Assert.True(ann.Until(() => ann.Do("show UI_Common/Tooltip").Contains("LabelContent \"That is your own name.\"")));

            ann.Do("click " + body + "WaitList/Wait/Scroll View/Grid/0/btn_Approve");
            Assert.True(ann.Until(() => !ann.Active(body + "WaitList/Wait/Scroll View/Grid/0")));
            ann.Do("click " + body + "Buttons/btn_FriendList");
            Assert.True(ann.Until(() => ann.Active(body + "MyList/ScrollView/Table/0")));
            Assert.Contains("\"Bob\"", ann.Do("show " + body + "MyList/ScrollView/Table/0/Main/NickName"));
            Assert.Contains(GameServer.State.HeroByName("Ann"), bob.Part<GameServer.Friends>().List);
        }

        /// <summary>Another player's hero in the server's state (its game is not running).</summary>
        internal static GameServer.Hero OtherHero(string name)
        {
            lock (GameServer.Server.Gate)
            {
                GameServer.Account account = GameServer.State.AccountOf("other-" + name);
                GameServer.Hero hero = new GameServer.Hero { Id = GameServer.State.NextId(), Account = account, Name = name, Class = 10101001, Level = 3 };
                account.Heroes.Add(hero);
                GameServer.State.Heroes[hero.Id] = hero;
                return hero;
            }
        }
    }
}
