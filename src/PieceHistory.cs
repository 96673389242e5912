/*
 * Records one history entry for a piece: an ID, the position reached and the piece type.
 */
using UnityEngine;

public class PieceHistory{

    public int id;
    public LogicPosition oLogicPos;
    public string szPieceType = string.Empty;

    public PieceHistory(int iId,LogicPosition oLogicPos,string szPieceType){
        this.id = iId;
        this.oLogicPos = oLogicPos;
        this.szPieceType = szPieceType;
    }
}
