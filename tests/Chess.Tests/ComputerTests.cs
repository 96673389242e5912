using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Chess.Tests
{
    public class ComputerTests : World
    {
        /// <summary>Runs frames while the computer thinks (its search is on a worker thread), then waits for its slide.</summary>
        private static void AwaitComputer()
        {
            Stopwatch oClock = Stopwatch.StartNew();
            while (Shown("Game/Thinking") && oClock.Elapsed.TotalSeconds < 20) {
                UnityHost.Frame();
            }
            Wait(1.2f);
        }

        private static string[] Pieces(string szColor)
        {
            return Enumerable.Range(0, 64).Where(i => Cell(i / 8, i % 8).getColor() == szColor).Select(i => i / 8 + "," + i % 8).ToArray();
        }

        /// <summary>The search run directly on an arranged position, as "row,col>row,col".</summary>
        private static string Think(params string[] aPieces)
        {
            Setup(aPieces);
            CAI oAI = new CAI();
            oAI.Start();
            Stopwatch oClock = Stopwatch.StartNew();
            while (!oAI.Update() && oClock.Elapsed.TotalSeconds < 10) {
                Thread.Sleep(1);
            }
            MoveDescription oMove = oAI.getMove();
            return oMove.source.row + "," + oMove.source.col + ">" + oMove.dest.row + "," + oMove.dest.col;
        }

        [Theory]
        [InlineData("easy", 1)]
        [InlineData("medium", 2)]
        [InlineData("hard", 3)]
        public void ComputerAnswersWhiteWithALegalMove(string szDifficulty, int iDepth)
        {
            StartGame(true, szDifficulty);
            Assert.Equal(iDepth, CModeMenu.s_iSearchDepth);
            Move(6, 4, 4, 4);
            Assert.True(Shown("Game/Thinking"));
            string[] aBefore = Pieces("black");
            string[] aLegal = aBefore.SelectMany(s => CMovesController.s_oMovesController.getMovesList(s[0] - '0', s[2] - '0', CGame.s_oGame.getCells())
                .Select(p => s + ">" + p.row + "," + p.col)).ToArray();

            AwaitComputer();
            Assert.False(Shown("Game/Thinking"));
            string[] aAfter = Pieces("black");
            Assert.Contains(Assert.Single(aBefore.Except(aAfter)) + ">" + Assert.Single(aAfter.Except(aBefore)), aLegal);
            Tap(CellPath(6, 3));
            Assert.Equal(new[] { "4,3", "5,3" }, Highlighted());
        }

        [Fact]
        public void ComputerMateShowsTheEndPanel()
        {
            StartGame(true, "medium");
            Setup("r00", "k04", "P65", "P66", "P67", "K77");
            Move(6, 5, 5, 5);
            AwaitComputer();
            Assert.Equal("rook", Cell(7, 0).getType());
            Assert.True(Shown("EndPanel(Clone)"));
            Assert.Equal(CLang.TEXT_BLACK_WINS, TextOf("EndPanel(Clone)/general_panel/text_expl/Text"));
        }

        [Fact]
        public void SearchTakesTheQueenKeepsItsKingSafeAndPromotes()
        {
            StartGame();
            CModeMenu.s_iSearchDepth = 1;
            Assert.Equal("0,7>3,7", Think("k00", "r07", "K70", "Q37"));
            // Taking the knight would be worth more, but every king move walks into check.
            Assert.Equal("3,4>4,4", Think("k00", "N10", "R17", "R71", "p34", "K77"));
            // The promotion (a queen for a pawn) outweighs the king taking a pawn.
            Assert.Equal("6,3>7,3", Think("k00", "P10", "p63", "K47"));
            // Every move keeps the material even at this depth; the one that mates is chosen.
            for (int i = 0; i < 3; i++) {
                Assert.Equal("0,0>7,0", Think("r00", "k04", "P66", "P67", "K77"));
            }
        }
    }
}
