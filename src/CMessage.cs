/*
 * Shows a text message that slides vertically into place on the current player's side of the
 * screen, and later slides it off sideways and destroys it. A player value of "white" uses the
 * lower start and end, and any other value uses the upper one. In human-versus-human mode a
 * "black" message is also rotated 180 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMessage : MonoBehaviour
{
    private float _iStartX;
    private float _iStartY;
    private float _iEndY;
    private Text _oText;

    void Awake()
    {
        _oText = transform.Find("text").Find("Text").GetComponent<Text>();
    }

    public void init(string szCurPlayer, string szText)
    {
        if (szCurPlayer == "white")
        {
            _iStartX = 3.06f;
            _iStartY = -2.0f;
            _iEndY = 3.4000008f;
        }
        else
        {
            _iStartX = 9.76f;
            _iStartY = 21.2f;
            _iEndY = 15.820001f;
        }
        transform.localPosition = new Vector3(_iStartX, _iStartY, transform.localPosition.z);
        // The rotation is applied only when the player is "black" and the mode is human; at other
        // times the existing angles are kept.
        if ((szCurPlayer == "black") && (CMain.s_iGameType == settings.MODE_HUMAN))
        {
            transform.localEulerAngles = new Vector3(0, 0, 180);
        }

        _oText.text = szText;
        iTween.MoveTo(gameObject, iTween.Hash("y", _iEndY, "time", 0.75f, "islocal", true, "easetype", "easeOutCubic"));
    }

    public void unload()
    {
        Destroy(gameObject);
    }

    public void removeAnimated()
    {

        // The side is chosen from the current x. A white message at 3.06 exits left to -200, and
        // the other side at 9.76 exits right to 212.8; unload destroys it when the move completes.
        if (transform.localPosition.x > 6.4f)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 212.8f, "time", 0.5, "islocal", true, "easetype", "easeOutCubic", "oncomplete", "unload", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", -200, "time", 0.5, "islocal", true, "easetype", "easeOutCubic", "oncomplete", "unload", "oncompletetarget", gameObject));
        }
    }
}
