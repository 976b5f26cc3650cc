using UnityEngine;

/// <summary>
/// Shop item button. OnClick and OnEnable both call Refresh.
/// </summary>
public class ShopItemButton : MonoBehaviour {

    public int index;
    public UILabel label;

    void Awake () {
    }

    void OnClick () {
        Refresh();
    }

    void OnEnable () {
        Refresh();
    }

    public void Refresh () {
    }
}
