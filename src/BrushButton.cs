using UnityEngine;

/// <summary>
/// The HUD's stars button: while it is checked, the popup's overlay over the board removes one
/// block for one star.
/// </summary>
public class BrushButton : ItemButton {
    public HUD hud;

    /// <summary>
    /// With no stars it offers to buy some; otherwise a click toggles the brush.
    /// </summary>
    public override void OnClick () {
        if (ItemsModel.instance.GetStars() <= 0) {
            ItemsModel.instance.BuyStars();
        } else {
            checkbox.isChecked = !checkbox.isChecked;
        }
    }

    /// <summary>
    /// However it gets unchecked, the popup closes too.
    /// </summary>
    void OnActivate (bool c) {
        if (c) {
            ItemManager.instance.SelectItem(this);
            hud.ShowPopup();
        } else {
            HidePopup();
        }
    }

    public void HidePopup () {
        checkbox.isChecked = false;
        hud.HidePopup();
    }
}
