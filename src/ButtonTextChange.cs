/*
 * Drives a two-arrow vibration toggle. Start shows the saved GameSetting.vibrate as ON or OFF in
 * the current language and greys out the arrow that would repeat that state. OnClick switches
 * vibration off and OnClick1 switches it on, each updating the static isVibrate that
 * OptionButtonClick saves.
 */
using UnityEngine;

public class ButtonTextChange : MonoBehaviour {
	public dfLabel lbl;
	public dfButton btnNext;
	public dfButton btnPrev;
	/// <summary>
	/// Start takes the saved setting; the two click handlers change it.
	/// </summary>
	public static bool isVibrate = true;

	void Start () {
		isVibrate = GameSetting.vibrate == 1;
		if(Language.isEnglish){
			lbl.Text = "ON";
		}else{
			lbl.Text = "BẬT";
		}
		// Vibration on: Prev gets the unnext sprite for every state and is disabled, while Next
		// shows the next sprite and stays enabled. The else branch is the mirror image.
		if(GameSetting.vibrate == 1 ){
			if(Language.isEnglish){
				lbl.Text = "ON";
			}else{
				lbl.Text = "BẬT";
			}
			btnPrev.State = dfButton.ButtonState.Disabled;
			btnPrev.BackgroundSprite = "unnext";
			btnPrev.HoverSprite = "unnext";
			btnPrev.FocusSprite = "unnext";
			btnPrev.PressedSprite = "unnext";
			btnPrev.DisabledSprite = "unnext";
			btnPrev.IsEnabled = false;
			
			btnNext.IsEnabled = true;
			btnNext.BackgroundSprite = "next";
			btnNext.HoverSprite = "next";
			btnNext.FocusSprite = "next";
			btnNext.DisabledSprite = "next";
			btnNext.PressedSprite = "next";
		}else{
			if(Language.isEnglish){
				lbl.Text = "OFF";
			}else{
				lbl.Text = "TẮT";
			}
			btnNext.BackgroundSprite = "unnext";
			btnNext.HoverSprite = "unnext";
			btnNext.FocusSprite = "unnext";
			btnNext.PressedSprite = "unnext";
			btnNext.DisabledSprite = "unnext";
			btnNext.IsEnabled = false;

			btnPrev.IsEnabled = true;
			btnPrev.BackgroundSprite = "next";
			btnPrev.HoverSprite = "next";
			btnPrev.FocusSprite = "next";
			btnPrev.PressedSprite = "next";
			btnPrev.DisabledSprite = "next";

		}
	}


	/// <summary>
	/// Switches to OFF, using the same sprite and enable layout as Start's off branch.
	/// </summary>
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		if(Language.isEnglish){
			lbl.Text = "OFF";
		}else{
			lbl.Text = "TẮT";
		}
		btnNext.BackgroundSprite = "unnext";
		btnNext.HoverSprite = "unnext";
		btnNext.FocusSprite = "unnext";
		btnNext.PressedSprite = "unnext";
		btnNext.DisabledSprite = "unnext";
        btnNext.IsEnabled = false;

        btnPrev.IsEnabled = true;
		btnPrev.BackgroundSprite = "next";
		btnPrev.HoverSprite = "next";
		btnPrev.FocusSprite = "next";
		btnPrev.PressedSprite = "next";
		btnPrev.DisabledSprite = "next";
		isVibrate = false;
	}
	/// <summary>
	/// Switches to ON, matching Start's on branch, including the explicit Disabled state on Prev.
	/// </summary>
	public void OnClick1(dfControl control, dfMouseEventArgs mouseEvent) {
		if(Language.isEnglish){
			lbl.Text = "ON";
		}else{
			lbl.Text = "BẬT";
		}
		btnPrev.State = dfButton.ButtonState.Disabled;
		btnPrev.BackgroundSprite = "unnext";
		btnPrev.HoverSprite = "unnext";
		btnPrev.FocusSprite = "unnext";
		btnPrev.PressedSprite = "unnext";
		btnPrev.DisabledSprite = "unnext";
        btnPrev.IsEnabled = false;

        btnNext.IsEnabled = true;
		btnNext.BackgroundSprite = "next";
		btnNext.HoverSprite = "next";
		btnNext.FocusSprite = "next";
		btnNext.DisabledSprite = "next";
		btnNext.PressedSprite = "next";
		isVibrate = true;
	}
}
