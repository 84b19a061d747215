/*
 * Averages frame rate over windows of FPSUpdateInterval seconds. The first time a window averages
 * below 15, it disables the ColorCorrectionCurves component on this object and then this script.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {

    public float FPSUpdateInterval = 0.5f;

    private float accum   = 0;
    private int   frames  = 0;
    private float timeleft;
	
	void Start(){		
		timeleft = FPSUpdateInterval;
	}
	
	void Update(){
        timeleft -= Time.deltaTime;
        // Adds each frame's rate. At timeScale 1, a 0.05 s frame adds 20, so a window of such
        // frames averages 20 and keeps the effect.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0f)
        {
            float fps = accum / frames;
            if (fps < 15f)
            {
                (GetComponent("ColorCorrectionCurves") as MonoBehaviour).enabled = false;
                enabled = false;
            }
            timeleft = FPSUpdateInterval;
            accum = 0f;
            frames = 0;
        }
    }	
}
