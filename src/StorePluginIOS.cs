/*
 * Implements the store calls in managed code: products and purchases are parallel arrays set in
 * the inspector, and counts per identifier live in memory. Every static method reads instance, so
 * calls before Awake throw NullReferenceException.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePluginIOS : MonoBehaviour {
	public static StorePluginIOS instance;

	public Product[] products;
	public bool[] purchases;
	public bool ready = true;

	public Dictionary<string, int> counts = new Dictionary<string, int>();

	void Awake(){
		instance = this;
	}

	static public void SetStoreManagerCallbackHandler(string target){}
	
	static public void RefreshStore(){
		Debug.Log("RefreshStore");
	}
	
	static public bool IsProductPurchased(string identifier){
		for(int i=0; i<instance.products.Length; i++){
			// Products beyond the purchases array count as not purchased: with three products and
			// two flags, a match on the third returns false.
			if(i >= instance.purchases.Length) return false;
			
			if(identifier==instance.products[i].identifier){
				return instance.purchases[i];
			}
		}
		
		return false;
	}
	
	static public bool IsProductsReady(){
		return instance.ready;
	}
	
	static public Product[] GetProducts(){
		return instance.products;
	}
	
	/// <summary>
	/// Reports only the ready flag; no purchase or count is recorded.
	/// </summary>
	static public bool BuyProduct(string identifier){
		return instance.ready;
	}
	
	static public int GetProductCount(string identifier){
		if(instance.counts.ContainsKey(identifier)){
			return instance.counts[identifier];
		}
		
		return 0;
	}
	
	/// <summary>
	/// With 5 held, consuming 3 leaves 2; asking for 6 returns false and keeps 5.
	/// </summary>
	static public bool ConsumeProduct(string identifier, int count){
		if(CanConsumeProduct(identifier, count)){
			instance.counts[identifier] -= count;
			return true;
		}
		
		return false;
	}
	
	static public void BonusProduct(string identifier, int count){
		if(!instance.counts.ContainsKey(identifier)){
			instance.counts[identifier] = 0;
		}
		
		instance.counts[identifier] += count;
	}
	
	static public bool CanConsumeProduct(string identifier, int count){
		// An identifier never granted cannot be consumed, even with a count of 0.
		if(!instance.counts.ContainsKey(identifier)){
			return false;
		}
		
		return instance.counts[identifier] >= count;
	}
	
	static public void RestorePurchase(){}
}
