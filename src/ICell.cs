/*
 * Exposes a cell's piece type and color strings, its PieceHistory list and its LogicPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICell
{
	string getType();
	string getColor();
	List<PieceHistory> getPieceHistory();
	LogicPosition getLogicPos();
}
