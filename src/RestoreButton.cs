using UnityEngine;

/// <summary>
/// Clicking asks StoreManager to restore purchases.
/// </summary>
public class RestoreButton : MonoBehaviour
{
    void OnClick() {
        StoreManager.instance.RestorePurchase();
    }
}
