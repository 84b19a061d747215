/*
 * Rotation tween that composes offsets by quaternion multiplication and interpolates by turning
 * both ends into Euler angles, moving each axis the shorter way round.
 */
using UnityEngine;

[AddComponentMenu("Daikon Forge/Tweens/Rotation")]
public class dfTweenRotation : dfTweenComponent<Quaternion>
{
    public override Quaternion offset(Quaternion lhs, Quaternion rhs)
    {
        return lhs * rhs;
    }

    public override Quaternion evaluate(Quaternion startValue, Quaternion endValue, float time)
    {
        Vector3 start = startValue.eulerAngles;
        Vector3 final = endValue.eulerAngles;

        return Quaternion.Euler(LerpEuler(start, final, time));
    }

    private static Vector3 LerpEuler(Vector3 startValue, Vector3 endValue, float time)
    {
        return new Vector3(
            LerpAngle(startValue.x, endValue.x, time),
            LerpAngle(startValue.y, endValue.y, time),
            LerpAngle(startValue.z, endValue.z, time)
        );
    }

    private static float LerpAngle(float startValue, float endValue, float time)
    {
        // Repeat maps the difference into 0 to 360 and values over 180 become negative, so 350 to
        // 10 gives delta 20, not -340.
        var delta = Mathf.Repeat((endValue - startValue), 360);
        if (delta > 180) { delta -= 360; }

        return startValue + (delta * time);
    }

}
