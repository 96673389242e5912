using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One board square. Holds at most one piece and forwards clicks to the game.
/// </summary>
public class CCell : MonoBehaviour, ICell
{
	private BoxCollider2D _oClickArea;

	private LogicPosition _oLogicPos;

	private Vector2 _oSpacePos;

	private GameObject _oThreat;

	private GameObject _oHighlight;

	private Transform _oPiecesContainer;

	private CPiece _oPiece;

	private void Start()
	{
		_oClickArea = GetComponent<BoxCollider2D>();
		// Slightly larger than one unit so neighbouring cells leave no gaps between click areas.
		_oClickArea.size = new Vector2(1.01875f, 1.01875f);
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
		// Small negative z places the cell in front of the board container.
		base.transform.localPosition = new Vector3(_oSpacePos.x, _oSpacePos.y, -0.01f);
		_oPiece = null;
	}

	private void OnMouseOver()
	{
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
		_oClickArea.enabled = bVal;
	}

	/// <summary>
	/// Replaces the piece, used for promotion, keeping its move history and appending the new type
	/// as a fresh entry. Requires a piece to be present.
	/// </summary>
	public void changePiece(string szColor, string szType)
	{
		List<PieceHistory> history = _oPiece.getHistory();
		_oPiece.unload();
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("prefab/Piece", typeof(GameObject)) as GameObject);
		_oPiece = gameObject.GetComponent<CPiece>();
		_oPiece.init(_oSpacePos, szColor, szType, _oPiecesContainer);
		_oPiece.setHistory(history);
		_oPiece.setNewMoveInHistory(CGame.s_oGame.getNewHistoryID(), _oLogicPos, szType);
	}

	public void createPiece(int iId, string szColor, string szType)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("prefab/Piece", typeof(GameObject)) as GameObject);
		_oPiece = gameObject.GetComponent<CPiece>();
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
	/// Integer codes used by the fast move logic: pawn 0 to king 5, -1 for empty or unknown.
	/// </summary>
	public int getTypeInt()
	{
		if (_oPiece != null) {
			int result;
			switch (_oPiece.getType()) {
				case "pawn":
					result = 0;
					break;
				case "rook":
					result = 1;
					break;
				case "knight":
					result = 2;
					break;
				case "bishop":
					result = 3;
					break;
				case "queen":
					result = 4;
					break;
				case "king":
					result = 5;
					break;
				default:
					result = -1;
					break;
			}
			return result;
		}
		return -1;
	}

	/// <summary>
	/// 0 white, 1 for any other colour, -1 when empty.
	/// </summary>
	public int getColorInt()
	{
		if (_oPiece != null) {
			int result;
			if (_oPiece.getColor() == "white") {
				result = 0;
			} else {
				result = 1;
			}
			return result;
		}
		return -1;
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

	/// <summary>
	/// The cell gives up its piece; the destination must take ownership, as this cell is cleared
	/// immediately.
	/// </summary>
	public void move(CCell oDestCell)
	{
		_oPiece.move(oDestCell);
		_oPiece = null;
	}

	public void shift(CCell oDestCell)
	{
		_oPiece.shift(oDestCell);
		_oPiece = null;
	}

	public void eatUp()
	{
		_oPiece.disappear();
	}
}
