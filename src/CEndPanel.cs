/*
 * The game-over dialog. Awake pauses the game and finds the texts and the three footer buttons.
 * init then shows the result and both players' times, plays a sound and submits white's score to
 * the leaderboard. The panel uses the same fade and bounce entrance as the other panels, and
 * exitScene destroys it when the slide ends. Restart begins a new game with the stored mode and
 * difficulty, home leaves through CGame.onExit, and show only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEndPanel : MonoBehaviour
{
	private GameObject _oBlockPanel;

    private GameObject _oBlackScreen;

    private Transform _oGeneralPanel;

    private Text _oTextTitle;

	private Text _oTextExpl;

	private Text _oWhiteTime;

	private Text _oBlackTime;

	private CGfxButton _oButRestart;

	private CGfxButton _oButHome;

    private CGfxButton _oButShow;

    private Vector3 _pGeneralPanelPos;

    private void OnEnable()
    {
       // Shows an ad each time the panel object is enabled.
       BearAds_Setting.Instance._ShowAds();
    }
    private void Awake()
	{
		// CGame.s_oGame must exist when this panel is created.
		CGame.s_oGame.pauseGame(true);
		_oGeneralPanel = base.transform.Find("general_panel");
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, 24f, _oGeneralPanel.localPosition.z);
		_oBlackScreen = base.transform.Find("blackscreen").gameObject;
		_oTextTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
		teldeno_utils.setTextProps(_oTextTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oTextExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
		teldeno_utils.setTextProps(_oTextExpl, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oBlockPanel = base.transform.Find("blockpanel").gameObject;
		// These lookups follow the prefab hierarchy, so renaming Content, White, Black, text or
		// Text breaks them.
		_oWhiteTime = _oGeneralPanel.Find("Content").Find("White").Find("text").Find("Text").GetComponent<Text>();
		teldeno_utils.setTextProps(_oWhiteTime, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oBlackTime = _oGeneralPanel.Find("Content").Find("Black").Find("text").Find("Text").GetComponent<Text>();
		teldeno_utils.setTextProps(_oBlackTime, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		Transform oFooter = _oGeneralPanel.Find("Footer");
		_oButRestart = oFooter.Find("but_restart").GetComponent<CGfxButton>();
		_oButRestart.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onRestart);
        _oButHome = oFooter.Find("but_home").GetComponent<CGfxButton>();
        _oButHome.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onExit);
        _oButShow = oFooter.Find("but_show").GetComponent<CGfxButton>();
        _oButShow.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onShow);
    }

	public void init(string szWinner, float _iBlackTime, float _iWhiteTime, float _iBlackScore, float _iWhiteScore)
	{
		startScene();
		CInterface.s_oInterface.setInfoVisible(false);
		// Times arrive in seconds and are turned into whole milliseconds; for example, 83.4567 s
		// becomes 83456.
		_oWhiteTime.text = teldeno_utils.formatTime(Mathf.Floor(_iWhiteTime * 1000f));
		_oBlackTime.text = teldeno_utils.formatTime(Mathf.Floor(_iBlackTime * 1000f));
		if (szWinner == "white") {
			CSoundManager.s_aSounds["win"].Play();
			_oTextTitle.text = CLang.TEXT_CHECKMATE;
			_oTextExpl.text = CLang.TEXT_WHITE_WINS;
		} else if (szWinner == "black") {
            // A black win plays the win sound only in MODE_HUMAN, and any other mode plays the
            // game-over sound.
            if (CMain.s_iGameType == settings.MODE_HUMAN)
            {
                CSoundManager.s_aSounds["win"].Play();
            }
            else
            {
                CSoundManager.s_aSounds["game_over"].Play();
            }
                _oTextTitle.text = CLang.TEXT_CHECKMATE;
                teldeno_utils.setTextProps(_oTextTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
                _oTextExpl.text = CLang.TEXT_BLACK_WINS;
                teldeno_utils.setTextProps(_oTextExpl, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        } else if (szWinner == "draw") {
			CSoundManager.s_aSounds["game_over"].Play();
			_oTextTitle.text = CLang.TEXT_STALEMATE;
			_oTextExpl.text = CLang.TEXT_DRAW;
		}

        // White's score is sent whatever the result, cast to a whole number.
        CLeaderboardManager.s_oLeaderboardManager.sendScore((long)_iWhiteScore);
    }

	public void startScene()
	{
		_oBlockPanel.SetActive(false);
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 1f, "islocal", true, "easetype", "easeOutBounce"));
	}

	public void exitScene()
	{
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", -6f, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", base.gameObject));
	}

	public void returnScene()
	{
		_oBlockPanel.SetActive(false);
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		// Slides back in over half a second without resetting or fading the overlay.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
	}

	private void _fadeUpdate(float iValue)
	{
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, iValue);
	}

	public void unload()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void _onRestart(object[] aParam)
	{
		exitScene();
		// The new game starts while this panel is still sliding out.
		CMain.s_oMain.gotoGame(CMain.s_iGameType, CMain.s_iDifficultyMode);

        BearAds_Setting.Instance._ShowAds();
    }

	private void _onExit(object[] aParam)
	{
		exitScene();
		CGame.s_oGame.onExit();
	}

    private void _onShow(object[] aParam)
    {
        // Only closes the panel; nothing here resumes the game that Awake paused.
        exitScene();
        
    }
}
