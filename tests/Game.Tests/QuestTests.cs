using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, events, attendance and coupons (jobs 47-51), from the start against the stand-in server.</summary>
    public class QuestTests
    {
        const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        const string OptionSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon";
        const string CouponPopup = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/";

        [Fact]
        public void ACouponTheServerNeverIssuedGetsTheGamesRefusal()
        {
            using Player p = Player.ToLobby("7102", "Couponer");
            p.Do("click " + Menu, "wait 20", "click " + OptionSlot, "wait 20",
                "click UI_Common/Panel_Option/PanelAccount/Buttons/CouponButton", "wait 5");
            Assert.Contains("Enter the coupon number", p.Do("show " + CouponPopup + "Input"));

            p.Do("type " + CouponPopup + "Input nosuchcode");

            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton")));
            Assert.Contains("That coupon does not exist.", p.Do("show UI_Common/Popup_TitleOneButton"));
        }
    }
}
