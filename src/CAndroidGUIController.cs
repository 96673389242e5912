/*
 * Handles the Android back key, which Unity receives as Escape: depending on CMain's state, it
 * opens an exit confirmation panel or returns to the menu.
 */
using UnityEngine;

public class CAndroidGUIController : MonoBehaviour {

    private bool _bEnabled;
    private GameObject _oConfirmPanel;

    void Start() {
        _bEnabled = true;
        _oConfirmPanel = null;
    }

    private void _setPanel() {
        if (_oConfirmPanel != null) {
            return;
        }

        // The panel is loaded from Resources only once and is reused for as long as the reference
        // is kept.
        _oConfirmPanel = Instantiate(Resources.Load("prefab/ConfirmPanel")) as GameObject;
    }

    public void enable() {
        _bEnabled = true;
    }

    public void disable() {
        _bEnabled = false;
    }

    private void _setExit() {
        _oConfirmPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmExit);
        _oConfirmPanel.GetComponent<CConfirmPanel>().setNegateBut(_onNegateExit);
        _oConfirmPanel.GetComponent<CConfirmPanel>().startScene();
    }

    private void _onConfirmBack(object[] aParam) {
        Destroy(_oConfirmPanel);
        _oConfirmPanel = null;
    }

    private void _onConfirmExit(object[] aParam) {
        Application.Quit();
    }

    /// <summary>
    /// Clearing the reference makes the next back press load a new panel, and enable lets the key
    /// be handled again.
    /// </summary>
    private void _onNegateExit(object[] aParam) {
        _oConfirmPanel = null;
        enable();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!_bEnabled) {
                return;
            }

            // Handling is disabled before the state switch, so later presses are ignored until
            // enable is called; in the menu state that happens when the player declines.
            disable();

            switch (CMain.s_oMain.getState()) {
                case settings.STATE_MENU:
                    _setPanel();
                    _setExit();
                    break;
                case settings.STATE_MENUMODE:
                    CMain.s_oMain.gotoMenu();
                    break;
                case settings.STATE_GAME:
                    break;
            }
        }
    }
}
