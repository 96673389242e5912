/*
 * A credits dialog that uses the same animation as the other panels. startScene fades the black
 * overlay to 0.7 alpha and bounces the panel in from y 24, and the exit button fades it out and
 * slides it down. Here unload only deactivates the object, so the panel can be reactivated and
 * shown again with startScene. Releasing the mouse button over its collider opens a web page in
 * the browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCreditsPanel : MonoBehaviour
{
	public delegate void ActionWithParam(params object[] aParam);

	private ActionWithParam _oCbCompleted;

	private CGfxButton _oButExit;

	private Transform _oGeneralPanel;

    private GameObject _oBlackScreen;
    private GameObject _oBlockPanel;
    private Text _oTitle;
	private Text _oExpl;

	private Vector3 _pGeneralPanelPos;

	private void Awake()
	{
		_oGeneralPanel = base.transform.Find("general_panel");
		_pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, 24f, _oGeneralPanel.localPosition.z);
		_oBlackScreen = base.transform.Find("blackscreen").gameObject;
		_oBlockPanel = base.transform.Find("blockpanel").gameObject;
		// The title and message keep the text from the prefab; only their font and colours are set
		// here.
		_oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();teldeno_utils.setTextProps(_oTitle, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();teldeno_utils.setTextProps(_oExpl, "fonts/ARLRDBD", "FFFFFFFF", "000000FF");
		_oButExit = _oGeneralPanel.Find("but_exit").GetComponent<CGfxButton>();
		_oButExit.addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onExit);
	}

	public void unload()
	{
		// The object is deactivated rather than destroyed, so it and its Awake-time lookups are
		// kept for reuse.
		base.gameObject.SetActive(false);
	}

	public void startScene()
	{
		_oBlockPanel.SetActive(false);
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		// Slides to local y 9.6 over one second with a bouncing ease.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 9.6f, "time", 1f, "islocal", true, "easetype", "easeOutBounce"));
	}

	public void exitScene()
	{
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", -6f, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", base.gameObject));
	}

	private void _fadeUpdate(float iValue)
	{
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, iValue);
	}

	private void _onExit(object[] aParam)
	{
		_oBlockPanel.SetActive(true);
        exitScene();
    }

	private void OnMouseOver()
	{
		// Acts on button release rather than press.
		if (Input.GetMouseButtonUp(0)) {
			Application.OpenURL("http://www.gamestudio.example/");
		}
	}
}
