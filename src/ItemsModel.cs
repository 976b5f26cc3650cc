/*
 * Stores item amounts and refill counts through Security under each item's id and id + "_time".
 * Coins and stars are StoreManager product counts. Also tracks a daily reward streak from a saved
 * claim time and level. On the first run, guarded by the "firstfill" key, every item is filled to
 * capacity and 10 stars are given.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ItemDesc {
	public string id;
	public string name;
	public BoardMode mode;
	public int[] costs;
	public int capacity;
}

public class ItemsModel : MonoBehaviour
{	
    public static ItemsModel instance;
    
    public ItemDesc[] itemDescs;
    
    public GameObject shop;
    
    public int[] rewards;
    
    private Security _security;
    
    public Security security {
    	get {
    		if (_security == null) {
    			_security = UnityEngine.Object.FindObjectOfType(typeof(Security)) as Security;
    		}
    		
    		return _security;
    	}
    }
    
    void Awake() {
        instance = this;
        
        if (!security.HasKey("firstfill")) {
        	security.SetValue("firstfill", true);
        	
        	foreach (ItemDesc i in itemDescs) {
	        	FillItem(i);
	        }
	        
	        AddStars(10);
        }
    }
    
    public int GetCoins() {
    	return StoreManager.instance.GetProductCount("Coins");
    }
    
    public int AddCoins(int coins) {
    	StoreManager.instance.BonusProduct("Coins", coins);
    	return GetCoins();
    }
    
    public int GetStars() {
    	return StoreManager.instance.GetProductCount("Stars");
    }
    
    public int AddStars(int stars) {
    	StoreManager.instance.BonusProduct("Stars", stars);
    	return GetStars();
    }
    
    /// <summary>
    /// Returns the first description with a matching mode, or null if none matches.
    /// </summary>
    public ItemDesc GetDesc(BoardMode mode) {
    	foreach (ItemDesc desc in itemDescs) {
    		if (desc.mode == mode) {
    			return desc;
    		}
    	}
    	
    	return null;
    }
    
    public ItemDesc GetDesc(int index) {
    	if (index >= itemDescs.Length) {
    		return null;
    	}
    	
    	return itemDescs[index];
    }
    
    public int GetAmount(string id) {
    	return security.GetInt(id);
    }
    
    public int GetAmount(ItemDesc desc) {
        return GetAmount(desc.id);
    }
    
    /// <summary>
    /// Refilling sets the amount to capacity, not capacity added to what is left.
    /// </summary>
    public void FillItem(ItemDesc desc) {
        security.SetValue(desc.id, desc.capacity);
    }
    
    public void IncItem(ItemDesc desc) {
        security.SetValue(desc.id, GetAmount(desc.id) + 1);
    }
    
    public void DecItem(ItemDesc desc) {
        security.SetValue(desc.id, GetAmount(desc.id) - 1);
    }
    
    public int GetFillTimes(ItemDesc desc) {
    	return security.GetInt(desc.id + "_time");
    }
    
    public void IncFillTimes(ItemDesc desc) {
    	security.SetValue(desc.id + "_time", GetFillTimes(desc) + 1);
    }
    
    public void ClearFillTimes() {
    	foreach (ItemDesc desc in itemDescs) {
    		security.SetValue(desc.id + "_time", 0);
    	}
    }
    
    public void Save() {
    	security.Save();
    }
    
    public void BuyCoins() {
    	// The alert gets this GameObject's name and the name "OnUserChoose"; the choice arrives
    	// there as a string, and "1" opens the shop.
    	PJUtils.ShowAlert("No Enough Coins!", string.Empty, "Get More", gameObject.name, "OnUserChoose");
    }
    
    public void BuyStars() {
    	PJUtils.ShowAlert("No Enough Magic Stars!", string.Empty, "Get More", gameObject.name, "OnUserChoose");
    }
    
    private void OnUserChoose(string chose) {
    	if (chose == "1") {
			shop.SetActive(true);
		}
    }
    
    /// <summary>
    /// True once a full day has passed since the last claim. Before any claim, it is true only
    /// after the main menu has been counted more than once.
    /// </summary>
    public bool HasNewReward() {
    	string rewardTime = security.GetString("reward_time");
    	if (rewardTime != null && rewardTime != string.Empty) {
	    	DateTime rt = DateTime.Parse(rewardTime);
	    	if ((DateTime.Now - rt).TotalDays >= 1) {
	    		return true;
	    	} else {
	    		return false;
	    	}
    	} else {
    		if (GetMainMenuTimes() > 1) {
    			return true;
    		} else {
    			return false;
    		}
    	}
    }
    
    public int GetMainMenuTimes() {
    	return security.GetInt("mainmenu_times");
    }
    
    public void IncMainMenuTimes() {
    	security.SetValue("mainmenu_times", GetMainMenuTimes() + 1);
    }
    
    /// <summary>
    /// The streak resets to 0 when two or more days have passed since the last claim. A claim 26
    /// hours ago keeps the stored level; one 50 hours ago gives 0.
    /// </summary>
    public int GetRewardLevel() {
    	string rewardTime = security.GetString("reward_time");
    	if (rewardTime != null && rewardTime != string.Empty) {
	    	DateTime rt = DateTime.Parse(rewardTime);
	    	if ((DateTime.Now - rt).TotalDays >= 2) {
	    		return 0;
	    	}
    	}
    	
    	return security.GetInt("reward_level");
    }
    
    public void IncRewardLevel() {
    	security.SetValue("reward_level", GetRewardLevel() + 1);
    	// The time is saved with DateTime.ToString and read back with DateTime.Parse, so both use
    	// the current culture's format.
    	security.SetValue("reward_time", DateTime.Now.ToString());
    }
    
    /// <summary>
    /// Levels past the table use its last entry: with 5 rewards, level 7 gives rewards[4].
    /// </summary>
    public int GetReward() {
    	int level = GetRewardLevel();
    	if (level >= rewards.Length) {
    		level = rewards.Length - 1;
    	}
    	
    	return rewards[level];
    }
    
    /// <summary>
    /// A positive entry gives coins. Zero or a negative entry gives that many stars, negated. The
    /// reward is read before IncRewardLevel because GetReward depends on the level.
    /// </summary>
    public void ApplyReward() {
    	int reward = GetReward();
    	if (reward > 0) {
    		//coins
    		AddCoins(reward);
    	} else {
    		//stars
    		AddStars(-reward);
    	}
    	
    	IncRewardLevel();
    }
}
