/*
 * Fades the screen to a colour, loads a level and fades back in, then removes itself. LoadLevel
 * makes the fade on its own object; a call while a fade runs changes nothing. Until its own load
 * the object belongs to the scene it started in, so a load made meanwhile by another script ends
 * it; it is kept across its own load to fade in.
 */
using UnityEngine;
using System.Collections;

public class AutoFade : MonoBehaviour {
	private static bool m_Fading = false;
	private Color m_Color = Color.black;
	private float m_Alpha = 0f;

	public static void LoadLevel(string levelName){
		LoadLevel(levelName, 0.5f, 0.5f, Color.black);
	}

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color){
		if (m_Fading)
			return;
		m_Fading = true;
		AutoFade fade = new GameObject("AutoFade").AddComponent<AutoFade>();
		fade.m_Color = color;
		fade.StartCoroutine(fade.Fade(levelName, fadeOutTime, fadeInTime));
	}

	// Real time, so a fade also runs while the game is paused (timeScale 0).
	IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime){
		float t = 0f;
		while (t < fadeOutTime) {
			yield return null;
			t += Time.unscaledDeltaTime;
			m_Alpha = Mathf.Lerp(0f, 1f, t / fadeOutTime);
		}
		m_Alpha = 1f;
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel(levelName);
		yield return null;
		t = 0f;
		while (t < fadeInTime) {
			yield return null;
			t += Time.unscaledDeltaTime;
			m_Alpha = Mathf.Lerp(1f, 0f, t / fadeInTime);
		}
		Destroy(gameObject);
	}

	void OnGUI(){
		Color old = GUI.color;
		m_Color.a = m_Alpha;
		GUI.color = m_Color;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = old;
	}

	// Ends the fade whether it finished or a load made by another script removed it.
	void OnDestroy(){
		m_Fading = false;
	}
}
