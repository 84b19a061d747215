// Stands in for dfTweenComponent<T> of the Daikon Forge GUI (a third-party Unity asset): the base
// of the typed tweens in src/. It moves a member of type T (a property or field named memberName
// on the target component) from startValue to endValue over length seconds, through the
// subclass's evaluate.
using System.Reflection;
using UnityEngine;

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
    public Component target;
    public string memberName;
    public T startValue;
    public T endValue;
    public float length = 1f;

    private bool isPlaying;
    private float elapsed;

    public override string TweenName { get; set; }

    public override bool IsPlaying
    {
        get { return isPlaying; }
    }

    public override void Play()
    {
        elapsed = 0f;
        isPlaying = true;
        SetValue(startValue);
    }

    public override void Stop()
    {
        isPlaying = false;
    }

    public override void Reset()
    {
        isPlaying = false;
        elapsed = 0f;
        SetValue(startValue);
    }

    // Unity message; protected so reflection on the subclass finds it.
    protected void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float time = length > 0f ? Mathf.Clamp01(elapsed / length) : 1f;
        SetValue(evaluate(startValue, endValue, time));
        if (time >= 1f)
        {
            isPlaying = false;
        }
    }

    public abstract T offset(T lhs, T rhs);

    public abstract T evaluate(T startValue, T endValue, float time);

    protected static float Lerp(float startValue, float endValue, float time)
    {
        return startValue + (endValue - startValue) * time;
    }

    private void SetValue(T value)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        PropertyInfo property = target.GetType().GetProperty(memberName, flags);
        if (property != null)
        {
            property.SetValue(target, value);
            return;
        }
        target.GetType().GetField(memberName, flags).SetValue(target, value);
    }
}
