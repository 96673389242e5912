using System.Collections.Generic;

/// <summary>
/// Board rules shared by the game: check, checkmate, stalemate, draws by material or stalled turns,
/// promotion and special moves. All state besides the stall counter lives in the boards passed in.
/// </summary>
public static class CBoardStateController
{
	/// <summary>
	/// Counted by callers through increaseStallCount and resetStall; findStaleMate reports a draw
	/// only when it equals exactly 50, so a count that skips past 50 never triggers it.
	/// </summary>
	private static int _iTurnStallCount = 0;

	public static string getOtherOpponent(string szPlayer)
	{
		if (szPlayer == "white") {
			return "black";
		}
		return "white";
	}

	/// <summary>
	/// Moves a piece on a copied board only; the source cell is emptied with null color and type so
	/// later scans treat it as vacant.
	/// </summary>
	public static void moveCopiedPiece(CCopiedCell[,] aCopiedBoard, int iStartRow, int iStartCol, int iDestRow, int iDestCol)
	{
		CCopiedCell cCopiedCell = aCopiedBoard[iStartRow, iStartCol];
		CCopiedCell cCopiedCell2 = aCopiedBoard[iDestRow, iDestCol];
		cCopiedCell2.setCell(cCopiedCell.getColor(), cCopiedCell.getType(), iDestRow, iDestCol, cCopiedCell.getPieceHistory());
		cCopiedCell.setCell(null, null, iStartRow, iStartCol, new List<PieceHistory>());
	}

	public static CCopiedCell[,] copyBoard(CCell[,] aBoard)
	{
		CCopiedCell[,] array = new CCopiedCell[aBoard.GetLength(0), aBoard.GetLength(1)];
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				array[i, j] = new CCopiedCell(aBoard[i, j]);
			}
		}
		return array;
	}

	/// <summary>
	/// Returns 3 for checkmate, 1 for check, 0 for stalemate or draw, -1 for play on. Check is
	/// tested first so a checked side is never reported as stalemate.
	/// </summary>
	public static int getState(string szCurPlayer, CCell[,] aBoard)
	{
		List<ICell> list = findAllChecks(szCurPlayer, aBoard);
		if (list.Count != 0) {
			bool flag = findCheckMate(szCurPlayer, aBoard);
			if (flag) {
				return 3;
			}
			return 1;
		}
		bool flag2 = findStaleMate(szCurPlayer, aBoard);
		if (flag2) {
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// True when no legal move of any piece of szCurPlayer leaves its king free of check. Each
	/// candidate move is tried on a fresh copy so the live board is never changed.
	/// </summary>
	public static bool findCheckMate(string szCurPlayer, CCell[,] aBoard)
	{
		bool result = false;
		List<CCell> list = new List<CCell>();
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				if (aBoard[i, j].getColor() == szCurPlayer) {
					list.Add(aBoard[i, j]);
				}
			}
		}
		// Returns false at the first move that escapes check; if the side has no moves at all the
		// result is true.
		for (int k = 0; k < list.Count; k++) {
			List<LogicPosition> movesList = CMovesController.s_oMovesController.getMovesList(list[k].getLogicPos().row, list[k].getLogicPos().col, aBoard);
			for (int l = 0; l < movesList.Count; l++) {
				CCopiedCell[,] array = copyBoard(aBoard);
				moveCopiedPiece(array, list[k].getLogicPos().row, list[k].getLogicPos().col, movesList[l].row, movesList[l].col);
				List<ICell> list2 = findAllChecks(szCurPlayer, array);
				if (list2.Count == 0) {
					return result;
				}
			}
		}
		result = true;
		return result;
	}

	/// <summary>
	/// Returns every opposing piece whose move list reaches the king of szPlayerColor; an empty
	/// list means not in check. A piece appears once per king square it reaches.
	/// </summary>
	public static List<ICell> findAllChecks(string szPlayerColor, ICell[,] aBoard)
	{
		string otherOpponent = getOtherOpponent(szPlayerColor);
		List<ICell> list = new List<ICell>();
		for (int i = 0; i < aBoard.GetLength(0); i++) {
			for (int j = 0; j < aBoard.GetLength(1); j++) {
				if (aBoard[i, j].getColor() == otherOpponent) {
					list.Add(aBoard[i, j]);
				}
			}
		}
		List<MovesList> list2 = new List<MovesList>();
		for (int k = 0; k < list.Count; k++) {
			LogicPosition logicPos = list[k].getLogicPos();
			list2.Add(new MovesList(CMovesController.s_oMovesController.getMovesList(logicPos.row, logicPos.col, aBoard), list[k]));

		}
		List<ICell> list3 = new List<ICell>();
		for (int l = 0; l < list2.Count; l++) {
			for (int m = 0; m < list2[l].list.Count; m++) {
				LogicPosition logicPosition = list2[l].list[m];
				if (aBoard[logicPosition.row, logicPosition.col].getColor() == szPlayerColor && aBoard[logicPosition.row, logicPosition.col].getType() == "king") {
					list3.Add(list2[l].piece);
				}
			}
		}
		return list3;
	}

	/// <summary>
	/// Also used as the draw test: insufficient material and the stall limit count as stalemate
	/// here.
	/// </summary>
	public static bool findStaleMate(string szCurPlayer, CCell[,] aBoard)
	{
		bool flag = findCheckMate(szCurPlayer, aBoard);
		if (!flag) {
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			for (int i = 0; i < aBoard.GetLength(0); i++) {
				for (int j = 0; j < aBoard.GetLength(1); j++) {
					if (aBoard[i, j].getColor() == "white") {
						list2.Add(aBoard[i, j].getType());
					}
					if (aBoard[i, j].getColor() == "black") {
						list.Add(aBoard[i, j].getType());
					}
				}
			}
			// Only the two kings remain.
			if (list.Count == 1 && list2.Count == 1) {
				flag = true;
				return flag;
			}
			// King against king and one extra piece. IndexOf gives -1 when absent, and -1 & x
			// keeps the sign of x only when both are non-negative.
			if ((list.Count == 1 && list2.Count == 2) || (list.Count == 2 && list2.Count == 1)) {
				int num = list2.IndexOf("bishop") & list.IndexOf("bishop");
				int num2 = list2.IndexOf("knight") & list.IndexOf("knight");
				if (num >= 0 || num2 >= 0) {
					flag = true;
					return flag;
				}
			}
			if (list.Count == 2 && list2.Count == 2) {
				// With | the result is -1 only when neither side has a bishop.
				int num3 = list2.IndexOf("bishop") | list.IndexOf("bishop");
				if (num3 >= 0) {
					List<int> list3 = new List<int>();
					for (int k = 0; k < aBoard.GetLength(0); k++) {
						for (int l = 0; l < aBoard.GetLength(1); l++) {
							if (aBoard[k, l].getType() == "bishop") {
							 	// Square colour of each bishop: for example row 2, col 5 gives 1,
							 	// row 3, col 3 gives 0. Equal colours mean the pair cannot mate.
							 	int item = (k + l) % 2;
								list3.Add(item);
							}
						}
					}
					if (list3[0] == list3[1]) {
						flag = true;
						return flag;
					}
				}
			}
		}
		if (_iTurnStallCount == 50) {
			flag = true;
		}
		return flag;
	}

	public static void increaseStallCount()
	{
		_iTurnStallCount++;
	}

	public static void resetStall()
	{
		_iTurnStallCount = 0;
	}

	/// <summary>
	/// Scans rows 0 and 7 for a pawn; when several columns match, the last one found wins. Returns
	/// null when none.
	/// </summary>
	public static LogicPosition checkPromotion(ICell[,] aBoard)
	{
		LogicPosition result = null;
		for (int i = 0; i < aBoard.GetLength(1); i++) {
			if (aBoard[0, i].getType() == "pawn") {
				result = new LogicPosition(0, i);
			} else if (aBoard[7, i].getType() == "pawn") {
				result = new LogicPosition(7, i);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns 0 for king moving two columns right, 1 for two columns left, 2 for a pawn moving
	/// diagonally onto an empty square, -1 otherwise.
	/// </summary>
	public static int getSpecialMoves(int iSourceRow, int iSourceCol, int iDestRow, int iDestCol, ICell[,] aBoard)
	{
		string type = aBoard[iSourceRow, iSourceCol].getType();
		if (type == "king") {
			int num = iSourceCol - iDestCol;
			if (num == -2) {
				return 0;
			}
			if (num == 2) {
				return 1;
			}
		} else if (type == "pawn" && iSourceCol != iDestCol && aBoard[iDestRow, iDestCol].getType() == null) {
			return 2;
		}
		return -1;
	}

	/// <summary>
	/// Fast variant on raw cells: colour is an int and type 5 is the king, matching
	/// CCell.getTypeInt.
	/// </summary>
	public static bool isInCheck(int szPlayerColor, CellRawInfo[,] aBoard, List<LogicPosition> aOpponentPieces)
	{
		List<LogicPosition> list = new List<LogicPosition>();
		for (int i = 0; i < aOpponentPieces.Count; i++) {
			list = CMovesControllerFaster.s_oMovesControllerFaster.getMovesList(aOpponentPieces[i].row, aOpponentPieces[i].col, aBoard);
			for (int j = 0; j < list.Count; j++) {
				LogicPosition logicPosition = list[j];
				if (aBoard[logicPosition.row, logicPosition.col].color == szPlayerColor && aBoard[logicPosition.row, logicPosition.col].type == 5) {
					return true;
				}
			}
		}
		return false;
	}
}
