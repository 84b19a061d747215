/*
 * Localises the options panel and handles the two language buttons. Start enables only the button
 * for the language not in use, copies saved volumes and sensitivity into the bars, and fills the
 * texts from Language. OnClick switches to Vietnamese and OnClick1 to English; each sets the
 * Language and GameSetting flags and then reapplies every text.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour {
	public dfLabel lblMusic;
	public dfLabel lblSound;
	public dfLabel lblSens;
	public dfLabel lblVibrate;
	public dfLabel lblOnOff;

	public dfButton btnMore;
	public dfButton btnAbout;
	public dfButton btnDone;
	public dfButton btnVietNam;
	public dfButton btnEnglish;
	
	public dfProgressBar music;
	public dfProgressBar sound;
	public dfProgressBar sens;

	void Start () {
		if(GameSetting.isEnglish == 1){
			btnEnglish.IsEnabled = false;
			btnVietNam.IsEnabled = true;

		}else{
			btnEnglish.IsEnabled = true;
			btnVietNam.IsEnabled = false;
		}
		// The three bars are filled only when music is assigned.
		if(music){
			music.Value = GameSetting.musicVol;
			sound.Value = GameSetting.soundVol;
			sens.Value = GameSetting.sens;
		}
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		// The on/off label is translated by matching its current text; only the English ON and OFF
		// are recognised here, so any other text stays as it is.
		if(lblOnOff.Text == "ON" )
			lblOnOff.Text = Language.ON;
		else if(lblOnOff.Text == "OFF" )
			lblOnOff.Text = Language.OFF;
		
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		Language.isEnglish = false;
		GameSetting.isEnglish = 0;
		// ChangeLangToVn must run before the texts are read, so that Language already holds the
		// Vietnamese strings.
		Language.ChangeLangToVn();
		btnVietNam.IsEnabled = false;
		btnEnglish.IsEnabled = true;
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		if(lblOnOff.Text == "ON" )
			lblOnOff.Text = Language.ON;
		else if(lblOnOff.Text == "OFF" )
			lblOnOff.Text = Language.OFF;
		
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}
	public void OnClick1(dfControl control, dfMouseEventArgs mouseEvent) {
		Language.isEnglish = true;
		GameSetting.isEnglish = 1;
		Language.ChangeLangToEn();
		btnVietNam.IsEnabled = true;
		btnEnglish.IsEnabled = false;
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		// The mirror of the Vietnamese case: the Vietnamese on and off texts are matched and
		// replaced.
		if(lblOnOff.Text == "BẬT" )
			lblOnOff.Text = Language.ON;
		else if(lblOnOff.Text == "TẮT" )
			lblOnOff.Text = Language.OFF;
		
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}
}
