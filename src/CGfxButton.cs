/*
 * Sprite button driven by mouse events on a 2D collider. It shrinks while pressed, plays the press
 * sound and calls listeners stored by event number. It can also swap sprites, grey itself out
 * through a material and run two kinds of iTween scale pulse. Awake records the starting scale,
 * which every animation and reset returns to.
 */
using UnityEngine;

public class CGfxButton : MonoBehaviour {

    public delegate void ActionWithParam(params object[] aParam);

    public const int ON_MOUSE_RELEASE = settings.ON_MOUSE_UP;

    private Vector3 _iScale;
    private bool _bAnimPulse;
    private float _iTimeElaps;
    private Material _oMaterial;

    public Sprite _oButState0;
    public Sprite _oButState1;
    public object[] _aParam;
    public bool _bScale = true;
    public bool _bState = true;

    /// <summary>
    /// Slots are indexed by event number: 0 fires on press, 1 on release and 3 when the pointer
    /// leaves; no other slot is called here.
    /// </summary>
    private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];

    void Awake() {
        // These lines reset the public fields, so values set in the Inspector do not survive
        // Awake.
        _bScale = true;
        _bState = true;
        _bAnimPulse = false;
        _iTimeElaps = 0f;
        _iScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    public void enableScale(bool bVal) {
        _bScale = bVal;
    }

    public void enable(bool bVal) {
        gameObject.GetComponent<BoxCollider2D>().enabled = bVal;
        // Disabling also desaturates the sprite, and enabling restores the default sprite
        // material.
        desaturate(!bVal);
    }

    public void desaturate(bool bVal) {
        // The material made by the previous call is destroyed, so repeated calls do not pile up.
        if (_oMaterial != null) {
            Destroy(_oMaterial);
        }
        if (!bVal) {
            _oMaterial = new Material(Shader.Find("Sprites/Default"));
        } else {
            _oMaterial = Instantiate(Resources.Load("shaders/saturation", typeof(Material))) as Material;
        }
        gameObject.transform.GetComponent<SpriteRenderer>().material = _oMaterial;
    }

    public void addEventListener(int iEvent, ActionWithParam cbCompleted, params object[] aParam) {
        _aCbCompleted[iEvent] = cbCompleted;
        // All events share one parameter array; a call without parameters keeps the previous
        // array.
        if (aParam.Length > 0) {
            _aParam = aParam;
        }
    }

    public void changeSprite(string szPath) {
        _oButState0 = Instantiate(Resources.Load(szPath, typeof(Sprite))) as Sprite;
        _oButState1 = Instantiate(Resources.Load(szPath, typeof(Sprite))) as Sprite;
        gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
    }

    public void changeState(bool bVal) {
        _bState = bVal;
        if (_bState) {
            gameObject.GetComponent<SpriteRenderer>().sprite = _oButState0;
        } else {
            gameObject.GetComponent<SpriteRenderer>().sprite = _oButState1;
        }
    }

    public void pulseAnimation() {
        // Shrinks to 90 percent over 0.85 s, then grows back over 0.65 s; the oncomplete call
        // starts it again, so it loops every 1.5 s.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x * 0.9f, _iScale.y * 0.9f, _iScale.z * 0.9f), "time", 0.85f, "easetype", "easeOutQuad"));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", _iScale, "delay", 0.85f, "time", 0.65f, "easetype", "easeOutQuad", "oncompletetarget", gameObject, "oncomplete", "pulseAnimation"));
    }

    public void setPulse() {
        _bAnimPulse = true;
    }

    public void _pulse() {
        // A four-step bounce adds 0.1, 0.05 and then 0.15 to x and y in 0.2 s steps, then returns
        // to the start scale by 1.2 s; z is forced to 1.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.1f, _iScale.y + 0.1f, 1f), "time", 0.2f));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.05f, _iScale.y + 0.05f, 1f), "time", 0.2f, "delay", 0.2f));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x + 0.15f, _iScale.y + 0.15f, 1f), "time", 0.2f, "delay", 0.4f));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(_iScale.x, _iScale.y, 1f), "time", 0.6f, "delay", 0.6f, "easetype", "easeInCubic"));
    }

    void OnMouseOver() {
        if (Input.GetMouseButtonDown(0)) {
            if (_bScale) {
                gameObject.transform.localScale = new Vector3(_iScale.x * 0.9f, _iScale.y * 0.9f, _iScale.z * 0.9f);
            }

            if (_aCbCompleted[settings.ON_MOUSE_DOWN] != null) {
                _aCbCompleted[settings.ON_MOUSE_DOWN](_aParam);
            }

            CSoundManager.s_aSounds["press_button"].Play();
        }

        if (Input.GetMouseButtonUp(0)) {
            if (_bScale) {
                gameObject.transform.localScale = _iScale;
            }

            if (_aCbCompleted[ON_MOUSE_RELEASE] != null) {
                _aCbCompleted[ON_MOUSE_RELEASE](_aParam);
            }
        }
    }

    void OnMouseExit() {
        gameObject.transform.localScale = _iScale;
        if (_aCbCompleted[settings.ON_MOUSE_OUT] != null) {
            _aCbCompleted[settings.ON_MOUSE_OUT](_aParam);
        }
    }

    void Update() {
        if (_bAnimPulse) {
            // Time is counted in milliseconds, so after setPulse a bounce starts about every three
            // seconds.
            _iTimeElaps += Time.deltaTime * 1000f;
            if (_iTimeElaps > 3000f) {
                _iTimeElaps = 0f;
                _pulse();
            }
        }
    }
}
