using UnityEngine;

/// <summary>
/// Shop item button for product index. A click asks the store to buy it; OnClick and OnEnable
/// both call Refresh.
/// </summary>
public class ShopItemButton : MonoBehaviour {

    public int index;
    public UILabel label;

    void Awake () {
    }

    void OnClick () {
        StoreManager.instance.Purchase(StoreManager.instance.GetProducts()[index].identifier);
        Refresh();
    }

    void OnEnable () {
        Refresh();
    }

    public void Refresh () {
        label.text = StoreManager.instance.GetProducts()[index].price;
    }
}
