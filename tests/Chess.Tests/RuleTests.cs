/*
 * Tests the move rules and board states directly against the controllers, on positions built with
 * Setup after the constructor starts a new game. Every move list is taken both from the cell-based
 * controller and from the faster controller, which works on raw copies of the cells. The test
 * fails if the two lists differ, so both controllers must change together. Move calls between
 * queries also pass the turn and record the piece histories that castling and en passant read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Chess.Tests
{
    public class RuleTests : World
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts from a freshly started
        /// game.
        /// </summary>
        public RuleTests()
        {
            StartGame();
        }

        /// <summary>The targets of the piece on (row, col), after checking both controllers agree.</summary>
        static string[] Moves(int iRow, int iCol)
        {
            // Copies each cell's colour, type and history into a raw array indexed by the cell's
            // logical position, which is the input the faster controller takes.
            CCell[,] aCells = CGame.s_oGame.getCells();
            CellRawInfo[,] aRaw = new CellRawInfo[8, 8];
            foreach (CCell oCell in aCells) {
                LogicPosition oPos = oCell.getLogicPos();
                aRaw[oPos.row, oPos.col] = new CellRawInfo(oCell.getColorInt(), oCell.getTypeInt(), oCell.getPieceHistory());
            }
            string[] aMoves = Names(CMovesController.s_oMovesController.getMovesList(iRow, iCol, aCells));
            // Both lists are sorted before the comparison, so the controllers must agree on the
            // set of targets but not on their order.
            Assert.Equal(aMoves, Names(CMovesControllerFaster.s_oMovesControllerFaster.getMovesList(iRow, iCol, aRaw)));
            return aMoves;
        }

        static string[] Names(List<LogicPosition> aList)
        {
            // Ordinal sorting of "row,col" strings orders by row and then by column, which is the
            // order the expected arrays use.
            return aList.Select(p => p.row + "," + p.col).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        static int State(string szPlayer) { return CBoardStateController.getState(szPlayer, CGame.s_oGame.getCells()); }

        [Fact]
        public void EachPieceMovesByItsRulesUpToBlockersAndEdges()
        {
            // The rook on (7,0) is stopped by the pawn on (4,0) and by the knight on (7,7). The
            // pawn on (6,3) gets no double step because (4,3) is occupied, and black's pawn on
            // (5,5) is blocked ahead and has nothing to capture.
            Setup("R70", "N77", "B52", "Q67", "P40", "P63", "P65", "k04", "p12", "p31", "p43", "p55", "p56");
            Assert.Equal(new[] { "5,0", "6,0", "7,1", "7,2", "7,3", "7,4", "7,5", "7,6" }, Moves(7, 0));
            Assert.Equal(new[] { "5,6" }, Moves(7, 7));
            Assert.Equal(new[] { "3,0", "4,1", "4,3", "6,1" }, Moves(5, 2));
            Assert.Equal(new[] { "0,7", "1,7", "2,7", "3,7", "4,7", "5,6", "5,7", "6,6", "7,6" }, Moves(6, 7));
            Assert.Equal(new[] { "0,3", "0,5", "1,3", "1,4", "1,5" }, Moves(0, 4));
            Assert.Equal(new[] { "3,0", "3,1" }, Moves(4, 0));
            Assert.Equal(new[] { "5,3" }, Moves(6, 3));
            Assert.Equal(new[] { "5,6" }, Moves(6, 5));
            Assert.Equal(new[] { "2,2", "3,2" }, Moves(1, 2));
            Assert.Empty(Moves(5, 5));
        }

        [Fact]
        public void CastlingNeedsUnmovedKingAndRookFreeSquaresAndNoCheck()
        {
            // The unmoved king has both castling targets, (7,2) and (7,6).
            Setup("K74", "R70", "R77", "P61", "k04", "q03", "r07");
            Assert.Equal(new[] { "6,3", "6,4", "6,5", "7,2", "7,3", "7,5", "7,6" }, Moves(7, 4));
            Move(6, 1, 5, 1);
            // After the queen lands on (3,0), on the diagonal toward the king, both castling
            // targets disappear.
            Move(0, 3, 3, 0);
            Assert.Equal(new[] { "6,3", "6,4", "6,5", "7,3", "7,5" }, Moves(7, 4));
            // Once the pawn on (4,1) blocks that diagonal, both come back; black's king steps out
            // and back, which uses up black's turns.
            Move(5, 1, 4, 1);
            Move(0, 4, 0, 5);
            Assert.Equal(new[] { "6,3", "6,4", "6,5", "7,2", "7,3", "7,5", "7,6" }, Moves(7, 4));
            // The rook on (7,7) leaves and returns, so castling to (7,6) is lost while castling to
            // (7,2) remains; black's king, moved before, has no castling either.
            Move(7, 7, 6, 7);
            Move(0, 5, 0, 4);
            Move(6, 7, 7, 7);
            Assert.Equal(new[] { "6,3", "6,4", "6,5", "7,2", "7,3", "7,5" }, Moves(7, 4));
            Assert.Equal(new[] { "0,3", "0,5", "1,3", "1,4", "1,5" }, Moves(0, 4));

            // Pieces standing between the king and each rook block castling on both sides.
            Setup("K74", "R70", "R77", "N71", "B75", "k04", "r07");
            Assert.Equal(new[] { "6,3", "6,4", "6,5", "7,3" }, Moves(7, 4));
        }

        [Fact]
        public void EnPassantOnlyRightAfterTheDoubleStep()
        {
            Setup("K74", "P34", "P41", "k04", "p10", "p15");
            Move(7, 4, 7, 3);
            Move(1, 0, 3, 0);
            Move(4, 1, 3, 1);
            // White's pawn arrived on (3,1) after black's double step to (3,0), so it gets no
            // capture onto (2,0).
            Assert.Equal(new[] { "2,1" }, Moves(3, 1));
            Move(1, 5, 3, 5);
            // Right after the double step to (3,5), the pawn on (3,4) may take en passant onto
            // (2,5).
            Assert.Equal(new[] { "2,4", "2,5" }, Moves(3, 4));
            Assert.Equal(settings.BOARD_SPECIAL_ENPASSANT, CBoardStateController.getSpecialMoves(3, 4, 2, 5, CGame.s_oGame.getCells()));
            // Once other moves are played the chance is gone.
            Move(7, 3, 7, 4);
            Move(0, 4, 0, 3);
            Assert.Equal(new[] { "2,4" }, Moves(3, 4));
        }

        [Fact]
        public void DrawsByStalemateMaterialAndStallCount()
        {
            // The black king on (0,7) is not in check but every square it could reach is covered
            // by the queen, so black is stalemated while white has no condition.
            Setup("K74", "k07", "Q26");
            Assert.Equal(settings.BOARD_STATE_STALEMATE, State("black"));
            Assert.Equal(settings.BOARD_STATE_NOCONDITION, State("white"));

            // Bare kings, or kings plus one knight, count as a draw; a rook is enough to play on.
            Setup("K74", "k04");
            Assert.Equal(settings.BOARD_STATE_STALEMATE, State("white"));
            Setup("K74", "k04", "n22");
            Assert.Equal(settings.BOARD_STATE_STALEMATE, State("white"));
            Setup("K74", "k04", "R70");
            Assert.Equal(settings.BOARD_STATE_NOCONDITION, State("white"));
            // Bishops on (7,2) and (0,5) both have an odd row+col and so stand on the same colour,
            // which draws; the bishop on (7,5) has an even sum, so play goes on.
            Setup("K74", "B72", "k04", "b05");
            Assert.Equal(settings.BOARD_STATE_STALEMATE, State("white"));
            Setup("K74", "B75", "k04", "b05");
            Assert.Equal(settings.BOARD_STATE_NOCONDITION, State("white"));

            // The stall count draws at 50: after 49 increments the game goes on, and the fiftieth
            // ends it.
            for (int i = 0; i < 49; i++) {
                CBoardStateController.increaseStallCount();
            }
            Assert.Equal(settings.BOARD_STATE_NOCONDITION, State("white"));
            CBoardStateController.increaseStallCount();
            Assert.Equal(settings.BOARD_STATE_STALEMATE, State("white"));
        }

        [Fact]
        public void PromotionAndSpecialMovesAreRecognised()
        {
            // The opening position has no pawn on a back row, so null is returned.
            CCell[,] aCells = CGame.s_oGame.getCells();
            Assert.Null(CBoardStateController.checkPromotion(aCells));

            // aCells was taken before Setup and still sees the new pieces, so Setup changes the
            // same cells. The black pawn on (7,2) is found for promotion.
            Setup("K74", "R70", "P55", "k04", "p44", "Q01", "p72");
            LogicPosition oPos = CBoardStateController.checkPromotion(aCells);
            Assert.Equal((7, 2), (oPos.row, oPos.col));
            // Only the king's two-square moves count as castling; a one-square king step or a rook
            // moving to (7,2) gives nothing special.
            Assert.Equal(settings.BOARD_SPECIAL_CASTLING_RIGHT, CBoardStateController.getSpecialMoves(7, 4, 7, 6, aCells));
            Assert.Equal(settings.BOARD_SPECIAL_CASTLING_LEFT, CBoardStateController.getSpecialMoves(7, 4, 7, 2, aCells));
            Assert.Equal(settings.BOARD_SPECIAL_NULL, CBoardStateController.getSpecialMoves(7, 4, 7, 5, aCells));
            Assert.Equal(settings.BOARD_SPECIAL_NULL, CBoardStateController.getSpecialMoves(7, 0, 7, 2, aCells));
            // A pawn moving diagonally onto the empty (4,6) is classed as en passant, while moving
            // onto (4,4), which holds a pawn, or straight ahead, is not.
            Assert.Equal(settings.BOARD_SPECIAL_ENPASSANT, CBoardStateController.getSpecialMoves(5, 5, 4, 6, aCells));
            Assert.Equal(settings.BOARD_SPECIAL_NULL, CBoardStateController.getSpecialMoves(5, 5, 4, 4, aCells));
            Assert.Equal(settings.BOARD_SPECIAL_NULL, CBoardStateController.getSpecialMoves(5, 5, 4, 5, aCells));

            // A white pawn on row 0 is found as well, so both back rows are searched.
            Setup("K74", "k04", "P03");
            oPos = CBoardStateController.checkPromotion(aCells);
            Assert.Equal((0, 3), (oPos.row, oPos.col));
        }
    }
}
