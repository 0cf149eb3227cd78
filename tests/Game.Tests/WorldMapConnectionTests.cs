using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world-map connection in the lobby, against the stand-in server: the server's keep-alive is answered
    /// through the packet manager; a region warp to a place outside every field area of its region
    /// (World_FieldArea) checks out and leaves the server, but loads no scene. The warps into a field and back
    /// to town are WorldFieldTests'.
    /// </summary>
    public class WorldMapConnectionTests
    {
        [Fact]
        public void TheKeepAliveIsAnsweredAndAWarpOutsideEveryAreaLeavesTheServerButLoadsNoScene()
        {
            using Player p = Player.ToLobby("7140", "Keeper");
            GameServer.Hero hero = GameServer.State.HeroByName("Keeper");
            GameServer.Session session;
            lock (GameServer.Server.Gate)
            {
                session = GameServer.State.SessionOf(hero);
                session.Send(WorldMap_SM_Protocol.SM_SYS_KEEPALIVE);
            }
            Assert.Contains("<- CM_SYS_KEEPALIVE", p.Do("wait 30"));

            UI_Loading.nextSceneName = null;
            lock (GameServer.Server.Gate)
            {
                hero.Part<GameServer.Place>().Region = 502;
                hero.X = 500f;
                GameServer.World.SendRegionWarp(session, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
            }
            Assert.True(p.Until(() => session.Closed));
            p.Do("wait 30");
            Assert.Null(session.Hero);   // checked out
            Assert.Equal(Player.Lobby, p.Scene);
            Assert.Null(UI_Loading.nextSceneName);
        }
    }
}
