/*
 * Base for tween components: Enable and Disable toggle the component's enabled flag, ToString
 * prefixes the tween name, and subclasses supply name, state and playback.
 */
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
    public void Enable()
    {
        enabled = true;
    }

    public void Disable()
    {
        enabled = false;
    }

    public override string ToString()
    {
        return TweenName + " - " + base.ToString();
    }

    public abstract string TweenName { get; set; }

    public abstract bool IsPlaying { get; }

    public abstract void Play();

    public abstract void Stop();

    public abstract void Reset();
}
