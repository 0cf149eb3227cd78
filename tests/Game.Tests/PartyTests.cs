using System;
using System.Net.Sockets;
using System.Text;
using GameServer;
using MMO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The party job (46): matching from the lobby's party panel against the stand-in server, and the invite request.</summary>
    public class PartyTests : IDisposable
    {
        const string Panel = "UI_WorldMap/UI/Common/Top_Left/UI_Party/Frame";

        public void Dispose()
        {
        }

        [Fact]
        public void AutoMatchPutsThePlayerInAPartyThatSeeksMembers()
        {
            using Player p = Player.ToLobby("7251", "Pim");
            // The second player's side, through the server's state: Bo (class and level 3) leads a party that seeks members.
            lock (Server.Gate)
            {
                Hero bo = new Hero { Id = State.NextId(), Name = "Bo", Class = 10101001, Level = 3 };
                State.Heroes[bo.Id] = bo;
                PartyRecord party = new PartyRecord { Id = State.NextId(), Master = bo, Matching = true };
                party.Members.Add(bo);
                bo.Part<PartyMember>().Party = party;
                Party.Parties.Insert(0, party);
            }

            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/btn_party_auto");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));

            string screen = p.Do("show " + Panel + "/Party_Info/Party_0/Object");
            Assert.Contains("txt_name \"Bo\"", screen);
            Assert.Contains("txt_bg_level \"3\"", screen);
            Assert.Contains("spt_host", screen);
        }

        [Fact]
        public void APlayerAcceptsAnotherPlayersInviteAndLeavesFromThePartyPanel()
        {
            using Player p = Player.ToLobby("7254", "Ivo");
            // Bea, the other player, is in the lobby by a world connection of her own and invites Ivo (his object id).
            Hero bea = SocialTests.OtherHero("Bea");
            lock (Server.Gate)
                Login.ExpectCheckIn(Channel.World, bea.Account, s => s.Hero = bea);
            using TcpClient tcp = new TcpClient("127.0.0.1", Server.WorldPort);
            byte[] checkIn = new byte[Server.SealedSize];
            BitConverter.GetBytes(checkIn.Length).CopyTo(checkIn, 0);
            tcp.GetStream().Write(checkIn);
            Assert.True(p.Until(() => { lock (Server.Gate) return State.SessionOf(bea) != null; }));
            tcp.GetStream().Write(MmoPacketTests.Frame((WorldMap_SM_Protocol)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, new byte[0]));
            Assert.True(p.Until(() => WorldMapLobby.instance.GetPlayerInfo(Party.ObjectId(bea)) != null));
            uint ivo;
            lock (Server.Gate)
                ivo = Party.ObjectId(State.HeroByName("Ivo"));
            tcp.GetStream().Write(MmoPacketTests.Frame((WorldMap_SM_Protocol)WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER, BitConverter.GetBytes(ivo)));

            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member")));
            p.Do("click UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member/btn_Accept", "click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));
            Assert.Contains("txt_name \"Bea\"", p.Do("show " + Panel + "/Party_Info/Party_0/Object"));
            lock (Server.Gate)
                Assert.Same(bea, State.HeroByName("Ivo").Part<PartyMember>().Party.Master);

            // Ivo leaves from the panel: its party button, then the popup's accept; the panel empties.
            p.Do("click " + Panel + "/Party_Info/Button_Group/Start/btn_party_exile");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !p.Active(Panel + "/Party_Info/Party_0/Object")));
            lock (Server.Gate)
                Assert.Null(State.HeroByName("Ivo").Part<PartyMember>().Party);
        }

        [Fact]
        public void InvitingAPlayerFromTheFieldSendsTheFieldInviteWithTheNickname()
        {
            using NetworkStream stream = LobbyLink.ConnectWorld();
            Assert.NotNull(stream);

            // No lobby scene is loaded, so the invite goes out as the field's.
            CommonMethod.PartyJoin("Mira");

            byte[] request = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(request);
            Assert.Equal(42, request.Length);
            Assert.Equal((uint)WorldMap_CM_Protocol.WORLDMAPFIELD_CM_PARTY_INVITE_OUTSERVER, BitConverter.ToUInt32(request, 4));
            Assert.Equal("Mira", Encoding.Unicode.GetString(request, 8, 34).TrimEnd('\0'));
        }
    }
}
