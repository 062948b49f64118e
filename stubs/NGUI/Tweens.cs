// Stand-in for NGUI's tweens: a tween moves its value from `from` to `to` over its duration on the
// frames of the engine stand-in, then runs onFinished; UIPlayTween plays the tweens of its target.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public int tweenGroup;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    float delayLeft;
    int direction = 1;

    public float tweenFactor { get { return factor; } }

    protected virtual void Awake() { enabled = false; }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        delayLeft = delay;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor, false);
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delayLeft > 0) { delayLeft -= delta; return; }
        factor = duration > 0 ? Mathf.Clamp01(factor + direction * delta / duration) : (direction > 0 ? 1f : 0f);
        bool done = direction > 0 ? factor >= 1f : factor <= 0f;
        Sample(factor, done);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void Sample(float f, bool isFinished) { OnUpdate(f, isFinished); }

    protected abstract void OnUpdate(float f, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f, bool isFinished) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f, bool isFinished)
    {
        float a = Mathf.Lerp(from, to, f);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = a;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;
    public bool resetOnPlay;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;

    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        if (!target.activeSelf) target.SetActive(true);
        bool dirForward = playDirection == AnimationOrTween.Direction.Reverse ? !forward : forward;
        UITweener[] tweens = includeChildren ? target.GetComponentsInChildren<UITweener>(true) : target.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (resetOnPlay) { tw.Play(dirForward); tw.ResetToBeginning(); }
            tw.Play(dirForward);
        }
    }
}
