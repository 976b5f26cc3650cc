/*
 * An item slot button. With stock, a click toggles its checkbox and selects or unselects it
 * through ItemManager. With none, a click asks ItemManager to fill it. Refresh picks one of three
 * looks from num and price.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {

    public BoardMode mode;
    public string itemName;
    public UILabel nameLabel;
    public int num;
    
    public int price;

    public UILabel numLabel;
    public UISprite bgSprite;
    public GameObject priceNode;
    public UILabel priceLabel;
    public GameObject soldOutNode;
    public GameObject nameNode;

    public GameObject selected;
    public GameObject selectedBackground;
    public UICheckbox checkbox;
    public int count;

    public virtual void OnClick () {
        if (num > 0) {
            // Only items in stock can be toggled, so checking an item always means it can be used.
            checkbox.isChecked = !checkbox.isChecked;
            if (checkbox.isChecked) {
                ItemManager.instance.SelectItem(this);
            } else {
                ItemManager.instance.UnselectItem(this);
            }
        } else {
			ItemManager.instance.FillItem(this);
		}
    }

    /// <summary>
    /// Shows or hides both selection markers to match the checked state passed in.
    /// </summary>
    void OnActivate (bool c) {
        if (c) {
            selected.SetActive(true);
            selectedBackground.SetActive(true);
        } else {
            selected.SetActive(false);
            selectedBackground.SetActive(false);
        }
    }

    public void Refresh () {
        numLabel.text = string.Format("x {0}", num);

        nameLabel.text = itemName;

        // Out of stock with a negative price means sold out, and the collider is turned off so
        // clicks stop. Out of stock with a price shows the price for filling. In stock shows the
        // name.
        if (num == 0 && price < 0) {
            nameNode.SetActive(false);
            soldOutNode.SetActive(true);
            priceNode.SetActive(false);
            collider.enabled = false;
            bgSprite.spriteName = "btn-item-disable";
        } else if (num == 0) {
            nameNode.SetActive(false);
            soldOutNode.SetActive(false);
            priceNode.SetActive(true);
            priceLabel.text = price.ToString();
            collider.enabled = true;
            bgSprite.spriteName = "btn-item";
        } else {
            nameNode.SetActive(true);
            soldOutNode.SetActive(false);
            priceNode.SetActive(false);
            collider.enabled = true;
            bgSprite.spriteName = "btn-item";
        }

    }
}
