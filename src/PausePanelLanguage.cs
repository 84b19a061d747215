/*
 * Writes the pause panel's button and title texts from Language at Start and again on every
 * LateUpdate, so a language change made while paused shows at once.
 */
using UnityEngine;

public class PausePanelLanguage : MonoBehaviour {
	public dfButton btnResume;
	public dfButton btnOption;
	public dfButton btnExit;
	public dfLabel pnlPause;

	// Use this for initialization
	void Start () {
		btnExit.Text = Language.EXIT;
		btnOption.Text = Language.OPTION;
		btnResume.Text = Language.CONTINUE;
		pnlPause.Text = Language.PAUSE;
	}

	void LateUpdate(){
		btnExit.Text = Language.EXIT;
		btnOption.Text = Language.OPTION;
		btnResume.Text = Language.CONTINUE;
		pnlPause.Text = Language.PAUSE;
	}	
}
