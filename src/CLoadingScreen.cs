/*
 * Fades this object's SpriteRenderer alpha from 0 to 1 over 0.7 seconds with iTween, which calls
 * _changeColor with each tweened value, and then invokes the stored callback with the stored
 * parameters. completeAnimation later fades alpha back to 0, hides the object and re-enables the
 * parent's CAndroidGUIController. It returns early unless playAnimation has set _bStartUpdate
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLoadingScreen : MonoBehaviour {
	
	private bool _bStartUpdate;

	private GameObject _oLoadingScreen;
	
	private ActionWithParam _aCbCompleted;
	
	public object[] _aParam;
    public delegate void ActionWithParam(params object[] aParam);
	
	private void Awake(){
		
		 _bStartUpdate = false;
		_oLoadingScreen = this.gameObject;
	}

    public void playAnimation(ActionWithParam cbCompleted, params object[] aParam){
		_aCbCompleted = cbCompleted;
		
		// A call with no parameters keeps those from an earlier call instead of clearing them.
		if(aParam.Length > 0){
			_aParam = aParam;
		}
		_bStartUpdate = true;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.7f,
										    		"onUpdate", "_changeColor","oncomplete","_onFinishFade"));
	}
	

	private void _changeColor(float i){
        this.GetComponent<SpriteRenderer>().color = new Color(this.GetComponent<SpriteRenderer>().color.r,
                                                              this.GetComponent<SpriteRenderer>().color.g,
                                                              this.GetComponent<SpriteRenderer>().color.b,i);
	}
	
	private void _onFinishFade(){
		_aCbCompleted(_aParam);
	}
	
    public void completeAnimation() {
        if(!_bStartUpdate) return;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.7f,
										    		"onUpdate", "_changeColor","oncomplete","_onFinishAnimation"));
		
	
	}
		
	public void _onFinishAnimation() {
		_bStartUpdate = false;
        this.gameObject.SetActive(false);
		this.transform.parent.GetComponent<CAndroidGUIController>().enable();
    }
}
