/*
 * Start lays out a square grid of CCell objects, places both armies and creates the move
 * controllers. A turn runs from cellClicked, which selects a piece and highlights its legal
 * targets, to _movePiece, which moves any castling rook or en-passant pawn and then slides the
 * piece. The cell reports the landing through onFinishMove, and the next Update runs
 * _onMoveCompleted for promotion and then _endTurn, which switches player and looks for check,
 * mate or stalemate. _iPlayerState gates the flow: taps are ignored while MOVING, and the
 * computer's search is started and polled only in WAIT.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene: builds the board, takes the players' taps, moves the pieces by the rules of
/// CMovesController and CBoardStateController, runs both clocks and ends the game. In game type 1
/// the computer (CAI) plays black.
/// </summary>
public class CGame : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach the running game through it from their Start
	/// onwards.
	/// </summary>
	public static CGame s_oGame;

	private CCell[,] _aCells;
	private Transform _oBoardContainer;
	private Transform _oPiecesContainer;
	private GameObject _oThinking;

	private string _szCurPlayer;
	private int _iPlayerState;
	/// <summary>
	/// Counter behind getNewHistoryID; it is incremented before it is returned, so the first piece
	/// created gets 1.
	/// </summary>
	private int _iHistoryID;
	private bool _bPause;
	private bool _bEnd;
	private bool _bCheck;
	/// <summary>
	/// Set by onFinishMove and cleared by the next Update, which then judges the move.
	/// </summary>
	private bool _bMoveFinished;

	private CCell _oSelectedCell;
	/// <summary>
	/// The king cell currently marked as threatened; _movePiece clears the mark and the check
	/// message before the next move.
	/// </summary>
	private CCell _oThreatCell;
	private CMessage _oCheckMessage;

	/// <summary>
	/// Seconds each side has spent on move, counting the computer's thinking and the slide
	/// animation; both clocks stop while paused or after the end.
	/// </summary>
	private float _fWhiteTime;
	private float _fBlackTime;

	/// <summary>
	/// Non-null only while a search is running; it is set back to null once its move is taken, so
	/// the next computer turn starts a new search.
	/// </summary>
	private CAI _oAI;
	private float _fAIThinkingTime;
	/// <summary>
	/// A random minimum delay: the computer's move is played only after this time, even if the
	/// search finishes sooner.
	/// </summary>
	private float _fAIMinThinkingTime;

	private void Awake(){
		s_oGame = this;
	}

	private void Start(){
		_oBoardContainer = transform.Find("Board");
		_oPiecesContainer = transform.Find("Pieces");
		_oThinking = transform.Find("Thinking").gameObject;

		// Row 0 is the top of the board; the cells are centred on the board container.
		_aCells = new CCell[settings.NUM_CELL, settings.NUM_CELL];
		// Half the grid's span between cell centres; e.g. with 8 cells of length 1 it is 3.5, so
		// column 0 sits at x = -3.5, column 7 at x = 3.5, and row 0 at y = 3.5.
		float fEdge = (settings.NUM_CELL - 1) * settings.CELL_LENGTH / 2;
		for(int i=0; i<settings.NUM_CELL; i++){
			for(int j=0; j<settings.NUM_CELL; j++){
				GameObject oCell = Instantiate(Resources.Load("prefab/Cell", typeof(GameObject))) as GameObject;
				_aCells[i,j] = oCell.GetComponent<CCell>();
				// x grows with the column and y falls as the row grows, so row 0 is the top row,
				// where black starts.
				_aCells[i,j].init(new Vector2(-fEdge + j*settings.CELL_LENGTH, fEdge - i*settings.CELL_LENGTH), new LogicPosition(i,j), _oBoardContainer, _oPiecesContainer);
			}
		}

		// Columns A to H; the queen is at index 3 (column D) and the king at index 4, as the
		// castling columns in _movePiece expect.
		string[] aBackRow = {settings.ROOK, settings.KNIGHT, settings.BISHOP, settings.QUEEN, settings.KING, settings.BISHOP, settings.KNIGHT, settings.ROOK};
		for(int j=0; j<settings.NUM_CELL; j++){
			_aCells[0,j].createPiece(getNewHistoryID(), settings.BLACK, aBackRow[j]);
			_aCells[1,j].createPiece(getNewHistoryID(), settings.BLACK, settings.PAWN);
			_aCells[6,j].createPiece(getNewHistoryID(), settings.WHITE, settings.PAWN);
			_aCells[7,j].createPiece(getNewHistoryID(), settings.WHITE, aBackRow[j]);
		}
		// Orders the depth of the new pieces once, before any move runs.
		setPieceDepth();

		// The instance is not kept here; _selectPiece reaches the move controller through
		// CMovesController.s_oMovesController.
		new CMovesController(_aCells);
		new CMovesControllerFaster(_aCells);
		CBoardStateController.resetStall();

		_szCurPlayer = settings.WHITE;
		_iPlayerState = settings.PLAYER_STATE_WAIT;

		CAchievementsManager.s_oAchievementsManager.checkAchievements(settings.ACHIEVEMENTS_ID_WELCOME);
	}

	private void Update(){
		if(_bPause || _bEnd){
			return;
		}

		if(_szCurPlayer == settings.WHITE){
			_fWhiteTime += Time.deltaTime;
		}else{
			_fBlackTime += Time.deltaTime;
		}

		// The move is judged a frame after the piece lands, once every piece of the move (the
		// castling rook, an eaten piece) has settled and the piece's history holds the move.
		if(_bMoveFinished){
			_bMoveFinished = false;
			_onMoveCompleted();
		}else if(_iPlayerState == settings.PLAYER_STATE_WAIT && _isComputerTurn()){
			_updateAI();
		}
	}

	private bool _isComputerTurn(){
		return CMain.s_iGameType == settings.MODE_COMPUTER && _szCurPlayer == settings.BLACK;
	}

	private void _updateAI(){
		// The first call starts the search and returns; later calls advance the thinking time and
		// poll the search.
		if(_oAI == null){
			_oThinking.SetActive(true);
			_fAIThinkingTime = 0;
			_fAIMinThinkingTime = Random.Range(settings.MIN_AI_THINKING, settings.MAX_AI_THINKING);
			_oAI = new CAI();
			_oAI.Start();
			return;
		}

		_fAIThinkingTime += Time.deltaTime;
		// The && means the search is not polled until the minimum delay has passed.
		if(_fAIThinkingTime >= _fAIMinThinkingTime && _oAI.Update()){
			MoveDescription oMove = _oAI.getMove();
			_oAI = null;
			_oThinking.SetActive(false);
			// The computer's move goes through the same _movePiece as a tap, so castling, en
			// passant and captures are handled the same way.
			_movePiece(_aCells[oMove.source.row, oMove.source.col], _aCells[oMove.dest.row, oMove.dest.col]);
		}
	}

	public void cellClicked(LogicPosition oLogicPos){
		// Taps are ignored while paused, after the end, during a move and on the computer's turn.
		if(_bPause || _bEnd || _iPlayerState == settings.PLAYER_STATE_MOVING || _isComputerTurn()){
			return;
		}

		CCell oCell = _aCells[oLogicPos.row, oLogicPos.col];
		// A tap on a highlighted cell moves the selected piece there; any other tap clears the
		// selection and selects the tapped piece if it belongs to the player on move.
		if(_iPlayerState == settings.PLAYER_STATE_SELECTED && oCell.isHighlight()){
			_movePiece(_oSelectedCell, oCell);
			return;
		}

		_clearSelection();
		if(oCell.getColor() == _szCurPlayer){
			_selectPiece(oCell);
		}
	}

	/// <summary>
	/// Lights the piece and highlights each target that does not leave its own king in check.
	/// </summary>
	private void _selectPiece(CCell oCell){
		_oSelectedCell = oCell;
		_iPlayerState = settings.PLAYER_STATE_SELECTED;
		oCell.setActive(true);

		LogicPosition oPos = oCell.getLogicPos();
		// Each candidate is played on a fresh copy of the board and is kept only if the player's
		// own king has no checks afterwards, so a pinned piece gets no highlights.
		List<LogicPosition> aMoves = CMovesController.s_oMovesController.getMovesList(oPos.row, oPos.col, _aCells);
		for(int i=0; i<aMoves.Count; i++){
			CCopiedCell[,] aCopiedBoard = CBoardStateController.copyBoard(_aCells);
			CBoardStateController.moveCopiedPiece(aCopiedBoard, oPos.row, oPos.col, aMoves[i].row, aMoves[i].col);
			if(CBoardStateController.findAllChecks(_szCurPlayer, aCopiedBoard).Count == 0){
				_aCells[aMoves[i].row, aMoves[i].col].highlight(true);
			}
		}
	}

	private void _clearSelection(){
		if(_oSelectedCell != null){
			_oSelectedCell.setActive(false);
			_oSelectedCell = null;
		}
		for(int i=0; i<settings.NUM_CELL; i++){
			for(int j=0; j<settings.NUM_CELL; j++){
				_aCells[i,j].highlight(false);
			}
		}
		// Back to WAIT; _movePiece calls this first and then sets MOVING.
		_iPlayerState = settings.PLAYER_STATE_WAIT;
	}

	private void _movePiece(CCell oSourceCell, CCell oDestCell){
		_clearSelection();
		if(_oThreatCell != null){
			_oThreatCell.threat(false);
			_oThreatCell = null;
			_oCheckMessage.removeAnimated();
		}
		_iPlayerState = settings.PLAYER_STATE_MOVING;

		LogicPosition oSource = oSourceCell.getLogicPos();
		LogicPosition oDest = oDestCell.getLogicPos();
		// Asked before anything moves, since it reads the board as it stands. For castling the
		// rook moves from column H to column 5 (F), or from column A to column D. The en-passant
		// victim sits on the source row in the destination column: a pawn moving from row 3,
		// column 4 to row 2, column 5 removes the pawn at row 3, column 5.
		switch(CBoardStateController.getSpecialMoves(oSource.row, oSource.col, oDest.row, oDest.col, _aCells)){
			case settings.BOARD_SPECIAL_CASTLING_RIGHT:
				_aCells[oSource.row, CConsts.COL_H].shift(_aCells[oSource.row, 5]);
				break;
			case settings.BOARD_SPECIAL_CASTLING_LEFT:
				_aCells[oSource.row, CConsts.COL_A].shift(_aCells[oSource.row, CConsts.COL_D]);
				break;
			case settings.BOARD_SPECIAL_ENPASSANT:
				_aCells[oSource.row, oDest.col].eatUp();
				// The cell is emptied as well, so the captured pawn no longer counts on the board.
				_aCells[oSource.row, oDest.col].setPiece(null);
				break;
		}

		if(oDestCell.getColor() != null){
			oDestCell.eatUp();
		}
		// The slide animates; landing is reported back through onFinishMove.
		oSourceCell.move(oDestCell);
	}

	/// <summary>
	/// Sent each frame by the sliding piece's tween: pieces lower on the board draw in front.
	/// </summary>
	public void setPieceDepth(){
		for(int i=0; i<_oPiecesContainer.childCount; i++){
			Transform oPiece = _oPiecesContainer.GetChild(i);
			// z = y/100 - 0.1, so a lower piece gets a smaller z: y = -3.5 gives -0.135 and y =
			// 3.5 gives -0.065.
			oPiece.localPosition = new Vector3(oPiece.localPosition.x, oPiece.localPosition.y, oPiece.localPosition.y/100 - 0.1f);
		}
	}

	public void onFinishMove(){
		_bMoveFinished = true;
	}

	private void _onMoveCompleted(){
		LogicPosition oPawnPos = CBoardStateController.checkPromotion(_aCells);
		if(oPawnPos == null){
			_endTurn();
		}else if(_isComputerTurn()){
			// The computer always promotes to a queen and ends its turn at once.
			changePiece(settings.QUEEN, oPawnPos);
			_endTurn();
		}else{
			// The state stays MOVING until onExitPromoPanel ends the turn, so taps are ignored
			// while the panel is open.
			GameObject oPromoPanel = Instantiate(Resources.Load("prefab/PromoPanel")) as GameObject;
			oPromoPanel.GetComponent<CPromoPanel>().init(_szCurPlayer, oPawnPos);
		}
	}

	public void changePiece(string szType, LogicPosition oLogicPos){
		// _szCurPlayer still holds the player who moved, because _endTurn has not switched yet.
		_aCells[oLogicPos.row, oLogicPos.col].changePiece(_szCurPlayer, szType);
	}

	public void onExitPromoPanel(){
		_endTurn();
	}

	private void _endTurn(){
		// The player is switched first, so all the tests below are made for the player now on
		// move.
		_szCurPlayer = CBoardStateController.getOtherOpponent(_szCurPlayer);
		// The flag is set before getState, since castling moves are generated only out of check.
		_bCheck = CBoardStateController.findAllChecks(_szCurPlayer, _aCells).Count > 0;

		switch(CBoardStateController.getState(_szCurPlayer, _aCells)){
			case settings.BOARD_STATE_CHECKMATE:
				// Mate of the player to move means the player who just moved has won.
				_gameOver(CBoardStateController.getOtherOpponent(_szCurPlayer));
				return;
			case settings.BOARD_STATE_STALEMATE:
				_gameOver(settings.DRAW);
				return;
			case settings.BOARD_STATE_CHECK:
				_showCheck();
				break;
		}
		// Check and ordinary positions both fall through to here, so play goes on.
		_iPlayerState = settings.PLAYER_STATE_WAIT;
	}

	private void _showCheck(){
		for(int i=0; i<settings.NUM_CELL; i++){
			for(int j=0; j<settings.NUM_CELL; j++){
				if(_aCells[i,j].getType() == settings.KING && _aCells[i,j].getColor() == _szCurPlayer){
					_oThreatCell = _aCells[i,j];
				}
			}
		}
		_oThreatCell.threat(true);

		GameObject oMessage = Instantiate(Resources.Load("prefab/Message")) as GameObject;
		_oCheckMessage = oMessage.GetComponent<CMessage>();
		_oCheckMessage.init(_szCurPlayer, CLang.TEXT_CHECK);
	}

	private void _gameOver(string szWinner){
		// Stops Update, so both clocks and any further turns end.
		_bEnd = true;

		// Achievements are checked only when white wins; a draw passes settings.DRAW.
		if(szWinner == settings.WHITE){
			CAchievementsManager oAchievements = CAchievementsManager.s_oAchievementsManager;
			oAchievements.checkAchievements(settings.ACHIEVEMENTS_ID_BEGINNER);
			oAchievements.checkAchievements(settings.ACHIEVEMENTS_ID_INTERMEDIATE);
			oAchievements.checkAchievements(settings.ACHIEVEMENTS_ID_ADVANCED);
			oAchievements.checkAchievements(settings.ACHIEVEMENTS_ID_MASTER);
			oAchievements.checkAchievements(settings.ACHIEVEMENTS_ID_FAST, _fWhiteTime);
		}

		GameObject oEndPanel = Instantiate(Resources.Load("prefab/EndPanel")) as GameObject;
		oEndPanel.GetComponent<CEndPanel>().init(szWinner, _fBlackTime, _fWhiteTime, _getScore(_fBlackTime), _getScore(_fWhiteTime));
	}

	private float _getScore(float fTime){
		// The score falls linearly and is clamped at 0; e.g. with a start of 1000 and 2 per
		// second, 300 s gives 400 and 600 s gives 0.
		float fScore = settings.START_SCORE - settings.SCORE_DECREASE_PER_SECOND*fTime;
		if(fScore < 0){
			fScore = 0;
		}
		return fScore;
	}

	public int getNewHistoryID(){
		_iHistoryID++;
		return _iHistoryID;
	}

	public int getHistoryID(){
		return _iHistoryID;
	}

	public CCell[,] getCells(){
		return _aCells;
	}

	public bool isCheck(){
		return _bCheck;
	}

	public void pauseGame(bool bVal){
		// While true, Update returns at once, so the clocks stop and the computer's search is not
		// polled.
		_bPause = bVal;
	}

	public void onExit(){
		CMain.s_oMain.gotoMenu();
	}
}
