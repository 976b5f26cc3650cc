/*
 * In a test build, a click grants 10000 coins and 10 stars, then sends OnPurchaseSuccess to the
 * store.
 */
using UnityEngine;

public class DebugCoins : MonoBehaviour {

    void OnClick () {
        if (PJUtils.TestVersion()) {
            ItemsModel.instance.AddCoins(10000);
            ItemsModel.instance.AddStars(10);
            StoreManager.instance.SendMessage("OnPurchaseSuccess", string.Empty);
        }
    }
}
