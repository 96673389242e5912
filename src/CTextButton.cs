/*
 * Makes a text label clickable: on press it shrinks the object, calls callback slot 0 and plays
 * the shared "press_button" sound, and on release it restores the scale and calls slot 1. Awake
 * caches the label, its text and outline colours, and the local position. setText resizes the 2D
 * collider to the text's preferred size and shifts the object from that saved position for left or
 * right alignment, so saveStartCondition should be called after the button is moved. Hit detection
 * relies on the BoxCollider2D, which enable switches together with the text colours.
 */
using UnityEngine;
using UnityEngine.UI;


    public class CTextButton : MonoBehaviour {

        public delegate void ActionWithParam(params object[] aParam);

        private Text        _oText;
        private Color       _oOriginalTextColor;
        private Color       _oOriginalTextStrokeColor;
        private BoxCollider2D        _oCollider;  
        private Vector3     _pStartPos;

        /// <summary>
        /// Index 0 is fired on press and index 1 on release; indices 2 to 5 can be stored but are
        /// never invoked here, and an index of 6 or more throws.
        /// </summary>
        private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
        /// <summary>
        /// One parameter array is shared by all events, and a listener added without parameters
        /// keeps the previous array.
        /// </summary>
        public object[] _aParam;

        public bool _bScale = true;
        private int _iCharacterLimit = 40;
        
        
        private void Awake(){
             _bScale = true;
            _oText = transform.Find("text_h2").Find("Text").GetComponent<Text>(); 
            _oCollider = GetComponent<BoxCollider2D>();  
            _pStartPos = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
            _oOriginalTextColor = transform.Find("text_h2").Find("Text").GetComponent<Text>().color;
            _oOriginalTextStrokeColor = transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor;
        }
        
		private void enableScale(bool bVal){
			_bScale = bVal;
		}
		
		public void enable(bool bVal){
			GetComponent<BoxCollider2D>().enabled = bVal;
			if(bVal){
				gameObject.transform.Find("text_h2").Find("Text").GetComponent<Text>().color = _oOriginalTextColor;
				gameObject.transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor = _oOriginalTextStrokeColor;
			}else{
				gameObject.transform.Find("text_h2").Find("Text").GetComponent<Text>().color = new Color(0.1f,0.1f,0.1f,1);
				gameObject.transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor = new Color(1,1,1,1);
			}
		}
		
		public void addEventListener(int iEvent,ActionWithParam cbCompleted, params object[] aParam){
			_aCbCompleted[iEvent] = cbCompleted;
			if(aParam.Length > 0){
				_aParam = aParam;
			}
		}
                
        public void saveStartCondition(){
            _pStartPos = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
            _oOriginalTextColor = transform.Find("text_h2").Find("Text").GetComponent<Text>().color;    
            _oOriginalTextStrokeColor = transform.Find("text_h2").Find("Text").GetComponent<Outline>().effectColor;
                        
        }
        
        public void setText(string szText, string szAlign){     

            _oText = transform.Find("text_h2").Find("Text").GetComponent<Text>(); 
            _oCollider = GetComponent<BoxCollider2D>(); 
            
            // Longer text is cut to the first _iCharacterLimit characters; with the default of 40,
            // a 55-character string shows only its first 40.
            if(szText.Length>_iCharacterLimit){
                string newString = szText;
                szText = string.Empty;
                
                for(int i=0; i<_iCharacterLimit; i++){
                    szText += newString[i];
                }
            }
            
            _oText.text = szText;
            
            // Dividing by 100 turns the preferred size into collider units, so a preferred width
            // of 250 gives a collider 2.5 wide.
            float fWidth  = _oText.preferredWidth  / 100;
            float fHeight = _oText.preferredHeight / 100;
            
            _oCollider.size = new Vector2(fWidth, fHeight);
            

            // Left alignment moves the centre right by half the width, so a 2.5-wide text saved at
            // x = 0 is centred at 1.25 with its left edge at 0. Right alignment mirrors this, and
            // any other value leaves x unchanged.
            if(szAlign == "left"){
                transform.localPosition = new Vector3( _pStartPos.x + (fWidth /2), transform.localPosition.y, transform.localPosition.z);
            }else if(szAlign == "right"){
                transform.localPosition = new Vector3( _pStartPos.x - (fWidth /2), transform.localPosition.y, transform.localPosition.z);
            }
        }
        
        public void setCharacterLimit(int iVal){           
            _iCharacterLimit = iVal;    
        }
                              
		/// <summary>
		/// Unity calls this every frame while the pointer is over the collider; the button checks
		/// are true only on the frame of the press or the release.
		/// </summary>
		void OnMouseOver() {	
			

			if (Input.GetMouseButtonDown(0)){    
				if(_bScale){                 
					gameObject.transform.localScale = new Vector2(0.9f,0.9f);
				}
				if(_aCbCompleted[settings.ON_MOUSE_DOWN] != null){
					_aCbCompleted[settings.ON_MOUSE_DOWN](_aParam);
				}
                CSoundManager.s_aSounds["press_button"].Play();

			}
			if(Input.GetMouseButtonUp(0)){
				if(_bScale){
					gameObject.transform.localScale = new Vector2(1,1);
				}
				if(_aCbCompleted[settings.ON_MOUSE_UP] != null){
					_aCbCompleted[settings.ON_MOUSE_UP](_aParam);
				}          
			}									
		}
				
		/// <summary>
		/// Leaving the collider with the button still held restores full size, so a release outside
		/// never leaves the button shrunk.
		/// </summary>
		void OnMouseExit(){
			gameObject.transform.localScale = new Vector2(1,1);
		}       
                
}
