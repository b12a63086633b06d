// Stand-in for NGUI (tweens and UIPlayAnimation): a small working replacement, not the real library.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    bool forward = true;

    public void Play(bool forward = true)
    {
        this.forward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
        OnUpdate(tweenFactor);
    }

    /// <summary>
    /// Motion here is linear and plays once, with no delay, curve, looping or finished callbacks,
    /// which NGUI's tweener has.
    /// </summary>
    public void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor = Mathf.Clamp01(tweenFactor + (forward ? step : -step));
        OnUpdate(tweenFactor);
        if (forward ? tweenFactor >= 1f : tweenFactor <= 0f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;

    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (target == null) return;
        string name = !string.IsNullOrEmpty(clipName) ? clipName : (target.clip != null ? target.clip.name : null);
        if (name == null) return;
        AnimationState state = target[name];
        if (state == null) return;
        if (onlyIfDifferent && target.IsPlaying(name) && (state.speed >= 0f) == forward) return;
        target.Play(name);
        state.speed = forward ? 1f : -1f;
        if (forward) state.time = 0f;
        else state.normalizedTime = 1f;
    }
}
