/*
 * Generates candidate destination cells for a chess piece on a grid of CellRawInfo values. The
 * constructor keeps only the grid dimensions. For every cell it precomputes a dictionary from the
 * eight direction constants to the adjacent LogicPosition, or to null past an edge. getMovesList
 * reads the piece type and hands off to a per-type builder. Sliding pieces walk rays through
 * _findInDirection, the knight is built from two straight steps plus one side step, and pawns and
 * the king add captures, en passant and castling from each cell's history.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMovesControllerFaster{

    /// <summary>
    /// Direction keys are strings, and each one is a key in every cell's neighbour dictionary. TOP
    /// means a smaller row index and LEFT a smaller column index.
    /// </summary>
    public const string DIR_TOPRIGHT = "DIR_TOPRIGHT";
    public const string DIR_RIGHT = "DIR_RIGHT";
    public const string DIR_BOTRIGHT = "DIR_BOTRIGHT";
    public const string DIR_TOPLEFT = "DIR_TOPLEFT";
    public const string DIR_LEFT = "DIR_LEFT";
    public const string DIR_BOTLEFT = "DIR_BOTLEFT";
    public const string DIR_TOP = "DIR_TOP";
    public const string DIR_BOT = "DIR_BOT";

    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently built instance.
    /// </summary>
    public static CMovesControllerFaster s_oMovesControllerFaster;

    private int _iRow;
    private int _iCol;
    private List<RadiusMap> _aRadiusMap;
    /// <summary>
    /// One dictionary per cell, indexed [row, col]. Each maps every DIR_ constant to the
    /// neighbouring position, or to null when that step leaves the board.
    /// </summary>
    private Dictionary<string,LogicPosition>[,] _aMatrixMap;

    public CMovesControllerFaster(CCell[,] aMatrix){
        s_oMovesControllerFaster = this;
        
        // Only the dimensions of aMatrix are kept. The CellRawInfo boards passed to later calls
        // are indexed within these same bounds.
        _iRow = aMatrix.GetLength(0);
        _iCol = aMatrix.GetLength(1);
        
        _aRadiusMap = new List<RadiusMap>();
        
        _aMatrixMap = new Dictionary<string, LogicPosition>[_iRow, _iCol];
        // Every cell needs its own dictionary before _buildMap runs, because _buildMap writes into
        // these by key.
        for(int i=0; i<_iRow; i++){
            for(int j=0; j<_iCol; j++){
                _aMatrixMap[i,j] = new Dictionary<string, LogicPosition>();
            }
        }
        
        _buildMap();

    }

    /// <summary>
    /// Fills all eight keys for every cell and stores null for off-board steps. Later lookups by
    /// any DIR_ constant therefore always find the key and need only a null check.
    /// </summary>
    private void _buildMap(){
        
        for(int i=0; i<_iRow; i++){
            for(int j=0; j<_iCol; j++){
                _aMatrixMap[i,j][DIR_TOPRIGHT] = _setNeighbor(i,j,DIR_TOPRIGHT);
                _aMatrixMap[i,j][DIR_RIGHT] = _setNeighbor(i,j,DIR_RIGHT);
                _aMatrixMap[i,j][DIR_BOTRIGHT] = _setNeighbor(i,j,DIR_BOTRIGHT);
                _aMatrixMap[i,j][DIR_TOPLEFT] = _setNeighbor(i,j,DIR_TOPLEFT);
                _aMatrixMap[i,j][DIR_LEFT] = _setNeighbor(i,j,DIR_LEFT);
                _aMatrixMap[i,j][DIR_BOTLEFT] = _setNeighbor(i,j,DIR_BOTLEFT);
                _aMatrixMap[i,j][DIR_TOP] = _setNeighbor(i,j,DIR_TOP);
                _aMatrixMap[i,j][DIR_BOT] = _setNeighbor(i,j,DIR_BOT);
            }
        }
    }
 
    /// <summary>
    /// Returns a new position one step from (r, c) in szDir, or null when that step would cross an
    /// edge. An unrecognised direction also yields null. Example at corner (0, 0): only DIR_RIGHT
    /// (0,1), DIR_BOTRIGHT (1,1) and DIR_BOT (1,0) are non-null.
    /// </summary>
    private LogicPosition _setNeighbor(int r, int c,string szDir){
        LogicPosition oLogicPosition = null;

        switch(szDir){
            case DIR_TOPRIGHT:
                if( r>0 && c<_iCol-1 ){
                    oLogicPosition = new LogicPosition(r-1,c+1);
                }
            break;

            case DIR_RIGHT:
                if( c<_iCol-1 ){
                    oLogicPosition = new LogicPosition(r,c+1);
                }
            break;

            case DIR_BOTRIGHT:
                if( r<_iRow-1 && c<_iCol-1 ){
                    oLogicPosition = new LogicPosition(r+1,c+1);
                }
            break;

            case DIR_TOPLEFT:
                if( r>0 && c>0 ){
                    oLogicPosition = new LogicPosition(r-1,c-1);
                }
            break;

            case DIR_LEFT:
                if( c>0 ){
                    oLogicPosition = new LogicPosition(r,c-1);
                }
            break;

            case DIR_BOTLEFT:
                if( r<_iRow-1 && c>0 ){
                    oLogicPosition = new LogicPosition(r+1,c-1);
                }
            break;

            case DIR_TOP:
                if( r>0 ){
                    oLogicPosition = new LogicPosition(r-1,c);
                }
            break;

            case DIR_BOT:
                if( r<_iRow-1 ){
                    oLogicPosition = new LogicPosition(r+1,c);
                }
            break;
        }

        return oLogicPosition;
    }

    /// <summary>
    /// Indexes the dictionary directly, which works for the eight DIR_ constants because _buildMap
    /// always sets them. The result is null at an edge, and callers check for that.
    /// </summary>
    private LogicPosition _getNeighborByDir(int iRow, int iCol, string szDir){
        return _aMatrixMap[iRow,iCol][szDir];
    }

    /// <summary>
    /// Collects the non-null entries of the cell's neighbour dictionary. An interior cell yields 8
    /// positions, a non-corner edge cell 5 and a corner 3.
    /// </summary>
    private List<LogicPosition> _getAllNeighbor(int iRow, int iCol){
        List<LogicPosition> aList = new List<LogicPosition>();

        foreach (KeyValuePair<string, LogicPosition> entry in _aMatrixMap[iRow,iCol])
        {
            if(_aMatrixMap[iRow,iCol][entry.Key]!=null){
                aList.Add(_aMatrixMap[iRow,iCol][entry.Key]);
            }
        }
        
        return aList;
    }

    /// <summary>
    /// Walks both ways along the top-left to bottom-right diagonal, using the piece's own colour to
    /// stop before friendly pieces and after the first enemy. A radius of 99 lets the walk run to
    /// the board edge on any board smaller than that.
    /// </summary>
    private List<LogicPosition> _getMainDiagonal(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = new List<LogicPosition>();
        int iColor = aBoard[iRow,iCol].color;

        _findInDirection(iRow,iCol,DIR_BOTRIGHT,aList,99,iColor,aBoard);
        _findInDirection(iRow,iCol,DIR_TOPLEFT,aList,99,iColor,aBoard);

        return aList;
    }

    /// <summary>
    /// Works like _getMainDiagonal but on the other diagonal: bottom-left cells first, then
    /// top-right.
    /// </summary>
    private List<LogicPosition> _getSecondDiagonal(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = new List<LogicPosition>();
        int iColor = aBoard[iRow,iCol].color;

        _findInDirection(iRow,iCol,DIR_BOTLEFT,aList,99,iColor,aBoard);
        _findInDirection(iRow,iCol,DIR_TOPRIGHT,aList,99,iColor,aBoard);

        return aList;
    }

    /// <summary>
    /// Horizontal ray in both directions; the list holds the left-side cells first, then the
    /// right-side ones.
    /// </summary>
    private List<LogicPosition> _getRow(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = new List<LogicPosition>();
        int iColor = aBoard[iRow,iCol].color;

        _findInDirection(iRow,iCol,DIR_LEFT,aList,99,iColor,aBoard);
        _findInDirection(iRow,iCol,DIR_RIGHT,aList,99,iColor,aBoard);
        return aList;

    }

    /// <summary>
    /// Vertical ray in both directions; the list holds the upper cells first, then the lower ones.
    /// </summary>
    private List<LogicPosition> _getCol(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = new List<LogicPosition>();
        int iColor = aBoard[iRow,iCol].color;

        _findInDirection(iRow,iCol,DIR_TOP,aList,99,iColor,aBoard);
        _findInDirection(iRow,iCol,DIR_BOT,aList,99,iColor,aBoard);
        return aList;
    }

    /// <summary>
    /// Casts a single ray of at most iRadius cells with colour-aware stopping. Pawn pushes use it
    /// with a radius of 1 or 2.
    /// </summary>
    private List<LogicPosition> _getStraightByDirAndRadius(int iRow, int iCol, string szDir, int iRadius, CellRawInfo[,] aBoard){
        List <LogicPosition> aList = new List<LogicPosition>();

        int iColor = aBoard[iRow,iCol].color;
        _findInDirection(iRow,iCol,szDir,aList,iRadius,iColor,aBoard);

        return aList;
    }

    /// <summary>
    /// Colour-blind variant: passing CELL_COLOR_NONE with a null board makes _findInDirection add
    /// every on-board cell up to iRadius without reading any piece. With iRadius 1 it returns at
    /// most the left and right neighbours.
    /// </summary>
    private List<LogicPosition> _getStraightRowByRadius(int iRow, int iCol, int iRadius){
        List<LogicPosition> aList = new List<LogicPosition>();

        _findInDirection(iRow,iCol,DIR_LEFT,aList,iRadius,CELL_COLOR.CELL_COLOR_NONE,null);
        _findInDirection(iRow,iCol,DIR_RIGHT,aList,iRadius,CELL_COLOR.CELL_COLOR_NONE,null);

        return aList;
    }

    /// <summary>
    /// Column counterpart of _getStraightRowByRadius; with iRadius 1 it returns at most the cells
    /// directly above and below.
    /// </summary>
    private List<LogicPosition> _getStraightColByRadius(int iRow, int iCol, int iRadius){
        List<LogicPosition> aList = new List<LogicPosition>();

        _findInDirection(iRow,iCol,DIR_TOP,aList,iRadius,CELL_COLOR.CELL_COLOR_NONE,null);
        _findInDirection(iRow,iCol,DIR_BOT,aList,iRadius,CELL_COLOR.CELL_COLOR_NONE,null);
        return aList;
    }

    /// <summary>
    /// Walks one step at a time up to iRadius cells. It stops before a same-coloured piece,
    /// includes the first enemy piece and stops there, and continues through empty cells (colour
    /// -1). With iColor == -1 the board is never read, so aBoard may be null.
    /// </summary>
    private void _findInDirection(int iRow, int iCol, string szDir, List<LogicPosition> aList, int iRadius, int iColor,CellRawInfo[,] aBoard){
        // Decrementing first makes iRadius count the cells still allowed after this one. With 2,
        // the walk adds a cell at 1 and recurses, adds a second at 0, and the third call stops at
        // -1, so at most two cells are added.
        iRadius--;
        if (_aMatrixMap[iRow,iCol][szDir]!=null && iRadius>=0)
        {
            int iR = _aMatrixMap[iRow,iCol][szDir].row;
            int iC = _aMatrixMap[iRow,iCol][szDir].col;
            // When the colour is NONE no board is consulted, so the walk ends only at the radius
            // limit or the board edge.
            if(iColor!=CELL_COLOR.CELL_COLOR_NONE)
            {                
                int iCColor = aBoard[iR,iC].color;
                if(iCColor==iColor)
                {
                    return;
                }
                else if(iCColor==CELL_COLOR.CELL_COLOR_NONE)
                {
                    aList.Add(new LogicPosition(iR,iC));
                    _findInDirection(iR,iC,szDir,aList,iRadius,iColor,aBoard);
                }
                else
                {
                    aList.Add(new LogicPosition(iR,iC));
                }
                
            }
            else{
                aList.Add(new LogicPosition(iR,iC));
                _findInDirection(iR,iC,szDir,aList,iRadius,iColor,aBoard);
            }
        }
    }

    /// <summary>
    /// Builds knight targets for one orthogonal direction: two steps along szDir, then one cell to
    /// each side perpendicular to it. Example from (4, 4) with DIR_TOP: (3, 4), then (2, 4), then
    /// row neighbours (2, 3) and (2, 5). If either of the two steps leaves the board the list is
    /// empty.
    /// </summary>
    private List<LogicPosition> _findTPos(int iRow, int iCol, string szDir){
        List<LogicPosition> aList = new List<LogicPosition>();

        LogicPosition oLogicPos = _aMatrixMap[iRow,iCol][szDir];
        if(oLogicPos!=null){
            LogicPosition oLogicPosRow = _aMatrixMap[oLogicPos.row,oLogicPos.col][szDir];
            if( oLogicPosRow!=null ){
                // Vertical travel spreads sideways along the row, while DIR_LEFT and DIR_RIGHT
                // spread along the column. The spread never reads the board, so the caller filters
                // occupied cells.
                if(szDir==DIR_TOP||szDir==DIR_BOT){ 
                    aList = _getStraightRowByRadius(oLogicPosRow.row, oLogicPosRow.col,1);
                }else{
                    aList = _getStraightColByRadius(oLogicPosRow.row, oLogicPosRow.col,1);
                }
            }
        }
        return aList;
    }

    /// <summary>
    /// Dispatches on the piece type stored in the board cell, and a type outside the six cases
    /// returns an empty list. Each builder reads the mover's colour from aBoard[iRow, iCol], so
    /// that cell must hold the piece.
    /// </summary>
    public List<LogicPosition> getMovesList(int iRow, int iCol, CellRawInfo[,] aBoard){
        int iType = aBoard[iRow,iCol].type;
        List<LogicPosition> aPosList = new List<LogicPosition>();

        switch(iType){
            case CConsts.TYPE_PAWN:
                aPosList = getPawnMove(iRow,iCol,aBoard);
            break;
            case CConsts.TYPE_ROOK:
                aPosList = getRookMove(iRow,iCol,aBoard);
            break;
            case CConsts.TYPE_KNIGHT:
                aPosList = getKnightMove(iRow,iCol,aBoard);
            break;
            case CConsts.TYPE_BISHOP:
                aPosList = getBishopMove(iRow,iCol,aBoard);
            break;
            case CConsts.TYPE_QUEEN:
                aPosList = getQueenMove(iRow,iCol,aBoard);
            break;
            case CConsts.TYPE_KING:
                aPosList = getKingMove(iRow,iCol,aBoard);
            break;
        }

        return aPosList;
    }

    private List<LogicPosition> getPawnMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        int iColor = aBoard[iRow,iCol].color;

        // Forward pushes go into aPosList, while diagonal captures and en passant go into
        // aZoneList. aZoneList is appended only after the forward cells are filtered, so its
        // entries escape that filter.
        List<LogicPosition> aPosList = new List<LogicPosition>();
        List<LogicPosition> aZoneList = new List<LogicPosition>();
        // White advances toward row 0 (DIR_TOP); any other colour advances toward the last row
        // (DIR_BOT).
        if(iColor==CConsts.COLOR_WHITE){
            // From row 6 a white pawn may push up to two cells. The colour-aware walk never passes
            // an occupied first cell, so the second cell is only reachable when the first is
            // empty.
            if(iRow==6){
                aPosList = _getStraightByDirAndRadius(iRow,iCol,DIR_TOP,2,aBoard);
            }else{
                aPosList = _getStraightByDirAndRadius(iRow,iCol,DIR_TOP,1,aBoard);
            }

            LogicPosition oNeighborTopRight = _getNeighborByDir(iRow,iCol,DIR_TOPRIGHT);
            if(oNeighborTopRight!=null ){
                // A diagonal is added only when it holds a black piece; an empty diagonal becomes
                // a target only through en passant.
                if(aBoard[oNeighborTopRight.row,oNeighborTopRight.col].color==CConsts.COLOR_BLACK){
                   aZoneList.Add(oNeighborTopRight);
                }
            }
            
            LogicPosition oNeighborTopLeft = _getNeighborByDir(iRow,iCol,DIR_TOPLEFT);
            if(oNeighborTopLeft!=null){
                if(aBoard[oNeighborTopLeft.row,oNeighborTopLeft.col].color==CConsts.COLOR_BLACK){
                    aZoneList.Add(oNeighborTopLeft);
                }
            }
            
            // En passant is examined only from row 3 for white and row 4 for black.
            if(iRow==3){
                
                List<LogicPosition> aEnPassantList = _getEnPassant(CConsts.COLOR_WHITE,iRow,iCol,aBoard);
                for(int t=0;t<aEnPassantList.Count;t++){
                    aZoneList.Add(aEnPassantList[t]);
                }
            }
        }else{
            if(iRow==1){
                aPosList = _getStraightByDirAndRadius(iRow,iCol,DIR_BOT,2,aBoard);
            }else{
                aPosList = _getStraightByDirAndRadius(iRow,iCol,DIR_BOT,1,aBoard);
            }

            LogicPosition oNeighborBotRight = _getNeighborByDir(iRow,iCol,DIR_BOTRIGHT);
            if( oNeighborBotRight!=null ){
                if(aBoard[oNeighborBotRight.row,oNeighborBotRight.col].color==CConsts.COLOR_WHITE){
                    aZoneList.Add(oNeighborBotRight);
                }
            }
            
            LogicPosition oNeighborBotLeft = _getNeighborByDir(iRow,iCol,DIR_BOTLEFT);
            if( oNeighborBotLeft!=null ){
                if(aBoard[oNeighborBotLeft.row,oNeighborBotLeft.col].color==CConsts.COLOR_WHITE){
                    aZoneList.Add(oNeighborBotLeft);
                }
            }
            
            if(iRow==4){
                List<LogicPosition> aEnPassantList = _getEnPassant(CConsts.COLOR_BLACK,iRow,iCol,aBoard);
                for(int t=0;t<aEnPassantList.Count;t++){
                    aZoneList.Add(aEnPassantList[t]);
                }
            }
        }

        // Removes forward cells that hold an enemy piece, because _findInDirection includes the
        // first enemy as a target but a pawn cannot capture straight ahead. Iterating backward
        // keeps indices valid after RemoveAt. Example: a white pawn on row 6 with an enemy two
        // cells up yields [one up, two up], and only one up survives.
        for(int i=aPosList.Count-1; i>=0; i--){
            if(aBoard[aPosList[i].row,aPosList[i].col].color!=CELL_COLOR.CELL_COLOR_NONE
                && aBoard[aPosList[i].row,aPosList[i].col].color!=iColor){
                    aPosList.RemoveAt(i);
                    continue;
            }
        }

        for(int i=0; i<aZoneList.Count; i++){
            aPosList.Add(aZoneList[i]);
        }

        return aPosList;
    }

    /// <summary>
    /// Rook targets are the row ray followed by the column ray. The four directions never overlap,
    /// so the list holds no duplicates.
    /// </summary>
    private List<LogicPosition> getRookMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aPosListRow = _getRow(iRow,iCol,aBoard);
        List<LogicPosition> aPosListCol = _getCol(iRow,iCol,aBoard);

        List<LogicPosition> aPosList = new List<LogicPosition>();

        for(int i=0; i<aPosListRow.Count; i++){
            aPosList.Add(aPosListRow[i]);
        }

        for(int i=0; i<aPosListCol.Count; i++){
            aPosList.Add(aPosListCol[i]);
        }
        
        return aPosList;
    }

    /// <summary>
    /// Joins the four _findTPos results, up to eight cells, then drops those holding a piece of the
    /// mover's colour. No cell between start and target is inspected, so intervening pieces never
    /// block the jump.
    /// </summary>
    private List<LogicPosition> getKnightMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<List<LogicPosition>> aPosListOfList = new List<List<LogicPosition>>();
        aPosListOfList.Add(_findTPos(iRow,iCol,DIR_TOP));
        aPosListOfList.Add(_findTPos(iRow,iCol,DIR_RIGHT));
        aPosListOfList.Add(_findTPos(iRow,iCol,DIR_BOT));
        aPosListOfList.Add(_findTPos(iRow,iCol,DIR_LEFT));

        List<LogicPosition> aPosList = new List<LogicPosition>();
        for(int j=0; j<aPosListOfList.Count; j++){
            for(int i=0; i<aPosListOfList[j].Count; i++){
                aPosList.Add(aPosListOfList[j][i]);
            }
        }
        
        int iColor = aBoard[iRow,iCol].color;
        // Iterates backward so that RemoveAt does not shift entries that are still to be checked.
        for(int i=aPosList.Count-1; i>=0; i--){
            if(aBoard[aPosList[i].row,aPosList[i].col].color==iColor){
                aPosList.RemoveAt(i);
                continue;
            }
        }

        return aPosList;
    }

    private List<LogicPosition> getBishopMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aPosListMain = _getMainDiagonal(iRow,iCol,aBoard);
        List<LogicPosition> aPosListSecond = _getSecondDiagonal(iRow,iCol,aBoard);

        List<LogicPosition> aPosList = new List<LogicPosition>();
        
        for(int i=0; i<aPosListMain.Count; i++){
            aPosList.Add(aPosListMain[i]);
        }
        for(int i=0; i<aPosListSecond.Count; i++){
            aPosList.Add(aPosListSecond[i]);
        }
        
        return aPosList;
    }

    /// <summary>
    /// Queen targets are the rook list followed by the bishop list. One holds orthogonal cells and
    /// the other diagonal ones, so the two share no cells.
    /// </summary>
    private List<LogicPosition> getQueenMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aPosListRook = getRookMove(iRow,iCol,aBoard);
        List<LogicPosition> aPosListBishop = getBishopMove(iRow,iCol,aBoard);

        List<LogicPosition> aPosList = new List<LogicPosition>();

        for(int i=0; i<aPosListRook.Count; i++){
            aPosList.Add(aPosListRook[i]);
        }
        for(int i=0; i<aPosListBishop.Count; i++){
            aPosList.Add(aPosListBishop[i]);
        }
        return aPosList;
    }

    /// <summary>
    /// Starts from the up to eight adjacent cells, may add castling targets, then removes cells
    /// holding the king's own colour.
    /// </summary>
    private List<LogicPosition> getKingMove(int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = _getAllNeighbor(iRow,iCol);

        CellRawInfo tCellKing = aBoard[iRow,iCol];
        List<PieceHistory> aHistoryUnderKing = tCellKing.history;
        // Castling is considered only when the king's history has exactly one entry and CGame
        // reports no check. Under the en passant reading of history, a single entry means
        // placement with no move yet.
        if(aHistoryUnderKing.Count==1 && !CGame.s_oGame.isCheck()){
            bool bCanCasleH = true;
            List<PieceHistory> aHistoryH = aBoard[iRow,CConsts.COL_H].history;
            // The H-side requires a single history entry on the COL_H cell, with COL_G and column
            // 5 empty; the king's target is then (iRow, COL_G). Only emptiness and history are
            // read, not the piece type or colour on COL_H.
            if(aHistoryH.Count==1){
                if(aBoard[iRow,CConsts.COL_G].color!=CELL_COLOR.CELL_COLOR_NONE){bCanCasleH = false;}
                if(aBoard[iRow,5].color!=CELL_COLOR.CELL_COLOR_NONE){bCanCasleH = false;}
            }else{
                bCanCasleH = false;
            }
            if(bCanCasleH){
                aList.Add(new LogicPosition(iRow,CConsts.COL_G));
            }
            bool bCanCasleA = true;
            List<PieceHistory> aHistoryA = aBoard[iRow,CConsts.COL_A].history;
            // The A-side requires a single history entry on the COL_A cell, with B, C and D empty,
            // and targets (iRow, COL_C).
            if(aHistoryA.Count==1){
                if(aBoard[iRow,CConsts.COL_B].color!=CELL_COLOR.CELL_COLOR_NONE){bCanCasleA = false;}
                if(aBoard[iRow,CConsts.COL_C].color!=CELL_COLOR.CELL_COLOR_NONE){bCanCasleA = false;}
                if(aBoard[iRow,CConsts.COL_D].color!=CELL_COLOR.CELL_COLOR_NONE){bCanCasleA = false;}
            }else{
                bCanCasleA = false;
            }
            if(bCanCasleA){
                aList.Add(new LogicPosition(iRow,CConsts.COL_C));
            }
        }
        
        
        int iColor = aBoard[iRow,iCol].color;
        // Castling targets already passed the emptiness checks, so this filter removes only
        // neighbours occupied by friendly pieces.
        for(int i=aList.Count-1; i>=0; i--){
            if(aBoard[aList[i].row,aList[i].col].color==iColor){
                aList.RemoveAt(i);
                continue;
            }
        }

        return aList;
    }



    /// <summary>
    /// En passant is offered when an adjacent enemy pawn has exactly two history entries, placement
    /// plus one move. That move's id must also be the game's newest, so the double step was the
    /// last move. A single one-step advance is not distinguished from a double step.
    /// </summary>
    private List<LogicPosition> _getEnPassant(int iColor, int iRow, int iCol, CellRawInfo[,] aBoard){
        List<LogicPosition> aList = new List<LogicPosition>();
        // The enemy colour is derived from the mover's colour by _getOtherOpponentColor.
        int iOtherColor = _getOtherOpponentColor(iColor);

        LogicPosition oNeighbor = _getNeighborByDir(iRow,iCol,DIR_RIGHT);
        if(oNeighbor!=null){
            CellRawInfo tNeighbor = aBoard[oNeighbor.row,oNeighbor.col];
            if(tNeighbor.color==iOtherColor && tNeighbor.type==CConsts.TYPE_PAWN){
                List<PieceHistory> aHistoryRight = tNeighbor.history;
                // The pawn's second history entry must carry the game's current history ID, so
                // this capture is offered only right after that move. The target is one row
                // forward on the side of the enemy pawn.
                if(aHistoryRight.Count==2 && aHistoryRight[1].id==CGame.s_oGame.getHistoryID()){
                    if(iColor==CConsts.COLOR_WHITE){
                        aList.Add(_getNeighborByDir(iRow,iCol,DIR_TOPRIGHT));
                    }else{
                        aList.Add(_getNeighborByDir(iRow,iCol,DIR_BOTRIGHT));
                    }
                }
            }
        }

        // Applies the same test on the left side; both sides can add a cell in the same call.
        oNeighbor = _getNeighborByDir(iRow,iCol,DIR_LEFT);
        if(oNeighbor!=null){
            CellRawInfo tNeighbor = aBoard[oNeighbor.row,oNeighbor.col];
            if(tNeighbor.color==iOtherColor && tNeighbor.type==CConsts.TYPE_PAWN){
                List<PieceHistory> aHistoryLeft = tNeighbor.history;
                if(aHistoryLeft.Count==2 && aHistoryLeft[1].id==CGame.s_oGame.getHistoryID()){
                    if(iColor==CConsts.COLOR_WHITE){
                        aList.Add(_getNeighborByDir(iRow,iCol,DIR_TOPLEFT));
                    }else{
                        aList.Add(_getNeighborByDir(iRow,iCol,DIR_BOTLEFT));
                    }
                    
                }
            }
        }

        return aList;
    }

    /// <summary>
    /// Any colour other than COLOR_WHITE maps to COLOR_WHITE.
    /// </summary>
    private int _getOtherOpponentColor(int iColor){
        if(iColor==CConsts.COLOR_WHITE){
            return CConsts.COLOR_BLACK;
        }else{
            return CConsts.COLOR_WHITE;
        }
    }

}
