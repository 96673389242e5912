/*
 * Builds the main menu when the scene starts. It finds each child control by name, attaches
 * release handlers to the buttons and the audio toggle, and pins the icons to screen corners. On a
 * first play it shows a splash that iTween fades out and a loader that iTween keeps spinning by
 * calling back into this component. The button handlers open and start a child panel, flip the
 * shared audio flag, or hand control to the main object. It shares state with other code through
 * static fields on the main class and through its own static menu reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CMenu : MonoBehaviour
{
    private Transform _oPlayBut;
    private Transform _oAudioToggle;
    private Transform _oConfigBut;
    private Transform _oCartBut;
    private Transform _oCreditBut;
    private Transform _oMoreGames;
    private GameObject _oFade;
    private GameObject _oConfigPanel;
    private GameObject _oSelectPanel;
    private GameObject _oCreditsPanel;
    private GameObject _oPreloaderAnim;

    /// <summary>
    /// Set in Start so other code can reach the active menu object without searching the scene; it
    /// stays null until a menu has started.
    /// </summary>
    public static GameObject s_oMenu = null;

    // Use this for initialization
    void Start()
    {
        s_oMenu = this.gameObject;

        // Every child name looked up in Start must exist under this object, because Find returns
        // null for a missing child and the next call would then throw.
        _oConfigBut = this.gameObject.transform.Find("config_icon");
        _oConfigBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onButConfigRelease);
        screen_manager.anchorElement(_oConfigBut.transform, TextAnchor.UpperRight);

        _oPlayBut = this.gameObject.transform.Find("but_play");
        _oPlayBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onButPlayRelease);
        _oPlayBut.GetComponent<CGfxButton>().pulseAnimation(); 

        _oMoreGames = this.gameObject.transform.Find("moregames_icon");
        _oMoreGames.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onMoreGames);
        screen_manager.anchorElement(_oMoreGames.transform, TextAnchor.UpperLeft);

        _oCreditBut = this.gameObject.transform.Find("credits_icon");
        _oCreditBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onCredits);
        screen_manager.anchorElement(_oCreditBut.transform, TextAnchor.UpperLeft);

        _oCreditsPanel = this.transform.Find("CreditsPanel").gameObject;

        _oConfigPanel = this.gameObject.transform.Find("MenuConfigPanel").gameObject;

        _oAudioToggle = this.gameObject.transform.Find("toggle_audio");
        _oAudioToggle.GetComponent<CToggle>().addEventListener(CToggle.ON_MOUSE_RELEASE, _onAudioToggle);
        // Sets the toggle's displayed state from the shared audio flag, so it matches a choice
        // made earlier in the session.
        _oAudioToggle.GetComponent<CToggle>().changeState(CMain.s_bAudioActive);
        screen_manager.anchorElement(_oAudioToggle.transform, TextAnchor.UpperRight);

        _oFade = this.transform.Find("splashscreen").gameObject;
        _oPreloaderAnim = this.gameObject.transform.Find("preloader_anim").gameObject;

        if (CMain.s_bFirstTimePlay) {
            _oFade.SetActive(true);
            // The splash stays fully visible for 3 seconds, then fades linearly to alpha 0 over 2
            // seconds, children included. iTween then calls _onEndFade on this object by name, so
            // the splash is hidden about 5 seconds after Start.
            iTween.FadeTo(_oFade.gameObject, iTween.Hash("alpha", 0, "includechildren", true, "time", 2f, "delay", 3, "transition", "linear", "oncompletetarget", this.gameObject, "oncomplete", "_onEndFade"));
            _oPreloaderAnim.SetActive(true);

            _rotatePreloaderAnim();
            _enableButton(false);


        }
        this._oPreloaderAnim.SetActive(false);
        _enableButton(true);

        CMain.s_oMain.setState(settings.STATE_MENU);
    }

    private void _onFinishLoginAccess(bool success)
    {
        Debug.Log("OnFinishLoginAccess:" + success);
        if (success)
        {
            if (CMain.s_bFirstTimePlay)
            {
                this._onFinishInitState(null);
            }
        }
        else
        {
            _oPreloaderAnim.SetActive(false);
            _enableButton(true);
            CMain.s_oMain.setState(settings.STATE_MENU);
        }



        Network.Disconnect();

        CMain.s_bFirstTimePlay = false;
    }

    private void _onFinishInitState(object[] aParam)
    {

        _oPreloaderAnim.SetActive(false);
        _enableButton(true);
        CMain.s_bFirstTimePlay = false;
        CMain.s_oMain.setState(settings.STATE_MENU);

    }

    private void _getUserInfo()
    {

    }


    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    private void _onMoreGames(object[] aParam)
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=EldaZa");
    }

    private void _onStartFade()
    {

    }

    private void _onEndFade()
    {
        // Deactivating the splash after the fade keeps the now transparent splash from covering
        // the menu.
        this._oFade.SetActive(false);
    }

    private void _onAudioToggle(object[] aParam)
    {
        // The flag is passed before it is flipped, so the call gets the old value: with audio on,
        // it receives true and the flag then becomes false.
        CSoundManager.s_oSoundManager.muteAllSounds(CMain.s_bAudioActive);
        CMain.s_bAudioActive = !CMain.s_bAudioActive;
    }

    private void _onButPlayRelease(object[] aParam)
    {
        // Leaving the menu is handed to the main object rather than done here.
        CMain.s_oMain.gotoModeMenu();
    }

    private void _onCredits(object[] aParam)
    {

        // The panel is activated before its startScene runs, so it is shown when it begins.
        _oCreditsPanel.SetActive(true);
        this._oCreditsPanel.GetComponent<CCreditsPanel>().startScene();
    }

    private void _onButConfigRelease(object[] aParam)
    {
        _oConfigPanel.SetActive(true);
        _oConfigPanel.GetComponent<CMenuConfigPanel>().startScene();
    }

    /// <summary>
    /// Shows or hides the five menu controls together, leaving the panels as they are.
    /// </summary>
    private void _enableButton(bool bVar)
    {

        _oCreditBut.gameObject.SetActive(bVar);
        _oMoreGames.gameObject.SetActive(bVar);
        _oConfigBut.gameObject.SetActive(bVar);
        _oAudioToggle.gameObject.SetActive(bVar);
        _oPlayBut.gameObject.SetActive(bVar);
    }

    private void _rotatePreloaderAnim()
    {

        // Each call waits 1 second, then over 1 second turns the loader 180 degrees back from its
        // current z angle, for example from 0 to -180. It names itself as the completion callback,
        // so it repeats as a half turn every 2 seconds.
        iTween.RotateTo(_oPreloaderAnim, iTween.Hash("z", _oPreloaderAnim.transform.localEulerAngles.z - 180f, "delay", 1, "time", 1f, "easetype", "easeOutCubic", "oncompletetarget", this.gameObject, "oncomplete", "_rotatePreloaderAnim"));
    }
}
