using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's view (Level_ComLobby_A.scene, Login's HUD and the prefabs it loads): a new player's hero, made
    /// and selected as the player does, stands in the lobby with its name tag, the HUD shows its level, and the
    /// shortcut bar's equipment button opens the bag, whose top menu shows the gold and crystals the server holds.
    /// </summary>
    public class LobbyStartTests
    {
        [Fact]
        public void TheLobbyShowsTheHerosNameTagItsLevelOnTheHudAndItsGoodsInTheBagsTopMenu()
        {
            using (Player p = Player.ToLobby("7120", "HudView1"))
            {
                Assert.True(p.Until(() => GameObject.Find("UI_WorldMap/UI/NickNames/NickName(Clone)") != null));

                string screen = p.Do("show UI_WorldMap");
                Assert.Contains("LabelNickName \"HudView1\"", screen);
                Assert.Contains("lbl_level \"1\"", screen);
                Assert.Contains("lbl_HpMax \"/ 100\"", screen);

                GameServer.Hero hero = GameServer.State.HeroByName("HudView1");
                string Goods(int id) => hero.Goods.GetValueOrDefault(id).ToString("N0");
                // The first login's attendance goods come after the lobby's info: the bag is opened once they are in (its
                // top menu draws the goods when it opens).
                Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) == hero.Goods.GetValueOrDefault(50000001)
                    && NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal) == hero.Goods.GetValueOrDefault(50000002)));
                p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 10");
                Assert.True(p.Until(() =>
                {
                    string top = p.Do("show SupportManager/InventoryManager(Clone)/Body/Panel_TopMenu");
                    return top.Contains("LB_GoldNum \"" + Goods(50000001) + "\"") && top.Contains("LB_CashNum \"" + Goods(50000002) + "\"");
                }));
            }
        }
    }
}
