/*
 * Unity component for one on-board piece: it loads its sprites, toggles a highlighted frame,
 * animates moves through iTween and records each completed move in its own history. init must run
 * before the other methods that use the sprites or history, because it creates them. move and
 * shift update the destination cell and history only in their iTween completion callbacks. move
 * also notifies CGame, while shift does not. disappear fades the piece out and then destroys its
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPiece: MonoBehaviour {
    
    private string _szColor;
    private string _szType;
    private List<PieceHistory> _aMovesHistory;

    private Sprite _oSpriteUnlit;
    private Sprite _oSpriteLit;

    void Start(){
        
    }

    /// <summary>
    /// Loads a texture named colour_type under sprites/pieces and cuts it into two halves. The left
    /// half becomes the normal sprite and the right half the lit one, both pivoted at (0.5, 0.3)
    /// with 100 pixels per unit. For a 200 by 100 texture, each sprite covers 100 by 100 pixels.
    /// </summary>
    public void init(Vector2 oSpacePos, string szColor, string szType, Transform oPiecesContainer){
        _szColor = szColor;
        _szType = szType;
        
        Texture2D oTextureSpriteSheet = Resources.Load ("sprites/pieces/"+_getSpriteName(szColor,szType), typeof(Texture2D)) as Texture2D;
        _oSpriteUnlit = Sprite.Create(oTextureSpriteSheet, new Rect(0, 0, oTextureSpriteSheet.width/2, oTextureSpriteSheet.height), new Vector2(0.5f, 0.3f), 100);
        _oSpriteLit = Sprite.Create(oTextureSpriteSheet, new Rect(oTextureSpriteSheet.width/2, 0, oTextureSpriteSheet.width/2, oTextureSpriteSheet.height), new Vector2(0.5f, 0.3f), 100);
        
        transform.GetComponent<SpriteRenderer>().sprite = _oSpriteUnlit;
        transform.SetParent(oPiecesContainer);
        transform.name = _getSpriteName(szColor,szType);
        transform.localPosition = new Vector3(oSpacePos.x,oSpacePos.y,0-0.01f);
        
        // History starts empty here; setHistory later replaces it with a copy of another list's
        // entries.
        _aMovesHistory = new List<PieceHistory>();
    }

    public void unload(){
        Destroy (gameObject);
    }

    /// <summary>
    /// Any colour other than the white string yields the black prefix, and a type matching no case
    /// yields the pawn name.
    /// </summary>
    private string _getSpriteName(string szColor,string szType){
        string szSpriteName = CConsts.COLOR_WHITE_STRING;
        if(szColor==CConsts.COLOR_WHITE_STRING){
            szSpriteName = CConsts.COLOR_WHITE_STRING;
        }else{
            szSpriteName = CConsts.COLOR_BLACK_STRING;
        }

        string szSpriteType = CConsts.TYPE_PAWN_STRING;
        switch(szType){
            case CConsts.TYPE_PAWN_STRING:
                szSpriteType = CConsts.TYPE_PAWN_STRING;
            break;
            
            case CConsts.TYPE_ROOK_STRING:
                szSpriteType = CConsts.TYPE_ROOK_STRING;
            break;
            
            case CConsts.TYPE_KNIGHT_STRING:
                szSpriteType = CConsts.TYPE_KNIGHT_STRING;
            break;
            
            case CConsts.TYPE_BISHOP_STRING:
                szSpriteType = CConsts.TYPE_BISHOP_STRING;
            break;
            
            case CConsts.TYPE_QUEEN_STRING:
                szSpriteType = CConsts.TYPE_QUEEN_STRING;
            break;
            
            case CConsts.TYPE_KING_STRING:
                szSpriteType = CConsts.TYPE_KING_STRING;
            break;
        }

        return (szSpriteName+"_"+szSpriteType); 

    }

    public string getType(){
        return _szType;
    }

    public string getColor(){
        return _szColor;
    }

    public void setPos(Vector2 oPos){
        transform.localPosition = oPos;
    }

    public Vector2 getPos(){
        return transform.localPosition;
    }

    public void setNewMoveInHistory(int iId,LogicPosition oLogicPosition,string szPieceType){
        _aMovesHistory.Add(new PieceHistory(iId,oLogicPosition,szPieceType));
    }

    /// <summary>
    /// Copies entries into a new list, so later additions here do not change the caller's list. The
    /// PieceHistory objects themselves are shared.
    /// </summary>
    public void setHistory(List<PieceHistory> aHistory){
        _aMovesHistory = new List<PieceHistory>();

        for(int i=0; i<aHistory.Count; i++){
            _aMovesHistory.Add(aHistory[i]);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<PieceHistory> getHistory(){
        return _aMovesHistory;
    }

    public void setActive(bool bVal){
        if(bVal){
            transform.GetComponent<SpriteRenderer>().sprite = _oSpriteLit;
        }else{
            transform.GetComponent<SpriteRenderer>().sprite = _oSpriteUnlit;
        }
    }

    public void move(CCell oDestinationCell){
        Vector3 oNewPos = new Vector3(oDestinationCell.getPos().x,oDestinationCell.getPos().y,transform.localPosition.z);
        
        // Knights take a separate path with a scale pulse and no per-frame depth callback. Only
        // pawn moves reset the stall counter before the tween starts.
        if(_szType==CConsts.TYPE_KNIGHT_STRING){
            _moveKnight(oDestinationCell);
            return;
        }
        
        if(_szType==CConsts.TYPE_PAWN_STRING){
            CBoardStateController.resetStall();
        }

        // When the tween ends, _finishMove runs on this object with the destination cell. During
        // the tween, CGame's setPieceDepth is called on every update.
        iTween.MoveTo (gameObject, iTween.Hash("position",oNewPos, "time",settings.TIME_PIECE_MOVE,"islocal",true,"easetype","easeOutCubic","oncomplete","_finishMove","oncompleteparams",oDestinationCell,"oncompletetarget",gameObject,"onupdateTarget",CGame.s_oGame.gameObject,"onupdate","setPieceDepth"));
    }

    private void _moveKnight(CCell oDestinationCell){

        // Scales up to 1.3 over 0.4 s, then back to 1 over 0.6 s starting at 0.4 s, so the pulse
        // lasts 1 s regardless of TIME_PIECE_MOVE.
        Vector3 oNewScaleUp = new Vector3(1.3f,1.3f,1.3f);
        iTween.ScaleTo (gameObject, iTween.Hash("scale",oNewScaleUp, "time",0.4,"islocal",true,"easetype","easeOutCubic"));

        Vector3 oNewScaleDown = new Vector3(1f,1f,1f);
        iTween.ScaleTo (gameObject, iTween.Hash("scale",oNewScaleDown,"delay", 0.4f, "time",0.6,"islocal",true,"easetype","linear"));

        Vector3 oNewPos = new Vector3(oDestinationCell.getPos().x,oDestinationCell.getPos().y,0-1f);
        iTween.MoveTo (gameObject, iTween.Hash("position",oNewPos, "time",settings.TIME_PIECE_MOVE,"islocal",true,"easetype","easeOutCubic","oncomplete","_finishMove","oncompleteparams",oDestinationCell,"oncompletetarget",gameObject));
    }

    /// <summary>
    /// The cell takes the piece before CGame.onFinishMove runs, and the history entry is appended
    /// afterwards with a new ID from getNewHistoryID.
    /// </summary>
    private void _finishMove(CCell oDestinationCell){
        CBoardStateController.increaseStallCount();
        oDestinationCell.setPiece(this);
        CGame.s_oGame.onFinishMove();
        setNewMoveInHistory(CGame.s_oGame.getNewHistoryID(),oDestinationCell.getLogicPos(),_szType);

    }

    /// <summary>
    /// Relocates the piece without calling onFinishMove or touching the stall counter; the history
    /// entry is still appended when the tween ends.
    /// </summary>
    public void shift(CCell oDestinationCell){
        Vector3 oNewPos = new Vector3(oDestinationCell.getPos().x,oDestinationCell.getPos().y,transform.localPosition.z);
        iTween.MoveTo (gameObject, iTween.Hash("position",oNewPos, "time",settings.TIME_PIECE_MOVE,"islocal",true,"easetype","easeOutCubic","oncomplete","_finishShift","oncompleteparams",oDestinationCell,"oncompletetarget",gameObject));
    }

    private void _finishShift(CCell oDestinationCell){
        oDestinationCell.setPiece(this);
        setNewMoveInHistory(CGame.s_oGame.getNewHistoryID(),oDestinationCell.getLogicPos(),_szType);
    }

    public void disappear(){
        iTween.FadeTo (gameObject, iTween.Hash("alpha",0, "time",1f,"islocal",true,"easetype","easeOutCubic","oncomplete","_finishDisappear","oncompletetarget",gameObject));
    }

    /// <summary>
    /// Resets the stall counter when a faded piece is removed.
    /// </summary>
    private void _finishDisappear(){
        CBoardStateController.resetStall();
        Destroy(gameObject);
    }

}
