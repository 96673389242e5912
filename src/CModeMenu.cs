/*
 * Drives the game-mode screen. Awake-time setup happens in Start, which anchors the exit button
 * and the audio toggle to the upper right, sets the localized title and wires the mode buttons and
 * three difficulty toggles. A difficulty toggle updates the toggle group, the selected mode and
 * the shared static s_iSearchDepth together. Starting against the computer passes the selected
 * difficulty to CMain.s_oMain.gotoGame, while the human mode passes 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CModeMenu : MonoBehaviour
{
    private Text _oTitleText;
    private Transform _oExitBut;
    private Transform _oAudioToggle;
    private Transform _oModeContainer;
    private Transform _oHuman;
    private Transform _oComputer;

    private CToggle _oToggleEasy;
    private CToggle _oToggleMedium;
    private CToggle _oToggleHard;

    /// <summary>
    /// Static, so it keeps its value across instances and scene loads; Start resets it to 2 to
    /// match the default medium selection.
    /// </summary>
    public static int s_iSearchDepth = 2;
    public int _iModeSelected;

    void Start()
    {
        // Medium is the default, so if no toggle is pressed the computer game starts with
        // MODE_MEDIUM and depth 2.
        _iModeSelected = CMain.MODE_MEDIUM;
        s_iSearchDepth = 2;

        _oExitBut = gameObject.transform.Find("but_exit");
        _oExitBut.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onExit);
        screen_manager.anchorElement(_oExitBut, TextAnchor.UpperRight);

        _oAudioToggle = gameObject.transform.Find("toggle_audio");
        _oAudioToggle.GetComponent<CToggle>().addEventListener(CToggle.ON_MOUSE_RELEASE, _onAudioToggle);
        // The toggle's visual state is synced to the saved audio flag before any click can change
        // it.
        _oAudioToggle.GetComponent<CToggle>().changeState(CMain.s_bAudioActive);
        screen_manager.anchorElement(_oAudioToggle.transform, TextAnchor.UpperRight);

        _oTitleText = gameObject.transform.Find("text_title").Find("Text").GetComponent<Text>();
        _oTitleText.text = CLang.TEXT_GAME_MODE;
        teldeno_utils.setTextProps(_oTitleText, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");

        _oModeContainer= gameObject.transform.Find("Mode");
        _oHuman = _oModeContainer.Find("Human").Find("button");
        _oHuman.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onButHumanRelease);
        _oComputer = _oModeContainer.Find("Computer").Find("button");
        _oComputer.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onButComputerRelease);

        _oToggleEasy = _oModeContainer.Find("Computer").Find("Diff_box").Find("toggle_easy").GetComponent<CToggle>();
        // The difficulty constant is passed back as aParam[0], and the switch in
        // _onDifficultyToggle reads it with an int cast.
        _oToggleEasy.addEventListener(CToggle.ON_MOUSE_RELEASE, _onDifficultyToggle, CMain.MODE_EASY);
        _oToggleMedium = _oModeContainer.Find("Computer").Find("Diff_box").Find("toggle_medium").GetComponent<CToggle>();
        _oToggleMedium.addEventListener(CToggle.ON_MOUSE_RELEASE, _onDifficultyToggle, CMain.MODE_MEDIUM);
        _oToggleHard = _oModeContainer.Find("Computer").Find("Diff_box").Find("toggle_hard").GetComponent<CToggle>();
        _oToggleHard.addEventListener(CToggle.ON_MOUSE_RELEASE, _onDifficultyToggle, CMain.MODE_HARD);
    }

    private void _onDifficultyToggle(params object[] aParam)
    {
        // The toggles act as a radio group: the chosen one is set on, the other two off, and the
        // depth follows the difficulty (easy 1, medium 2, hard 3). A value matching no case
        // changes nothing.
        switch((int)aParam[0])
        {
            case CMain.MODE_EASY:
                _oToggleEasy.changeState(true);
                _oToggleMedium.changeState(false);
                _oToggleHard.changeState(false);
                _iModeSelected = CMain.MODE_EASY;
                CModeMenu.s_iSearchDepth = 1;
                break;
            case CMain.MODE_MEDIUM:
                _oToggleEasy.changeState(false);
                _oToggleMedium.changeState(true);
                _oToggleHard.changeState(false);
                _iModeSelected = CMain.MODE_MEDIUM;
                CModeMenu.s_iSearchDepth = 2;
                break;
            case CMain.MODE_HARD:
                _oToggleEasy.changeState(false);
                _oToggleMedium.changeState(false);
                _oToggleHard.changeState(true);
                _iModeSelected = CMain.MODE_HARD;
                CModeMenu.s_iSearchDepth = 3;
                break;
        }
    }

    private void _onButHumanRelease(params object[] aParam)
    {
        CMain.s_oMain.gotoGame(settings.MODE_HUMAN, 0); 
    }

    private void _onButComputerRelease(params object[] aParam)
    {
        CMain.s_oMain.gotoGame(settings.MODE_COMPUTER, _iModeSelected);
    }

    private void _onAudioToggle(params object[] aParam)
    {
        // The current flag is passed before it is flipped, so the call sees the old state. For
        // example, with audio active (true), muteAllSounds gets true and the flag then becomes
        // false.
        CSoundManager.s_oSoundManager.muteAllSounds(CMain.s_bAudioActive);
        CMain.s_bAudioActive = !CMain.s_bAudioActive;
    }

    private void _onExit(params object[] aParam)
    {
        CMain.s_oMain.gotoMenu();
    }
}
