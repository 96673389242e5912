/*
 * Animates a "thinking" label: Start finds two Text children and fills the label from CLang, then
 * Update cycles the dots text through empty, one, two and three dots, each shown for a quarter
 * second, and restarts every second.
 */
using UnityEngine;
using UnityEngine.UI;

public class CThinking : MonoBehaviour {

	private bool _bStart = false;
	private float _iTimeElaps;
	
	private Text _oTextThinking;
	private Text _oTextDots;
	
	void Start(){
	
		_bStart = true;
	
		_oTextThinking = transform.Find ("Text").Find ("text_thinking").Find("Text").GetComponent<Text>();
		_oTextThinking.text = CLang.TEXT_THINKING;
		
		_oTextDots = transform.Find ("Text").Find ("text_dots").Find("Text").GetComponent<Text>();
		_oTextDots.text = CLang.TEXT_THINKING;
	}
	
	void Update(){
		
		if(_bStart){
		_iTimeElaps += Time.deltaTime;
		
		if(_iTimeElaps>=0 && _iTimeElaps<0.25f){
			_oTextDots.text = string.Empty;
		}else if(_iTimeElaps>=0.25f && _iTimeElaps<0.5f){
			_oTextDots.text = ".";
		}else if(_iTimeElaps>=0.5f && _iTimeElaps<0.75f){
			_oTextDots.text = "..";
		}else if(_iTimeElaps>=0.75f && _iTimeElaps<1){
			_oTextDots.text = "...";
		}else{
			// At one second the clock resets, and that frame leaves three dots showing; the next
			// frame starts again from empty.
			_iTimeElaps = 0;
		}
		}
	}
}
