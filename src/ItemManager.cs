/*
 * Links the item buttons to the board, the item store and the HUD. Buttons switch the board mode,
 * refill items with coins, and consume items when ApplyMode reports a use. Revive spends stars at
 * a price that rises with each revive in the round. Per-round state is kept in revived, usedCounts
 * and each button's count, and ClearCounts resets it. While enabled, a coroutine every four
 * seconds animates one item the player has but hasn't used yet.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : MonoBehaviour
{
    public static ItemManager instance;
    
    private BoardController _boardController;
    
    /// <summary>
    /// Each scene lookup below runs once and is cached, and it runs again only if the cached object
    /// is gone.
    /// </summary>
    public BoardController boardController {
        get {
            if (_boardController == null) {
                _boardController = Object.FindObjectOfType(typeof(BoardController)) as BoardController;
            }
            
            return _boardController;
        }
    }
    
    private ItemsModel _itemsModel;
    
    public ItemsModel itemsModel {
        get {
            if (_itemsModel == null) {
                _itemsModel = Object.FindObjectOfType(typeof(ItemsModel)) as ItemsModel;
            }
            
            return _itemsModel;
        }
    }
    
    private BrushButton _brushButton;
    
    public BrushButton brushButton {
        get {
            if (_brushButton == null) {
                _brushButton = Object.FindObjectOfType(typeof(BrushButton)) as BrushButton;
            }
            
            return _brushButton;
        }
    }
    
    private HUD _hud;
    
    public HUD hud {
        get {
            if (_hud == null) {
                _hud = Object.FindObjectOfType(typeof(HUD)) as HUD;
            }
            
            return _hud;
        }
    }
    
    public float ratio;
    public int gaofushuai;
    public bool usedGaofushuai;
    public int[] usedCounts;
    public GameObject shop;
    public int revived;
    
    void Awake()
    {
        instance = this;
    }
    
    /// <summary>
    /// Clears cursors after the mode changes. For DestroyOneMode the board is put back to
    /// NormalMode and the brush popup stays open; any other mode closes the popup.
    /// </summary>
    public void SelectItem(ItemButton button) {
        boardController.mode = button.mode;
        boardController.ClearCursors();
        
        if (button.mode != BoardMode.DestroyOneMode) {
        	brushButton.HidePopup();
        } else {
	        boardController.mode = BoardMode.NormalMode;
        }
    }
    
    public void UnselectItem(ItemButton button) {
        Debug.Log("unselect");
        // Only resets the board if the button being unselected owns the active mode.
        if (boardController.mode == button.mode) {
            boardController.mode = BoardMode.NormalMode;
            boardController.ClearCursors();
        }
    }
    
    public void FillItem(ItemButton button) {
        // With too few coins it shows the buy-coins alert and changes nothing. Otherwise it
        // deducts the price, raises the fill count (which raises the next price in Refresh) and
        // resets the amount to capacity.
        if (itemsModel.GetCoins() < button.price) {
            ItemsModel.instance.BuyCoins();
        } else {
            ItemDesc desc = itemsModel.GetDesc(button.mode);
            
            itemsModel.AddCoins(-button.price);
            itemsModel.IncFillTimes(desc);
            itemsModel.FillItem(desc);
            
	        AM.sfx.PlayOneShot(StoreManager.instance.buyClip);
            
            Refresh();
            Game.instance.Refresh(false);
        }
    }
    
    /// <summary>
    /// The price is (revived + 1) × 5 stars: 5, then 10, then 15.
    /// </summary>
    public bool Revive() {
    	if (itemsModel.GetStars() < (revived + 1) * 5) {
    		return false;
    	} else {
    		itemsModel.AddStars(-(revived + 1) * 5);
    		
    		AM.sfx.PlayOneShot(StoreManager.instance.buyClip);
    		
    		revived++;
    		Game.instance.Refresh(false);
    		
    		return true;
    	}
    }
    
    public void Clear() {
        UICheckbox[] buttons = GetComponentsInChildren<UICheckbox>();
   		
        foreach (UICheckbox button in buttons) {
        	button.isChecked = false;	
        }
        
        Refresh();
        brushButton.HidePopup();
    }
    
    public void Refresh() {
        ItemButton[] buttons = GetComponentsInChildren<ItemButton>();
   		
        // The price is desc.costs indexed by how many times the item has been refilled. With costs
        // {100, 200}, fill counts 0, 1 and 2 give 100, 200 and −1, and −1 marks no refills left.
        foreach (ItemButton button in buttons) {
        	ItemDesc desc = itemsModel.GetDesc(button.mode);
            button.num = itemsModel.GetAmount(desc);
            int fillTimes = itemsModel.GetFillTimes(desc);
            
            button.itemName = desc.name;
            
            if (fillTimes >= desc.costs.Length) {
               button.price = -1;
            } else {
               button.price = desc.costs[fillTimes];
            }
            
            button.Refresh();
        }
        
        hud.Refresh();
    }
    
    public void ApplyMode(BoardMode mode) {
        ItemButton[] buttons = GetComponentsInChildren<ItemButton>();
        
        int index = 0;
        
        // index follows the order GetComponentsInChildren returns, so usedCounts needs at least
        // one slot per button.
        foreach (ItemButton button in buttons) {
        	if (button.mode == mode) {
        		button.checkbox.isChecked = false;
        		button.count++;
        		usedCounts[index]++;
	            itemsModel.DecItem(itemsModel.GetDesc(button.mode));
	            
	            itemsModel.Save();
        	}
            
            index++;
        }
        
		// Removing one block costs a star and counts as a use of the brush, so the hint skips the
		// stars button after that.
		if (mode == BoardMode.DestroyOneMode) {
			brushButton.HidePopup();
       		brushButton.count++;
	       	itemsModel.AddStars(-1);
		}
       	
       	Refresh();
    }
    
    void OnEnable() {
    	Clear();
    	StartCoroutine("Hint");
    }
    
    /// <summary>
    /// Candidates are the buttons with items that haven't been used this round, then the stars
    /// button if stars remain and the brush is unused. Counting only these, and wrapping around the
    /// list, it animates the one reached when index equals random. With 2 candidates and random =
    /// 3, the first pass counts 0 and 1, and the second pass plays the second candidate. If there
    /// are no candidates, index stays 0 and the loop exits with no hint.
    /// </summary>
    IEnumerator Hint() {
    	ItemButton[] buttons = GetComponentsInChildren<ItemButton>();
    	
    	while (true) {
    		yield return new WaitForSeconds(4);
    		
    		// Hints are skipped while an item mode is active.
    		if (boardController.mode != BoardMode.NormalMode) {
    			continue;
    		}
    		
    		int random = NGUITools.RandomRange(0, buttons.Length);
    		
    		int index = 0;
    		
    		while (true) {
	    		int i = 0;
	    		while (i < buttons.Length + 1) {
	    			if (i == buttons.Length) {
	                	if (itemsModel.GetStars() > 0 && brushButton.count == 0) {
	                		if (index == random) {
	                			hud.starsButton.animation.Play();
	                			index = 0;
	                			break;
	                		} else {
	                			index++;
	                		}
	                	}
	            	} else {
		            	ItemButton button = buttons[i];
		            	if (button.num != 0 && button.count == 0) {
		            		if (index == random) {
		            			button.animation.Play();
		            			index = 0;
		                		break;
		            		} else {
		            			index++;
		            		}
		            	}
	            	}
		            
		            i++;
		        }
	        	
	        	if (index == 0) {
	        	 	break;
	        	}
        	}
    	}
    }
    
    /// <summary>
    /// Resets the per-round counters: the revive price goes back to 5, every button becomes a
    /// hint candidate again, and the item uses that END_GAME reports start from 0.
    /// </summary>
    public void ClearCounts() {
    	revived = 0;
    	brushButton.count = 0;
    	usedCounts = new int[usedCounts.Length];
    	
    	ItemButton[] buttons = GetComponentsInChildren<ItemButton>();
    	
    	foreach (ItemButton button in buttons) {
    		button.count = 0;
    	}
    }
    
    /// <summary>
    /// Allows revives while fewer than three have been used this round.
    /// </summary>
    public bool CanRevive() {
    	return revived < 3;
    }
}
