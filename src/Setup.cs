/*
 * The pre-game pack screen. It adds up the current cost of each pack button, and StartAction pays
 * the total and switches to the game. Whenever the screen starts or is re-enabled, every button
 * goes back to level 0 unchecked.
 */
using UnityEngine;

public class Setup : MonoBehaviour
{
    public UILabel coinLabel;
    public UILabel costLabel;
    
    public int cost;
    
    public ItemPackButton[] buttons;
    
    public GameObject askShopMenu;
    public GameObject game;
    
    public ItemManager itemManager;
    
    public static Setup instance;
    
    void Awake() {
    	instance = this;
    }
    
	void Start ()
    {
        Clear();
    }
    
    public void OnEnable() {
        Clear();
    }
    
    private void Clear() {
    	foreach (ItemPackButton button in buttons) {
	    	button.GetComponent<UICheckbox>().isChecked = false;
	    	// The Level setter also refreshes the button itself.
	    	button.Level = 0;
	    	Refresh();
    	}
    }

    public void Refresh() {
    	// The total is rebuilt from scratch. With pack prices {0, 100, 300}, buttons at levels 1
    	// and 2 cost 400.
    	cost = 0;
    	
        foreach (ItemPackButton button in buttons) {
        	cost += button.GetCurrentCost();
        }
        
        costLabel.text = cost.ToString();
    }
    
    /// <summary>
    /// Pays the total cost and starts the game; with too few coins it asks to open the shop.
    /// </summary>
    public void StartAction() {
        if (ItemsModel.instance.GetCoins() < cost) {
            askShopMenu.SetActive(true);
            return;
        }
        ItemsModel.instance.AddCoins(-cost);
        game.SetActive(true);
        gameObject.SetActive(false);
    }
}
