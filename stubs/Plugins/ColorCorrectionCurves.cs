/*
 * Stand-in for the ColorCorrectionCurves image effect of Unity's standard assets. There is no
 * renderer, so it is a plain MonoBehaviour that HUDFPS finds by name and switches off.
 */
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
}
