using UnityEngine;

/// <summary>
/// The game scene's interface: the info area, hidden when the game ends, and the exit button,
/// which asks for confirmation before going back to the menu.
/// </summary>
public class CInterface : MonoBehaviour {

	public static CInterface s_oInterface;

	private GameObject _oInfo;
	private Transform _oButExit;

	private void Awake(){
		s_oInterface = this;

		_oInfo = transform.Find("info").gameObject;

		_oButExit = transform.Find("but_exit");
		_oButExit.GetComponent<CGfxButton>().addEventListener(CGfxButton.ON_MOUSE_RELEASE, _onExit);
	}

	private void Start(){
		screen_manager.anchorElement(_oButExit, TextAnchor.UpperRight);
	}

	public void setInfoVisible(bool bVal){
		_oInfo.SetActive(bVal);
	}

	/// <summary>
	/// The confirm panel pauses the game while it is shown and resumes it when cancelled.
	/// </summary>
	private void _onExit(params object[] aParam){
		GameObject oConfirmPanel = Instantiate(Resources.Load("prefab/ConfirmPanel")) as GameObject;
		oConfirmPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmExit);
		oConfirmPanel.GetComponent<CConfirmPanel>().startScene();
	}

	private void _onConfirmExit(params object[] aParam){
		CGame.s_oGame.onExit();
	}
}
