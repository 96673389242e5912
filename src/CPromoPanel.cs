/*
 * Shows a promotion picker. Awake caches the child objects, and init loads the current player's
 * bishop, rook, knight and queen sprites onto four buttons and slides the panel in. Choosing a
 * button tells CGame which type to place at the stored pawn position, then exitScene slides the
 * panel out. The tween's completion calls unload, which destroys the panel and notifies CGame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CPromoPanel : MonoBehaviour {
	
	private GameObject _oBlockPanel;
	private GameObject _oBlackScreen;
	
	private Transform  _oGeneralPanel;
	private Text 	   _oTextTitle;

	
	private CGfxButton[] _aPieceButton;

	private Vector3 _pGeneralPanelPos;
	
	private LogicPosition _oPawnPos;
	
	void Awake(){
		_oGeneralPanel = transform.Find("general_panel");
		// The y value of 24 is the starting height from which startScene and returnScene drop the
		// panel to 9.6.
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x,24f,_oGeneralPanel.localPosition.z);

		_oBlackScreen = transform.Find("blackscreen").gameObject;
		
		_oTextTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
		_oTextTitle.text = CLang.TEXT_PROMOTION;
		teldeno_utils.setTextProps(_oTextTitle,"fonts/ARLRDBD","FFFFFFFF","000000FF");

		_oBlockPanel = transform.Find("blockpanel").gameObject;
		
		
	}
	
	public void init(string szCurPlayer,LogicPosition oPawnPos){

		// In human-versus-human mode the panel is rotated 180 degrees for black.
		if(szCurPlayer==CConsts.COLOR_BLACK_STRING && CMain.s_iGameType==settings.MODE_HUMAN){
			_oGeneralPanel.localEulerAngles = new Vector3(0f,0f,180f);
		}


		startScene();
		
		List<string> aList = new List<string>();
		aList.Add(CConsts.TYPE_BISHOP_STRING);
		aList.Add(CConsts.TYPE_ROOK_STRING);
		aList.Add(CConsts.TYPE_KNIGHT_STRING);
		aList.Add(CConsts.TYPE_QUEEN_STRING);
		
		_oPawnPos = oPawnPos;
		
		float WIDTH_GFX = 4f;

		_aPieceButton = new CGfxButton[4];
		for(int i=0; i<aList.Count; i++){
			Texture2D oPieceTexture = Resources.Load ("sprites/pieces/"+szCurPlayer+"_"+aList[i], typeof(Texture2D)) as Texture2D;
			Sprite oSpriteUnlit = Sprite.Create(oPieceTexture, new Rect(0, 0, oPieceTexture.width/2, oPieceTexture.height), new Vector2(0.5f, 0.3f), 100);
			
			Transform tGfx =  _oGeneralPanel.Find("PieceContainer").Find(aList[i]);
			tGfx.GetComponent<SpriteRenderer>().sprite = oSpriteUnlit;
			tGfx.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE,_onPieceSelected,aList[i]);
			
			// Spreads the buttons evenly over WIDTH_GFX: with four items the x offsets are -2,
			// -0.67, 0.67 and 2.
			tGfx.localPosition = new Vector3(-WIDTH_GFX/2 + i*(WIDTH_GFX/(aList.Count-1)),tGfx.localPosition.y,tGfx.localPosition.z); 
		}

	}
	
	public void unload(){
		Destroy(gameObject);
		CGame.s_oGame.onExitPromoPanel();
	}
	
	
	public void startScene(){
		_oBlockPanel.SetActive(false);
		
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",0.7f,"time",0.5f,"onupdate","_fadeUpdate"));


		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y",9.6f, "time",1f,"islocal",true,"easetype","easeOutBounce"));
	}
	
	
	public void exitScene(){

		_oBlockPanel.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from",0.7f,"to",0f,"time",0.5f,"onupdate","_fadeUpdate"));
		
		// unload is invoked on this GameObject once the panel reaches y -6.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y",-6f,"time",0.5f,"islocal",true,"easetype","easeInBack","oncomplete","unload","oncompletetarget",gameObject));
	}
	
	public void returnScene(){

		_oBlockPanel.SetActive(false);
		
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y",9.6f, "time",0.5f,"islocal",true,"easetype","easeInQuart"));
	}
	

	
	//----- UPDATERS ----//
	private void _fadeUpdate(float iValue){
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,iValue);
	}
	
	//------ EVENTS --------//
	private void _onExit(object[] aParam){
		exitScene();
	}
	
	private void _onPieceSelected(object[] aParam){
		// aParam[0] is the type string registered with this button in init.
		string szType = (string)aParam[0];
		CGame.s_oGame.changePiece(szType,_oPawnPos);
		_onExit(null);
	}
	

}
