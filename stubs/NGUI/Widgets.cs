// Stand-in for the NGUI 2.x widget kit (a paid asset, not here): widgets, checkbox, slider,
// UICamera.lastHit, NGUITools and NGUIMath, written from what the game's scripts call. A widget's
// size is its transform's scale, as in NGUI 2.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>The sprite art is missing, so there is no pixel size to take.</summary>
    public virtual void MakePixelPerfect () {}
}

public class UILabel : UIWidget {
    public string text = string.Empty;
}

public class UISprite : UIWidget {
    public enum Type { Simple, Sliced, Tiled, Filled }
    public string spriteName;
    public float fillAmount = 1f;
    public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite {
    public override Type type { get { return Type.Sliced; } }
}

public class UIFilledSprite : UISprite {
    public override Type type { get { return Type.Filled; } }
}

/// <summary>A change sends OnActivate(bool) to its object; a click toggles it while enabled.</summary>
public class UICheckbox : MonoBehaviour {
    bool mChecked;

    public bool isChecked {
        get { return mChecked; }
        set {
            if (mChecked == value) return;
            mChecked = value;
            gameObject.SendMessage("OnActivate", value);
        }
    }

    void OnClick () {
        if (enabled) isChecked = !isChecked;
    }
}

public class UISlider : MonoBehaviour {
    public float sliderValue;
}

public class UICamera : MonoBehaviour {
    /// <summary>Where the last touch hit a collider; the host sets it.</summary>
    public static RaycastHit lastHit;
}

/// <summary>Shows or hides its target on click.</summary>
public class UIButtonActivate : MonoBehaviour {
    public GameObject target;
    public bool state = true;

    void OnClick () {
        if (target != null) NGUITools.SetActive(target, state);
    }
}

/// <summary>Sends functionName to its target (its own object when none) on click.</summary>
public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName;

    void OnClick () {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

public static class NGUITools {
    /// <summary>Both ends included.</summary>
    public static int RandomRange (int min, int max) { return Random.Range(min, max + 1); }
    public static void SetActive (GameObject go, bool state) { go.SetActive(state); }
}

public static class NGUIMath {
    /// <summary>The bounds of the widgets under child, in root's local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds (Transform root, Transform child) {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
        foreach (UIWidget w in widgets) {
            foreach (float corner in new float[] { -0.5f, 0.5f }) {
                Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(corner, corner, 0)));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
