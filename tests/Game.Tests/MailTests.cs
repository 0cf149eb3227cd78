using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Mail, from the lobby: the shortcut bar's mail button opens the mailbox with the new hero's welcome
    /// rewards; one is claimed, then all; a note from another hero is read and deleted; a note written to that hero
    /// arrives in its box, and once its box is full the next note gets the game's refusal in the chat. The other hero
    /// is one of the server's (its game can't share this process); its note comes as the server delivers a sent note.
    /// </summary>
    public class MailTests
    {
        const string Box = "UI_Common/UI_Mail/PanelMailBox/Frame/";
        const string Row = Box + "Scroll View/MailScrollItem(Clone)";
        const string Writer = "UI_Common/UI_SendMail/Frame/";

        [Fact]
        public void TheMailboxListsReadsClaimsDeletesAndSendsNotes()
        {
            using Player mira = Player.ToLobby("7501", "Mailer");
            GameServer.Hero me = GameServer.State.HeroByName("Mailer");
            mira.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Post");
            Assert.True(mira.Until(() => mira.Do("show " + Box + "MessageCountValue").Contains("\"2/200\"")));
            Assert.Contains("\"1,000\"", mira.Do("show " + Row));

            mira.Do("click " + Row + "/AboutReward/ReceiveButton");
            Assert.True(mira.Until(() => GameServer.Mail.Box(me).Posts.Count == 1 && me.Goods.GetValueOrDefault(50000001) >= 1000));
            mira.Do("click " + Box + "AllReceiveButton");
            Assert.True(mira.Until(() => GameServer.Mail.Box(me).Posts.Count == 0 && me.Goods.GetValueOrDefault(50000002) >= 50 && !mira.Active(Row)));

            // Orrin's note: listed in the notes tab, read, deleted.
            GameServer.Hero oskar = SocialTests.OtherHero("Orrin");
            lock (GameServer.Server.Gate)
                GameServer.Mail.Deliver(me, new GameServer.Post { Sender = "Orrin", Box = 3, Message = "hi Mailer" });
            mira.Do("click " + Box + "TabReceive");
            Assert.True(mira.Until(() => mira.Do("show " + Row).Contains("\"Note from Orrin\"")));
            mira.Do("click " + Row + "/AboutReward/ReadButton");
            Assert.True(mira.Until(() => mira.Do("show UI_Common/UI_Mail/PanelReadMail").Contains("\"hi Mailer\"")));
            mira.Do("click " + Row + "/AboutReward/DeleteButton");
            Assert.True(mira.Until(() => !mira.Active(Row)));
            Assert.Empty(GameServer.Mail.Box(me).Posts);

            // A note to Orrin arrives; to his full box the next is refused through the chat.
            string[] write = { "click " + Box + "WriteMailButton", "wait 3", "type " + Writer + "NickNameInput Orrin",
                "type " + Writer + "ContentInput hello Orrin", "click " + Writer + "SendButton" };
            mira.Do(write);
            Assert.True(mira.Until(() => GameServer.Mail.Box(oskar).Posts.Any(p => p.Box == 3 && p.Sender == "Mailer" && p.Message == "hello Orrin")));
            lock (GameServer.Server.Gate)
                while (GameServer.Mail.Box(oskar).Posts.Count(p => p.Box == 3) < GameServer.Mail.MaxNotes)
                    GameServer.Mail.Deliver(oskar, new GameServer.Post { Sender = "Ann", Box = 3, Message = "hi" });
            Assert.True(mira.Until(() => mira.Do("show UI_Chatting/Panel_Simple").Contains(GameServer.Chat.NoticeOfTheDay)));
            mira.Do(write);
            Assert.True(mira.Until(() => mira.Do("show UI_Chatting/Panel_Simple").Contains("The receiver's mailbox is full")));
            Assert.Equal(GameServer.Mail.MaxNotes, GameServer.Mail.Box(oskar).Posts.Count(p => p.Box == 3));
        }
    }
}
