/*
 * Sprite toggle that fires callback slot 0 and plays the "press_button" sound on press, and fires
 * slot 1 on release. On release it flips _bState and swaps between the true and false sprites
 * before slot 1 runs, so that callback already sees the new state. enable switches the collider
 * and swaps the material, using a material loaded from Resources for the disabled look.
 */
using UnityEngine;

    public class CToggle : MonoBehaviour {
     
		public delegate void ActionWithParam(params object[] aParam);

		public const int ON_MOUSE_RELEASE = settings.ON_MOUSE_UP;
		
		/// <summary>
		/// Same slot layout as CTextButton: slot 0 fires on press and slot 1 on release.
		/// </summary>
		private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];
		public object[] _aParam;

		public bool   _bScale;	
		public bool   _bState;
		public Sprite _oButStateTrue;
        public Sprite _oButStateFalse;
		private Material _oMaterial;

		/// <summary>
		/// Scaling on press is always switched on at start, whatever value the inspector holds.
		/// </summary>
		void Start (){
          	_bScale = true;
		}

		private void enableScale(bool bVal){
			_bScale = bVal;
		}
		
		public void addEventListener(int iEvent,ActionWithParam cbCompleted, params object[] aParam){
			_aCbCompleted[iEvent] = cbCompleted;
			if(aParam.Length > 0){
				_aParam = aParam;
			}
		}
		
		public void changeState(bool bVal){
			_bState = bVal;
			if(bVal){
				 gameObject.GetComponent<SpriteRenderer>().sprite = _oButStateTrue;
			}else{
				 gameObject.GetComponent<SpriteRenderer>().sprite = _oButStateFalse;
			}
		}
        
        /// <summary>
        /// Both state sprites become copies of the same loaded sprite, so the toggle then looks the
        /// same in either state.
        /// </summary>
        public void changeSprite(string szPath){            
            _oButStateTrue   =  Instantiate(Resources.Load(szPath,typeof(Sprite))) as Sprite;
            _oButStateFalse  =  Instantiate(Resources.Load(szPath,typeof(Sprite))) as Sprite;
            
            gameObject.GetComponent<SpriteRenderer>().sprite = _oButStateTrue;
        }
		
		public void enable(bool bVal){
			// The material made by the previous call is destroyed, so repeated calls do not pile up.
			if(_oMaterial != null){
				Destroy(_oMaterial);
			}
			if(bVal){
				_oMaterial = new Material(Shader.Find("Sprites/Default"));
			}else{
				_oMaterial = Instantiate(Resources.Load("shaders/saturation",typeof(Material))) as Material;
			}
			gameObject.GetComponent<SpriteRenderer>().material = _oMaterial;

			gameObject.GetComponent<BoxCollider2D>().enabled = bVal;
		}

		void OnMouseOver() {				
					
			if (Input.GetMouseButtonDown(0)){    
					
				if(_bScale){ 
                    gameObject.transform.localScale = new Vector2(0.9f,gameObject.transform.localScale.y);
					gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x,0.9f);
				}
				if(_aCbCompleted[settings.ON_MOUSE_DOWN] != null){
					_aCbCompleted[settings.ON_MOUSE_DOWN](_aParam);	
				}	           
                CSoundManager.s_aSounds["press_button"].Play();

			}
			if(Input.GetMouseButtonUp(0)){
				if(_bScale){
					gameObject.transform.localScale = new Vector2(1,1);
                    gameObject.transform.localScale = new Vector2(1,1);
				}
								
				// The state flips on every release over the collider, even when _bScale is off.
				changeState(!_bState);
				
				if(_aCbCompleted[ON_MOUSE_RELEASE] != null){
					_aCbCompleted[ON_MOUSE_RELEASE](_aParam);	
				}          
			}			
			
						
		}
				
		void OnMouseExit(){
			gameObject.transform.localScale = new Vector2(1,1);
            gameObject.transform.localScale = new Vector2(1,1);
		}
}
