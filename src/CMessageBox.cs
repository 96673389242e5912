/*
 * Shows a modal message box. A black screen fades to alpha 0.7 while the panel drops from y -2 to
 * 9.6. Clicks are ignored until that drop finishes and setClickable runs. After that, one left
 * click over the object sends the panel back to y -2, clears the block panel and destroys the
 * object. The default title and explanation are set in Awake, and callers can replace the
 * explanation with setExplText after instantiating.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMessageBox : MonoBehaviour
{
    /// <summary>
    /// Signature matching the button handlers used elsewhere, so any handler method can be stored
    /// as the confirm callback.
    /// </summary>
    public delegate void ActionWithParam(params object[] aParam);

    private ActionWithParam _oCbCompleted;
    /// <summary>
    /// Stays false during the entry animation, so a click cannot start the exit before the panel
    /// has landed.
    /// </summary>
    private bool _bClickEnabled;

    private Transform _oNegateBut;
    private Transform _oConfirmBut;
    private Transform _oGeneralPanel;
    
    private GameObject _oBlackScreen;
    private GameObject _oBlockPanel;

    private Text _oTitle;
    private Text _oExpl;

    private Vector3 _pGeneralPanelPos;

    void Awake()
    {
        _bClickEnabled = false;
        _oGeneralPanel = transform.Find("general_panel");
		// The off-screen y of -2 is both where startScene places the panel and where exitScene
		// sends it back.
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
        _oBlackScreen = transform.Find("blackscreen").gameObject;
        _oBlockPanel = transform.Find("blockpanel").gameObject;
        _oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
        _oTitle.text = CLang.TEXT_OOPS;
        teldeno_utils.setTextProps(_oTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
        _oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
        _oExpl.text = CLang.TEXT_VIDEO_NOT_READY;
        teldeno_utils.setTextProps(_oExpl, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
    }

    public void unload()
    {
        Destroy(gameObject);
    }

    public void startScene()
    {
        _oBlockPanel.SetActive(true);
        _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
        _oGeneralPanel.localPosition = _pGeneralPanelPos;
        // "setClickable" is called by name on this object when the drop finishes; that is the only
        // place clicks become enabled.
        iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart", "oncomplete", "setClickable", "oncompletetarget", gameObject));
    }

    public void exitScene()
    {
        _oBlockPanel.SetActive(false);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
        // The object is destroyed only once the panel is back at its start y, through the "unload"
        // call at completion.
        iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", gameObject));
    }

    private void _fadeUpdate(float iValue)
    {
        _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
    }

    private void setClickable()
    {
        _bClickEnabled = true;
    }

    public void setExplText(string szText)
    {
        _oExpl.text = szText;
    }

    public void setConfirmBut(ActionWithParam cbCompleted)
    {
        _oCbCompleted = cbCompleted;
    }

    /// <summary>
    /// Unity calls this each frame while the pointer is over this object's collider, and
    /// GetMouseButtonDown is true only on the frame of the press.
    /// </summary>
    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0) && _bClickEnabled)
        {
            // Cleared before exitScene so that later frames during the exit animation cannot start
            // it again.
            _bClickEnabled = false;
            exitScene();
        }
    }
}
