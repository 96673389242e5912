/*
 * A Unity board square that owns the on-screen piece standing on it. It forwards left clicks to
 * CGame with its logical position and shows threat and highlight markers from its named children.
 * It implements ICell, so CBoardStateController can read its colour, type, position and history,
 * and CCopiedCell can snapshot it for trial moves. A null _oPiece means an empty square, and the
 * getters then return null, PIECE_EMPTY, CELL_COLOR_NONE or an empty list. move and shift hand the
 * piece over and clear this cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CCell : MonoBehaviour, ICell
{
	private BoxCollider2D _oClickArea;

	private LogicPosition _oLogicPos;

	private Vector2 _oSpacePos;

	private GameObject _oThreat;

	private GameObject _oHighlight;

	private Transform _oPiecesContainer;

	/// <summary>
	/// Null means the square is empty, and the getters check for this before reading the piece.
	/// </summary>
	private CPiece _oPiece;

	private void Start()
	{
		_oClickArea = GetComponent<BoxCollider2D>();
		// One cell length a side, so neighbouring cells leave no gaps between click areas.
		_oClickArea.size = new Vector2(settings.CELL_LENGTH, settings.CELL_LENGTH);
		// The cell prefab must contain children named "threat" and "highlight".
		_oThreat = base.transform.Find("threat").gameObject;
		_oHighlight = base.transform.Find("highlight").gameObject;
	}

	public void init(Vector2 oSpacePos, LogicPosition oLogicPos, Transform oBoardContainer, Transform oPiecesContainer)
	{
		_oSpacePos = oSpacePos;
		_oLogicPos = oLogicPos;
		_oPiecesContainer = oPiecesContainer;
		base.transform.SetParent(oBoardContainer);
		base.name = "Cell_" + oLogicPos.row + "_" + oLogicPos.col;
		base.transform.localPosition = new Vector3(_oSpacePos.x, _oSpacePos.y, -0.01f);
		_oPiece = null;
	}

	private void OnMouseOver()
	{
		// OnMouseOver runs every frame while the pointer is over the collider, so
		// GetMouseButtonDown limits the action to the frame in which the button is pressed.
		if (Input.GetMouseButtonDown(0)) {
			_onCellClick();
		}
	}

	private void _onCellClick()
	{
		CGame.s_oGame.cellClicked(_oLogicPos);
	}

	public void setClickableArea(bool bVal)
	{
		// Disabling the collider stops OnMouseOver, so the cell stops reacting to clicks.
		_oClickArea.enabled = bVal;
	}

	public void changePiece(string szColor, string szType)
	{
		// The current piece is replaced by a new instance of the Piece prefab with a new type and
		// colour. The old history is carried over and an entry with a fresh ID from CGame is
		// added. A piece must already be present.
		List<PieceHistory> aHistory = _oPiece.getHistory();
		_oPiece.unload();
		GameObject oPiece = UnityEngine.Object.Instantiate(Resources.Load("prefab/Piece", typeof(GameObject)) as GameObject);
		_oPiece = oPiece.GetComponent<CPiece>();
		_oPiece.init(_oSpacePos, szColor, szType, _oPiecesContainer);
		_oPiece.setHistory(aHistory);
		_oPiece.setNewMoveInHistory(CGame.s_oGame.getNewHistoryID(), _oLogicPos, szType);
	}

	public void createPiece(int iId, string szColor, string szType)
	{
		GameObject oPiece = UnityEngine.Object.Instantiate(Resources.Load("prefab/Piece", typeof(GameObject)) as GameObject);
		_oPiece = oPiece.GetComponent<CPiece>();
		_oPiece.init(_oSpacePos, szColor, szType, _oPiecesContainer);
		_oPiece.setNewMoveInHistory(iId, _oLogicPos, szType);
	}

	public void setPiece(CPiece oPiece)
	{
		_oPiece = oPiece;
	}

	public string getType()
	{
		if (_oPiece != null) {
			return _oPiece.getType();
		}
		return null;
	}

	public string getColor()
	{
		if (_oPiece != null) {
			return _oPiece.getColor();
		}
		return null;
	}

	/// <summary>
	/// Maps the type name to CConsts codes for the int-based move code. An unknown name and an
	/// empty cell both give PIECE_EMPTY.
	/// </summary>
	public int getTypeInt()
	{
		if (_oPiece != null) {
			switch (_oPiece.getType()) {
				case "pawn":
					return CConsts.TYPE_PAWN;
				case "rook":
					return CConsts.TYPE_ROOK;
				case "knight":
					return CConsts.TYPE_KNIGHT;
				case "bishop":
					return CConsts.TYPE_BISHOP;
				case "queen":
					return CConsts.TYPE_QUEEN;
				case "king":
					return CConsts.TYPE_KING;
				default:
					return PIECE_TYPE.PIECE_EMPTY;
			}
		}
		return PIECE_TYPE.PIECE_EMPTY;
	}

	public int getColorInt()
	{
		if (_oPiece != null) {
			// Any colour other than "white" counts as black.
			if (_oPiece.getColor() == "white") {
				return CConsts.COLOR_WHITE;
			}
			return CConsts.COLOR_BLACK;
		}
		return CELL_COLOR.CELL_COLOR_NONE;
	}

	public List<PieceHistory> getPieceHistory()
	{
		if (_oPiece != null) {
			return _oPiece.getHistory();
		}
		return new List<PieceHistory>();
	}

	public void threat(bool bVal)
	{
		_oThreat.SetActive(bVal);
	}

	public void highlight(bool bVal)
	{
		_oHighlight.SetActive(bVal);
	}

	public bool isHighlight()
	{
		return _oHighlight.activeSelf;
	}

	public void setActive(bool bVal)
	{
		if (_oPiece != null) {
			_oPiece.setActive(bVal);
		}
	}

	public void setVisible(bool bVal)
	{
		base.gameObject.SetActive(bVal);
	}

	public Vector2 getPos()
	{
		return _oSpacePos;
	}

	public LogicPosition getLogicPos()
	{
		return _oLogicPos;
	}

	public void move(CCell oDestCell)
	{
		_oPiece.move(oDestCell);
		// After the handover this cell reads as empty.
		_oPiece = null;
	}

	public void shift(CCell oDestCell)
	{
		_oPiece.shift(oDestCell);
		_oPiece = null;
	}

	public void eatUp()
	{
		// _oPiece stays set, so the cell still reports the piece until setPiece or move replaces
		// it.
		_oPiece.disappear();
	}
}
