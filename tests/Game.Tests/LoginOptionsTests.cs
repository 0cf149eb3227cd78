using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game options: kept in PlayerPrefs by GameOption's setters and read back by the next start.</summary>
    public class LoginOptionsTests : IDisposable
    {
        public void Dispose()
        {
            LoginStart.End();
        }

        static void StartUntilLogin(bool keepPlayerPrefs)
        {
            LoginStart.Launch(keepPlayerPrefs);
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Login", 3000);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OptionsSetInOneRunAreReadByTheNextStart()
        {
            StartUntilLogin(false);
            GameOption.instance.SetAutoBattleRange(7);
            GameOption.instance.Setvibration(false);
            GameOption.instance.SetCameraFOV(80f);
            GameOption.instance.SetAutoParty(true);

            StartUntilLogin(true);

            Assert.Equal(7, GameOption.instance.autobattle_range);
            Assert.False(GameOption.instance.vibration);
            Assert.Equal(60f, GameOption.instance.cameraFOV);
            Assert.True(GameOption.instance.isAutoParty);
        }

        [Fact]
        public void StoredLanguagePicksTheNationCodeAndAnOutOfRangeEffectOptionIsStoredAsAll()
        {
            StartUntilLogin(false);
            PlayerPrefs.SetInt(E_OptionKeyName.LANGUAGE.ToString(), (int)e_Game_language.ENGLISH);
            PlayerPrefs.SetInt(E_OptionKeyName.EFFECT_OPTION.ToString(), 9);

            StartUntilLogin(true);

            Assert.Equal("en", GameOption.instance.GetNationCode());
            Assert.Equal((int)EffectDrawType.ALL, GameOption.instance.effectDrawType);
            Assert.Equal((int)EffectDrawType.ALL, PlayerPrefs.GetInt(E_OptionKeyName.EFFECT_OPTION.ToString()));
        }
    }
}
