/*
 * Computes the squares a chess piece on a rectangular grid may move to. The constructor builds,
 * for every cell, a table from each of the eight direction constants to the adjacent position, or
 * null at the board edge, and every later query walks that table instead of doing bounds
 * arithmetic. getMovesList reads the piece type at a square and hands off to a per-piece routine.
 * Sliding pieces use _findInDirection, which steps one cell at a time, stops before a friendly
 * piece and stops after listing the first opposing one. Knight, king, pawn and en passant logic
 * use single neighbour lookups, and castling is offered only while CGame does not report check.
 */
using System.Collections.Generic;

public class CMovesController {
    /// <summary>
    /// Set to the most recently constructed instance, so other code can reach it without a
    /// reference; constructing a second instance replaces it.
    /// </summary>
    public static CMovesController s_oMovesController;
    public const string DIR_TOPRIGHT = "DIR_TOPRIGHT";
    public const string DIR_RIGHT = "DIR_RIGHT";
    public const string DIR_BOTRIGHT = "DIR_BOTRIGHT";
    public const string DIR_TOPLEFT = "DIR_TOPLEFT";
    public const string DIR_LEFT = "DIR_LEFT";
    public const string DIR_BOTLEFT = "DIR_BOTLEFT";
    public const string DIR_TOP = "DIR_TOP";
    public const string DIR_BOT = "DIR_BOT";
    /// <summary>
    /// Board height and width, taken from the array passed to the constructor; every edge test in
    /// _setNeighbor compares against them.
    /// </summary>
    private int _iRow;
    private int _iCol;
    /// <summary>
    /// Gets one RadiusMap appended per step taken by _findInDirection. The radius-limited helpers
    /// replace it with a fresh list seeded by a null-direction entry; _getRow, _getCol and the
    /// diagonal helpers append to whatever it already holds.
    /// </summary>
    private List<RadiusMap> _aRadiusMap;
    /// <summary>
    /// For each cell, a table from each of the eight direction strings to the adjacent position, or
    /// null where the step would leave the board. Indexing it with any other string throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, LogicPosition>[,] _aMatrixMap;

    /// <summary>
    /// Only the dimensions of aMatrix are read, not its contents, so the neighbour table holds for
    /// any board of the same size later passed to the query methods.
    /// </summary>
    public CMovesController(CCell[,] aMatrix) {
        s_oMovesController = this;
        _iRow              = aMatrix.GetLength(0);
        _iCol              = aMatrix.GetLength(1);
        _aRadiusMap        = new List<RadiusMap>();
        _aMatrixMap        = new Dictionary<string, LogicPosition>[_iRow, _iCol];
        // A new array of dictionaries starts with every slot null, so each cell needs its own
        // dictionary before _buildMap writes into it.
        for (int i = 0; i < _iRow; i++) {
            for (int j = 0; j < _iCol; j++) {
                _aMatrixMap[i, j] = new Dictionary<string, LogicPosition>();
            }
        }
        _buildMap();
    }

    /// <summary>
    /// Writes all eight direction keys for every cell, null values included, so a lookup by any
    /// direction constant never misses a key. Example on an 8x8 board: cell (0,0) gets positions
    /// only for DIR_RIGHT (0,1), DIR_BOT (1,0) and DIR_BOTRIGHT (1,1); the other five keys hold
    /// null.
    /// </summary>
    private void _buildMap() {
        for (var i = 0; i < _iRow; i++) {
            for (var j = 0; j < _iCol; j++) {
                _aMatrixMap[i, j][DIR_TOPRIGHT] = _setNeighbor(i, j, DIR_TOPRIGHT);
                _aMatrixMap[i, j][DIR_RIGHT]    = _setNeighbor(i, j, DIR_RIGHT);
                _aMatrixMap[i, j][DIR_BOTRIGHT] = _setNeighbor(i, j, DIR_BOTRIGHT);
                _aMatrixMap[i, j][DIR_TOPLEFT]  = _setNeighbor(i, j, DIR_TOPLEFT);
                _aMatrixMap[i, j][DIR_LEFT]     = _setNeighbor(i, j, DIR_LEFT);
                _aMatrixMap[i, j][DIR_BOTLEFT]  = _setNeighbor(i, j, DIR_BOTLEFT);
                _aMatrixMap[i, j][DIR_TOP]      = _setNeighbor(i, j, DIR_TOP);
                _aMatrixMap[i, j][DIR_BOT]      = _setNeighbor(i, j, DIR_BOT);
            }
        }
    }

    /// <summary>
    /// Returns null when the step in szDir would leave the board. Callers test for null to detect an
    /// edge. Row 0 is the top, so DIR_TOP lowers the row index by one.
    /// </summary>
    private LogicPosition _setNeighbor(int r, int c, string szDir) {
        // A direction string matching none of the cases also yields null.
        LogicPosition aNeighborPosition = null;
        switch(szDir) {
            case DIR_TOPRIGHT : 
                if (r > 0 && c < _iCol - 1) {
                    aNeighborPosition = new LogicPosition(r - 1, c + 1); 
                }
                break;  
            case DIR_RIGHT    : 
                if (c < _iCol - 1) {
                    aNeighborPosition = new LogicPosition(r, c + 1); 
                }
                break;
            case DIR_BOTRIGHT : 
                if (r < _iRow - 1 && c < _iCol - 1) {
                    aNeighborPosition = new LogicPosition(r + 1, c + 1); 
                }
                break;
            case DIR_TOPLEFT  : 
                if (r > 0 && c > 0) {
                    aNeighborPosition = new LogicPosition(r - 1, c - 1); 
                }
                break;
            case DIR_LEFT     : 
                if (c > 0) {
                    aNeighborPosition = new LogicPosition(r, c - 1); 
                }
                break;
            case DIR_BOTLEFT  : 
                if (r < _iRow - 1 && c > 0) {
                    aNeighborPosition = new LogicPosition(r + 1, c - 1); 
                }
                break;
            case DIR_TOP      : 
                if (r > 0) {
                    aNeighborPosition = new LogicPosition(r - 1, c); 
                }
                break;
            case DIR_BOT      : 
                if (r < _iRow - 1) {
                    aNeighborPosition = new LogicPosition(r + 1, c); 
                }
                break;
        }
        return aNeighborPosition;
    }

    /// <summary>
    /// A plain table lookup; null means the step leaves the board.
    /// </summary>
    private LogicPosition _getNeighborByDir(int iRow, int iCol, string szDir) { 
        return _aMatrixMap[iRow, iCol][szDir]; 
    }

    /// <summary>
    /// Skips the null entries, so an interior cell yields 8 positions, a non-corner edge cell 5 and
    /// a corner cell 3.
    /// </summary>
    private List<LogicPosition> _getAllNeighbor(int iRow, int iCol) {
        List<LogicPosition> aAllNeighbor = new List<LogicPosition>();
         foreach (KeyValuePair<string, LogicPosition> oItem in _aMatrixMap[iRow, iCol]) {
            if (_aMatrixMap[iRow, iCol][oItem.Key] != null) {
                aAllNeighbor.Add(_aMatrixMap[iRow, iCol][oItem.Key]);
            }
        }
        return aAllNeighbor;
    }

    /// <summary>
    /// Walks both ways along the top-left to bottom-right line through the piece. A radius of 99
    /// means that, on any board under 100 cells across, only the edge or a piece ends each walk.
    /// The piece's own color makes each walk stop before a friendly piece and after the first
    /// opposing one.
    /// </summary>
    private List<LogicPosition> _getMainDiagonal(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aMainDiagonal = new List<LogicPosition>();
        string szMyColor = aBoard[iRow, iCol].getColor();
        _findInDirection(iRow, iCol, DIR_BOTRIGHT, aMainDiagonal, 99, szMyColor, aBoard);
        _findInDirection(iRow, iCol, DIR_TOPLEFT, aMainDiagonal, 99, szMyColor, aBoard);
        return aMainDiagonal;
    }

    /// <summary>
    /// Same walk as _getMainDiagonal, along the bottom-left to top-right line.
    /// </summary>
    private List<LogicPosition> _getSecondDiagonal(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aSecondDiagonal = new List<LogicPosition>();
        string szMyColor = aBoard[iRow, iCol].getColor();        
        _findInDirection(iRow, iCol, DIR_BOTLEFT, aSecondDiagonal, 99, szMyColor, aBoard);
        _findInDirection(iRow, iCol, DIR_TOPRIGHT, aSecondDiagonal, 99, szMyColor, aBoard);
        return aSecondDiagonal;
    }

    /// <summary>
    /// Walks left, then right, so the cells to the left come first in the result.
    /// </summary>
    private List<LogicPosition> _getRow(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aRow = new List<LogicPosition>();
        string szMyColor = aBoard[iRow, iCol].getColor();
        _findInDirection(iRow, iCol, DIR_LEFT, aRow, 99, szMyColor, aBoard);
        _findInDirection(iRow, iCol, DIR_RIGHT, aRow, 99, szMyColor, aBoard);
        return aRow;
    }

    /// <summary>
    /// Walks up, then down, in the same way as _getRow.
    /// </summary>
    private List<LogicPosition> _getCol(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aCol = new List<LogicPosition>();
        string szMyColor = aBoard[iRow, iCol].getColor();
        _findInDirection(iRow, iCol, DIR_TOP, aCol, 99, szMyColor, aBoard);
        _findInDirection(iRow, iCol, DIR_BOT, aCol, 99, szMyColor, aBoard);        
        return aCol;
    }

    /// <summary>
    /// A single-direction walk capped at iRadius steps that still checks colors. With iRadius 2 it
    /// covers at most two cells and ends early at a friendly or opposing piece. The pawn code uses
    /// it for forward steps.
    /// </summary>
    private List<LogicPosition> _getStraightByDirAndRadius(int iRow, int iCol, string szDir, int iRadius, ICell[,] aBoard) {
        List<LogicPosition> aStraightByDirAndRadius = new List<LogicPosition>();
        _aRadiusMap = new List<RadiusMap>();
        _aRadiusMap.Add(new RadiusMap(iRadius, null));
        string szMyColor = aBoard[iRow, iCol].getColor();
        _findInDirection(iRow, iCol, szDir, aStraightByDirAndRadius, iRadius, szMyColor, aBoard);
        return aStraightByDirAndRadius;
    }

    /// <summary>
    /// Passes null for both color and board, so the walk ignores occupants and lists every cell
    /// within iRadius to the left and right. With iRadius 1 at (5,1) the result is (5,0) then
    /// (5,2); from (5,0) it is only (5,1).
    /// </summary>
    private List<LogicPosition> _getStraightRowByRadius(int iRow, int iCol, int iRadius) {
        List<LogicPosition> aStraightRow = new List<LogicPosition>();
        _aRadiusMap = new List<RadiusMap>();
        _aRadiusMap.Add(new RadiusMap(iRadius, null));
        _findInDirection(iRow, iCol, DIR_LEFT, aStraightRow, iRadius, null, null);
        _findInDirection(iRow, iCol, DIR_RIGHT, aStraightRow, iRadius, null, null);        
        return aStraightRow;
    }

    /// <summary>
    /// Column counterpart of _getStraightRowByRadius; it also ignores occupants.
    /// </summary>
    private List<LogicPosition> _getStraightColByRadius(int iRow, int iCol, int iRadius) {
        List<LogicPosition> aStraightRow = new List<LogicPosition>();
        _aRadiusMap = new List<RadiusMap>();
        _aRadiusMap.Add(new RadiusMap(iRadius, null));
        _findInDirection(iRow, iCol, DIR_TOP, aStraightRow, iRadius, null, null);
        _findInDirection(iRow, iCol, DIR_BOT, aStraightRow, iRadius, null, null);        
        return aStraightRow;
    }

    /// <summary>
    /// A recursive walk that moves one cell per call. The remaining budget is iRadius minus one,
    /// and a step is taken only while that is zero or more, so iRadius 1 takes exactly one step and
    /// iRadius 0 takes none. When szColor is null, aBoard is never read and every cell up to the
    /// budget or the edge is listed.
    /// </summary>
    private void _findInDirection(int iRow, int iCol, string szDir, List<LogicPosition> aList, int iRadius, string szColor, ICell[,] aBoard) {
        int iRemainRadius = iRadius - 1;
        if (_aMatrixMap[iRow, iCol][szDir] != null && iRemainRadius >= 0) {
            int iPosRow = _aMatrixMap[iRow, iCol][szDir].row;
            int iPosCol = _aMatrixMap[iRow, iCol][szDir].col;  
            if (szColor != null) {  
                string szCellColor = aBoard[iPosRow, iPosCol].getColor();
                // A cell of the walker's own color ends the walk without being listed. An empty
                // cell (null color) is listed and the walk continues. Any other color is listed
                // and ends the walk, which is how captures appear. Example: walking right from
                // (7,0) with (7,1) empty and an opposing piece on (7,2) lists (7,1) and (7,2),
                // then stops.
                if (szCellColor == szColor) {
                    return;
                } else {
                    if (szCellColor == null) {
                        aList.Add(new LogicPosition(iPosRow, iPosCol));
                        _aRadiusMap.Add(new RadiusMap(iRemainRadius, szDir));
                        _findInDirection(iPosRow, iPosCol, szDir, aList, iRemainRadius, szColor, aBoard);
                    } else {
                        aList.Add(new LogicPosition(iPosRow, iPosCol));
                        _aRadiusMap.Add(new RadiusMap(iRemainRadius, szDir));
                        return;
                    }
                }
            } else {
                // This branch ignores occupants. The radius helpers use it, and it also runs when
                // the origin square is empty, because empty cells report a null color.
                aList.Add(new LogicPosition(iPosRow, iPosCol));
                _aRadiusMap.Add(new RadiusMap(iRemainRadius, szDir));
                _findInDirection(iPosRow, iPosCol, szDir, aList, iRemainRadius, szColor, aBoard);
            } 
        }
    }

    /// <summary>
    /// Finds knight targets for one direction: two steps along szDir, then one cell to each side at
    /// right angles. The cells in between are used only for their positions, never checked for
    /// occupants, so pieces there do not block. Example: DIR_TOP from (7,1) reaches (6,1) and
    /// (5,1), and the sideways walk gives (5,0) and (5,2). If either step leaves the board, the
    /// list is empty.
    /// </summary>
    private List<LogicPosition> _findTPos(int iRow, int iCol, string szDir) {
        List<LogicPosition> aTPos = new List<LogicPosition>();
        LogicPosition aStep1 = _aMatrixMap[iRow, iCol][szDir];
        if (aStep1 != null) {
            LogicPosition aStep2 = _aMatrixMap[aStep1.row, aStep1.col][szDir];
            if (aStep2 != null) {
                // A vertical approach needs cells to the left and right; a horizontal approach
                // needs cells above and below.
                if (szDir == DIR_TOP || szDir == DIR_BOT) {
                    aTPos = _getStraightRowByRadius(aStep2.row, aStep2.col, 1);  
                } else {
                    aTPos = _getStraightColByRadius(aStep2.row, aStep2.col, 1);
                }
            }
        }
        return aTPos;
    }

    /// <summary>
    /// Chooses the routine by the type string at the square; any type string outside the six cases
    /// gives an empty list.
    /// </summary>
    public List<LogicPosition> getMovesList(int iRow, int iCol, ICell[,] aBoard) {
        string szType = aBoard[iRow, iCol].getType();
        List<LogicPosition> aMoves = new List<LogicPosition>();
        switch(szType) {
            case "pawn": 
                aMoves = getPawnMove(iRow, iCol, aBoard);
                break;
            case "rook": 
                aMoves = getRookMove(iRow, iCol, aBoard);
                break;
            case "knight": 
                aMoves = getKnightMove(iRow, iCol, aBoard);
                break;
            case "bishop": 
                aMoves = getBishopMove(iRow, iCol, aBoard);
                break;
            case "queen": 
                aMoves = getQueenMove(iRow, iCol, aBoard);
                break;
            case "king": 
                aMoves = getKingMove(iRow, iCol, aBoard);
                break;
        }
        return aMoves;
    }

    /// <summary>
    /// White moves toward row 0 and black toward the last row, with rows 6 and 1 as the rows that
    /// allow a two-step advance. En passant is checked only on row 3 for white and row 4 for black.
    /// Those are the rows where an opposing two-step from its start row lands beside the pawn:
    /// black from 1 to 3, white from 6 to 4.
    /// </summary>
    private List<LogicPosition> getPawnMove(int iRow, int iCol, ICell[,] aBoard) {
        string szColor = aBoard[iRow, iCol].getColor();
        List<LogicPosition> aStraightMove = new List<LogicPosition>();
        List<LogicPosition> aDiagonalMove = new List<LogicPosition>();
        if (szColor == "white") {
            if (iRow == 6) {
                aStraightMove = _getStraightByDirAndRadius(iRow, iCol, DIR_TOP, 2, aBoard);
            } else {
                aStraightMove = _getStraightByDirAndRadius(iRow, iCol, DIR_TOP, 1, aBoard);
            }
            LogicPosition aPos = _getNeighborByDir(iRow, iCol, DIR_TOPRIGHT);
            // A diagonal is offered only when an opposing piece stands there; an empty diagonal is
            // added only through en passant.
            if (aPos != null && aBoard[aPos.row, aPos.col].getColor() == "black") {
                aDiagonalMove.Add(aPos);
            }
             aPos = _getNeighborByDir(iRow, iCol, DIR_TOPLEFT);
            if (aPos != null && aBoard[aPos.row, aPos.col].getColor() == "black") {
                aDiagonalMove.Add(aPos);
            }
            if (iRow == 3) {
                List<LogicPosition> aEnPassant = _getEnPassant("white", iRow, iCol, aBoard);
                for (int i = 0; i < aEnPassant.Count; i++) {
                    aDiagonalMove.Add(aEnPassant[i]);
                }
            }
        } else {
            if (iRow == 1) {
                aStraightMove = _getStraightByDirAndRadius(iRow, iCol, DIR_BOT, 2, aBoard);
            } else {
                aStraightMove = _getStraightByDirAndRadius(iRow, iCol, DIR_BOT, 1, aBoard);
            }
            LogicPosition aPos = _getNeighborByDir(iRow, iCol, DIR_BOTRIGHT);
            if (aPos != null && aBoard[aPos.row, aPos.col].getColor() == "white") {
                aDiagonalMove.Add(aPos);
            }
            aPos = _getNeighborByDir(iRow, iCol, DIR_BOTLEFT);
            if (aPos != null && aBoard[aPos.row, aPos.col].getColor() == "white") {
                aDiagonalMove.Add(aPos);
            }
            if (iRow == 4) {
                 List<LogicPosition> aEnPassant = _getEnPassant("black", iRow, iCol, aBoard);
                for (int i = 0; i < aEnPassant.Count; i++) {
                    aDiagonalMove.Add(aEnPassant[i]);
                }
            }
        }

        // The forward walk lists an opposing piece as its last cell, but pawns cannot capture
        // straight ahead, so that cell is removed here. Example: a white pawn on (6,4) with (5,4)
        // empty and (4,4) black; the walk gives (5,4),(4,4), and this loop leaves (5,4). Iterating
        // backwards keeps the indices valid while removing.
        for (int i = aStraightMove.Count - 1; i >= 0; i--) {
            if (aBoard[aStraightMove[i].row, aStraightMove[i].col].getColor() != null && aBoard[aStraightMove[i].row, aStraightMove[i].col].getColor() != szColor) {
                aStraightMove.RemoveAt(i);
            }
        }

        // Diagonals are appended after the filter, so captures are kept.
        for (int i = 0; i < aDiagonalMove.Count; i++) {
            aStraightMove.Add(aDiagonalMove[i]);
        }
        return aStraightMove;
    }

    /// <summary>
    /// Adds row cells, then column cells. The two walks share no square, so the result has no
    /// duplicates.
    /// </summary>
    private List<LogicPosition> getRookMove(int iRow, int iCol, ICell[,] aBoard) { 
        List<LogicPosition>aRow = _getRow(iRow, iCol, aBoard);
        List<LogicPosition>aCol = _getCol(iRow, iCol, aBoard);
        List<LogicPosition>aFinalPos = new List<LogicPosition>();
        for (int i = 0; i < aRow.Count; i++) {
            aFinalPos.Add(aRow[i]);
        }
        for (int i = 0; i < aCol.Count; i++) {
            aFinalPos.Add(aCol[i]);
        }
        return aFinalPos;
    }

    /// <summary>
    /// Merges the four T-shaped groups into up to eight targets, then drops any that hold a
    /// friendly piece; empty and opposing squares remain.
    /// </summary>
    private List<LogicPosition> getKnightMove(int iRow, int iCol, ICell[,] aBoard) {
        List<List<LogicPosition>> aYesMans = new List<List<LogicPosition>>();
        aYesMans.Add(_findTPos(iRow, iCol, DIR_TOP));
        aYesMans.Add(_findTPos(iRow, iCol, DIR_RIGHT));
        aYesMans.Add(_findTPos(iRow, iCol, DIR_BOT));
        aYesMans.Add(_findTPos(iRow, iCol, DIR_LEFT));

        List<LogicPosition> aFinalPos = new List<LogicPosition>();
        for (int i = 0; i < aYesMans.Count; i++) {
            for (int j = 0; j < aYesMans[i].Count; j++) {
                aFinalPos.Add(aYesMans[i][j]);
            }
        }
        string szMyColor = aBoard[iRow, iCol].getColor();
        for (int i = aFinalPos.Count - 1; i >= 0; i--) {
            if (aBoard[aFinalPos[i].row, aFinalPos[i].col].getColor() == szMyColor) {
                aFinalPos.RemoveAt(i);
            }
        }
        return aFinalPos;
    }

    /// <summary>
    /// Adds the main diagonal, then the second one; each walk already leaves out friendly pieces.
    /// </summary>
    private List<LogicPosition> getBishopMove(int iRow, int iCol, ICell[,] aBoard) { 
        List<LogicPosition>aMainDiagonal = _getMainDiagonal(iRow, iCol, aBoard);
        List<LogicPosition>aSecondDiagonal = _getSecondDiagonal(iRow, iCol, aBoard); 
        List<LogicPosition>aFinalPos = new List<LogicPosition>();
        for (int i = 0; i < aMainDiagonal.Count; i++) {
            aFinalPos.Add(aMainDiagonal[i]);
        }
        for (int i = 0; i < aSecondDiagonal.Count; i++) {
            aFinalPos.Add(aSecondDiagonal[i]);
        }
        return aFinalPos;
    }

    /// <summary>
    /// Adds the rook lines, then the bishop lines; aRow and aCol hold those two results.
    /// </summary>
    private List<LogicPosition> getQueenMove(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition>aRow = getRookMove(iRow, iCol, aBoard);
        List<LogicPosition>aCol = getBishopMove(iRow, iCol, aBoard);
        List<LogicPosition>aFinalPos = new List<LogicPosition>();
        for (int i = 0; i < aRow.Count; i++) {
            aFinalPos.Add(aRow[i]);
        }
        for (int i = 0; i < aCol.Count; i++) {
            aFinalPos.Add(aCol[i]);
        }
        return aFinalPos;
    }

    /// <summary>
    /// Starts from every adjacent cell and may add castling targets. Castling is considered only
    /// when the king has a single history entry and CGame does not report check. By the history
    /// rule used for en passant, one entry means the king has not moved since placement.
    /// </summary>
    private List<LogicPosition> getKingMove(int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aYesMans = _getAllNeighbor(iRow, iCol);
        ICell aKing = aBoard[iRow, iCol];
        List<PieceHistory> aKingHistory = aKing.getPieceHistory();
        if (aKingHistory.Count == 1 && !CGame.s_oGame.isCheck()) {
            // Short side: the COL_H cell must also have one history entry, and the cells at COL_G
            // and column 5 must both be empty; the king's target is COL_G.
            bool canHAddOO = true;
            List<PieceHistory> aRKingHist = aBoard[iRow, CConsts.COL_H].getPieceHistory();
            if (aRKingHist.Count == 1) {
                if (aBoard[iRow, CConsts.COL_G].getColor() != null) {
                    canHAddOO = false;
                } else if (aBoard[iRow, 5].getColor() != null) {
                    canHAddOO = false;
                }
            } else {
                canHAddOO = false;
            }
            if (canHAddOO) {
                aYesMans.Add(new LogicPosition(iRow, CConsts.COL_G));
            }
            // Long side: the COL_A cell needs one history entry, and COL_B, COL_C and COL_D must
            // all be empty; the target is COL_C.
            bool canHAddOOO = true;
            List<PieceHistory> aLKingHist = aBoard[iRow, CConsts.COL_A].getPieceHistory();
            if (aLKingHist.Count == 1) {
                if (aBoard[iRow, CConsts.COL_B].getColor() != null) {
                    canHAddOOO = false;
                } else if (aBoard[iRow, CConsts.COL_C].getColor() != null) {
                    canHAddOOO = false;
                } else if (aBoard[iRow, CConsts.COL_D].getColor() != null) {
                    canHAddOOO = false;
                }
            } else {
                canHAddOOO = false;
            }
            if (canHAddOOO) {
                aYesMans.Add(new LogicPosition(iRow, CConsts.COL_C));
            }
        }
        // Removes squares holding a friendly piece; castling targets were already checked empty,
        // so they stay.
        string szMyColor = aBoard[iRow, iCol].getColor();
        for (int i = aYesMans.Count - 1; i >= 0; i--) {
            if (aBoard[aYesMans[i].row, aYesMans[i].col].getColor() == szMyColor) {
                aYesMans.RemoveAt(i);
            }
        }          
        return aYesMans;
    }
    
    /// <summary>
    /// Returns the forward diagonal cells, on the right and on the left, for this color. A cell is
    /// returned when the adjacent cell on that side holds an opposing pawn whose only move is the
    /// game's latest.
    /// </summary>
    private List<LogicPosition> _getEnPassant(string szColor, int iRow, int iCol, ICell[,] aBoard) {
        List<LogicPosition> aSpecialLogic = new List<LogicPosition>();
        // The opposing color, compared with each neighbour's color.
        string szOtherOpponent = CBoardStateController.getOtherOpponent(szColor);
        LogicPosition aNeighborCell = _getNeighborByDir(iRow, iCol, DIR_RIGHT);
        if (aNeighborCell != null) {
            ICell aRightCell = aBoard[aNeighborCell.row, aNeighborCell.col];
            if (aRightCell.getColor() == szOtherOpponent && aRightCell.getType() == "pawn") {
                List<PieceHistory> aCellHist = aRightCell.getPieceHistory();
                // The neighbour counts as having just double-stepped only when it has exactly two
                // history entries (placement plus one move) and its move id is the game's newest.
                // Example: the game's last id is 12 and the neighbour's second entry has id 12, so
                // the capture is allowed.
                if (aCellHist.Count == 2 && aCellHist[1].id == CGame.s_oGame.getHistoryID()) {
                    if (szColor == "white") {
                        aSpecialLogic.Add(_getNeighborByDir(iRow, iCol, DIR_TOPRIGHT));
                    } else {
                        aSpecialLogic.Add(_getNeighborByDir(iRow, iCol, DIR_BOTRIGHT));
                    }
                }
            }
        }
        // The left side repeats the right-side check above, landing on the forward-left diagonal.
        aNeighborCell = _getNeighborByDir(iRow, iCol, DIR_LEFT);
        if (aNeighborCell != null) {
            ICell aLeftCell = aBoard[aNeighborCell.row, aNeighborCell.col];
            if (aLeftCell.getColor() == szOtherOpponent && aLeftCell.getType() == "pawn") {
                List<PieceHistory> aCellHist = aLeftCell.getPieceHistory();
                if (aCellHist.Count == 2 && aCellHist[1].id == CGame.s_oGame.getHistoryID()) {
                    if (szColor == "white") {
                        aSpecialLogic.Add(_getNeighborByDir(iRow, iCol, DIR_TOPLEFT));
                    } else {
                        aSpecialLogic.Add(_getNeighborByDir(iRow, iCol, DIR_BOTLEFT));
                    }
                }
            }
        }
        return aSpecialLogic;
    }
}

/// <summary>
/// Holds a remaining step count and the direction of that step; the seed entry for a walk has a
/// null direction.
/// </summary>
public class RadiusMap {
    private int iRadius;
    /// <summary>
    /// The constructor always overwrites this initializer, and seed entries store null.
    /// </summary>
    private string szDirection = string.Empty;

    public RadiusMap(int iRadius, string szDirection) {
        this.iRadius = iRadius;
        this.szDirection = szDirection;
    }
}
