/*
 * Drives the lobby's option popup through a Player, then checks what reaches PlayerPrefs, the game
 * server and GameOption. OpenOptions is the shared path: menu, option slot, then the game tab. The
 * first test changes options in one run and writes two more values straight into PlayerPrefs. It
 * then launches again with keepPlayerPrefs, so the new start has to read all of them back. The
 * second test picks a language and follows the game back to the Login scene.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game options: set in the option popup, kept in PlayerPrefs, read back by the next start.</summary>
    public class LoginOptionsTests
    {
        const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        const string OptionSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon";
        /// <summary>
        /// Ends with a slash so tab and control names can be appended directly.
        /// </summary>
        const string Popup = "UI_Common/Panel_Option/";

        /// <summary>
        /// Returns the text of "show" on the game tab, so callers can check the toggle states the
        /// popup opened with. The waits give the menu and the popup time to open before the next
        /// click.
        /// </summary>
        static string OpenOptions(Player p)
        {
            return p.Do("click " + Menu, "wait 20", "click " + OptionSlot, "wait 20", "show " + Popup + "PanelGame");
        }

        [Fact]
        public void OptionsChosenInTheMenusPopupAreKeptForTheNextStartAndPushConsentGoesToTheServer()
        {
            using (Player p = Player.ToLobby("8217", "Optioner"))
            {
                string screen = OpenOptions(p);
                // This is the default for a new player, checked before the clicks below change it.
                Assert.Contains("AutoPartyOffToggle [x]", screen);
                // Push consent is switched off and, after a wait, back on, so the last value sent
                // to the server is 1.
                p.Do("click " + Popup + "PanelGame/AutoParty/On/AutoPartyOnToggle",
                    "click " + Popup + "PanelGame/Vibration/Off/VibrationOffToggle",
                    "click " + Popup + "PanelGame/Graphics/Low/GraphicsLowToggle",
                    "click " + Popup + "PanelGame/PushAndSMS/Off/PushSmsOffToggle", "wait 10",
                    "click " + Popup + "PanelGame/PushAndSMS/On/PushSmsOnToggle");
                // The server keeps the consent and answers; the answer sets the stored option.
                Assert.True(p.Until(() => PlayerPrefs.GetInt(E_OptionKeyName.PUSH.ToString(), -1) == 1));
                // An Agreement of 1 in the server's account state shows the consent reached the
                // server, not only the local toggle.
                Assert.Equal(1, GameServer.State.HeroByName("Optioner").Account.Part<GameServer.PushState>().Agreement);
                Assert.Contains("AutoPartyOnToggle [x]", p.Do("show " + Popup + "PanelGame/AutoParty"));
            }
            // Stored as well: English, and an effect option out of range (stored back as all).
            PlayerPrefs.SetInt(E_OptionKeyName.LANGUAGE.ToString(), (int)e_Game_language.ENGLISH);
            // 9 is out of EffectDrawType's range; the next start is expected to store ALL in its
            // place.
            PlayerPrefs.SetInt(E_OptionKeyName.EFFECT_OPTION.ToString(), 9);

            // The next start of the app reads them back.
            using (Player p = Player.Launch("8217", keepPlayerPrefs: true))
            {
                // keepPlayerPrefs skips PlayerPrefs.DeleteAll, so every value set above survives
                // into this start. Reaching Login means the first scene, which reads the options,
                // has already run.
                Assert.True(p.Until(() => p.Scene == "Login"));
                Assert.True(GameOption.instance.isAutoParty);
                Assert.False(GameOption.instance.vibration);
                Assert.Equal(0, GameOption.instance.Grpahics_option);
                Assert.Equal(1, PlayerPrefs.GetInt(E_OptionKeyName.PUSH.ToString()));
                Assert.Equal("en", GameOption.instance.GetNationCode());
                Assert.Equal((int)EffectDrawType.ALL, GameOption.instance.effectDrawType);
                Assert.Equal((int)EffectDrawType.ALL, PlayerPrefs.GetInt(E_OptionKeyName.EFFECT_OPTION.ToString()));
            }
        }

        [Fact]
        public void ALanguageChosenInTheOptionsIsStoredItsTextsAreLoadedAndTheGameGoesBackToLogin()
        {
            using Player p = Player.ToLobby("8218", "Linguist");
            // Only opens the popup; the returned text isn't needed here.
            OpenOptions(p);
            const string Language = Popup + "PanelAccount/Language/ChangeLanguageButton";
            p.Do("click " + Language, "wait 5");
            Assert.Contains("Label \"English\"", p.Do("show " + Language + "/Dropdown"));
            p.Do("click " + Language + "/Dropdown/Language1", "wait 5");
            Assert.Contains("The game goes back to the login.", p.Do("show UI_Common/Popup_TitleTwoButton"));

            // Accepting this popup applies the language; the asserts below run right after and
            // expect it already stored and loaded.
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne", "wait 10");

            Assert.Equal("en", GameOption.instance.GetNationCode());
            Assert.Equal((int)e_Game_language.ENGLISH, PlayerPrefs.GetInt(E_OptionKeyName.LANGUAGE.ToString()));
            // An English string from the local text lookup shows the language's texts were loaded,
            // not only the setting stored.
            Assert.Equal("Server list", CommonMethod.GetLocalText("IDS_Maintitle_Btn"));
            // Only the scene change is waited for, since it takes more frames than the stored
            // values.
            Assert.True(p.Until(() => p.Scene == "Login"));
        }
    }
}
