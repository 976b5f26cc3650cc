using UnityEngine;

/// <summary>
/// Writes a number into the UILabel beside it through format, for example "{0:N0}" for scores and
/// "{0:P0}" for percentages.
/// </summary>
public class NumberLabel : MonoBehaviour {
    public string format = "{0:N0}";
    private float number;
    private UILabel _label;

    public UILabel label {
        get {
            if (_label == null) {
                _label = GetComponent<UILabel>();
            }
            return _label;
        }
    }

    public float Number {
        get {
            return number;
        }
        set {
            number = value;
            label.text = string.Format(format, value);
        }
    }

    public void SetText (string text) {
        label.text = text;
    }
}
