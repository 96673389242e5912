/*
 * Pairs one piece's reachable positions with the cell holding it, so findAllChecks can report
 * which piece attacks the king.
 */
using System.Collections.Generic;

public class MovesList
{
	public List<LogicPosition> list;

	public ICell piece;

	public MovesList(List<LogicPosition> aMoveList, ICell oCell)
	{
		list = aMoveList;
		piece = oCell;
	}
}
