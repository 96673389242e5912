/*
 * Builds and runs the options panel, which holds a title, a language picker, login and social
 * buttons, and an ads-free shop entry. Awake finds each child by name, fills its localized text
 * and wires each button to a handler. startScene fades the black screen in and drops the panel
 * into view. exitScene reverses both and then deactivates the object. The block panel is switched
 * on while the panel is leaving and while a login is pending, and the language arrows rewrite the
 * shared CMain.s_szLang before refreshing every label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMenuConfigPanel : MonoBehaviour
{
    /// <summary>
    /// Index into CLang.s_aLanguages for the language now shown; the arrow handler keeps it in the
    /// range 0 to Length - 1.
    /// </summary>
    private int _iCurLang;
    private GameObject _oBlockPanel;
    private GameObject _oBlackScreen;
    private Transform _oGeneralPanel;

    private Text _oTextTitle;
    private Text _oTextLogin;
    private Text _oTextSocial;
    private Text _oTextLanguage;
    private Text _oTextStore;

    private CGfxButton _oButExit;
    private CGfxButton _oButLogin;
    private CGfxButton _oButFacebook;
    private CGfxButton _oButAchievements;
    private CGfxButton _oButLeaderboard;
    private CGfxButton _oLeftArrow;
    private CGfxButton _oRightArrow;
    private CGfxButton _oButADS;

    private SpriteRenderer _oLanguageIcon;
    /// <summary>
    /// Start position for the drop-in animation: it keeps the panel's own x and z but uses y = 24.
    /// </summary>
    private Vector3 _pGeneralPanelPos;

    void Awake()
    {
        _oGeneralPanel = transform.Find("general_panel");
		// Built once here so that startScene and returnScene can snap the panel back above its
		// resting y of 9.6 before every drop, which lets the animation replay each time.
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, 24.0f, _oGeneralPanel.localPosition.z);
        _oBlackScreen = transform.Find("blackscreen").gameObject;
        _oButExit = _oGeneralPanel.Find("but_exit").GetComponent<CGfxButton>();
        _oButExit.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onExit);
        _oTextTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
        _oTextTitle.text = CLang.TEXT_OPTIONS;
        teldeno_utils.setTextProps(_oTextTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        _oBlockPanel = transform.Find("blockpanel").gameObject;

        //LANGUAGE COMPONENTS
        for (int i = 0; i < CLang.s_aLanguages.Length; i++)
        {
            // If CMain.s_szLang matches no entry, the loop never assigns, so _iCurLang stays at
            // its default of 0 while the icon still loads for CMain.s_szLang.
            if (CLang.s_aLanguages[i] == CMain.s_szLang)
            {
                _iCurLang = i;
                break;
            }
        }
        _oLanguageIcon = _oGeneralPanel.Find("Language_box").Find("language_icon").GetComponent<SpriteRenderer>();
        // The sprite path is built from the language code, so every entry in CLang.s_aLanguages
        // needs a matching "sprites/lang/but_" resource.
        _oLanguageIcon.sprite = Instantiate(Resources.Load("sprites/lang/" + "but_" + CMain.s_szLang, typeof(Sprite))) as Sprite;
        _oTextLanguage = _oGeneralPanel.Find("Language_box").Find("lang_text").Find("Text").GetComponent<Text>();
        _oTextLanguage.text = CLang.TEXT_LANG;
        teldeno_utils.setTextProps(_oTextLanguage, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        
        _oLeftArrow = _oGeneralPanel.Find("Language_box").Find("arrow_l").GetComponent<CGfxButton>();
        // The extra argument reaches _onChangeLang as aParam[0] and picks the direction; any value
        // other than "left" counts as right.
        _oLeftArrow.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onChangeLang, "left");
        _oRightArrow = _oGeneralPanel.Find("Language_box").Find("arrow_r").GetComponent<CGfxButton>();
        _oRightArrow.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onChangeLang, "right");

        //LOGIN COMPONENTS
        _oTextLogin = _oGeneralPanel.Find("Login_box").Find("login_text").Find("Text").GetComponent<Text>();
        _oTextLogin.text = CLang.TEXT_LOGIN;
        teldeno_utils.setTextProps(_oTextLogin, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");

        //SOCIAL COMPONENTS
        _oTextSocial = _oGeneralPanel.Find("Social_box").Find("social_text").Find("Text").GetComponent<Text>();
        _oTextSocial.text = CLang.TEXT_SOCIAL;
        teldeno_utils.setTextProps(_oTextSocial, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        _oButLogin = _oGeneralPanel.Find("Login_box").Find("but_login").GetComponent<CGfxButton>();
        _oButLogin.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onLogin);
        _oButFacebook = _oGeneralPanel.Find("Login_box").Find("but_facebook").GetComponent<CGfxButton>();
        _oButFacebook.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onFacebook);
        _oButLeaderboard = _oGeneralPanel.Find("Social_box").Find("but_leaderboard").GetComponent<CGfxButton>();
        _oButLeaderboard.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onLeaderboard);
        _oButAchievements = _oGeneralPanel.Find("Social_box").Find("but_achievements").GetComponent<CGfxButton>();
        _oButAchievements.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onAchievements);

        //SHOP COMPONENTS
        _oTextStore = _oGeneralPanel.Find("Shop_box").Find("shop_text").Find("Text").GetComponent<Text>();
        _oTextStore.text = CLang.TEXT_ADS_FREE;
        teldeno_utils.setTextProps(_oTextStore, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        _oButADS = _oGeneralPanel.Find("Shop_box").Find("but_ads_free").GetComponent<CGfxButton>();
        _oButADS.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onADS);
    }

    public void unload()
    {
        // This only deactivates the object, so it can be shown again with startScene; Awake does
        // not run a second time.
        gameObject.SetActive(false);
    }

    public void startScene()
    {
        // Clears any block left on from exitScene or a pending login, so the panel takes input
        // again.
        _oBlockPanel.SetActive(false);
        _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // iTween calls _fadeUpdate by name on each step, so renaming that method stops the fade;
        // the screen ends at alpha 0.7 instead of fully opaque.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
        _oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 1.0f, "islocal", true, "easetype", "easeOutBounce"));
    }

    public void exitScene()
    {
        _oBlockPanel.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
        // "unload" is called by name when the move finishes, so the object is deactivated only
        // after the panel has left the screen (y -6); the block panel stays on until then.
        iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", -6.0f, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Drops the panel in again from y 24 with a shorter, non-bouncing ease, and does not touch the
    /// black screen's alpha.
    /// </summary>
    public void returnScene()
    {
        _oBlockPanel.SetActive(false);
        _oGeneralPanel.localPosition = _pGeneralPanelPos;
        iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
    }

    private void _fadeUpdate(float iValue)
    {
        _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
    }

    private void _onLogin(params object[] aParam)
    {
        // Blocks further input until the login callback arrives; _onFinishLoginAccess lifts the
        // block whether or not the login succeeded.
        _oBlockPanel.SetActive(true);
        CLoginManager.s_oLoginManager.access(_onFinishLoginAccess);
    }

    private void _onFinishLoginAccess(bool success)
    {
        if (success)
        {
            // After a successful login, the login button is disabled and the two social buttons,
            // which need a logged-in player, are enabled.
            _oButLogin.enable(false);
            _oButAchievements.enable(true);
            _oButLeaderboard.enable(true);
        }
        _oBlockPanel.SetActive(false);
    }

    private void _onFacebook(params object[] aParam)
    {

    }

    private void _onLeaderboard(params object[] aParam)
    {
        Social.ShowLeaderboardUI();
    }

    private void _onAchievements(params object[] aParam)
    {
        CAchievementsManager.s_oAchievementsManager.showAchievements();
    }

    private void _onADS(params object[] aParam)
    {
        _shopPanelNotReadyMsg();
    }

    private void _onADSPurchaseComplete(params object[] aParam)
    {
        _oBlockPanel.SetActive(false);
    }

    private void _shopPanelNotReadyMsg()
    {
        // The shop is not opened here; instead a message box is instantiated from a prefab, and
        // the block panel is cleared first.
        _oBlockPanel.SetActive(false);
        GameObject msgPrefab = Instantiate(Resources.Load("prefab/MessageBox")) as GameObject;
        // This overwrites the default text that CMessageBox sets in its Awake, so it relies on
        // Awake having run during Instantiate.
        msgPrefab.GetComponent<CMessageBox>().setExplText(CLang.TEXT_SHOP_NOT_READY);
        msgPrefab.GetComponent<CMessageBox>().startScene();
    }

    private void _onExit(params object[] aParam)
    {
        exitScene();
    }

    private void _onChangeLang(params object[] aParam)
    {
        if ((string)aParam[0] == "left")
        {

            _iCurLang--;
        }
        else
        {
            _iCurLang++;
        }

        // Wraps around at both ends. For example, with 3 languages, pressing right at index 2
        // gives 3, which becomes 0, and pressing left at index 0 gives -1, which becomes 2.
        if (_iCurLang == CLang.s_aLanguages.Length)
        {
            _iCurLang = 0;
        }
        else if (_iCurLang < 0)
        {
            _iCurLang = CLang.s_aLanguages.Length - 1;
        }

        CMain.s_szLang = CLang.s_aLanguages[_iCurLang];
        // The shared language is changed before _refreshLang runs, so the labels read the CLang
        // strings for the new language.
        CLang.setLanguage(CMain.s_szLang);
        _oLanguageIcon.sprite = Instantiate(Resources.Load("sprites/lang/" + "but_" + CMain.s_szLang, typeof(Sprite))) as Sprite;
        _refreshLang();
    }

    private void _refreshLang()
    {
        _oTextTitle.text = CLang.TEXT_OPTIONS;
        _oTextLogin.text = CLang.TEXT_LOGIN;
        _oTextSocial.text = CLang.TEXT_SOCIAL;
        _oTextLanguage.text = CLang.TEXT_LANG;
        _oTextStore.text = CLang.TEXT_ADS_FREE;
    }
}
