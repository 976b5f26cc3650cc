/*
 * A pack button that steps through levels, with prices[level] as the cost of the current level;
 * Setup adds these costs into its total. Each click advances the level and wraps to 0 after the
 * last one. Refresh shows the next level's price, switches to the top-tier look at the last level,
 * and pops in the description for the current level while the checkbox is checked.
 */
using UnityEngine;
using System.Collections;

public class ItemPackButton : MonoBehaviour
{	
	public UISprite background;
	public UILabel priceLabel;
	
	public GameObject op;
	public GameObject[] descs;
	public GameObject crown;
	
	public GameObject target;
	
	public Transform source;
	public Transform pos;
	
	public UISprite checkSprite;
	
	public int[] prices;
	
	private int level;
	
	public int Level {
		get {
			return level;	
		}
		set {
			level = value;
			Refresh();
		}
	}
	
	private UICheckbox checkbox;
	
	void Awake() {
		checkbox = GetComponent<UICheckbox>();
	}
	
	void OnClick() {
		// With prices {0, 100, 300}, clicks go 0 → 1 → 2 → 0.
		Level = (Level + 1) % prices.Length;
		Setup.instance.Refresh();
		
		// On reaching level 1, target slides from source's position to pos.
		if (level == 1) {
			target.transform.localPosition = source.localPosition;
			TweenPosition.Begin(target, 0.5f, pos.localPosition);
		}
	}
	
	public void Clear() {
		Level = 0;
		Setup.instance.Refresh();
	}
	
	public int GetCurrentCost() {
		return prices[Level];
	}
	
	public void Refresh() {
		if (level != prices.Length - 1) {
			background.spriteName = "coin-pack-btn-01";
	        // The label shows the price of the next level, not the current one.
	        priceLabel.text = prices[level + 1].ToString();
	        
	        // target is hidden only at level 0.
	        if (level == 0) {
	        	target.SetActive(false);
	        } else {
	        	target.SetActive(true);
	        }
	        
	        if (crown != null)
	        	crown.SetActive(false);
	        
	        for (int i = 0; i < descs.Length; i++) {
	        	// descs[level − 1] is shown and scaled up from zero; every other description is
	        	// hidden.
	        	if (level != 0 && checkbox.isChecked && i == level - 1) {
	        		descs[i].SetActive(true);
			        descs[i].transform.localScale = new Vector3(0, 0, 1);
	        		TweenScale.Begin(descs[i], 0.5f, Vector3.one);
	        	} else {
	        		descs[i].SetActive(false);	
	        	}
	        }
	        
	        op.SetActive(true);
		} else {
			background.spriteName = "coin-pack-btn-02";
			target.SetActive(true);
			
			if (crown != null)
				crown.SetActive(true);
        	
        	op.SetActive(false);
        	
        	for (int i = 0; i < descs.Length; i++) {
	        	if (level != 0 && checkbox.isChecked && i == level - 1) {
	        		descs[i].SetActive(true);
			        descs[i].transform.localScale = new Vector3(0, 0, 1);
	        		TweenScale.Begin(descs[i], 0.5f, Vector3.one);
	        	} else {
	        		descs[i].SetActive(false);	
	        	}
	        }
		}
        
        
        
        if (level != 0 && checkbox.isChecked) {
        	checkSprite.alpha = 1;
        } else {
        	checkSprite.alpha = 0;	
        }
	}
	
	void OnActivate(bool c) {
		Refresh();
	}
	
	void OnEnable() {
		StartCoroutine("Jump");
		checkSprite.alpha = 0;
	}
	
	/// <summary>
	/// Every 4 to 8 seconds the button animates, but only while it is still at level 0.
	/// </summary>
	IEnumerator Jump() {
		while (true) {
			yield return new WaitForSeconds(NGUITools.RandomRange(4, 8));
			
			if (level == 0) {
				animation.Play();
			}
		}
	}
}
