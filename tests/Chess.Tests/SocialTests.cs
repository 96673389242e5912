/*
 * Checks sign-in, leaderboards and achievements through the platform Social API: the options
 * panel's social buttons, the score a win against the computer adds, and the achievements a win
 * unlocks. Board and Achieved read results as soon as LoadScores or LoadAchievements returns, so
 * both rely on those calls running their callbacks synchronously. Scores and progress reported
 * through Social at the start of a test act as earlier progress that the game must add to or build
 * on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Chess.Tests
{
    public class SocialTests : World
    {
        private const string PANEL = "Menu/MenuConfigPanel/general_panel/";

        private static void OpenOptions()
        {
            Tap("Menu/config_icon");
            Wait(1);
        }

        /// <summary>
        /// Returns null if the renderer has no material, otherwise its name, which tells a greyed
        /// button from a normal one.
        /// </summary>
        private static string MaterialOf(string szButton)
        {
            Material oMaterial = Find(PANEL + szButton).GetComponent<SpriteRenderer>().material;
            return oMaterial == null ? null : oMaterial.name;
        }

        /// <summary>
        /// Reads the local user's score on the named board straight after LoadScores, with an empty
        /// callback.
        /// </summary>
        private static long Board(string szId)
        {
            ILeaderboard oBoard = Social.CreateLeaderboard();
            oBoard.id = szId;
            oBoard.LoadScores(b => { });
            return oBoard.localUserScore.value;
        }

        /// <summary>
        /// bDone is only set inside the callback, so it stays false unless the load calls back
        /// before returning.
        /// </summary>
        private static bool Achieved(string szId)
        {
            bool bDone = false;
            Social.LoadAchievements(a => bDone = a.Any(o => o.id == szId && o.completed));
            return bDone;
        }

        /// <summary>White mates in one by taps; the end panel drops in.</summary>
        private static void WhiteMates()
        {
            // The black king in the corner sits behind its own pawns, so the rook's move along row
            // 0 mates.
            Setup("k07", "p16", "p17", "R70", "K74");
            Move(7, 0, 0, 0);
            Wait(1);
            Assert.True(Shown("EndPanel(Clone)"));
        }

        [Fact]
        public void LoginGreysItsButtonAndEnablesTheSocialButtons()
        {
            OpenOptions();
            // After login the button no longer takes clicks and gets a saturation material, while
            // the leaderboard and achievement buttons get enabled colliders and the default sprite
            // material.
            Tap(PANEL + "Login_box/but_login");
            Assert.True(Social.localUser.authenticated);
            Assert.False(UnityHost.Click(PANEL + "Login_box/but_login"));
            Assert.StartsWith("saturation", MaterialOf("Login_box/but_login"));
            foreach (string szButton in new[] { "Social_box/but_leaderboard", "Social_box/but_achievements" }) {
                Assert.True(Find(PANEL + szButton).GetComponent<BoxCollider2D>().enabled);
                Assert.Equal("Sprites/Default", MaterialOf(szButton));
            }
        }

        [Fact]
        public void OptionsListTheLeaderboardAndTheAchievements()
        {
            // Reports made beforehand must show up when the options panel lists the board and the
            // achievements.
            Social.ReportScore(1200, settings.LEADERBOARD_ID_BEGINNER, null);
            Social.ReportProgress(settings.ACHIEVEMENTS_ID_WELCOME, 100, null);
            OpenOptions();
            Tap(PANEL + "Social_box/but_leaderboard");
            Assert.True(Logged("LEADERBOARD_ID_BEGINNER: 1200"));
            Tap(PANEL + "Social_box/but_achievements");
            Assert.True(Logged("welcome_masterchess: 100% completed"));
        }

        [Fact]
        public void OnlyAComputerGameAddsWhiteScoreToTheBoardOfItsDifficulty()
        {
            // A win in a two-player game adds nothing to either board.
            Social.ReportScore(1200, settings.LEADERBOARD_ID_ADVANCED, null);
            StartGame();
            WhiteMates();
            Assert.Equal(0, Board(settings.LEADERBOARD_ID_BEGINNER));
            Assert.Equal(1200, Board(settings.LEADERBOARD_ID_ADVANCED));
            Tap("EndPanel(Clone)/general_panel/Footer/but_home");
            Wait(3);

            StartGame(true, "hard");
            WhiteMates();
            // The panel shows white's time as "mm:ss"; the score is 5000 less 10 a second.
            int iSeconds = int.Parse(TextOf("EndPanel(Clone)/general_panel/Content/White/text/Text").Replace(":", ""));
            // Removing the colon gives mmss, which equals the seconds only under a minute. The
            // range allows the displayed time to lag by up to a second: at 7 s the added score
            // lies between 4920 and 4930.
            Assert.InRange(Board(settings.LEADERBOARD_ID_ADVANCED) - 1200, 4990 - 10 * iSeconds, 5000 - 10 * iSeconds);
            // The hard game adds only to the advanced board.
            Assert.Equal(0, Board(settings.LEADERBOARD_ID_BEGINNER));
        }

        [Fact]
        public void WinningReportsItsDifficultyTheFastOneAndMasterOnceAllAreDone()
        {
            // 600 seconds is too slow for the fast achievement; advanced is marked done in advance
            // so that master only lacks beginner later.
            CAchievementsManager oManager = CAchievementsManager.s_oAchievementsManager;
            oManager.checkAchievements(settings.ACHIEVEMENTS_ID_FAST, 600f);
            Assert.False(Achieved(settings.ACHIEVEMENTS_ID_FAST));
            Social.ReportProgress(settings.ACHIEVEMENTS_ID_ADVANCED, 100, null);

            StartGame(true, "medium");
            // Starting a game already unlocks welcome; the medium win unlocks intermediate and,
            // being quick, fast.
            Assert.True(Achieved(settings.ACHIEVEMENTS_ID_WELCOME));
            WhiteMates();
            Assert.True(Achieved(settings.ACHIEVEMENTS_ID_INTERMEDIATE));
            Assert.True(Achieved(settings.ACHIEVEMENTS_ID_FAST));
            Assert.False(Achieved(settings.ACHIEVEMENTS_ID_BEGINNER));
            Assert.False(Achieved(settings.ACHIEVEMENTS_ID_MASTER));

            // Once beginner is also done, checking master unlocks it.
            Social.ReportProgress(settings.ACHIEVEMENTS_ID_BEGINNER, 100, null);
            oManager.checkAchievements(settings.ACHIEVEMENTS_ID_MASTER);
            Assert.True(Achieved(settings.ACHIEVEMENTS_ID_MASTER));
        }
    }
}
