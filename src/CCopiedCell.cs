/*
 * A plain data snapshot of a board square used for trial moves. It keeps colour, type, row, column
 * and its own history list, so changes to it do not reach the CCell it came from.
 */
using System.Collections.Generic;

public class CCopiedCell : ICell
{
	private string _szColor;

	private string _szType;

	private List<PieceHistory> _aHistory;

	private int _iRow;

	private int _iCol;

	public CCopiedCell(CCell oCell)
	{
		_szColor = oCell.getColor();
		_szType = oCell.getType();
		_iRow = oCell.getLogicPos().row;
		_iCol = oCell.getLogicPos().col;
		List<PieceHistory> pieceHistory = oCell.getPieceHistory();
		// A fresh list holding the same entries, so adding to it does not change the source
		// piece's history list.
		_aHistory = new List<PieceHistory>();
		for (int i = 0; i < pieceHistory.Count; i++) {
			_aHistory.Add(pieceHistory[i]);
		}
	}

	public void setCell(string szColor, string szType, int iRow, int iCol, List<PieceHistory> aHistory)
	{
		_szColor = szColor;
		_szType = szType;
		_iRow = iRow;
		_iCol = iCol;
		for (int i = 0; i < aHistory.Count; i++) {
			_aHistory.Add(aHistory[i]);
		}
	}

	public void setColor(string szValue)
	{
		_szColor = szValue;
	}

	public void setType(string szValue)
	{
		_szType = szValue;
	}

	public string getColor()
	{
		return _szColor;
	}

	public string getType()
	{
		return _szType;
	}

	public LogicPosition getLogicPos()
	{
		// Returns a new LogicPosition on each call, so callers cannot move this cell through the
		// returned object.
		return new LogicPosition(_iRow, _iCol);
	}

	public List<PieceHistory> getPieceHistory()
	{
		return _aHistory;
	}
}
