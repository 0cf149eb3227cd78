using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's view (Level_ComLobby_A.scene and the prefabs it loads): a new player's hero, made and
    /// selected as the player does, stands in the lobby with its name tag, and the HUD shows its level.
    /// </summary>
    public class LobbyStartTests
    {
        [Fact]
        public void TheLobbyShowsTheHerosNameTagAndItsLevelOnTheHud()
        {
            using (Player p = Player.ToLobby("7120", "HudView1"))
            {
                Assert.True(p.Until(() => GameObject.Find("UI_WorldMap/UI/NickNames/NickName(Clone)") != null));

                string screen = p.Do("show UI_WorldMap");
                Assert.Contains("LabelNickName \"HudView1\"", screen);
                Assert.Contains("lbl_level \"1\"", screen);
                Assert.Contains("lbl_HpMax \"/ 100\"", screen);
            }
        }
    }
}
