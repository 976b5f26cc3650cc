// Stand-in for NGUI 2.x's tweens: UITweener runs in Update while enabled, and when it finishes it
// turns itself off and sends callWhenFinished to eventReceiver; enabled again, it starts over.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    /// <summary>
    /// Only Linear exists here, and factors reach OnUpdate unshaped; NGUI's Method also offers
    /// eased curves such as EaseIn and EaseOut.
    /// </summary>
    public enum Method { Linear }

    public Method method = Method.Linear;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mFactor;

    /// <summary>
    /// Each run plays once and stops; NGUI's style can also make a tweener Loop or PingPong.
    /// </summary>
    void Update () {
        mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (mFactor < 1f) {
            Sample(mFactor, false);
            return;
        }
        Sample(1f, true);
        mFactor = 0f;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this);
    }

    public void Sample (float factor, bool isFinished) {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate (float factor, bool isFinished);

    public static T Begin<T> (GameObject go, float duration) where T : UITweener {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener {
    public Vector3 from, to;

    protected override void OnUpdate (float factor, bool isFinished) {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenScale : UITweener {
    public Vector3 from, to;

    protected override void OnUpdate (float factor, bool isFinished) {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        if (duration <= 0f) {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
