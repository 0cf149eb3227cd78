using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Mounts, from the lobby: the riding button opens the mount screen while no mount is chosen; the horse is
    /// summoned (its reveal popup skipped and closed), levelled up to its limit and upgraded to the war horse; the wolf
    /// is summoned and chosen instead; back in the lobby the riding button puts the hero on the wolf, and again off.
    /// </summary>
    public class VehicleTests
    {
        const string Screen = "SupportManager/UI_Vehicle(Clone)/";
        const string Reveal = "SupportManager/UI_CommonItemInfo(Clone)/";
        const string Ride = "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_VEHICLE";

        [Fact]
        public void AMountIsSummonedLevelledUpgradedChosenAndRidden()
        {
            using Player p = Player.ToLobby("18014", "Rider14");
            GameServer.Mounts mounts;
            lock (GameServer.Server.Gate)
                mounts = GameServer.State.HeroByName("Rider14").Part<GameServer.Mounts>();
            p.Do(Ride);
            Assert.True(p.Until(() => p.Active(Screen + "VehicleList/Grid/2001")));
            Assert.Contains("\"Horse\"", p.Do("show " + Screen + "VehicleList/Grid/1001"));

            // Summon: the reveal, then level 1 of 2 (one ore a level), then the upgrade (two ore).
            p.Do("click " + Screen + "Buttons/btn_Summon");
            Assert.True(p.Until(() => p.Active(Reveal + "SkipButton")));
            p.Do("click " + Reveal + "SkipButton", "wait 2", "click " + Reveal + "CloseButton", "wait 2");
            Assert.Contains("\"1 / 2\"", p.Do("show " + Screen + "Status/Level"));
            p.Do("click " + Screen + "Buttons/btn_LevelUp");
            Assert.True(p.Until(() => p.Do("show " + Screen + "Buttons/btn_LevelUp").Contains("\"Upgrade\"")));
            p.Do("wait 35", "click " + Screen + "Buttons/btn_LevelUp");
            Assert.True(p.Until(() => p.Active(Reveal + "SkipButton")));
            p.Do("click " + Reveal + "SkipButton", "wait 2", "click " + Reveal + "CloseButton", "wait 2");
            Assert.Contains("\"War Horse\"", p.Do("show " + Screen + "VehicleList/Grid/1002"));
            Assert.Contains("\"2 / 3\"", p.Do("show " + Screen + "Status/Level"));

            // Change: the wolf, summoned, becomes the chosen mount.
            p.Do("click " + Screen + "VehicleList/Grid/2001", "click " + Screen + "Buttons/btn_Summon");
            Assert.True(p.Until(() => p.Active(Reveal + "SkipButton")));
            p.Do("click " + Reveal + "SkipButton", "wait 2", "click " + Reveal + "CloseButton", "wait 2", "click " + Screen + "Buttons/btn_Ride");
            Assert.True(p.Until(() => p.Do("show " + Screen + "VehicleList/Grid/2001").Contains("\"Chosen\"")));
            Assert.DoesNotContain("\"Chosen\"", p.Do("show " + Screen + "VehicleList/Grid/1002"));
            lock (GameServer.Server.Gate)
                Assert.Equal(new uint[] { 1002, 2001 }, mounts.List.Select(m => m.Id).ToArray());

            // Ride: the hero carries the wolf; then gets off.
            p.Do("click " + Screen + "Panel_TopMenu/BackGroup/Btn_Back", "wait 2", Ride);
            WorldMap_PC_LobbyController hero = WorldMapLobby.instance.GetLocalPlayerController();
            Assert.True(p.Until(() => hero.transform.Find("Vehicle") != null && hero.transform.Find("Vehicle").gameObject.activeSelf));
            Assert.Equal(2001, hero.vehicleID);
            Assert.NotNull(hero.transform.Find("Vehicle").GetComponent<Vehicle>());
            p.Do(Ride);
            Assert.True(p.Until(() => hero.transform.Find("Vehicle") == null && !hero.isRide));
        }

        // Two level-ups within the level-up panel's 2.5 seconds (the horse's, then the wolf's): the second's panel takes
        // the first's place, one panel shown, and 2.5 seconds after the second none is left.
        [Fact]
        public void ASecondLevelUpsPanelTakesTheFirstsPlace()
        {
            using Player p = Player.ToLobby("18015", "Rider15");
            const string Panel = Screen + "Panel_Vehicle_LevelUp(Clone)";
            p.Do(Ride);
            Assert.True(p.Until(() => p.Active(Screen + "VehicleList/Grid/2001")));
            foreach (string mount in new[] { "1001", "2001" })
            {
                p.Do("click " + Screen + "VehicleList/Grid/" + mount, "click " + Screen + "Buttons/btn_Summon");
                Assert.True(p.Until(() => p.Active(Reveal + "SkipButton")));
                p.Do("click " + Reveal + "SkipButton", "wait 2", "click " + Reveal + "CloseButton", "wait 35");
            }
            p.Do("click " + Screen + "VehicleList/Grid/1001", "click " + Screen + "Buttons/btn_LevelUp");
            Assert.True(p.Until(() => p.Active(Panel)));
            p.Do("wait 35", "click " + Screen + "VehicleList/Grid/2001", "click " + Screen + "Buttons/btn_LevelUp", "wait 45");
            Assert.Equal(2, p.Do("show " + Screen.TrimEnd('/')).Split("Panel_Vehicle_LevelUp(Clone)").Length);
            p.Do("wait 45");
            Assert.False(p.Active(Panel));
        }
    }
}
