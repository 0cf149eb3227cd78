using System;
using System.Net.Sockets;
using System.Text;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild jobs (41-42): the server's guild packets reaching GuildData through the lobby's process.</summary>
    public class GuildTests : IDisposable
    {
        public void Dispose()
        {
        }

        // CSPACKET_HERO_GUILD_INFO: key 8, name 50 (UTF-16, NUL-padded), mark 4, grade 1.
        static byte[] HeroGuildInfo(ulong key, string name, uint mark, byte grade)
        {
            var body = new byte[63];
            BitConverter.GetBytes(key).CopyTo(body, 0);
            Encoding.Unicode.GetBytes(name).CopyTo(body, 8);
            BitConverter.GetBytes(mark).CopyTo(body, 58);
            body[62] = grade;
            return body;
        }

        [Fact]
        public void OwnGuildComesFromHeroGuildInfoAndStaysWhenAnotherPlayerLeaves()
        {
            using NetworkStream stream = LobbyLink.Join(out WorldMapLobby lobby);
            Assert.NotNull(stream);
            GuildData.Reset();

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO, HeroGuildInfo(4411, "Ravens", 7, 1)));
            FakeGameServer.RunUntil(() => GuildData.IsGuild(), 3000);

            Assert.True(GuildData.IsGuild());
            Assert.Equal(4411, GuildData.GetGuildEntity().guildIdx);
            Assert.Equal("Ravens", GuildData.GetGuildEntity().name);
            Assert.Equal(7, GuildData.GetGuildEntity().markId);

            // Another player's leave (object 77) only clears that player's name tag; the next guild info (mark 8)
            // shows the leave was handled first.
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE, BitConverter.GetBytes(77u)));
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO, HeroGuildInfo(4411, "Ravens", 8, 1)));
            FakeGameServer.RunUntil(() => GuildData.GetGuildEntity() != null && GuildData.GetGuildEntity().markId == 8, 3000);

            Assert.True(GuildData.IsGuild());
            Assert.Equal(8, GuildData.GetGuildEntity().markId);
        }
    }
}
