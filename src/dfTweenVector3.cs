/*
 * Vector3 tween: offsets add component-wise, and evaluate interpolates x, y and z separately with
 * Lerp at the same time.
 */
using UnityEngine;

[AddComponentMenu("Daikon Forge/Tweens/Vector3")]
public class dfTweenVector3 : dfTweenComponent<Vector3>
{
    public override Vector3 offset(Vector3 lhs, Vector3 rhs)
    {
        return lhs + rhs;
    }

    public override Vector3 evaluate(Vector3 startValue, Vector3 endValue, float time)
    {
        return new Vector3(
            Lerp(startValue.x, endValue.x, time),
            Lerp(startValue.y, endValue.y, time),
            Lerp(startValue.z, endValue.z, time)
        );
    }

}
