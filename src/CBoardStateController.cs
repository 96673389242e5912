/*
 * Classifies a position for the side to move as checkmate, check, stalemate/draw or no condition.
 * It gets pseudo-moves from CMovesController and tries each one on a throwaway grid of
 * CCopiedCell, so trial moves never alter the live CCell board. findAllChecks does the core work:
 * it lists every opponent piece whose move list reaches the given player's king. findCheckMate
 * replays each of the player's moves on a fresh copy and calls findAllChecks again. A static stall
 * counter is shared across calls and games; it is raised by increaseStallCount and cleared by
 * resetStall. Colours are the strings "white" and "black", and an empty cell has null colour and
 * type.
 */
using System.Collections.Generic;

public static class CBoardStateController
{
	/// <summary>
	/// Only increaseStallCount and resetStall change this, and findStaleMate compares it for
	/// equality with settings.DRAW_COUNTER.
	/// </summary>
	private static int _iTurnStallCount = 0;

	public static string getOtherOpponent(string szPlayer)
	{
		// Any value other than "white", including null, maps to "white".
		if (szPlayer == "white") {
			return "black";
		}
		return "white";
	}

	public static void moveCopiedPiece(CCopiedCell[,] aCopiedBoard, int iStartRow, int iStartCol, int iDestRow, int iDestCol)
	{
		CCopiedCell oStartCell = aCopiedBoard[iStartRow, iStartCol];
		CCopiedCell oDestCell = aCopiedBoard[iDestRow, iDestCol];
		// The destination takes the mover's colour, type and history and overwrites whatever stood
		// there, so a capture needs no separate step. The start cell is emptied only after its
		// data has been read.
		oDestCell.setCell(oStartCell.getColor(), oStartCell.getType(), iDestRow, iDestCol, oStartCell.getPieceHistory());
		oStartCell.setCell(null, null, iStartRow, iStartCol, new List<PieceHistory>());
	}

	public static CCopiedCell[,] copyBoard(CCell[,] aBoard)
	{
		// The copy takes its dimensions from the source, and each CCopiedCell snapshots its
		// square, so later moves on the copy leave aBoard unchanged.
		CCopiedCell[,] aCopiedBoard = new CCopiedCell[aBoard.GetLength(0), aBoard.GetLength(1)];
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				aCopiedBoard[i, j] = new CCopiedCell(aBoard[i, j]);
			}
		}
		return aCopiedBoard;
	}

	public static int getState(string szCurPlayer, CCell[,] aBoard)
	{
		// Check is tested first because mate requires check. When the player is not in check,
		// findStaleMate reuses the same "no move escapes" test, which then means no move keeps the
		// king out of attack.
		if (findAllChecks(szCurPlayer, aBoard).Count != 0) {
			if (findCheckMate(szCurPlayer, aBoard)) {
				return settings.BOARD_STATE_CHECKMATE;
			}
			return settings.BOARD_STATE_CHECK;
		}
		if (findStaleMate(szCurPlayer, aBoard)) {
			return settings.BOARD_STATE_STALEMATE;
		}
		return settings.BOARD_STATE_NOCONDITION;
	}

	public static bool findCheckMate(string szCurPlayer, CCell[,] aBoard)
	{
		// The player's pieces are gathered first, so the move loop below walks a fixed list.
		List<CCell> aPlayerCells = new List<CCell>();
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				if (aBoard[i, j].getColor() == szCurPlayer) {
					aPlayerCells.Add(aBoard[i, j]);
				}
			}
		}
		for (int k = 0; k < aPlayerCells.Count; k++) {
			List<LogicPosition> aMoves = CMovesController.s_oMovesController.getMovesList(aPlayerCells[k].getLogicPos().row, aPlayerCells[k].getLogicPos().col, aBoard);
			for (int l = 0; l < aMoves.Count; l++) {
				// A new copy is made for every candidate move, because moveCopiedPiece mutates it
				// and each trial must start from the real position.
				CCopiedCell[,] aCopiedBoard = copyBoard(aBoard);
				moveCopiedPiece(aCopiedBoard, aPlayerCells[k].getLogicPos().row, aPlayerCells[k].getLogicPos().col, aMoves[l].row, aMoves[l].col);
				// One move that leaves no check disproves mate, so the search stops there. With no
				// pieces or no moves, the loops never run and the result is true.
				if (findAllChecks(szCurPlayer, aCopiedBoard).Count == 0) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Takes ICell so that it works on both the live CCell board and CCopiedCell trial copies.
	/// </summary>
	public static List<ICell> findAllChecks(string szPlayerColor, ICell[,] aBoard)
	{
		string szOtherOpponent = getOtherOpponent(szPlayerColor);
		List<ICell> aOpponentCells = new List<ICell>();
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				if (aBoard[i, j].getColor() == szOtherOpponent) {
					aOpponentCells.Add(aBoard[i, j]);
				}
			}
		}
		List<MovesList> aOpponentMoves = new List<MovesList>();
		for (int k = 0; k < aOpponentCells.Count; k++) {
			LogicPosition oLogicPos = aOpponentCells[k].getLogicPos();
			// Each move list is stored with the piece that owns it, so a hit on the king can be
			// traced back to the attacker.
			aOpponentMoves.Add(new MovesList(CMovesController.s_oMovesController.getMovesList(oLogicPos.row, oLogicPos.col, aBoard), aOpponentCells[k]));

		}
		List<ICell> aChecks = new List<ICell>();
		for (int l = 0; l < aOpponentMoves.Count; l++) {
			for (int m = 0; m < aOpponentMoves[l].list.Count; m++) {
				LogicPosition oTarget = aOpponentMoves[l].list[m];
				// An attacker is added for each of its targets that holds the player's king.
				// Callers use a non-zero Count to mean check.
				if (aBoard[oTarget.row, oTarget.col].getColor() == szPlayerColor && aBoard[oTarget.row, oTarget.col].getType() == "king") {
					aChecks.Add(aOpponentMoves[l].piece);
				}
			}
		}
		return aChecks;
	}

	public static bool findStaleMate(string szCurPlayer, CCell[,] aBoard)
	{
		bool bStaleMate = findCheckMate(szCurPlayer, aBoard);
		if (!bStaleMate) {
			// This runs only when the mate test fails, and it gathers each side's piece types to
			// look for material that cannot force mate.
			List<string> aBlackTypes = new List<string>();
			List<string> aWhiteTypes = new List<string>();
			for (int i = 0; i < aBoard.GetLength(0); i++) {
				for (int j = 0; j < aBoard.GetLength(1); j++) {
					if (aBoard[i, j].getColor() == "white") {
						aWhiteTypes.Add(aBoard[i, j].getType());
					}
					if (aBoard[i, j].getColor() == "black") {
						aBlackTypes.Add(aBoard[i, j].getType());
					}
				}
			}
			// Only one piece per side is left on the board.
			if (aBlackTypes.Count == 1 && aWhiteTypes.Count == 1) {
				return true;
			}
			if ((aBlackTypes.Count == 1 && aWhiteTypes.Count == 2) || (aBlackTypes.Count == 2 && aWhiteTypes.Count == 1)) {
				int iBishop = aWhiteTypes.IndexOf("bishop") & aBlackTypes.IndexOf("bishop");
				int iKnight = aWhiteTypes.IndexOf("knight") & aBlackTypes.IndexOf("knight");
				if (iBishop >= 0 || iKnight >= 0) {
					return true;
				}
			}
			if (aBlackTypes.Count == 2 && aWhiteTypes.Count == 2) {
				int iBishop = aWhiteTypes.IndexOf("bishop") | aBlackTypes.IndexOf("bishop");
				if (iBishop >= 0) {
					List<int> aBishopColors = new List<int>();
					for (int k = 0; k < aBoard.GetLength(0); k++) {
						for (int l = 0; l < aBoard.GetLength(1); l++) {
							if (aBoard[k, l].getType() == "bishop") {
								// (k + l) % 2 gives the shade of the square as 0 or 1. For
								// example, squares (0,2) and (1,1) both give 0, so bishops on them
								// share a colour.
								aBishopColors.Add((k + l) % 2);
							}
						}
					}
					if (aBishopColors[0] == aBishopColors[1]) {
						return true;
					}
				}
			}
		}
		// Once the stall counter equals settings.DRAW_COUNTER, the result is true whatever the
		// position.
		if (_iTurnStallCount == settings.DRAW_COUNTER) {
			bStaleMate = true;
		}
		return bStaleMate;
	}

	public static void increaseStallCount()
	{
		_iTurnStallCount++;
	}

	public static void resetStall()
	{
		_iTurnStallCount = 0;
	}

	public static LogicPosition checkPromotion(ICell[,] aBoard)
	{
		LogicPosition result = null;
		// Rows 0 and 7 are scanned column by column for a pawn of either colour, with row 0 tested
		// first in each column. A find in a later column replaces an earlier one, and the result
		// is null if neither row holds a pawn.
		for (int i = 0; i < aBoard.GetLength(1); i++) {
			if (aBoard[0, i].getType() == "pawn") {
				result = new LogicPosition(0, i);
			} else if (aBoard[7, i].getType() == "pawn") {
				result = new LogicPosition(7, i);
			}
		}
		return result;
	}

	public static int getSpecialMoves(int iSourceRow, int iSourceCol, int iDestRow, int iDestCol, ICell[,] aBoard)
	{
		// This must be called before the move is applied, because it reads the piece at the source
		// and the emptiness of the destination.
		string szType = aBoard[iSourceRow, iSourceCol].getType();
		if (szType == "king") {
			// A king move of two columns is castling. For example, moving from col 4 to col 6
			// gives -2 (right), and moving from col 4 to col 2 gives 2 (left).
			int iColShift = iSourceCol - iDestCol;
			if (iColShift == -2) {
				return settings.BOARD_SPECIAL_CASTLING_RIGHT;
			}
			if (iColShift == 2) {
				return settings.BOARD_SPECIAL_CASTLING_LEFT;
			}
		} else if (szType == "pawn" && iSourceCol != iDestCol && aBoard[iDestRow, iDestCol].getType() == null) {
			return settings.BOARD_SPECIAL_ENPASSANT;
		}
		return settings.BOARD_SPECIAL_NULL;
	}

	/// <summary>
	/// Fast variant on raw cells: colour and type are the int codes of CCell.getColorInt and
	/// CCell.getTypeInt.
	/// </summary>
	public static bool isInCheck(int iPlayerColor, CellRawInfo[,] aBoard, List<LogicPosition> aOpponentPieces)
	{
		// The caller supplies the opponent piece positions, so the board is not rescanned, and the
		// loop returns at the first move that reaches a king of iPlayerColor.
		for (int i = 0; i < aOpponentPieces.Count; i++) {
			List<LogicPosition> aMoves = CMovesControllerFaster.s_oMovesControllerFaster.getMovesList(aOpponentPieces[i].row, aOpponentPieces[i].col, aBoard);
			for (int j = 0; j < aMoves.Count; j++) {
				LogicPosition oTarget = aMoves[j];
				if (aBoard[oTarget.row, oTarget.col].color == iPlayerColor && aBoard[oTarget.row, oTarget.col].type == PIECE_TYPE.PIECE_KING) {
					return true;
				}
			}
		}
		return false;
	}
}
