/*
 * Plays whole games through taps on the board and panels, then checks cell contents, highlighted
 * targets, overlay text and the end, promotion, message and confirm panels. Moves alternate white
 * then black, so each test's run of Move calls must keep that order or a tap lands on a piece
 * whose side is not to move. Waits let panel animations finish before their buttons are tapped or
 * their removal is checked. Some tests carry one game across restart, home and show-board, so each
 * later step depends on the state the earlier one left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Chess.Tests
{
    public class GameTests : World
    {
        /// <summary>
        /// Path prefix of the end panel's inner panel; its title, explanation, both clocks and the
        /// footer buttons all sit under it.
        /// </summary>
        const string End = "EndPanel(Clone)/general_panel/";

        /// <summary>
        /// Starts from the opening layout, with white on rows 6 and 7 and black on rows 0 and 1, so
        /// white pawns move toward row 0.
        /// </summary>
        [Fact]
        public void PlayersSelectMoveCaptureAndTakeTurns()
        {
            StartGame();
            Assert.Equal("white", Cell(7, 4).getColor());
            Assert.Equal("king", Cell(7, 4).getType());
            Assert.Equal("queen", Cell(0, 3).getType());

            // It is white's turn, so a black pawn gets no targets, while a white pawn on its start
            // row gets both the one-square and the two-square step.
            Tap(CellPath(1, 4));
            Assert.Empty(Highlighted());
            Tap(CellPath(6, 4));
            Assert.Equal(new[] { "4,4", "5,4" }, Highlighted());
            Move(6, 4, 4, 4);
            Assert.Equal("pawn", Cell(4, 4).getType());
            Assert.Null(Cell(6, 4).getColor());

            // After white moves, the turn passes to black, so a white knight no longer gets
            // targets.
            Tap(CellPath(7, 6));
            Assert.Empty(Highlighted());
            // Black's double step puts a pawn diagonally in front of white's pawn on (4,4), which
            // takes it: 32 pieces become 31 children of Game/Pieces.
            Move(1, 3, 3, 3);
            Move(4, 4, 3, 3);
            Assert.Equal("white", Cell(3, 3).getColor());
            Assert.Equal(31, Find("Game/Pieces").transform.childCount);
        }

        [Fact]
        public void CastlingEnPassantAndPromotion()
        {
            StartGame();
            // Setup replaces the board with the listed pieces: an uppercase letter is white,
            // lowercase is black, then row and column, so "K74" is the white king on (7,4).
            Setup("K74", "R77", "P34", "k04", "r00", "p15", "p61");
            // Moving the king two squares right castles, and the rook from (7,7) lands beside it
            // on (7,5).
            Move(7, 4, 7, 6);
            Assert.Equal("king", Cell(7, 6).getType());
            Assert.Equal("rook", Cell(7, 5).getType());
            Assert.Null(Cell(7, 7).getColor());

            // Black's pawn double-steps next to white's pawn on (3,4), which takes it en passant
            // by moving to (2,5); the pawn on (3,5) is removed, leaving six of the seven pieces.
            Move(1, 5, 3, 5);
            Move(3, 4, 2, 5);
            Assert.Equal("white", Cell(2, 5).getColor());
            Assert.Null(Cell(3, 5).getColor());
            Assert.Equal(6, Find("Game/Pieces").transform.childCount);

            // Black castles left: the king goes to (0,2) and the rook moves from (0,0) to (0,3).
            Move(0, 4, 0, 2);
            Assert.Equal("king", Cell(0, 2).getType());
            Assert.Equal("rook", Cell(0, 3).getType());
            Assert.Null(Cell(0, 0).getColor());

            // A white king move passes the turn so black's pawn can reach row 7; the promotion
            // panel then opens rotated 180 degrees for black.
            Move(7, 6, 7, 7);
            Move(6, 1, 7, 1);
            Assert.Equal(180f, Find("PromoPanel(Clone)/general_panel").transform.localEulerAngles.z);
            // Choosing the knight closes the panel after its animation and makes the pawn a black
            // knight; a white rook then has targets, so the turn moved on to white.
            Tap("PromoPanel(Clone)/general_panel/PieceContainer/knight");
            Wait(1);
            Assert.Null(UnityHost.Find("PromoPanel(Clone)"));
            Assert.Equal("knight", Cell(7, 1).getType());
            Assert.Equal("black", Cell(7, 1).getColor());
            Tap(CellPath(7, 5));
            Assert.NotEmpty(Highlighted());
        }

        [Fact]
        public void CheckIsShownThenClearedAndNoMoveLeavesTheKingInCheck()
        {
            StartGame();
            // The rook moving to (0,0) checks the king along row 0; the king gets a threat marker
            // and a check message rotated 180 degrees for black.
            Setup("K74", "R70", "k04", "n23");
            Move(7, 0, 0, 0);
            Assert.True(Shown(CellPath(0, 4) + "/threat"));
            Assert.Equal(CLang.TEXT_CHECK, TextOf("Message(Clone)/text/Text"));
            Assert.Equal(180f, Find("Message(Clone)").transform.localEulerAngles.z);

            // The king may only step into row 1, off the rook's row, and the knight on (2,3) may
            // only block on (0,2), because every other knight move leaves the check.
            Tap(CellPath(0, 4));
            Assert.Equal(new[] { "1,3", "1,4", "1,5" }, Highlighted());
            Tap(CellPath(2, 3));
            Assert.Equal(new[] { "0,2" }, Highlighted());
            // Blocking the check clears the threat marker and, once the wait has passed, removes
            // the message.
            Tap(CellPath(0, 2));
            Wait(1.2f);
            Assert.False(Shown(CellPath(0, 4) + "/threat"));
            Assert.Null(UnityHost.Find("Message(Clone)"));
        }

        /// <summary>
        /// The rook on (0,7) mates along row 0, because the black king on (0,0) is hemmed in by its
        /// own pawns on (1,0) and (1,1).
        /// </summary>
        [Fact]
        public void CheckmateWinsAndTheStallCountDraws()
        {
            StartGame();
            Setup("K74", "R77", "k00", "p10", "p11");
            Move(7, 7, 0, 7);
            Assert.Equal(CLang.TEXT_CHECKMATE, TextOf(End + "text_title/Text"));
            Assert.Equal(CLang.TEXT_WHITE_WINS, TextOf(End + "text_expl/Text"));
            Assert.True(Logged("Sound: win"));
            // Only white's clock ran before the mate, so it shows one to nine seconds while
            // black's stays at zero.
            Assert.Matches(@"^00:0[1-9]$", TextOf(End + "Content/White/text/Text"));
            Assert.Equal("00:00", TextOf(End + "Content/Black/text/Text"));

            // After the restart, 49 stall increments are made; the king move must add the
            // fiftieth, because a rook for each side is still enough material, so the stall count
            // is the only way to a draw here.
            Tap(End + "Footer/but_restart");
            Wait(3);
            Setup("K74", "R70", "k04", "r00");
            for (int i = 0; i < 49; i++) {
                CBoardStateController.increaseStallCount();
            }
            // Only log lines written after this point are checked, so the earlier win sound does
            // not count.
            int iLog = UnityHost.Log.Count;
            Move(7, 4, 6, 4);
            Assert.Equal(CLang.TEXT_STALEMATE, TextOf(End + "text_title/Text"));
            Assert.Equal(CLang.TEXT_DRAW, TextOf(End + "text_expl/Text"));
            Assert.Contains(UnityHost.Log.Skip(iLog), s => s.StartsWith("Sound: game_over"));
            Assert.DoesNotContain(UnityHost.Log.Skip(iLog), s => s.StartsWith("Sound: win"));
        }

        /// <summary>
        /// Each part ends the game by bare kings and then tries one footer button of the end panel.
        /// </summary>
        [Fact]
        public void EndPanelRestartsGoesHomeOrShowsTheBoard()
        {
            StartGame();
            EndByBareKings();
            Tap(End + "Footer/but_restart");
            Wait(3);
            Assert.Null(UnityHost.Find("EndPanel(Clone)"));
            // Restart rebuilds all 32 pieces and play starts again from white; black's pawn then
            // shows the usual double-step targets.
            Assert.Equal(32, Find("Game/Pieces").transform.childCount);
            Move(6, 4, 4, 4);
            Tap(CellPath(1, 4));
            Assert.Equal(new[] { "2,4", "3,4" }, Highlighted());
            Move(1, 4, 3, 4);

            EndByBareKings();
            // Home leaves the game scene and returns to the menu.
            Tap(End + "Footer/but_home");
            Wait(3);
            Assert.True(Shown("Menu"));
            Assert.Null(UnityHost.Find("Game"));

            StartGame();
            EndByBareKings();
            // Show board only closes the panel, leaving the final position with both kings on the
            // board.
            Tap(End + "Footer/but_show");
            Wait(1);
            Assert.Null(UnityHost.Find("EndPanel(Clone)"));
            Assert.True(Shown("Game/Board"));
            Assert.Equal("king", Cell(6, 4).getType());
            Assert.Equal("king", Cell(0, 4).getType());
        }

        [Fact]
        public void ExitPanelPausesTheClocksCancelsOrGoesToTheMenu()
        {
            StartGame();
            Setup("K74", "k04", "p64");
            // While the exit panel is open, 70 seconds pass, taps on the board are ignored and the
            // clocks stop; afterwards white's clock still reads under ten seconds.
            Tap("Interface/but_exit");
            Wait(70);
            Tap(CellPath(7, 4));
            Assert.Empty(Highlighted());
            // Cancelling closes the panel and play continues; the king's capture then ends the
            // game so that the clock can be read.
            Tap("ConfirmPanel(Clone)/general_panel/but_negate");
            Wait(1);
            Assert.Null(UnityHost.Find("ConfirmPanel(Clone)"));
            Move(7, 4, 6, 4);
            Assert.Matches(@"^00:0\d$", TextOf(End + "Content/White/text/Text"));

            // Confirming leaves the game for the menu.
            Tap("Interface/but_exit");
            Wait(1);
            Tap("ConfirmPanel(Clone)/general_panel/but_confirm");
            Wait(3);
            Assert.True(Shown("Menu"));
            Assert.Null(UnityHost.Find("Game"));
        }

        /// <summary>
        /// White's king takes black's only pawn, leaving two bare kings, which the game declares a
        /// draw; callers must call this on white's turn.
        /// </summary>
        static void EndByBareKings()
        {
            Setup("K74", "k04", "p64");
            Move(7, 4, 6, 4);
            Assert.Equal(CLang.TEXT_DRAW, TextOf(End + "text_expl/Text"));
        }
    }
}
