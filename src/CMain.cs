/*
 * Keeps one persistent CMain across scene loads and sends scene changes through the loading
 * screen. Each goto method records the state, shows the loading screen and plays its fade-in,
 * whose callback changeScene loads the named scene. The sceneLoaded handler then resizes the
 * screen and starts the fade-out. Static fields carry audio, game type, difficulty and language
 * between scenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CMain : MonoBehaviour {
	
	public const int MODE_EASY = settings.MODE_EASY;
	public const int MODE_MEDIUM = settings.MODE_MEDIUM;
	public const int MODE_HARD = settings.MODE_HARD;

	public static bool s_bAudioActive = true;
	public static bool s_bPanActive = true;
	public static bool s_bFirstTimePlay = true;
    public static int s_iGameType = settings.MODE_COMPUTER;
    public static int s_iDifficultyMode;
    
    public static string s_szLang = "english";
	
	public static CMain s_oMain;
	
	private int _iState; //0=start, 1= menu, 2 = mode, 3 = game

	private GameObject _oLoadingScreen;
	
	private void Awake(){
		if(s_oMain == null){      
			 //if not, set instance to this
			 s_oMain = this;
		    
			//Sets this to not be destroyed when reloading scene
			DontDestroyOnLoad(gameObject);
		}else{
			 
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance.
			Destroy(gameObject);
			 
			return;
		}
		
		
		// Only the first instance gets here, so the sceneLoaded handler is subscribed once.
		_iState = settings.STATE_LOADING;			
		screen_manager.sizeHandler();
		
		// Transform.Find returns null without a child named LoadingScreen, so this line would then
		// throw.
		_oLoadingScreen = this.transform.Find("LoadingScreen").gameObject;
		SceneManager.sceneLoaded += OnLevelLoaded;
        
        if(s_bFirstTimePlay){
            // The lowercased system language, such as "german", picks the text. CLang replaces any
            // name outside its list with "english".
            s_szLang = Application.systemLanguage.ToString().ToLower();
            
            CLang.setLanguage(s_szLang);
        }
		
	}
	
	public void gotoMenu(){
		_iState = settings.STATE_MENU;
		_oLoadingScreen.SetActive(true);
		_oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, "menu");
	}
	
	public void gotoModeMenu(){
		_iState = settings.STATE_MENUMODE;
		_oLoadingScreen.SetActive(true);
		_oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, "mode_menu");
	}
	
	public void gotoGame(int iType, int iDifficulty){
		_iState = settings.STATE_GAME;
		s_iGameType = iType;
        s_iDifficultyMode = iDifficulty;
		_oLoadingScreen.SetActive(true);
		_oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, "game");
		Debug.Log(" s_iGameType:"+s_iGameType + " s_iDifficultyMode:"+s_iDifficultyMode);
	}
	
	/// <summary>
	/// aParam[0] is the scene name given to playAnimation by the goto methods and passed back
	/// through the fade-in callback.
	/// </summary>
	public void changeScene(object[] aParam){
        SceneManager.LoadScene((string)aParam[0]);
    }
	
	public int getState(){
		return _iState;
	}
	
	public void setState(int iState){
		_iState = iState;
	}
	
	public void stopUpdate() {
        Time.timeScale = 0;
        
        CSoundManager.s_oSoundManager.muteAllSounds(true);
	}

	public void startUpdate() {
		Time.timeScale = 1;
        // Restores sound according to s_bAudioActive, so a muted player stays muted after
        // resuming.
        CSoundManager.s_oSoundManager.muteAllSounds(!s_bAudioActive);
	}

    private void showLoadingScreen(){
        _oLoadingScreen.SetActive(true);
	}
	
	private void OnLevelLoaded(Scene scene, LoadSceneMode mode){
		screen_manager.sizeHandler();
		
		_oLoadingScreen.transform.GetComponent<CLoadingScreen>().completeAnimation();
	}
}
