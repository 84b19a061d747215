/*
 * On each enable, applies the music volume setting and starts the audio source if it is not
 * already playing.
 */
using UnityEngine;

public class GameSoundTrackController : MonoBehaviour {
	void OnEnable () {
		GetComponent<AudioSource>().volume = GameSetting.musicVol;
        if (!GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Play();
	}
}
