/*
 * Chooses black's move by a fixed-depth minimax search run as a ThreadedJob. ThreadFunction copies
 * the game board into a private array of raw cells and counts each side's pieces. _maxi and _mini
 * then alternate. Each generates one side's moves, applies them in place with _makeMove, drops
 * those that leave the mover in check, recurses, and undoes the move with _unMakeMove. Each kept
 * move is recorded with its score in a decision tree, and one of the top-rated candidates taken
 * from it is chosen at random. The board copy, the piece counts and the tree are shared fields, so
 * only one search may run on an instance at a time.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Results are read through getMove and getCalcTime after the job has run; getMove gives null
/// before the first run and while a search is under way.
/// </summary>
public class CAI: ThreadedJob
{
    private int _iNodeCounter;
    private int _iScore;
    /// <summary>
    /// Holds the start tick while the search runs and the elapsed DateTime ticks (100 ns units)
    /// once _buildTree ends.
    /// </summary>
    private long _iCalculationTime;
    /// <summary>
    /// Board copy searched in place; every _makeMove on it must be paired with an _unMakeMove in
    /// reverse order.
    /// </summary>
    private CellRawInfo[,] _aCurBoard;
    private CTreeDecision _oDecisionTree;
    
    /// <summary>
    /// Piece counts indexed by [colour, piece type], kept in step with _aCurBoard by _makeMove and
    /// _unMakeMove and read by _evaluateBoard.
    /// </summary>
    private int[,] _aPieces;
    private MoveDescription _oAIMoves;
    
    
    public CAI()
    {
        
    }

    protected override void ThreadFunction()
    {
        // Cleared first so getMove does not hand out the previous move while this search runs.
        _oAIMoves = null;
        int iScore = _buildTree();

        int iDepth = 1;
        
        // Passes the root score and depth 1 to the tree's getNode; the nodes it returns are the
        // candidates ranked by _getBestNode.
        List<AIDecisionNodeInfo> lNodesList = _oDecisionTree.getNode(iScore, iDepth);
        
        _oAIMoves = _getBestNode(lNodesList);
    }
    
    protected override void OnFinished()
    {
        
    }
    
    public MoveDescription getMove()
    {
        return _oAIMoves;
    }
    
    public long getCalcTime()
    {
        return _iCalculationTime;
    }

    /// <summary>
    /// Applies each candidate on the board copy, adds 0.5 to its rating when it mates white, and
    /// undoes it. It then picks at random among the nodes sharing the highest rating. For example,
    /// ratings 2, 2, 2 where only the second move mates become 2, 2.5, 2, so the second is chosen;
    /// ratings 3, 3 give either. An empty list gives null.
    /// </summary>
    private MoveDescription _getBestNode(List<AIDecisionNodeInfo> aNodeList)
    {
        MoveDescription oRetMove;

        if (aNodeList.Count > 0)
        {
            for (int i = 0; i < aNodeList.Count; i++)
            {
                MoveDescription oMove = aNodeList[i].moves;
                _makeMove(oMove);
                // The win check reads the searched copy changed by _makeMove.
                int state = _isWhiteMated() ? BOARD_STATE.BOARDSTATE_BLACK_WIN : settings.BOARD_STATE_NOCONDITION;
                if (state == BOARD_STATE.BOARDSTATE_BLACK_WIN)
                {
                    aNodeList[i].rating += 0.5f;
                }
                else if (state == BOARD_STATE.BOARDSTATE_WHITE_WIN)
                {
                    aNodeList[i].rating -= 0.5f;
                }
                _unMakeMove(oMove);
            }
            // The maximum is seeded from the first node, which exists because the list was checked
            // to be non-empty.
            float fMaxRat = aNodeList[0].rating;

            for (int i = 1; i < aNodeList.Count; i++)
            {
                if (aNodeList[i].rating > fMaxRat)
                    fMaxRat = aNodeList[i].rating;
            }

            List<AIDecisionNodeInfo> oBestRatNodes = new List<AIDecisionNodeInfo>();

            for (int i = 0; i < aNodeList.Count; i++)
            {
                if (aNodeList[i].rating == fMaxRat)
                {
                    oBestRatNodes.Add(aNodeList[i]);
                }
            }

            // Next excludes its upper bound, so the index spans the whole tied list, which holds
            // at least one node because the maximum was taken from the same list.
            System.Random r = new System.Random();
            int iRandIndex = r.Next(0, oBestRatNodes.Count);
            AIDecisionNodeInfo myNode = oBestRatNodes[iRandIndex];
            oRetMove = myNode.moves;
        }
        else
        {
            oRetMove = null;
        }
        return oRetMove;
    }

    /// <summary>
    /// Checkmate of white on the searched copy: white is in check and every white move leaves it
    /// in check.
    /// </summary>
    private bool _isWhiteMated()
    {
        // Gathers white's moves together with the positions of the other side's pieces, which are
        // what isInCheck is given.
        AllMoves allmoves = _findAllMoves(CELL_COLOR.CELL_COLOR_WHITE);
        if (!CBoardStateController.isInCheck(CELL_COLOR.CELL_COLOR_WHITE, _aCurBoard, allmoves.opponentposlist))
        {
            return false;
        }
        for (int i = 0; i < allmoves.moves.Count; i++)
        {
            // Each move is tried and undone at once, so the board copy is unchanged whichever way
            // the method returns.
            _makeMove(allmoves.moves[i]);
            bool bIsInCheck = CBoardStateController.isInCheck(CELL_COLOR.CELL_COLOR_WHITE, _aCurBoard, allmoves.opponentposlist);
            _unMakeMove(allmoves.moves[i]);
            if (!bIsInCheck)
            {
                return false;
            }
        }
        return true;
    }
    
    private int _buildTree()
    {
        _iNodeCounter = 0;

        // A fresh tree per search, so nodes from an earlier run never mix with this one.
        _oDecisionTree = new CTreeDecision(new AIDecisionNodeInfo());

        // Copying also recounts _aPieces from the live cells, so the counts match the copy before
        // the search starts.
        _aCurBoard = _copyBoard(CGame.s_oGame.getCells()); //copy the board to array

        _iCalculationTime = System.DateTime.Now.Ticks;

        // Black is the maximising side and moves first, at depth 0.
        _iScore = _maxi(0);
        _iCalculationTime = System.DateTime.Now.Ticks - _iCalculationTime;

        return _iScore;
    }
    private CellRawInfo[,] _copyBoard(CCell[,] aBoard)
    {
        // Counts restart at zero for every copy; colour and piece-type values are used directly as
        // indices into this 2 by 6 array.
        _aPieces = new int[2, 6];
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_KING] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_QUEEN] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_ROOK] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_BISHOP] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_KNIGHT] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_PAWN] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_KING] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_QUEEN] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_ROOK] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_BISHOP] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_KNIGHT] = 0;
        _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_PAWN] = 0;

        CellRawInfo[,] aRawInfo = new CellRawInfo[BOARD.BOARD_COLS, BOARD.BOARD_ROWS];

        for (int iRow = 0; iRow < BOARD.BOARD_COLS; iRow++)
        {
            for (int iCol = 0; iCol < BOARD.BOARD_ROWS; iCol++)
            {
                // row and col stay 0 here because the array index already gives the cell's
                // position.
                aRawInfo[iRow, iCol] = new CellRawInfo(aBoard[iRow, iCol].getColorInt(), aBoard[iRow, iCol].getTypeInt(), aBoard[iRow, iCol].getPieceHistory());

                // Only occupied cells add to the counts.
                if (aBoard[iRow, iCol].getColor() != null)
                {
                    _aPieces[aRawInfo[iRow, iCol].color, aRawInfo[iRow, iCol].type] += 1;
                }
            }
        }
        return aRawInfo;
    }
    private int _evaluateBoard()
    {
        // Positive scores favour black. Each piece type is weighted king 200, queen 9, rook 5,
        // bishop or knight 3 and pawn 1, times black's count minus white's. For example, black up
        // a rook and white up a knight gives 5 - 3 = 2.
        int iEvaluationScore =
            200 * (_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_KING] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_KING]) +
            9 * (_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_QUEEN] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_QUEEN]) +
            5 * (_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_ROOK] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_ROOK]) +
            3 * ((_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_BISHOP] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_BISHOP]) +
            (_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_KNIGHT] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_KNIGHT])) +
            (_aPieces[CELL_COLOR.CELL_COLOR_BLACK, PIECE_TYPE.PIECE_PAWN] - _aPieces[CELL_COLOR.CELL_COLOR_WHITE, PIECE_TYPE.PIECE_PAWN]);

        return iEvaluationScore;
    }
    /// <summary>
    /// Scans every square. Each target that CMovesControllerFaster gives for a piece of the given
    /// colour becomes a MoveDescription with snapshots of both cells, and every other occupied
    /// square goes into the opponent list. Moves that leave the mover in check are still included
    /// here; the callers drop them.
    /// </summary>
    private AllMoves _findAllMoves(int iEvalPlayerColor)
    {
        List<MoveDescription> lCurPossibleMoves = new List<MoveDescription>();
        List<LogicPosition> lOpponentPosList = new List<LogicPosition>();
        for(int iRow = 0; iRow < BOARD.BOARD_ROWS; iRow++)
        {
            for(int iCol = 0; iCol < BOARD.BOARD_COLS; iCol++)
            {
                if(_aCurBoard[iRow,iCol].type != PIECE_TYPE.PIECE_EMPTY)
                {
                    if(_aCurBoard[iRow,iCol].color == iEvalPlayerColor)
                    {
                        List<LogicPosition> lPossibleMoves = CMovesControllerFaster.s_oMovesControllerFaster.getMovesList(iRow, iCol, _aCurBoard);
                        
                        for (int j = 0; j < lPossibleMoves.Count; j++)
                        {
                            int iRowToMove = lPossibleMoves[j].row;
                            int iColToMove = lPossibleMoves[j].col;

                            // The destination snapshot is what _unMakeMove puts back, including
                            // any captured piece.
                            CellRawInfo oDest = new CellRawInfo(iRowToMove, iColToMove, _aCurBoard[iRowToMove, iColToMove].color, _aCurBoard[iRowToMove, iColToMove].type, _aCurBoard[iRowToMove, iColToMove].history); 

                            CellRawInfo oSource = new CellRawInfo(iRow, iCol, _aCurBoard[iRow, iCol].color, _aCurBoard[iRow, iCol].type, _aCurBoard[iRow, iCol].history);
                            
                            lCurPossibleMoves.Add(new MoveDescription(oSource, oDest));
                        }
                    }
                    else{
                        lOpponentPosList.Add(new LogicPosition(iRow,iCol));
                    }
                }
            }
        }
        return new AllMoves( lCurPossibleMoves , lOpponentPosList);
    }
    
    /// <summary>
    /// Puts the source snapshot on the destination, empties the source with a new history list and
    /// lowers the count of any captured piece. A pawn reaching row 0 or 7 becomes a queen, and one
    /// is moved from the pawn count to the queen count.
    /// </summary>
    private void _makeMove(MoveDescription oMove)
    {
        if(oMove.dest.color != CELL_COLOR.CELL_COLOR_NONE)
        {
            _aPieces[oMove.dest.color, oMove.dest.type] -= 1;
        }
        _aCurBoard[oMove.dest.row,oMove.dest.col] = new CellRawInfo(oMove.source.color, oMove.source.type, oMove.source.history); 

        _aCurBoard[oMove.source.row,oMove.source.col] = new CellRawInfo(CELL_COLOR.CELL_COLOR_NONE, PIECE_TYPE.PIECE_EMPTY, new List<PieceHistory>());

        if (oMove.dest.row == 0 || oMove.dest.row == 7)
        {
            if (oMove.source.type == PIECE_TYPE.PIECE_PAWN)
            {
                _aCurBoard[oMove.dest.row, oMove.dest.col] = new CellRawInfo(oMove.source.color, PIECE_TYPE.PIECE_QUEEN, oMove.source.history);
                _aPieces[oMove.source.color, PIECE_TYPE.PIECE_PAWN] -= 1;
                _aPieces[oMove.source.color, PIECE_TYPE.PIECE_QUEEN] += 1;
            }
        }
    }
    /// <summary>
    /// Rebuilds both cells only from the snapshots in oMove. It is correct only when the board is
    /// as _makeMove left it, so moves must be undone in reverse order of making.
    /// </summary>
    private void _unMakeMove(MoveDescription oMove)
    {
        if(oMove.dest.color != CELL_COLOR.CELL_COLOR_NONE)
        {
            _aPieces[oMove.dest.color, oMove.dest.type] += 1;
        }
        _aCurBoard[oMove.source.row,oMove.source.col] = new CellRawInfo(oMove.source.color, oMove.source.type, oMove.source.history);
        _aCurBoard[oMove.dest.row,oMove.dest.col] = new CellRawInfo(oMove.dest.color, oMove.dest.type, oMove.dest.history);

        // Promotion is recognised as in _makeMove, from the source snapshot's type, so the queen
        // added there is taken back.
        if (oMove.dest.row == 0 || oMove.dest.row == 7)
        {
            if (oMove.source.type == PIECE_TYPE.PIECE_PAWN)
            {
                _aPieces[oMove.source.color, PIECE_TYPE.PIECE_PAWN] += 1;
                _aPieces[oMove.source.color, PIECE_TYPE.PIECE_QUEEN] -= 1;
            }
        }
    }
    
    /// <summary>
    /// Black's turn, maximising the score; at CModeMenu.s_iSearchDepth the static evaluation is
    /// returned instead. Each legal move is recorded in the tree at this depth with the score
    /// returned by _mini one level down.
    /// </summary>
    private int _maxi(int depth)
    {
        if(depth == CModeMenu.s_iSearchDepth)
        {
            return _evaluateBoard();
        }
        // With no legal moves, -INFINITE comes back, so a position with no moves scores as a loss for
        // black.
        int iBestScore = -settings.INFINITE;
        AllMoves allmoves = _findAllMoves(CELL_COLOR.CELL_COLOR_BLACK);
        List<MoveDescription> lCurMoves = allmoves.moves; 
        List<LogicPosition> lOpponentlist = allmoves.opponentposlist; 
        int iNextDepth = depth + 1;
        // Walking the list backwards lets RemoveAt drop an illegal move without skipping the next
        // one.
        for(int i = lCurMoves.Count - 1; i >= 0; i--)
        {
            _makeMove(lCurMoves[i]);
            // The opponent positions were gathered before any move and are reused for every move
            // tried.
            bool bIsInCheck = CBoardStateController.isInCheck(CELL_COLOR.CELL_COLOR_BLACK, _aCurBoard, lOpponentlist);
            if(bIsInCheck)
            {
                _unMakeMove(lCurMoves[i]);
                lCurMoves.RemoveAt(i);
            }
            else
            {
                // initNewNode comes before the recursion and addNode after it, since the move's
                // score is known only once _mini returns.
                _oDecisionTree.initNewNode(iNextDepth);
                int value = _mini(iNextDepth);
                _oDecisionTree.addNode(depth, value, lCurMoves[i]);
                _unMakeMove(lCurMoves[i]);

                if (value > iBestScore)
                {
                    iBestScore = value;
                }
            }
        }
        return iBestScore;
    }
    /// <summary>
    /// White's turn in the minimax, minimising the score; with no legal moves INFINITE is returned.
    /// </summary>
    private int _mini(int depth)
    {
        if(depth == CModeMenu.s_iSearchDepth)
        {
            return _evaluateBoard();
        }
        int iBestScore = settings.INFINITE;
        AllMoves allmoves = _findAllMoves(CELL_COLOR.CELL_COLOR_WHITE);
        List<MoveDescription> lCurMoves = allmoves.moves; 
        List<LogicPosition> lOpponentlist = allmoves.opponentposlist;
        int iNextDepth = depth + 1;
        for(int i = lCurMoves.Count - 1; i >= 0; i--)
        {
            _makeMove(lCurMoves[i]);
            // Check is judged for white, the side that just moved, so moves leaving white in check
            // are discarded.
            bool bIsInCheck = CBoardStateController.isInCheck(CELL_COLOR.CELL_COLOR_WHITE, _aCurBoard, lOpponentlist);
            if(bIsInCheck)
            {
                _unMakeMove(lCurMoves[i]);
                lCurMoves.RemoveAt(i);
            }
            else
            {
                _oDecisionTree.initNewNode(iNextDepth);
                int value = _maxi(iNextDepth);
                _oDecisionTree.addNode(depth, value, lCurMoves[i]);
                _unMakeMove(lCurMoves[i]);
                if(value < iBestScore)
                {
                    iBestScore = value;
                }
            }
        }
        return iBestScore;
    }
}




/// <summary>
/// Pairs one side's candidate moves with the positions of the other side's pieces, as built by
/// _findAllMoves.
/// </summary>
public class AllMoves
{
    public List<MoveDescription> moves;
    public List<LogicPosition> opponentposlist;
    public AllMoves(List<MoveDescription> aAllMovesList, List<LogicPosition> aOpponentPosList)
    {
        moves = aAllMovesList;
        opponentposlist = aOpponentPosList;
    }
    
}

/// <summary>
/// Snapshots of the source and destination cells of one move; _unMakeMove restores both cells from
/// them.
/// </summary>
public class MoveDescription
{
    public CellRawInfo source;
    public CellRawInfo dest;

    public MoveDescription()
    {
    
    }

    public MoveDescription(CellRawInfo oSource, CellRawInfo oDest)
    {
        source = oSource;
        dest = oDest;
    }
}

/// <summary>
/// Raw cell data for the search. Board cells use the three-argument constructor, which leaves row
/// and col at 0, while move snapshots use the five-argument one.
/// </summary>
public class CellRawInfo
{
    public int row;
    public int col;
    public LogicPosition logicpos;
    public int color;
    public int type;
    /// <summary>
    /// Held by reference: _makeMove and _unMakeMove pass the same list on rather than copying it.
    /// </summary>
    public List<PieceHistory> history;

    public CellRawInfo(int row, int col, int color, int type, List<PieceHistory> history)
    {
        this.row = row;
        this.col = col;
        this.color = color;
        this.type = type;
        this.history = history;
    }
    public CellRawInfo(int color, int type, List<PieceHistory> history)
    {
        this.color = color;
        this.type = type;
        this.history = history;
    }
}
