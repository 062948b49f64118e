using UnityEngine;

/// <summary>A tween that counts its label from `from` to `to`.</summary>
public class TweenNum : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float f, bool isFinished)
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
            label.text = Mathf.RoundToInt(Mathf.Lerp(from, to, f)).ToString();
    }
}
