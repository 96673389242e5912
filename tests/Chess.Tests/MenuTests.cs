/*
 * Drives the menu and mode-menu scenes by taps, key presses and waits, covering the start-up
 * language, the splash fade, the loading overlay between scenes, the audio toggle, credits,
 * options, the shop message, the difficulty toggles, the back key and screen fitting. Every test
 * except the first taps menu controls straight away, so each relies on the menu scene being shown
 * when it starts. The first test reloads that scene under an Italian UI culture. The waits are
 * timed to land inside or after each fade, so the alpha ranges being checked depend on those
 * durations.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Chess.Tests
{
    public class MenuTests : World
    {
        /// <summary>
        /// Path prefix of the three difficulty toggles; adding easy, medium or hard names one of
        /// them.
        /// </summary>
        private const string DIFF = "ModeMenu/Mode/Computer/Diff_box/toggle_";

        private static float Alpha(string szPath) { return Find(szPath).GetComponent<SpriteRenderer>().color.a; }

        /// <summary>
        /// Reads the toggle's state field directly rather than its sprite.
        /// </summary>
        private static bool On(string szPath) { return Find(szPath).GetComponent<CToggle>()._bState; }

        /// <summary>
        /// Returns the toggle states in the order easy, medium, hard, which is the order of search
        /// depths 1 to 3.
        /// </summary>
        private static bool[] Difficulty() { return new[] { "easy", "medium", "hard" }.Select(s => On(DIFF + s)).ToArray(); }

        [Fact]
        public void MenuStartsInTheSystemLanguageFadesTheSplashAndPlaysTheSoundtrack()
        {
            CultureInfo oCulture = CultureInfo.CurrentUICulture;
            // The UI culture is changed only while the scene loads and is put back in finally, so
            // a failed load cannot leave Italian set for later tests.
            try {
                CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
                UnityHost.Reset();
                UnityHost.LoadScene("menu");
            } finally {
                CultureInfo.CurrentUICulture = oCulture;
            }
            Assert.Equal("italian", CMain.s_szLang);
            Assert.Equal("OPZIONI", CLang.TEXT_OPTIONS);
            Assert.True(Logged("Sound: soundtrack (loop)"));

            // One second in, the splash is still fully opaque while the menu buttons are already
            // shown under it.
            Wait(1);
            Assert.True(Shown("Menu/splashscreen"));
            Assert.Equal(1f, Alpha("Menu/splashscreen"));
            foreach (string szBut in new[] { "but_play", "config_icon", "moregames_icon", "credits_icon", "toggle_audio" }) {
                Assert.True(Shown("Menu/" + szBut), szBut);
            }
            // At four seconds the splash is partway through its fade; by 5.2 seconds it is hidden
            // at alpha 0.
            Wait(3);
            Assert.InRange(Alpha("Menu/splashscreen"), 0.1f, 0.9f);
            Wait(1.2f);
            Assert.False(Shown("Menu/splashscreen"));
            Assert.Equal(0f, Alpha("Menu/splashscreen"));
        }

        [Fact]
        public void PlayFadesTheOverlayLoadsTheModeMenuAndHandsBackTheBackKey()
        {
            // The loading overlay fades in over the old menu. The mode menu replaces the menu
            // within 0.75 seconds, and the overlay then fades out and is hidden.
            Tap("Menu/but_play");
            Assert.True(Shown("Main/LoadingScreen"));
            Wait(0.35f);
            Assert.InRange(Alpha("Main/LoadingScreen"), 0.2f, 0.8f);
            Assert.True(Shown("Menu"));
            Wait(0.4f);
            Assert.True(Shown("ModeMenu"));
            Assert.Null(UnityHost.Find("Menu"));
            Assert.True(Shown("Main/LoadingScreen"));
            Wait(0.8f);
            Assert.False(Shown("Main/LoadingScreen"));

            // In the mode menu Escape goes back to the menu, where a second Escape asks before
            // quitting instead.
            UnityHost.Key(KeyCode.Escape);
            Wait(2);
            Assert.True(Shown("Menu"));
            Assert.False(Shown("Main/LoadingScreen"));
            UnityHost.Key(KeyCode.Escape);
            Assert.True(Shown("ConfirmPanel(Clone)"));
        }

        [Fact]
        public void AudioToggleMutesAndUnmutesAndShowsTheStateOnEachScreen()
        {
            // Muting sets the listener volume to 0. The button sound still plays and logs that
            // volume, and the mode menu's toggle shows the muted state.
            Tap("Menu/toggle_audio");
            Assert.Equal(0f, AudioListener.volume);
            Assert.False(On("Menu/toggle_audio"));
            Tap("Menu/but_play");
            Assert.Equal("Sound: press_button, listener volume 0", UnityHost.Log.Last());
            Wait(2);

            Assert.False(On("ModeMenu/toggle_audio"));
            // Unmuting in the mode menu restores volume 1, and the menu's toggle shows it on again
            // after the return.
            Tap("ModeMenu/toggle_audio");
            Assert.Equal(1f, AudioListener.volume);
            Tap("ModeMenu/but_exit");
            Assert.Equal("Sound: press_button, listener volume 1", UnityHost.Log.Last());
            Wait(2);
            Assert.True(Shown("Menu"));
            Assert.True(On("Menu/toggle_audio"));
        }

        [Fact]
        public void CreditsOpenTheStudioSiteAndCloseMoreGamesOpensTheStore()
        {
            Tap("Menu/credits_icon");
            Wait(1);
            Assert.True(Shown("Menu/CreditsPanel"));
            // A tap on the credits panel body opens the studio site; only its exit button closes
            // the panel.
            Tap("Menu/CreditsPanel");
            Assert.True(Logged("OpenURL: http://www.gamestudio.example/"));
            Tap("Menu/CreditsPanel/general_panel/but_exit");
            Wait(0.6f);
            Assert.False(Shown("Menu/CreditsPanel"));

            // The more-games icon opens a store page.
            Tap("Menu/moregames_icon");
            Assert.StartsWith("OpenURL: https://play.google.com/store/", UnityHost.Log.Last());
        }

        [Fact]
        public void OptionsArrowsCycleTheSevenLanguagesBothWays()
        {
            const string PANEL = "Menu/MenuConfigPanel/general_panel/";
            string[] aLangs = CLang.s_aLanguages;
            // The test starts from whatever language the system chose, so the checks below work
            // from any start index.
            int iStart = Array.IndexOf(aLangs, CMain.s_szLang);
            Tap("Menu/config_icon");
            Wait(1);
            Assert.True(Shown("Menu/MenuConfigPanel"));
            // Seven right taps wrap once around the list, and each tap shows the flag sprite of
            // the new language.
            for (int i = 1; i <= 7; i++) {
                Tap(PANEL + "Language_box/arrow_r");
                Assert.Equal(aLangs[(iStart + i) % 7], CMain.s_szLang);
                Assert.StartsWith("but_" + CMain.s_szLang, Find(PANEL + "Language_box/language_icon").GetComponent<SpriteRenderer>().sprite.name);
            }
            // Taking iStart+1 left taps from iStart wraps past index 0 to the last entry: from 2,
            // three taps give 1, 0, then 6. That entry is dutch, and all the panel labels switch
            // to its texts.
            for (int i = 0; i <= iStart; i++) {
                Tap(PANEL + "Language_box/arrow_l");
            }
            Assert.Equal("dutch", CMain.s_szLang);
            Assert.Equal("OPTIES", TextOf(PANEL + "text_title/Text"));
            Assert.Equal("LOG IN", TextOf(PANEL + "Login_box/login_text/Text"));
            Assert.Equal("SOCIAAL", TextOf(PANEL + "Social_box/social_text/Text"));
            Assert.Equal("TAAL", TextOf(PANEL + "Language_box/lang_text/Text"));
            Assert.Equal("ADS FREE", TextOf(PANEL + "Shop_box/shop_text/Text"));
            Assert.StartsWith("but_dutch", Find(PANEL + "Language_box/language_icon").GetComponent<SpriteRenderer>().sprite.name);

            Tap(PANEL + "but_exit");
            Wait(0.6f);
            Assert.False(Shown("Menu/MenuConfigPanel"));
        }

        [Fact]
        public void AdsFreeSaysTheShopIsNotReadyInABoxThatClosesOnATapOnlyAfterItsEntry()
        {
            Tap("Menu/config_icon");
            Wait(1);
            Tap("Menu/MenuConfigPanel/general_panel/Shop_box/but_ads_free");
            // The first tap comes while the box is still entering and is ignored; after the wait
            // the box shows its title and text with its panel at y 9.6.
            Tap("MessageBox(Clone)");
            Wait(1);
            Assert.Equal("OOPS!!!", TextOf("MessageBox(Clone)/general_panel/text_title/Text"));
            Assert.Equal(CLang.TEXT_SHOP_NOT_READY, TextOf("MessageBox(Clone)/general_panel/text_expl/Text"));
            Assert.Equal(9.6f, Find("MessageBox(Clone)/general_panel").transform.localPosition.y, 3);

            // Once the entry has finished, a tap closes the box.
            Tap("MessageBox(Clone)");
            Wait(0.6f);
            Assert.Null(UnityHost.Find("MessageBox(Clone)"));
        }

        [Fact]
        public void ModeMenuDifficultyAndPlayButtonsStartTheRightGame()
        {
            // Each difficulty toggle sets search depth 1, 2 or 3 and turns the other toggles off.
            Tap("Menu/but_play");
            Wait(2);
            Tap(DIFF + "easy");
            Assert.Equal(new[] { true, false, false }, Difficulty());
            Assert.Equal(1, CModeMenu.s_iSearchDepth);
            // Tapping the already selected toggle again keeps it on, so one difficulty is always
            // chosen.
            Tap(DIFF + "medium");
            Tap(DIFF + "medium");
            Assert.Equal(new[] { false, true, false }, Difficulty());
            Assert.Equal(2, CModeMenu.s_iSearchDepth);
            Tap(DIFF + "hard");
            Assert.Equal(new[] { false, false, true }, Difficulty());
            Assert.Equal(3, CModeMenu.s_iSearchDepth);
            // The computer button starts game type 1 in hard mode.
            Tap("ModeMenu/Mode/Computer/button");
            Wait(2);
            Assert.True(Shown("Game"));
            Assert.Equal(1, CMain.s_iGameType);
            Assert.Equal(CMain.MODE_HARD, CMain.s_iDifficultyMode);

            // After leaving the game and reopening the mode menu, the toggles and the search depth
            // must agree again.
            Tap("Interface/but_exit");
            Wait(1.1f);
            Tap("ConfirmPanel(Clone)/general_panel/but_confirm");
            Wait(2);
            Tap("Menu/but_play");
            Wait(2);
            // The search depth must match the difficulty the toggles show again.
            Assert.Equal(Array.IndexOf(Difficulty(), true) + 1, CModeMenu.s_iSearchDepth);
            // The human button starts game type 0 with difficulty mode 0.
            Tap("ModeMenu/Mode/Human/button");
            Wait(2);
            Assert.True(Shown("Game"));
            Assert.Equal(0, CMain.s_iGameType);
            Assert.Equal(0, CMain.s_iDifficultyMode);
        }

        [Fact]
        public void BackKeyInTheMenuAsksBeforeQuitting()
        {
            // Cancelling the quit prompt keeps the app running; confirming it sets the host's quit
            // flag.
            UnityHost.Key(KeyCode.Escape);
            Wait(1);
            Assert.True(Shown("ConfirmPanel(Clone)"));
            Tap("ConfirmPanel(Clone)/general_panel/but_negate");
            Wait(0.6f);
            Assert.Null(UnityHost.Find("ConfirmPanel(Clone)"));
            Assert.False(UnityHost.Quit);

            UnityHost.Key(KeyCode.Escape);
            Wait(1);
            Tap("ConfirmPanel(Clone)/general_panel/but_confirm");
            Assert.True(UnityHost.Quit);
        }

        [Fact]
        public void ScreenManagerFitsTheCameraAndAnchorsControlsToTheEdges()
        {
            // The camera's half-height is 9.6 units. An offset of 1 puts the left-edge controls at
            // x -1 and the right-edge ones at x 1, and the mode menu is fitted the same way.
            Assert.Equal(9.6f, Camera.main.orthographicSize, 3);
            Assert.Equal(1f, screen_manager.s_iOffsetX, 3);
            Assert.Equal(-1f, Find("Menu/config_icon").transform.localPosition.x, 3);
            Assert.Equal(-1f, Find("Menu/toggle_audio").transform.localPosition.x, 3);
            Assert.Equal(1f, Find("Menu/credits_icon").transform.localPosition.x, 3);
            Assert.Equal(1f, Find("Menu/moregames_icon").transform.localPosition.x, 3);

            Tap("Menu/but_play");
            Wait(2);
            Assert.Equal(9.6f, Camera.main.orthographicSize, 3);
            Assert.Equal(-1f, Find("ModeMenu/but_exit").transform.localPosition.x, 3);
        }
    }
}
