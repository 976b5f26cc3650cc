/*
 * Runs the revive countdown panel. A UITweener on the object acts as the timer, and OnCountDone
 * settles the game. Revive either pays through ItemManager or pauses the timer and offers the
 * shop. Pausing and resuming switch the tweener on and off, and any trip to the shop keeps the
 * timer paused until the shop closes.
 */
using UnityEngine;
using System.Collections;

public class ReviveCounter : MonoBehaviour
{	
	public GameObject shop;
	
    public NumberLabel priceLabel;
    
    private UITweener _tweener;
    
    public UITweener tweener {
    	get {
    		if (_tweener == null) {
    			_tweener = GetComponent<UITweener>();
    		}
    		
    		return _tweener;
    	}
    }
    
    private ItemManager _im;
    
    public ItemManager im {
    	get {
    		if (_im == null) {
    			_im = Object.FindObjectOfType(typeof(ItemManager)) as ItemManager;
    		}
    		
    		return _im;
    	}
    }
    
    /// <summary>
    /// Shows the same price ItemManager.Revive charges: (revived + 1) × 5 stars. The countdown
    /// starts over each time the panel shows.
    /// </summary>
    void OnEnable() {
        priceLabel.Number = (ItemManager.instance.revived + 1) * 5;
        UITweener.Begin<UITweener>(gameObject, tweener.duration);
    }
    
    /// <summary>
    /// Ends the round through Game.DoSettleGame.
    /// </summary>
    void OnCountDone() {
        Debug.Log("Count Done");
        Game.instance.DoSettleGame();
    }
    
    public void Pause() {
        tweener.enabled = false;
    }
    
    public void Resume() {
        tweener.enabled = true;
    }
    
    public void Revive() {
    	if (ItemManager.instance.Revive()) {
            Game.instance.SendMessage("Revive");
    	} else {
    		Pause();
    		PJUtils.ShowAlert("No Enough Magic Stars!", string.Empty, "Get More", gameObject.name, "OnUserChoose");
    	}
    }
    
    /// <summary>
    /// "1" opens the shop; any other choice restarts the timer.
    /// </summary>
    void OnUserChoose(string chose) {
    	if (chose == "1") {
    		StartCoroutine(GoShopping());
    	} else {
    		Resume();
    	}
    }
    
    /// <summary>
    /// Covers the shop being opened some other way. Pause disables the tweener, so this starts only
    /// one shopping coroutine.
    /// </summary>
    void Update() {
    	if (shop.activeSelf && tweener.enabled) {
    		Pause();
    		StartCoroutine(GoShopping());
    	}
    }
    
    /// <summary>
    /// Checks once per frame until the shop is inactive, then resumes the timer.
    /// </summary>
    IEnumerator GoShopping() {
    	shop.SetActive(true);
    	
    	while (true) {
    		yield return null;
    		
    		if (!shop.activeSelf) {
	    		break;
    		}
    	}
    	
    	Resume();
    }
}
