/*
 * A modal yes/no dialog for leaving a game. Awake pauses the running game if there is one, fills
 * in the exit texts and wires both buttons. startScene fades a black overlay up to 0.7 alpha and
 * bounces the panel in. Both buttons fade the overlay out, slide the panel away and destroy the
 * object when the tween ends. setExplText, setConfirmBut and setNegateBut must be called after
 * Awake. Confirm leaves the game paused, while negate unpauses it before running its optional
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CConfirmPanel : MonoBehaviour
{
	public delegate void ActionWithParam(params object[] aParam);

	private ActionWithParam _oCbConfirm;

	private ActionWithParam _oCbNegate;

	private Transform _oNegateBut;

	private Transform _oConfirmBut;

	private Transform _oGeneralPanel;
    private GameObject _oBlackScreen;
    private GameObject _oBlockPanel;

	private Text _oTitle;

	private Text _oExpl;

	private Vector3 _pGeneralPanelPos;



    private void OnEnable()
    {
        // Shows an ad each time the panel object is enabled.
        BearAds_Setting.Instance._ShowAds();
    }

    private void Awake()
	{
		// The dialog can exist without a running game, so the pause is guarded.
		if (CGame.s_oGame) {
			CGame.s_oGame.pauseGame(true);
		}
		_oGeneralPanel = base.transform.Find("general_panel");
		// The start position is stored with y = 24, so each startScene drops the panel from the
		// same height down to 9.6.
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, 24f, _oGeneralPanel.localPosition.z);
		_oBlackScreen = base.transform.Find("blackscreen").gameObject;
		_oBlockPanel = base.transform.Find("blockpanel").gameObject;
		_oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
		_oTitle.text = CLang.TEXT_TITLE_EXIT_FROM_GAME;
		teldeno_utils.setTextProps(_oTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
		_oExpl.text = CLang.TEXT_MSG_EXIT_FROM_GAME;
        teldeno_utils.setTextProps(_oExpl, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        _oNegateBut = _oGeneralPanel.Find("but_negate");
		_oNegateBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onNegate);
		_oConfirmBut = _oGeneralPanel.Find("but_confirm");
		_oConfirmBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onConfirm);
		_oCbConfirm = null;
		_oCbNegate = null;
	}

	public void unload()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void startScene()
	{
		_oBlockPanel.SetActive(false);
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		// iTween calls _fadeUpdate by name every frame with the interpolated alpha, going from 0
		// to 0.7 over half a second.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 1f, "islocal", true, "easetype", "easeOutBounce"));
	}

	public void exitScene()
	{
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		// When the slide finishes, iTween calls unload on this object, which destroys the panel.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", -6f, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", base.gameObject));
	}

	private void _fadeUpdate(float iValue)
	{
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, iValue);
	}

	private void _onNegate(object[] aParam)
	{
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		// Negate slides the panel back up to its start height instead of down as exitScene does.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", base.gameObject));
		if (CGame.s_oGame) {
			CGame.s_oGame.pauseGame(false);
		}
		if (_oCbNegate != null) {
			_oCbNegate();
		}
	}

	private void _onConfirm(object[] aParam)
	{
		exitScene();
		// This requires a callback from setConfirmBut. It runs after the exit tween starts, while
		// the game is still paused.
		_oCbConfirm();
	}

	public void setExplText(string szText)
	{
		_oExpl.text = szText;
	}

	public void setConfirmBut(ActionWithParam cbCompleted)
	{
		_oCbConfirm = cbCompleted;
	}

	public void setNegateBut(ActionWithParam cbCompleted)
	{
		_oCbNegate = cbCompleted;
	}
}
