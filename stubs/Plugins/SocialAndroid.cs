/*
 * Stand-in for the Android social (Facebook) plug-in. FBShareScore records the shared score in
 * SharedScores and in the log, and sends nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialAndroid {
	private static SocialAndroid instance;
	public List<int> SharedScores = new List<int>();

	public static SocialAndroid getInstance(){
		if (instance == null)
			instance = new SocialAndroid();
		return instance;
	}

	public void FBShareScore(int score){
		SharedScores.Add(score);
		Debug.Log("SocialAndroid.FBShareScore: " + score);
	}
}
