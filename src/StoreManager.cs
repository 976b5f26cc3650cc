/*
 * Front for purchases that forwards every store call to StorePluginIOS, where products, purchased
 * flags and per-identifier counts live. Purchase success and restore both raise
 * purchaseDoneHandler, success also playing buyClip; Start asks for a store refresh after Awake
 * has registered this object's name.
 */
using UnityEngine;

/// <summary>
/// Carries no identifier, so listeners re-read counts or flags after it fires.
/// </summary>
public delegate void StorePurchaseDone();

[System.Serializable]
public class Product{
	public string identifier;
	public string price;
	public string desc;
}

public class StoreManager : MonoBehaviour {
	public event StorePurchaseDone purchaseDoneHandler;

	public static StoreManager instance;

	public AudioClip buyClip;

	void Awake(){
		instance = this;

		StorePluginIOS.SetStoreManagerCallbackHandler(name);
	}
	
	void Start(){
		Refresh();
	}
	
	public void Refresh(){
		StorePluginIOS.RefreshStore();
	}
	
	public Product[] GetProducts(){
		return StorePluginIOS.GetProducts();
	}
	
	/// <summary>
	/// Linear search by identifier; null when there is no list or no match.
	/// </summary>
	public Product GetProduct(string identifier){
		Product[] products = GetProducts();
		if(products==null)return null;
		
		foreach(Product pro in products){
			if(identifier==pro.identifier){
				return pro;
			}
		}
		
		return null;
	}
	
	public void Purchase(string identifier){
		StorePluginIOS.BuyProduct(identifier);
	}
	
	public bool IsPurchased(string identifier){
		return StorePluginIOS.IsProductPurchased(identifier);
	}
	
	void OnPurchaseSuccess(string identifer){
		AM.sfx.PlayOneShot(buyClip);
		
		if(purchaseDoneHandler!=null){
			purchaseDoneHandler();
		}
	}
	
	void OnPurchaseFail(string identifier){
	}
	
	void OnPurchaseRestore(){
		if(purchaseDoneHandler!=null){
			purchaseDoneHandler();
		}
	}
	
	void OnPurchaseRestoreFail(){
		Debug.Log("Restore Fail");
	}

	public int GetProductCount(string identifier){
		return StorePluginIOS.GetProductCount(identifier);
	}

	public bool ConsumeProduct(string identifier, int count){
		return StorePluginIOS.ConsumeProduct(identifier, count);
	}

	public void BonusProduct(string identifier, int count){
		StorePluginIOS.BonusProduct(identifier, count);
	}
	
	public bool CanConsumeProduct(string identifier, int count){
		return StorePluginIOS.CanConsumeProduct(identifier, count);
	}

	/// <summary>
	/// Grants one unit and runs the success path without any store transaction: a count of 0
	/// becomes 1, buyClip plays and purchaseDoneHandler fires.
	/// </summary>
	public void UnlockProduct(string identifier){
		BonusProduct(identifier, 1);
		OnPurchaseSuccess(identifier);
	}
	
	public void RestorePurchase(){
		StorePluginIOS.RestorePurchase();
	}
}
