using UnityEngine;

/// <summary>
/// Tween a NumberLabel's number.
/// </summary>
public class TweenNumber : UITweener {
    private NumberLabel _label;

    public NumberLabel label {
        get {
            if (_label == null)
                _label = GetComponent<NumberLabel>();
            return _label;
        }
    }

    public float from;
    public float to;

    protected override void OnUpdate (float factor, bool isFinished) { label.Number = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// Tween the number from the one the label shows now.
    /// </summary>
    static public TweenNumber Begin (GameObject go, float duration, float number) {
        TweenNumber comp = UITweener.Begin<TweenNumber>(go, duration);
        comp.from = comp.label.Number;
        comp.to = number;

        // A duration of 0 or less jumps straight to the end value and turns the tweener off.
        if (duration <= 0f) {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
