/*
 * The script of the Loading scene: it loads the level that the caller named in levelName.
 * isLoadById is the flag the callers set; only loading by name is used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadAsync : MonoBehaviour {
	public static string levelName;
	public static bool isLoadById = false;

	void Start(){
		SceneManager.LoadScene(levelName);
	}
}
